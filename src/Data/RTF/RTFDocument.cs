using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

using Brimeto.SCS900.Framework.Data;
using Brimeto.SCS900.Framework.Application;
using Brimeto.SCS900.Framework.Converter;
using Brimeto.SCS900.Framework.Settings;

namespace Brimeto.SCS900.Data.RTF
{
	public class RTFDocument
	{
		private const string FIELD_OPEN = "##";
		private const string FIELD_CLOSE = "##";
		private const int LEFT_MARGIN_OFFSET = 1440;
		private const string HTM_EXT = ".htm";
		private const string HTML_EXT = ".html";
		private const string CHARSET = "charset=";
		private const string OPEN_BRACKET = "<";
		private const string CLOSE_BRACKET = ">";
		private const string DECODE_OPEN = "&#";
		private const string DECODE_CLOSE = ";";

		private static string s_path;
		private static Encoding s_enc;
		private static string s_reportExt;

		static RTFDocument()
		{
			s_path = AllSiteSettings.TextReportsPath;
			s_enc = Encoding.UTF8;
			s_reportExt = ".rtf";
		}

		//==========================================================================
		//
		// Function CreateReport (public)
		//
		// Description:
		// Used to create a report from the current site settings. The report 
		// template is filled in with the values of the given code attribute and 
		// the result is written to the custom reports output folder.
		//
		// Inputs: reportName - The text report name without any extension
		//                      ex: "Custom_site_visit"
		//         codeAttribute - The Code Attribute associated with this report
		//         app - The IApplication object
		//
		// Output: true if the report was successfully created
		//
		//==========================================================================		
		public static bool CreateReport(string reportName, FxlCodeAttribute codeAttribute, IApplication app)
		{
			if (string.IsNullOrEmpty(reportName) || 
				SiteSettings.Instance.IsSiteSpecified() == false)
			{
				return false;
			}

			string templateFile = GetRtfTemplateFilename(reportName);
			if (string.IsNullOrEmpty(templateFile))
			{
				return false;
			}

			string rtfFile = ReadReportTemplateFile(templateFile);
			if (string.IsNullOrEmpty(rtfFile))
			{
				return false;
			}

			System.Threading.Thread.Sleep(10);

			if (!ReportProcessor(codeAttribute, rtfFile, reportName, app))
				return false;

			return true; 
		}

		//==========================================================================
		//
		// Function GetRtfTemplateFilename (private)
		//
		// Description: 
		//     This function get the template file name based on the given report name 
		//     in site directory. If no .rtf template exists, the .htm template is
		//     used and the output extension is changed accordingly.
		//
		// Input:
		//     s - String referring to the report name without extension
		//
		//
		// Output:
		//     The appropriate report template file name.
		//
		//
		//==========================================================================
		private static string GetRtfTemplateFilename(string s)
		{
			if (!SiteSettings.Instance.IsSiteSpecified() || string.IsNullOrEmpty(s))
			{
				return "";
			}

			string templateFile = Path.Combine(SiteSettings.Instance.CustomReportsTemplateFolder, s + ".rtf");
			s_reportExt = ".rtf";
			if (!File.Exists(templateFile))
			{
				templateFile = Path.Combine(SiteSettings.Instance.CustomReportsTemplateFolder, s + HTM_EXT);
				s_reportExt = HTM_EXT;
			}

			if (!Directory.Exists(SiteSettings.Instance.CustomReportsFolder) || 
				!Directory.Exists(SiteSettings.Instance.CustomReportsTemplateFolder))
			{
				return "";
			}

			if (!File.Exists(templateFile))
				return "";

			return templateFile;
		}

		//==========================================================================
		//
		// Function ReadReportTemplateFile (private)
		//
		// Description: 
		//     This function is used to read the text of the report template file
		//
		// Input:
		//     s - String referring to the full path of the template file
		//
		//
		// Output:
		//     The template text as a string
		//
		//
		//==========================================================================
		private static string ReadReportTemplateFile(string s)
		{
			string rtf;
			if (string.IsNullOrEmpty(s) || !File.Exists(s))
			{
				return string.Empty;
			}

			using (StreamReader sr = new StreamReader(s))
			{
				s_enc = Encoding.UTF8;
				sr.Close();
			}

			using (StreamReader sr = new StreamReader(s,s_enc))
			{
				rtf = sr.ReadToEnd();
				sr.Close();
			}
			
			return rtf;
		}

		//==========================================================================
		//
		// Function ReportProcessor (private)
		//
		// Description: 
		//     This function is used to make appropriate replacements in the report
		//   
		// Returns:
		//     True if successful
		//
		//
		//==========================================================================
		private static bool ReportProcessor(FxlCodeAttribute codeAttribute, string strRtf, string reportName, IApplication app)
		{
			if (codeAttribute == null || codeAttribute.GetSupportedAttributeCount() <= 0)
			{
				return false;
			}

			StringBuilder sb = new StringBuilder(strRtf);

			if (!System.IO.Directory.Exists(SiteSettings.Instance.CustomReportsOutputFolder))
			{
				try
				{
					System.IO.Directory.CreateDirectory(SiteSettings.Instance.CustomReportsOutputFolder);
				}
				catch (Exception e)
				{
					return false;
				}
			}

			string strFileName = reportName + System.DateTime.Now.ToString("_MM_dd_yyyy_hh_mm_ss");
			string outputDir = Path.Combine(SiteSettings.Instance.CustomReportsOutputFolder, strFileName);

			if (!System.IO.Directory.Exists(outputDir))
			{
				try
				{
					System.IO.Directory.CreateDirectory(outputDir);
				}
				catch (Exception e)
				{
					return false;
				}
			}

			int i = sb.ToString().IndexOf(FIELD_OPEN);
			System.Threading.Thread.Sleep(10);
			int j = sb.ToString().IndexOf(FIELD_CLOSE, i + 1);
			System.Threading.Thread.Sleep(10);
			while (i >= 0 && j > 0)
			{
				string strIn = sb.ToString().Substring(i, j - i + 2);
				string strOut;

				System.Threading.Thread.Sleep(10);
				strOut = GetReplacementString(strIn, outputDir, codeAttribute, app);
				if (string.Compare(strOut, strIn, true) != 0)
					sb.Replace(strIn, strOut);
				else
					sb.Replace(strIn, "");
				System.Threading.Thread.Sleep(10);
				i = sb.ToString().IndexOf(FIELD_OPEN);
				System.Threading.Thread.Sleep(10);
				if (i < 0)
					break;
				j = sb.ToString().IndexOf(FIELD_CLOSE, i + 1);
				System.Threading.Thread.Sleep(10);
			}

			return WriteStringToFile(sb, outputDir, strFileName);
		}
		
		//==========================================================================
		//
		// Function WriteStringToFile (private)
		//
		// Description: 
		//     This function is used to write the report to the output file
		//   
		// Input:
		//     s - The report content
		//     outputDir - String referring to the output directory
		//     strFileName - The output file name without extension
		// Output:
		//     True if successful
		//
		//
		//==========================================================================
		private static bool WriteStringToFile(StringBuilder s, string outputDir, string strFileName)
		{
			string strPath = Path.Combine(outputDir, strFileName + s_reportExt);

			if (File.Exists(strPath))
			{
				try
				{
					File.Delete(strPath);
				}
				catch (Exception e)
				{
					return false;
				}
			}

			if (!System.IO.Directory.Exists(outputDir))
			{
				try
				{
					System.IO.Directory.CreateDirectory(outputDir);
				}
				catch (Exception e)
				{
					return false;
				}
			}
			try
			{
				using (StreamWriter sw = new StreamWriter(strPath, false, s_enc))
				{
					sw.Write(s.ToString());
					sw.Close();
				}
			}
			catch (Exception e)
			{
				return false;
			}

			return true;
		}
		
		//==========================================================================
		//
		// Function RemoveUnrequiredTags (private)
		//
		// Description: 
		//     This function is used to remove unrequired tags
		//   
		// Input:
		//     s - String referring to the line which contain tags to remove 
		//
		// Output:
		//     Return the string after removing tags
		//
		//
		//==========================================================================
		private static string RemoveUnrequiredTags(string s)
		{
			int n = s.IndexOf("{");
			int m = s.IndexOf("}", n + 1);
			System.Threading.Thread.Sleep(10);

			while (n >= 0 && m > 0)
			{
				s = s.Remove(n, m - n + 1);
				n = s.IndexOf("{");
				m = s.IndexOf("}", n + 1);
			}
			return s;
		}
		
		//==========================================================================
		//
		// Function DecodeHtmlElements (private)
		//
		// Description: 
		//     This function is used to decode the htm elements into html equivalent
		//   
		// Input:
		//     s - String referring to the line which contain htm elements
		//
		// Output:
		//     Returns the string after decoding each htm elements to its equavalent 
		//     html code 
		//
		//
		//==========================================================================
		private static string DecodeHtmlElements(string s) 
		{
			Dictionary<string, string> dict = new Dictionary<string, string>();

			const string patternDecodeElements = "&#\\d+?;";
			Regex regExpression = new Regex(patternDecodeElements);
			foreach (Match match in regExpression.Matches(s))
			{
				if (!dict.ContainsKey(match.Value))
				{
					string value = HttpUtility.HtmlDecode(match.Value);

					if (value.Length == 1)
					{
						dict.Add(match.Value, value);
					}
				}
			}

			foreach (KeyValuePair<string, string> kvp in dict)
			{
				s = s.Replace(kvp.Key, kvp.Value);
			}

			return s;	
		}
		
		//==========================================================================
		//
		// Function GetReplacementString (private)
		//
		// Description: 
		//     This function is used to get the corresponding attribute value of each 
		//     Letters in the file.
		//   
		// Input:
		//     s - String referring to the attribute for which value is required 
		//         corresponding to which values to be replaced in the html template
		//
		//     outputDir - String referring to the output directory to copy image
		//         files to
		//
		//     codeAttribute - FxlCodeAttribute, the code attribute value of each letter
		//          in master code template
		//		
		//     app - IApplication object corresponding to the application instance
		//
		// Output:
		//     This function returns the actual value corresponding to each replacement
		//   
		//
		//
		//==========================================================================
		private static string GetReplacementString(string s, string outputDir, FxlCodeAttribute codeAttribute, IApplication app)
		{
			string strTmp;
			FXLAttribute attr;

			if (s.Length < 5)
				return s;

			strTmp = s.Substring(2, s.Length - 4);
			strTmp = DecodeHtmlElements(strTmp);
			strTmp = RemoveUnrequiredTags(strTmp);

			for (int i = 0; i < codeAttribute.GetAttributeCount(); i++)
			{
				attr = null;

				if (!codeAttribute.GetAttribute(i, out attr))
					continue;

				if (attr == null)
					continue;

				if (string.Compare(attr.m_sName, strTmp, true) == 0)
				{
					return GetAttrValue(attr, outputDir, app);
				}
			}

			return s;
		}

		//==========================================================================
		//
		// Function GetAttrValue (private)
		//
		// Description: 
		//     This function is used to get the value of an FXLAttribute
		//   
		// Input:
		//     s - FXLAttribute class referring to the value required
		//
		//     outputDir - String referring to the output directory to copy none html
		//         files path in these string
		//
		//     app - IApplication object corresponding to the application instance
		//		
		//
		// Output:
		//     returns the value in string corresponding to the given FXLAttribute
		//   
		//
		//
		//==========================================================================
		private static string GetAttrValue(FXLAttribute s, string outputDir, IApplication app)
		{
			if (s == null)
				return null;

			switch (s.Type())
			{
				case FXLAttribute.AttributeType.Double:
					FXLDoubleAttribute attrDbl = (FXLDoubleAttribute) s;
					if (!attrDbl.IsUserValueEmpty() && 
						attrDbl.GetUserValue() != -9.99e+27)
					{
						NumberFormatAnalyzer numFmt = Formatters.Instance.GetDoubleFormatter(DoubleFormatTypes.DecimalFormat);
						return numFmt.ToString(attrDbl.GetUserValue(), attrDbl.m_nPrecision);
					}
					return "";					
				case FXLAttribute.AttributeType.Integer:
					FXLIntegerAttribute attrInt = (FXLIntegerAttribute) s;
					if (!attrInt.IsUserValueEmpty() && 
						attrInt.GetUserValue() != int.MinValue)
					{
						return attrInt.GetUserValue().ToString();
					}
					return "";
				case FXLAttribute.AttributeType.String:
					FXLStringAttribute attrStr = (FXLStringAttribute) s;
					if (!attrStr.IsUserValueEmpty())
						return (attrStr.GetUserValue());
					return "";
				case FXLAttribute.AttributeType.File:
					FXLFileAttribute attrFile = (FXLFileAttribute) s;
					return (GetFileAttr(attrFile, outputDir));
				case FXLAttribute.AttributeType.Photo:
					FXLPhotoAttribute attrPhoto = (FXLPhotoAttribute) s;
					return (GetPhotoAttr(attrPhoto, outputDir, app));
				case FXLAttribute.AttributeType.List:
					FXLListAttribute attrLst = (FXLListAttribute) s;
					return (attrLst.GetUserValue());
				case FXLAttribute.AttributeType.Date:
					FXLDateAttribute attrDate = (FXLDateAttribute) s;
					DateFormatAnalyzer dateFmt = Formatters.Instance.GetDateFormatter(DateFormatTypes.MediumDateFormat);
					return (dateFmt.ToString(attrDate.GetUserValue()));
				case FXLAttribute.AttributeType.Time:
					FXLTimeAttribute attrTime = (FXLTimeAttribute) s;
					TimeFormatAnalyzer timeFmt = Formatters.Instance.GetTimeFormatter(TimeFormatTypes.ShortTimeFormat);
					return (timeFmt.ToString(attrTime.GetUserValue()));
				default:
					return null;
			}
		}

		//==========================================================================
		//
		// Function GetFileAttr (private)
		//
		// Description: 
		//     This function is used to get the file associated with the FXLFileAttribute
		//   
		// Input:
		//     s - FXLFileAttribute class referring to the file required
		//
		//     outputDir - String referring to the output file in which this files 
		//        path are to be stored
		//		
		//
		// Output:
		//     returns an empty string
		//   
		//
		//
		//==========================================================================
		private static string GetFileAttr(FXLFileAttribute s, string outputDir)
		{
			return ("");
		}
		
		//==========================================================================
		//
		// Function GetPhotoAttr (private)
		//
		// Description: 
		//     This function is used to get the image associated with the FXLPhotoAttribute
		//     and copy it to the output directory
		//   
		// Input:
		//     s - FXLPhotoAttribute class referring to the image required
		//
		//     outputDir - String referring to the output directory to which the 
		//        image is copied
		//
		//     app - IApplication object corresponding to the current instance
		//
		// Output:
		//     returns the image tag, or an empty string if the image does not exist
		//   
		//
		//
		//==========================================================================
		private static string GetPhotoAttr(FXLPhotoAttribute s, string outputDir, IApplication app)
		{
			string sFile = Path.Combine(WOSettings.Instance.MediaPath, s.GetUserValue());
			if (!File.Exists(sFile)) 
			{
				return "";
			}

			string sOutFile = Path.Combine(outputDir, s.GetUserValue());

			if (!File.Exists(sOutFile))
			{
				File.Copy(sFile, sOutFile);
			}
			
			return "<" + "img src=" + "\"" + s.GetUserValue() + "\"" + ">";
		}

		//==========================================================================
		//
		// Function GetCodeAttribute (public)
		//
		// Description: 
		//     This function is used to make the FxlCodeAttribute class with the 
		//     values in the code letter of master code
		//
		// Input:
		//     reportName - String referring to the report name
		//
		//
		// Output:
		//     The code attribute which is build based on the code found in the 
		//     according to the report name
		//
		//
		//==========================================================================
		public static FxlCodeAttribute GetCodeAttribute(string reportName) 
		{
			string templateFile = GetSupervisorTemplateFilename(reportName);
			if (string.IsNullOrEmpty(templateFile))
			{
				return null;
			}

			return LoadCodeAttribute(templateFile);
		}

		//==========================================================================
		//
		// Function LoadCodeAttribute (private)
		//
		// Description: 
		//     This function is used to make the FxlCodeAttribute class with the 
		//   values in the code letter of master code
		//
		// Input:
		//     siteFile - String referring to the template file
		//
		//
		// Output:
		//     The code attribute which is build based on the code found in the 
		//     template file
		//
		//
		//==========================================================================
		private static FxlCodeAttribute LoadCodeAttribute(string siteFile)
		{
			FxlFile fxlFile = new FxlFile();
			FXLFILE_ERRORS eError = fxlFile.LoadFromFile(siteFile);
			if (eError != FXLFILE_ERRORS.ERR_NONE)
			{
				return null;
			}

			FxlCode fcCode = null;
			FxlCodeAttribute codeAttribute;

			if (fxlFile.FindCode("~", out fcCode) == false || fcCode == null)
			{
				fxlFile.Empty();
				return null;
			}
			//close template used to populate menus:
			fxlFile.Empty();
			codeAttribute = new FxlCodeAttribute(fcCode);

			return codeAttribute;
		}
		
		//==========================================================================
		//
		// Function GetSupervisorTemplateFilename (private)
		//
		// Description: 
		//     This resolves report name in master code into an HTML template file 
		//     name. 
		//
		// Input:
		//     s - String referring to the report name
		//
		//
		// Output:
		//     The appropriate report file name with htm extension
		//
		//
		//==========================================================================
		private static string GetSupervisorTemplateFilename(string s)
		{
			if (!SiteSettings.Instance.IsSiteSpecified() || string.IsNullOrEmpty(s))
			{
				return "";
			}

			string templateFile = Path.Combine(SiteSettings.Instance.CustomReportsTemplateFolder, s + HTM_EXT);

			if (!Directory.Exists(SiteSettings.Instance.CustomReportsFolder) ||
				!Directory.Exists(SiteSettings.Instance.CustomReportsTemplateFolder))
			{
				return "";
			}

			if (!File.Exists(templateFile))
				return "";

			return templateFile;

		}

		// The templates parameter is a list of names of the template files in the Templates folder.
		// The customReports parameter is a list of names of the report files in the same folder.
		// The name of every template that has a report file of the same name is added to reportNames.
		private static void GetMatchingReportNames(string[] templates, string[] customReports, List<string> reportNames )
		{
			System.IO.FileInfo info;
			string name,temp;
			System.IO.FileInfo customReport;

			foreach( string s in templates )
			{
				info = new System.IO.FileInfo( s );
				name = info.Name.Substring( 0, (info.Name.Length - info.Extension.Length) );
				for (int i=0; i < customReports.Length; i++ )
				{
					customReport = new System.IO.FileInfo(customReports[i]);

					temp = customReport.Name.Substring(0, (customReport.Name.Length - customReport.Extension.Length));
					
					// if the file name is in the report name, save it.
					if ((string.Compare(temp, name, true) == 0))
					{
						reportNames.Add( temp );
					}
				}
			}
		}
		
		public static List<string> SupervisorReportNames
		{
			get 
			{
				List<string> reportNames = new List<string>( 10 );
				if (SiteSettings.Instance.IsSiteSpecified() && 
				    Directory.Exists(SiteSettings.Instance.CustomReportsTemplateFolder))
				{
					string[] templates = Directory.GetFiles( SiteSettings.Instance.CustomReportsTemplateFolder, "*.ctf" );
					string[] customReports = Directory.GetFiles(SiteSettings.Instance.CustomReportsTemplateFolder, "*.htm");

					GetMatchingReportNames(templates, customReports, reportNames);
				}
				return reportNames;
			}
		}
	}
}

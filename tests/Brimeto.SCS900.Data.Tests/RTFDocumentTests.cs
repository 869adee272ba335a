/*
 * Exercises the report listing, code loading and report writing of RTFDocument against a throwaway
 * site. The constructor points the shared site and media settings at a new temporary folder and
 * creates its template folder. Each test writes its templates there, and Dispose clears the site
 * folder and deletes the tree. The code named "~" in a report's .htm template supplies the
 * attribute values that fill the report's ##Name## placeholders.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Xunit;

using Brimeto.SCS900.Data.RTF;
using Brimeto.SCS900.Framework.Data;
using Brimeto.SCS900.Framework.Settings;

// The settings are static singletons: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Brimeto.SCS900.Data.Tests
{
	//==========================================================================
	//
	// Class RTFDocumentTests
	//
	// Description:
	// Each test works on a site of its own in a new temporary folder.
	//
	//==========================================================================
	public class RTFDocumentTests : IDisposable
	{
		/// <summary>
		/// Only the code named "~" is read, as the null result for other.htm confirms. Its Drawing
		/// attribute loads as null at index 3, so the code counts ten attributes but nine supported
		/// ones, and the File attribute has no Value and is empty. The closing paragraph lets the
		/// same text serve as an .htm report whose ##Photo## placeholder becomes an image.
		/// </summary>
		private const string CODE = "<FxlFile><Code Name=\"X\" /><Code Name=\"~\">" +
			"<Attribute Name=\"Depth\" Type=\"Double\" Precision=\"2\" Value=\"1.5\" />" +
			"<Attribute Name=\"Count\" Type=\"Integer\" Value=\"7\" />" +
			"<Attribute Name=\"Site name\" Type=\"String\" Value=\"North Quay\" />" +
			"<Attribute Name=\"Sketch\" Type=\"Drawing\" Value=\"s.dwg\" />" +
			"<Attribute Name=\"Inspector\" Type=\"String\" Value=\"Jo\" />" +
			"<Attribute Name=\"Soil\" Type=\"List\" Value=\"Clay\" />" +
			"<Attribute Name=\"Log\" Type=\"File\" />" +
			"<Attribute Name=\"Photo\" Type=\"Photo\" Value=\"p.jpg\" />" +
			"<Attribute Name=\"Visited\" Type=\"Date\" Value=\"2026-12-11\" />" +
			"<Attribute Name=\"Arrived\" Type=\"Time\" Value=\"14:30\" />" +
			"</Code><p>##Photo##</p></FxlFile>";

		private string m_sSite;

		public RTFDocumentTests()
		{
			// A new GUID-named folder for each test keeps one test's files out of another's view.
			m_sSite = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			SiteSettings.Instance.SiteFolder = m_sSite;
			Directory.CreateDirectory(SiteSettings.Instance.CustomReportsTemplateFolder);
			WOSettings.Instance.MediaPath = Path.Combine(m_sSite, "Media");
		}

		public void Dispose()
		{
			// Clearing the folder leaves the shared settings with no site for whatever runs next.
			SiteSettings.Instance.SiteFolder = null;
			Directory.Delete(m_sSite, true);
		}

		private static void WriteTemplate(string fileName, string text)
		{
			File.WriteAllText(Path.Combine(SiteSettings.Instance.CustomReportsTemplateFolder, fileName), text);
		}

		// The one report written under the output folder for the report name.
		private static string ReadReport(string reportName, string ext)
		{
			// Searches every subfolder for files named after the report plus an underscore suffix.
			// Assert.Single also makes each test check that exactly one such report was written.
			string[] files = Directory.GetFiles(SiteSettings.Instance.CustomReportsOutputFolder, reportName + "_*" + ext, SearchOption.AllDirectories);
			Assert.Single(files);
			return File.ReadAllText(files[0]);
		}

		[Fact]
		public void SupervisorReportNames_ListsReportsWithCtfAndHtm()
		{
			WriteTemplate("a.ctf", "");
			WriteTemplate("a.htm", "");
			WriteTemplate("b.ctf", "");
			WriteTemplate("c.htm", "");

			// Only a name with both a .ctf and an .htm template counts: a has both, b lacks .htm
			// and c lacks .ctf.
			Assert.Equal(new List<string> { "a" }, RTFDocument.SupervisorReportNames);

			SiteSettings.Instance.SiteFolder = null;
			// With no site set, the list is empty rather than an exception.
			Assert.Empty(RTFDocument.SupervisorReportNames);
			SiteSettings.Instance.SiteFolder = m_sSite;
		}

		[Fact]
		public void GetCodeAttribute_LoadsMasterCode()
		{
			WriteTemplate("visit.htm", CODE);

			FxlCodeAttribute code = RTFDocument.GetCodeAttribute("visit");
			FXLAttribute attr;

			Assert.Equal(10, code.GetAttributeCount());
			Assert.Equal(9, code.GetSupportedAttributeCount());
			// Index 3 is the Drawing attribute, kept as null, so GetAttribute returns false.
			Assert.False(code.GetAttribute(3, out attr));
			Assert.True(code.GetAttribute(0, out attr));
			Assert.Equal("Depth", attr.m_sName);
			Assert.Equal(1.5, ((FXLDoubleAttribute) attr).GetUserValue());
			Assert.Equal(2, ((FXLDoubleAttribute) attr).m_nPrecision);
			code.GetAttribute(1, out attr);
			Assert.Equal(7, ((FXLIntegerAttribute) attr).GetUserValue());
			code.GetAttribute(4, out attr);
			Assert.Equal("Jo", ((FXLStringAttribute) attr).GetUserValue());
			code.GetAttribute(5, out attr);
			Assert.Equal(FXLAttribute.AttributeType.List, attr.Type());
			Assert.Equal("Clay", ((FXLStringAttribute) attr).GetUserValue());
			code.GetAttribute(6, out attr);
			Assert.Equal(FXLAttribute.AttributeType.File, attr.Type());
			Assert.True(((FXLFileAttribute) attr).IsUserValueEmpty());
			Assert.Equal("", ((FXLFileAttribute) attr).GetUserValue());
			code.GetAttribute(7, out attr);
			Assert.Equal("p.jpg", ((FXLPhotoAttribute) attr).GetUserValue());
			code.GetAttribute(8, out attr);
			Assert.Equal(new DateTime(2026, 12, 11), ((FXLDateAttribute) attr).GetUserValue());
			code.GetAttribute(9, out attr);
			Assert.Equal(FXLAttribute.AttributeType.Time, attr.Type());
			Assert.Equal(new TimeSpan(14, 30, 0), ((FXLTimeAttribute) attr).GetUserValue().TimeOfDay);
		}

		[Fact]
		public void GetCodeAttribute_ReturnsNullWithoutMasterCode()
		{
			WriteTemplate("text.htm", "<html><p>Not closed</html>");
			WriteTemplate("other.htm", "<FxlFile><Code Name=\"X\" /></FxlFile>");
			// bad.htm fails to parse its Double value, so it yields null, just as a missing file,
			// an unreadable file and a file with no "~" code do.
			WriteTemplate("bad.htm", "<FxlFile><Code Name=\"~\"><Attribute Name=\"D\" Type=\"Double\" Value=\"deep\" /></Code></FxlFile>");

			Assert.Null(RTFDocument.GetCodeAttribute("missing"));
			Assert.Null(RTFDocument.GetCodeAttribute("text"));
			Assert.Null(RTFDocument.GetCodeAttribute("other"));
			Assert.Null(RTFDocument.GetCodeAttribute("bad"));
		}

		[Fact]
		public void CreateReport_FillsRtfTemplate()
		{
			WriteTemplate("visit.htm", CODE);
			// An entity-encoded space inside a name and an RTF bookmark group splitting a name are
			// still matched, and an unknown name is replaced by nothing.
			WriteTemplate("visit.rtf", @"{\rtf1 ##Depth##|##Count##|##Site&#32;name##|##Insp{\*\bkmkstart a}ector##|##Soil##|##Visited##|##Arrived##|##Unknown##}");

			Assert.True(RTFDocument.CreateReport("visit", RTFDocument.GetCodeAttribute("visit"), null));

			// Depth is written with its precision of 2, so 1.5 becomes 1.50; the date uses the
			// medium pattern and the time uses HH:mm.
			Assert.Equal(@"{\rtf1 1.50|7|North Quay|Jo|Clay|11 Dec 2026|14:30|}", ReadReport("visit", ".rtf"));
		}

		[Fact]
		public void CreateReport_HtmReportWithPhotoThenRtfReport()
		{
			Directory.CreateDirectory(WOSettings.Instance.MediaPath);
			File.WriteAllText(Path.Combine(WOSettings.Instance.MediaPath, "p.jpg"), "photo");
			WriteTemplate("photo.htm", CODE);
			WriteTemplate("plain.htm", CODE);
			WriteTemplate("plain.rtf", @"{\rtf1 ##Count##}");

			Assert.True(RTFDocument.CreateReport("photo", RTFDocument.GetCodeAttribute("photo"), null));
			Assert.True(RTFDocument.CreateReport("plain", RTFDocument.GetCodeAttribute("plain"), null));

			// The Photo attribute's file name becomes an img tag, and the photo is copied from the
			// media folder into the output tree exactly once.
			Assert.Contains("<p><img src=\"p.jpg\"></p>", ReadReport("photo", ".htm"));
			Assert.Single(Directory.GetFiles(SiteSettings.Instance.CustomReportsOutputFolder, "p.jpg", SearchOption.AllDirectories));
			Assert.Equal(@"{\rtf1 7}", ReadReport("plain", ".rtf"));
		}

		[Fact]
		public void CreateReport_ReturnsFalseAndWritesNothing()
		{
			WriteTemplate("visit.htm", CODE);
			WriteTemplate("none.htm", "<FxlFile><Code Name=\"~\"><Attribute Name=\"Sketch\" Type=\"Drawing\" /></Code></FxlFile>");
			FxlCodeAttribute code = RTFDocument.GetCodeAttribute("visit");

			// An empty name, a missing template and a code with no supported attribute each return
			// false without creating the output folder.
			Assert.False(RTFDocument.CreateReport("", code, null));
			Assert.False(RTFDocument.CreateReport("missing", code, null));
			Assert.False(RTFDocument.CreateReport("none", RTFDocument.GetCodeAttribute("none"), null));
			Assert.False(Directory.Exists(SiteSettings.Instance.CustomReportsOutputFolder));

			SiteSettings.Instance.SiteFolder = null;
			// A valid report still fails once no site is set.
			Assert.False(RTFDocument.CreateReport("visit", code, null));
			SiteSettings.Instance.SiteFolder = m_sSite;
		}
	}
}

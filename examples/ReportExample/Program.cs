using System;
using System.IO;
using System.Collections.Generic;

using Brimeto.SCS900.Data.RTF;
using Brimeto.SCS900.Framework.Data;
using Brimeto.SCS900.Framework.Settings;

namespace ReportExample
{
	//==========================================================================
	//
	// Class Program
	//
	// Description:
	// Makes each custom report of a site: the site folder given as argument,
	// else the sample site beside this program (run from the repository root).
	//
	//==========================================================================
	class Program
	{
		static void Main(string[] args)
		{
			// The default path is relative to the working directory, so it finds the sample site
			// only when run from the repository root.
			string siteFolder = args.Length > 0 ? args[0] : Path.Combine("examples", "ReportExample", "Site");
			// Made absolute so the folders derived from it later do not depend on the working
			// directory.
			SiteSettings.Instance.SiteFolder = Path.GetFullPath(siteFolder);
			// Photos are taken from the site's Media folder, so this is set before any report is
			// made.
			WOSettings.Instance.MediaPath = Path.Combine(SiteSettings.Instance.SiteFolder, "Media");

			List<string> reportNames = RTFDocument.SupervisorReportNames;
			Console.WriteLine("Reports: " + string.Join(", ", reportNames));
			foreach (string reportName in reportNames)
			{
				FxlCodeAttribute codeAttribute = RTFDocument.GetCodeAttribute(reportName);
				// The result is only printed; a report that is not made does not stop the others.
				bool made = RTFDocument.CreateReport(reportName, codeAttribute, null);
				Console.WriteLine(reportName + (made ? ": made" : ": not made"));
			}
			Console.WriteLine("Output folder: " + SiteSettings.Instance.CustomReportsOutputFolder);
		}
	}
}

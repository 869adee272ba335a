/*
 * Keeps the current site's folder in one shared instance and derives the custom reports folders
 * from it on each read. A site folder S gives S/CustomReports, with Templates and Output beneath
 * it.
 */
using System.IO;

namespace Brimeto.SCS900.Framework.Settings
{
	//==========================================================================
	//
	// Class SiteSettings
	//
	// Description:
	// The settings of the current site: its folder and the custom reports 
	// folders beneath it.
	//
	//==========================================================================
	public class SiteSettings
	{
		private static SiteSettings s_instance = new SiteSettings();

		public static SiteSettings Instance
		{
			get { return s_instance; }
		}

		public string SiteFolder { get; set; }

		public bool IsSiteSpecified()
		{
			// Path.Combine throws on a null folder, so check this before reading the derived
			// folders.
			return !string.IsNullOrEmpty(SiteFolder);
		}

		public string CustomReportsFolder
		{
			get { return Path.Combine(SiteFolder, "CustomReports"); }
		}

		public string CustomReportsTemplateFolder
		{
			get { return Path.Combine(CustomReportsFolder, "Templates"); }
		}

		public string CustomReportsOutputFolder
		{
			get { return Path.Combine(CustomReportsFolder, "Output"); }
		}
	}
}

namespace Brimeto.SCS900.Framework.Settings
{
	//==========================================================================
	//
	// Class AllSiteSettings
	//
	// Description:
	// The settings shared by all sites.
	//
	//==========================================================================
	public class AllSiteSettings
	{
		/// <summary>
		/// Static, shared by all sites; null until set.
		/// </summary>
		public static string TextReportsPath { get; set; }
	}
}

namespace Brimeto.SCS900.Framework.Settings
{
	//==========================================================================
	//
	// Class WOSettings
	//
	// Description:
	// The work order settings: the folder that holds the site's photos.
	//
	//==========================================================================
	public class WOSettings
	{
		private static WOSettings s_instance = new WOSettings();

		public static WOSettings Instance
		{
			get { return s_instance; }
		}

		/// <summary>
		/// Starts as "" rather than null, so Path.Combine with it gives the file name alone.
		/// </summary>
		public string MediaPath { get; set; } = "";
	}
}

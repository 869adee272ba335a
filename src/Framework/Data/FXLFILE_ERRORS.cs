namespace Brimeto.SCS900.Framework.Data
{
	//==========================================================================
	//
	// Enum FXLFILE_ERRORS
	//
	// Description:
	// The result of loading a code file.
	//
	//==========================================================================
	public enum FXLFILE_ERRORS
	{
		/// <summary>
		/// Only ERR_NONE leaves codes loaded; after the other results the file holds none.
		/// </summary>
		ERR_NONE,
		ERR_FILE_NOT_FOUND,
		ERR_INVALID_FILE
	}
}

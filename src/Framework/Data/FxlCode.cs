using System.Collections.Generic;

namespace Brimeto.SCS900.Framework.Data
{
	//==========================================================================
	//
	// Class FxlCode
	//
	// Description:
	// A code: its name and its attributes in file order. An attribute whose
	// type is not supported is kept as null.
	//
	//==========================================================================
	public class FxlCode
	{
		public string m_sName;
		/// <summary>
		/// Holds null for each unsupported type, so count and indexes stay those of the file.
		/// </summary>
		public List<FXLAttribute> m_attributes;

		public FxlCode(string sName, List<FXLAttribute> attributes)
		{
			m_sName = sName;
			m_attributes = attributes;
		}
	}
}

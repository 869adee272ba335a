namespace Brimeto.SCS900.Framework.Data
{
	//==========================================================================
	//
	// Class FxlCodeAttribute
	//
	// Description:
	// Gives access to the attributes of a code.
	//
	//==========================================================================
	public class FxlCodeAttribute
	{
		/// <summary>
		/// Every method reads the code, so it must not be null.
		/// </summary>
		private FxlCode m_code;

		public FxlCodeAttribute(FxlCode code)
		{
			m_code = code;
		}

		public int GetAttributeCount()
		{
			// Counts unsupported attributes too, so it matches indexes, not
			// GetSupportedAttributeCount.
			return m_code.m_attributes.Count;
		}

		//==========================================================================
		//
		// Function GetSupportedAttributeCount (public)
		//
		// Output: the number of the code's attributes whose type is supported
		//
		//==========================================================================
		public int GetSupportedAttributeCount()
		{
			int nCount = 0;
			foreach (FXLAttribute attr in m_code.m_attributes)
			{
				if (attr != null)
					nCount++;
			}
			return nCount;
		}

		//==========================================================================
		//
		// Function GetAttribute (public)
		//
		// Input:  index - The attribute's position in the code
		//
		// Output: true and the attribute, or false if there is no supported 
		//         attribute at that index
		//
		//==========================================================================
		public bool GetAttribute(int index, out FXLAttribute attr)
		{
			// An index out of range and an unsupported attribute both give false and null, never
			// an exception.
			attr = null;
			if (index >= 0 && index < m_code.m_attributes.Count)
				attr = m_code.m_attributes[index];
			return attr != null;
		}
	}
}

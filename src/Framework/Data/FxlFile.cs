using System;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Brimeto.SCS900.Framework.Data
{
	//==========================================================================
	//
	// Class FxlFile
	//
	// Description:
	// A code file: an XML document whose Code elements each hold a code and
	// its Attribute elements.
	//
	//==========================================================================
	public class FxlFile
	{
		private List<FxlCode> m_codes = new List<FxlCode>();

		//==========================================================================
		//
		// Function LoadFromFile (public)
		//
		// Description:
		// Loads the codes of the given file in place of those loaded before.
		//
		// Input:  fileName - The full path of the code file
		//
		// Output: ERR_NONE if every code was loaded
		//
		//==========================================================================
		public FXLFILE_ERRORS LoadFromFile(string fileName)
		{
			// Emptied first so a missing or failed file leaves no codes from an earlier load.
			Empty();
			if (!File.Exists(fileName))
			{
				return FXLFILE_ERRORS.ERR_FILE_NOT_FOUND;
			}

			try
			{
				XmlDocument doc = new XmlDocument();
				doc.Load(fileName);
				// GetElementsByTagName searches all descendants, so Code elements are found at any
				// depth, in document order.
				foreach (XmlElement xeCode in doc.GetElementsByTagName("Code"))
				{
					List<FXLAttribute> attributes = new List<FXLAttribute>();
					// Attribute elements are likewise found at any depth under the code, in
					// document order.
					foreach (XmlElement xeAttr in xeCode.GetElementsByTagName("Attribute"))
					{
						// Null is added for an unsupported type, so later attributes keep their
						// file positions.
						attributes.Add(CreateAttribute(xeAttr));
					}
					// A code without Name gets the name "".
					m_codes.Add(new FxlCode(xeCode.GetAttribute("Name"), attributes));
				}
			}
			catch (Exception e) when (e is XmlException || e is FormatException || e is OverflowException)
			{
				// Codes added before the failing element are dropped, so a file loads wholly or
				// not at all. Exceptions of other kinds are not caught.
				Empty();
				return FXLFILE_ERRORS.ERR_INVALID_FILE;
			}

			return FXLFILE_ERRORS.ERR_NONE;
		}

		//==========================================================================
		//
		// Function CreateAttribute (private)
		//
		// Description:
		// Makes the attribute of an Attribute element after its Type.
		//
		// Output: the attribute, or null if its type is not supported
		//
		//==========================================================================
		private static FXLAttribute CreateAttribute(XmlElement xe)
		{
			string sName = xe.GetAttribute("Name");
			// A missing Value gives null, which the attributes keep as empty; Value="" is the
			// empty string, which a Double or Integer fails to parse.
			string sValue = xe.HasAttribute("Value") ? xe.GetAttribute("Value") : null;

			// Type names match exactly and case-sensitively; any other name, or none, gives null.
			switch (xe.GetAttribute("Type"))
			{
				case "Double":
					// Precision defaults to 0; a precision that is not an integer makes the whole
					// file invalid.
					int nPrecision = xe.HasAttribute("Precision") ? int.Parse(xe.GetAttribute("Precision"), CultureInfo.InvariantCulture) : 0;
					return new FXLDoubleAttribute(sName, nPrecision, sValue);
				case "Integer":
					return new FXLIntegerAttribute(sName, sValue);
				case "String":
					return new FXLStringAttribute(sName, sValue);
				case "File":
					return new FXLFileAttribute(sName, sValue);
				case "Photo":
					return new FXLPhotoAttribute(sName, sValue);
				case "List":
					return new FXLListAttribute(sName, sValue);
				case "Date":
					return new FXLDateAttribute(sName, sValue);
				case "Time":
					return new FXLTimeAttribute(sName, sValue);
				default:
					return null;
			}
		}

		public bool FindCode(string name, out FxlCode code)
		{
			// The first code with the name wins; the match is ordinal and case-sensitive.
			code = m_codes.Find(delegate(FxlCode c) { return c.m_sName == name; });
			return code != null;
		}

		public void Empty()
		{
			m_codes.Clear();
		}
	}
}

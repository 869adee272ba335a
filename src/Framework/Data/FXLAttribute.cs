/*
 * Holds typed attribute values read from text in the invariant culture. The base class keeps the
 * name and the kind, and each subclass parses its value once, in its constructor. A null text
 * leaves the value empty: no number, an empty string, or the default DateTime. Text that does not
 * parse makes the constructor throw FormatException or OverflowException.
 */
using System;
using System.Globalization;

namespace Brimeto.SCS900.Framework.Data
{
	//==========================================================================
	//
	// Class FXLAttribute
	//
	// Description:
	// An attribute of a code: its name and its type. The kinds below hold the
	// user value, read from the file in the invariant culture.
	//
	//==========================================================================
	public abstract class FXLAttribute
	{
		public enum AttributeType
		{
			Double,
			Integer,
			String,
			File,
			Photo,
			List,
			Date,
			Time
		}

		public string m_sName;
		private AttributeType m_eType;

		protected FXLAttribute(string sName, AttributeType eType)
		{
			m_sName = sName;
			m_eType = eType;
		}

		public AttributeType Type()
		{
			return m_eType;
		}
	}

	public class FXLDoubleAttribute : FXLAttribute
	{
		public int m_nPrecision;
		/// <summary>
		/// Nullable, so that an absent value stays distinct from a parsed zero; GetUserValue
		/// returns 0 when the value is empty.
		/// </summary>
		private double? m_dValue;

		public FXLDoubleAttribute(string sName, int nPrecision, string sValue) : base(sName, AttributeType.Double)
		{
			m_nPrecision = nPrecision;
			// The invariant culture means "1.5" reads as one and a half whatever the machine's
			// culture.
			if (sValue != null)
				m_dValue = double.Parse(sValue, CultureInfo.InvariantCulture);
		}

		public bool IsUserValueEmpty()
		{
			return !m_dValue.HasValue;
		}

		public double GetUserValue()
		{
			return m_dValue.GetValueOrDefault();
		}
	}

	public class FXLIntegerAttribute : FXLAttribute
	{
		private int? m_nValue;

		public FXLIntegerAttribute(string sName, string sValue) : base(sName, AttributeType.Integer)
		{
			if (sValue != null)
				m_nValue = int.Parse(sValue, CultureInfo.InvariantCulture);
		}

		public bool IsUserValueEmpty()
		{
			return !m_nValue.HasValue;
		}

		public int GetUserValue()
		{
			return m_nValue.GetValueOrDefault();
		}
	}

	public class FXLStringAttribute : FXLAttribute
	{
		private string m_sValue;

		public FXLStringAttribute(string sName, string sValue) : this(sName, AttributeType.String, sValue)
		{
		}

		/// <summary>
		/// Shared by the list, file and photo attributes, which differ only in the kind they
		/// report.
		/// </summary>
		protected FXLStringAttribute(string sName, AttributeType eType, string sValue) : base(sName, eType)
		{
			// A null value is stored as an empty string, so IsUserValueEmpty and GetUserValue
			// never see null.
			m_sValue = sValue ?? "";
		}

		public bool IsUserValueEmpty()
		{
			return m_sValue.Length == 0;
		}

		public string GetUserValue()
		{
			return m_sValue;
		}
	}

	public class FXLListAttribute : FXLStringAttribute
	{
		public FXLListAttribute(string sName, string sValue) : base(sName, AttributeType.List, sValue)
		{
		}
	}

	public class FXLFileAttribute : FXLStringAttribute
	{
		public FXLFileAttribute(string sName, string sValue) : base(sName, AttributeType.File, sValue)
		{
		}
	}

	public class FXLPhotoAttribute : FXLStringAttribute
	{
		public FXLPhotoAttribute(string sName, string sValue) : base(sName, AttributeType.Photo, sValue)
		{
		}
	}

	public class FXLDateAttribute : FXLAttribute
	{
		private DateTime m_dtValue;

		/// <summary>
		/// Dates are parsed exactly in the year-month-day pattern; any other layout throws
		/// FormatException.
		/// </summary>
		public FXLDateAttribute(string sName, string sValue) : this(sName, AttributeType.Date, sValue, "yyyy-MM-dd")
		{
		}

		protected FXLDateAttribute(string sName, AttributeType eType, string sValue, string sFormat) : base(sName, eType)
		{
			if (sValue != null)
				m_dtValue = DateTime.ParseExact(sValue, sFormat, CultureInfo.InvariantCulture);
		}

		public DateTime GetUserValue()
		{
			return m_dtValue;
		}
	}

	public class FXLTimeAttribute : FXLDateAttribute
	{
		/// <summary>
		/// A time is held in a DateTime, so callers read its TimeOfDay; "14:30" gives 14 hours 30
		/// minutes.
		/// </summary>
		public FXLTimeAttribute(string sName, string sValue) : base(sName, AttributeType.Time, sValue, "HH:mm")
		{
		}
	}
}

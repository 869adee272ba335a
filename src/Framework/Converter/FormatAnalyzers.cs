using System;
using System.Globalization;

namespace Brimeto.SCS900.Framework.Converter
{
	//==========================================================================
	//
	// Class NumberFormatAnalyzer
	//
	// Description:
	// Formats a number in fixed point, in the invariant culture.
	//
	//==========================================================================
	public class NumberFormatAnalyzer
	{
		public string ToString(double value, int decimals)
		{
			// Fixed point with the given number of digits after the point, rounding as needed: 1.5
			// with 2 gives "1.50". The invariant culture keeps the separator a dot on any machine.
			return value.ToString("F" + decimals, CultureInfo.InvariantCulture);
		}
	}

	//==========================================================================
	//
	// Class DateFormatAnalyzer
	//
	// Description:
	// Formats a date with its pattern, in the invariant culture.
	//
	//==========================================================================
	public class DateFormatAnalyzer
	{
		/// <summary>
		/// Fixed at construction, so one instance formats every value alike.
		/// </summary>
		private string m_sPattern;

		public DateFormatAnalyzer(string sPattern)
		{
			m_sPattern = sPattern;
		}

		public string ToString(DateTime value)
		{
			// In the invariant culture MMM gives English month abbreviations, whatever the
			// machine's culture.
			return value.ToString(m_sPattern, CultureInfo.InvariantCulture);
		}
	}

	//==========================================================================
	//
	// Class TimeFormatAnalyzer
	//
	// Description:
	// Formats a time of day with its pattern, in the invariant culture.
	//
	//==========================================================================
	public class TimeFormatAnalyzer : DateFormatAnalyzer
	{
		/// <summary>
		/// A time is a DateTime whose date part a time-only pattern such as "HH:mm" leaves out.
		/// </summary>
		public TimeFormatAnalyzer(string sPattern) : base(sPattern)
		{
		}
	}
}

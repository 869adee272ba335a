/*
 * Hands out formatters for numbers, dates and times through one shared instance. Each call builds
 * a new formatter, with the date pattern "d MMM yyyy" and the time pattern "HH:mm", both in the
 * invariant culture.
 */
namespace Brimeto.SCS900.Framework.Converter
{
	public enum DoubleFormatTypes
	{
		DecimalFormat
	}

	public enum DateFormatTypes
	{
		MediumDateFormat
	}

	public enum TimeFormatTypes
	{
		ShortTimeFormat
	}

	//==========================================================================
	//
	// Class Formatters
	//
	// Description:
	// Gives the formatter of each kind of value for the format type asked.
	//
	//==========================================================================
	public class Formatters
	{
		private static Formatters s_instance = new Formatters();

		public static Formatters Instance
		{
			get { return s_instance; }
		}

		/// <summary>
		/// The decimals are not chosen here: the caller passes them to ToString, so 1.5 with 2
		/// decimals gives "1.50".
		/// </summary>
		public NumberFormatAnalyzer GetDoubleFormatter(DoubleFormatTypes eType)
		{
			return new NumberFormatAnalyzer();
		}

		public DateFormatAnalyzer GetDateFormatter(DateFormatTypes eType)
		{
			return new DateFormatAnalyzer("d MMM yyyy");
		}

		public TimeFormatAnalyzer GetTimeFormatter(TimeFormatTypes eType)
		{
			return new TimeFormatAnalyzer("HH:mm");
		}
	}
}

using System;
using ASPNetPortal;
using System.Globalization;
using Ixleria.Torlafen.Contacts.Support;
namespace Ixleria.Torlafen.Activities.Shared
{
	/// <summary>
	/// Contains shared functions related to date and time.
	/// </summary>
	public class DateTimeFunctions
	{
		/// <summary>
		/// Returns monday of week, for specified date in it.
		/// </summary>
		/// <param name="DayInWeek">Any day in week</param>
		/// <returns>Monday of week</returns>
		public static DateTime GetMonday(DateTime DayInWeek)
		{
			DateTime result;
			// Weeks run Monday to Sunday: Sunday goes back six days, not forward one.
			if (DayInWeek.DayOfWeek != DayOfWeek.Monday)
			{
				int daysToAdd = 0;
				switch(DayInWeek.DayOfWeek)
				{
					case DayOfWeek.Tuesday: daysToAdd = -1;	break;
					case DayOfWeek.Wednesday: daysToAdd = -2;	break;
					case DayOfWeek.Thursday: daysToAdd = -3;	break;
					case DayOfWeek.Friday: daysToAdd = -4;	break;
					case DayOfWeek.Saturday: daysToAdd = -5;	break;
					case DayOfWeek.Sunday: daysToAdd = -6;	break;
				}
				result = DayInWeek.AddDays(daysToAdd);
				// Drops the time of day, so the result is always midnight of that Monday.
				result = new DateTime(result.Year,result.Month,result.Day);
			}
			else
				result = new DateTime(DayInWeek.Year,DayInWeek.Month,DayInWeek.Day);
			return result;
		}

		/// <summary>
		/// Returns name of day for specified day. In any language.
		/// </summary>
		/// <param name="Day">day</param>
		/// <param name="Format">desired format</param>
		/// <returns>name of day (in language, specified in Core.config)</returns>
		public static string GetFullDayName(DateTime Day, string Format)
		{
			string Culture = Functions.GetStringFromAppSettings("DefaultCulture");
			// Culture name comes from the DefaultCulture app setting; CreateSpecificCulture turns
			// a neutral name like "de" into a specific culture.
			return Day.ToString(Format,CultureInfo.CreateSpecificCulture(Culture));
		}
		/// <summary>
		/// Converts date to string value, safe for using in querystring (on any locale).
		/// </summary>
		/// <param name="d">Date time to convert</param>
		/// <returns>Converted string value</returns>
		public static string GetDateForQuerystring(DateTime d)
		{
			return d.ToString("yyyyMMdd");
		}
		/// <summary>
		/// Converts date from string formatted as in function <see cref="GetDateForQuerystring"/> to datetime value.
		/// </summary>
		/// <param name="s">string to convert from</param>
		/// <returns></returns>
		public static DateTime GetDateFromQuerystring(string s)
		{
			try
			{
				// Expects exactly the yyyyMMdd layout; characters past the eighth are ignored.
				int year = int.Parse(s.Substring(0, 4));
				int month = int.Parse(s.Substring(4,2));
				int day = int.Parse(s.Substring(6,2));
				return new DateTime(year,month,day);
			}
			catch
			{
				// Any malformed or too-short input yields the current date and time, not midnight.
				return DateTime.Now;
			}
		}
		/// <summary>
		/// Converts any date and time string representation to <see cref="NullableDateTime"/> representation.
		/// </summary>
		/// <param name="DateString">date string</param>
		/// <returns>Converted null-aware datetime object</returns>
		public static NullableDateTime GetDateFromString2(string DateString)
		{
			NullableDateTime date = GetDateFromString(DateString);
			// Turns the null returned for an empty string into NullableDateTime.Null, so callers
			// get an object instead of null.
			if (date == null)
			{
				return NullableDateTime.Null;
			}
			else
			{
				return new NullableDateTime(date.GetDateTime);
			}
		}
		/// <summary>
		/// Converts any date and time string representation to datetime object.
		/// </summary>
		/// <param name="DateString">Date as string</param>
		/// <returns>Converted datetime object</returns>
		public static NullableDateTime GetDateFromString(string DateString)
		{
			if (DateString == string.Empty)
				return null;
			DateTime FromDate = DateTime.MaxValue;
			try
			{
				FromDate = DateTime.Parse(DateString);
			}
			catch (FormatException)
			{
				// Fallback for strings DateTime.Parse rejects. Any part left out is taken from
				// today.
				DateTime today = DateTime.Now;
				string day = today.Day.ToString();
				string month = today.Month.ToString();
				string year = today.Year.ToString();
				string[] parts;
				string datepart;

				// Only the text before the first space is used, so a time part is ignored.
				datepart = DateString.Split(' ')[0];
				parts = datepart.Split('.');
				if(parts.Length == 1)
				{
					// Without dots the order is month/day/year: "3/5" is 5 March of the current
					// year.
					parts = datepart.Split('/');
					if(parts.Length > 0)
					{
						month = parts[0];
					}
					if(parts.Length > 1)
					{
						day = parts[1];
					}
					if(parts.Length > 2)
					{
						year = parts[2];
					}
				}
				else
				{
					// With dots the order is day.month.year: "5.3" is 5 March of the current year.
					if(parts.Length > 0)
					{
						day = parts[0];
					}
					if(parts.Length > 1)
					{
						month = parts[1];
					}
					if(parts.Length > 2)
					{
						year = parts[2];
					}
				}
				FromDate = new DateTime(
					int.Parse(year.Trim()),
					int.Parse(month.Trim()),
					int.Parse(day.Trim())
					);
			}
			// A parsed value equal to DateTime.MaxValue is returned as an empty NullableDateTime.
			if (FromDate != DateTime.MaxValue)
				return new NullableDateTime(FromDate);
			else
				return new NullableDateTime("");
		}

		public static DateTime RoundMinutes(DateTime date, int interval)
		{
			int minutes = date.Minute;
			// Always moves to the next boundary, even from one: with interval 15, 10:07 becomes
			// 10:15 and 10:15 becomes 10:30. 10:50 becomes 11:00. Seconds are dropped, and an
			// interval of 0 throws DivideByZeroException.
			return date.Date.AddHours(date.Hour).AddMinutes((minutes / interval + 1) * interval);
		}
	}
}

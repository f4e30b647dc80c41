using System;
using System.Collections;
using System.Data;
using System.Xml.Serialization;
using Ixleria.Torlafen.Activities.Entities;

namespace TALTERIA.CRM.Activities.Entities
{
	/// <summary>
	/// When a repeating activity recurs, in the terms of Outlook's recurrence pattern (stored in
	/// the REC_ columns of the activity).
	/// </summary>
	[Serializable]
	[XmlTypeAttribute(Namespace = "http://talteria.com/webservices/")]
	public class RecurrencePattern
	{
		/// <summary>
		/// Defaults: no recurrence, interval 1, no end, starting today at midnight.
		/// </summary>
		private ERecurrenceType recurrenceType = ERecurrenceType.Empty;
		private EDayOfWeek dayOfWeekMask = EDayOfWeek.Empty;
		private int dayOfMonth;
		private int monthOfYear;
		private int instance;
		private int interval = 1;
		private bool noEndDate = true;
		private bool regenerate;
		private DateTime patternStart = DateTime.Today;
		private bool patternEndIsNull = true;
		private DateTime patternEndDT;

		public ERecurrenceType RecurrenceType { get { return recurrenceType; } set { recurrenceType = value; } }
		public EDayOfWeek DayOfWeekMask { get { return dayOfWeekMask; } set { dayOfWeekMask = value; } }
		public int DayOfMonth { get { return dayOfMonth; } set { dayOfMonth = value; } }
		public int MonthOfYear { get { return monthOfYear; } set { monthOfYear = value; } }
		/// <summary>
		/// Which weekday of the month for MonthNth/YearNth: 1 to 4, 5 = the last.
		/// </summary>
		public int Instance { get { return instance; } set { instance = value; } }
		/// <summary>
		/// Every how many days, weeks, months (for the yearly kinds: months, 12 = every year).
		/// </summary>
		public int Interval { get { return interval; } set { interval = value; } }
		public bool NoEndDate { get { return noEndDate; } set { noEndDate = value; } }
		public bool Regenerate { get { return regenerate; } set { regenerate = value; } }
		public DateTime PatternStart { get { return patternStart; } set { patternStart = value; } }
		public bool PatternEndIsNull { get { return patternEndIsNull; } set { patternEndIsNull = value; } }
		public DateTime PatternEndDT { get { return patternEndDT; } set { patternEndDT = value; } }

		/// <summary>
		/// The days (at the pattern start's time of day) from firstDate to lastDate on which the
		/// activity recurs, in order.
		/// </summary>
		public ArrayList GetOccurrencesInInterval(DateTime firstDate, DateTime lastDate)
		{
			ArrayList occurrences = new ArrayList();
			if (recurrenceType == ERecurrenceType.Empty)
				return occurrences;
			// Clamped to the pattern start, so no day before it is counted. Both bounds are whole
			// days, so lastDate's own day is included whatever its time.
			DateTime day = firstDate.Date < patternStart.Date ? patternStart.Date : firstDate.Date;
			DateTime end = lastDate.Date;
			// An end date only shortens the range when NoEndDate is false and an end is set.
			if (!noEndDate && !patternEndIsNull && patternEndDT.Date < end)
				end = patternEndDT.Date;
			// Tests every day in turn, so the cost grows with the length of the range rather than
			// with the number of occurrences.
			for (; day <= end; day = day.AddDays(1))
				if (OccursOn(day))
					occurrences.Add(day.Add(patternStart.TimeOfDay));
			return occurrences;
		}

		private bool OccursOn(DateTime day)
		{
			// An interval of 0 or less counts as 1, which also keeps the modulo below from
			// dividing by zero.
			int every = interval < 1 ? 1 : interval;
			DateTime start = patternStart.Date;
			// Calendar months between start and day, whatever the days: from the 31st of one month
			// to the 1st of the next counts 1.
			int months = (day.Year - start.Year) * 12 + day.Month - start.Month;
			switch (recurrenceType)
			{
				case ERecurrenceType.Daily:
					// With interval 3, days 0, 3, 6 and so on after the start match.
					return (day - start).Days % every == 0;
				case ERecurrenceType.Weekly:
					// Adds the start's offset from Monday (Monday 0 to Sunday 6), so weeks run
					// Monday to Sunday. A Sunday start falls in week 0 and the following Monday in
					// week 1.
					int weeks = ((day - start).Days + ((int)start.DayOfWeek + 6) % 7) / 7;
					return weeks % every == 0 && IsWeekdayInMask(day, start);
				case ERecurrenceType.Monthly:
					// A day of month past the month's end falls on the last day, so 31 gives the
					// 30th in a 30-day month. 0 means the start's day.
					return months % every == 0 && day.Day == Math.Min(dayOfMonth < 1 ? start.Day : dayOfMonth, DateTime.DaysInMonth(day.Year, day.Month));
				case ERecurrenceType.MonthNth:
					return months % every == 0 && IsNthWeekday(day, start);
				case ERecurrenceType.Yearly:
					// Intervals under 12 are raised to 12, so yearly kinds recur at least a year
					// apart. The month must equal MonthOfYear, or the start's month when that is
					// 0.
					return day.Month == (monthOfYear < 1 ? start.Month : monthOfYear) && months % Math.Max(every, 12) == 0
						&& day.Day == Math.Min(dayOfMonth < 1 ? start.Day : dayOfMonth, DateTime.DaysInMonth(day.Year, day.Month));
				case ERecurrenceType.YearNth:
					return day.Month == (monthOfYear < 1 ? start.Month : monthOfYear) && months % Math.Max(every, 12) == 0 && IsNthWeekday(day, start);
			}
			return false;
		}

		private bool IsWeekdayInMask(DateTime day, DateTime start)
		{
			// Bit n stands for DayOfWeek n, so Sunday is bit 0. An empty mask falls back to the
			// start's weekday.
			int mask = dayOfWeekMask == EDayOfWeek.Empty ? 1 << (int)start.DayOfWeek : (int)dayOfWeekMask;
			return (mask & (1 << (int)day.DayOfWeek)) != 0;
		}

		private bool IsNthWeekday(DateTime day, DateTime start)
		{
			if (!IsWeekdayInMask(day, start))
				return false;
			// 5 or more means the last such weekday, which has no same weekday a week later in its
			// month.
			if (instance >= 5)
				return day.AddDays(7).Month != day.Month;
			// Days 1 to 7 are instance 1, days 8 to 14 instance 2, and so on. 0 or less counts as
			// 1.
			return (day.Day - 1) / 7 + 1 == (instance < 1 ? 1 : instance);
		}

		/// <summary>
		/// The pattern kept in the REC_ columns of an activity row.
		/// </summary>
		public static RecurrencePattern FromDataRow(DataRow data)
		{
			RecurrencePattern pattern = new RecurrencePattern();
			// REC_RecurrenceType must not be DBNull. Other null numbers read as 0, null flags as
			// false, and a null start keeps today.
			pattern.recurrenceType = (ERecurrenceType)Convert.ToInt32(data["REC_RecurrenceType"]);
			pattern.dayOfWeekMask = (EDayOfWeek)ColumnInt(data, "REC_DayOfWeekMask");
			pattern.dayOfMonth = ColumnInt(data, "REC_DayOfMonth");
			pattern.monthOfYear = ColumnInt(data, "REC_MonthOfYear");
			pattern.instance = ColumnInt(data, "REC_Instance");
			// A null interval reads as 0, which OccursOn treats as 1.
			pattern.interval = ColumnInt(data, "REC_Interval");
			pattern.noEndDate = data["REC_NoEndDate"] != DBNull.Value && Convert.ToBoolean(data["REC_NoEndDate"]);
			pattern.regenerate = data["REC_Regenerate"] != DBNull.Value && Convert.ToBoolean(data["REC_Regenerate"]);
			if (data["REC_PatternStart"] != DBNull.Value)
				pattern.patternStart = (DateTime)data["REC_PatternStart"];
			pattern.patternEndIsNull = data["REC_PatternEnd"] == DBNull.Value;
			if (!pattern.patternEndIsNull)
				pattern.patternEndDT = (DateTime)data["REC_PatternEnd"];
			return pattern;
		}

		private static int ColumnInt(DataRow data, string column)
		{
			return data[column] == DBNull.Value ? 0 : Convert.ToInt32(data[column]);
		}

		/// <summary>
		/// The pattern that a repetition type (daily ... yearly) from the first occurrence to the
		/// last one means.
		/// </summary>
		public static RecurrencePattern FromRepeatable(IRepeatable repeatable)
		{
			RecurrencePattern pattern = new RecurrencePattern();
			DateTime first = repeatable.FirstOccurrence;
			// The start keeps FirstOccurrence's time of day, and every occurrence reuses it.
			pattern.patternStart = first;
			pattern.dayOfMonth = first.Day;
			pattern.monthOfYear = first.Month;
			pattern.dayOfWeekMask = (EDayOfWeek)(1 << (int)first.DayOfWeek);
			switch (repeatable.RepetitionType)
			{
				case RepeatableActivity.Types.Daily: pattern.recurrenceType = ERecurrenceType.Daily; break;
				case RepeatableActivity.Types.Weekly: pattern.recurrenceType = ERecurrenceType.Weekly; break;
				case RepeatableActivity.Types.Monthly: pattern.recurrenceType = ERecurrenceType.Monthly; break;
				// Quarterly becomes monthly every 3 months. Every type not listed becomes yearly
				// with interval 12.
				case RepeatableActivity.Types.Quarterly: pattern.recurrenceType = ERecurrenceType.Monthly; pattern.interval = 3; break;
				default: pattern.recurrenceType = ERecurrenceType.Yearly; pattern.interval = 12; break;
			}
			// A null LastOccurrence means no end. Otherwise it bounds GetOccurrencesInInterval.
			pattern.noEndDate = repeatable.LastOccurrence.IsNull;
			pattern.patternEndIsNull = repeatable.LastOccurrence.IsNull;
			if (!pattern.patternEndIsNull)
				pattern.patternEndDT = repeatable.LastOccurrence.GetDateTime;
			return pattern;
		}
	}
}

using System;

namespace Ixleria.Torlafen.Activities.Shared
{
	/// <summary>
	/// Time spans of the calendar views.
	/// </summary>
	public class DateTimeIntervals
	{
		/// <summary>
		/// The day of the date: from its midnight to the next midnight.
		/// </summary>
		public static void GetTimeIntervalForDay(DateTime date, out DateTime dateFrom, out DateTime dateTo)
		{
			dateFrom = date.Date;
			dateTo = dateFrom.AddDays(1);
		}

		/// <summary>
		/// The week (Monday to Sunday) of the date: from Monday's midnight to Sunday's last moment
		/// (the week's callers expand repeated events up to it, the day's caller cuts its own end).
		/// </summary>
		public static void GetTimeIntervalForWeek(DateTime date, out DateTime dateFrom, out DateTime dateTo)
		{
			int daysFromMonday = ((int)date.DayOfWeek + 6) % 7;
			dateFrom = date.Date.AddDays(-daysFromMonday);
			dateTo = dateFrom.AddDays(7).AddMilliseconds(-1);
		}
	}
}

using System;
using System.Data;
using Ixleria.Core.Types;

namespace Pharma.Entities
{
	/// <summary>
	/// A doctor's working hours Monday to Friday (LabourDays order): two shifts and the optimal
	/// visiting window per day, read from the columns MondayFrom1, MondayTo1, MondayFrom2,
	/// MondayTo2, MondayOptimalFrom, MondayOptimalTo ... (the names SaveLabourHours sends).
	/// </summary>
	public class LabourHours
	{
		protected DayLabourHours[] days = new DayLabourHours[5];

		public LabourHours()
		{
			for (int i = 0; i < days.Length; i++)
				days[i] = new DayLabourHours(TimeInterval.Empty, TimeInterval.Empty, TimeInterval.Empty);
		}

		public LabourHours(DataRow row)
		{
			for (int i = 0; i < days.Length; i++)
			{
				string day = ((LabourDays)i).ToString();
				days[i] = new DayLabourHours(Interval(row, day + "From1", day + "To1"),
					Interval(row, day + "From2", day + "To2"), Interval(row, day + "OptimalFrom", day + "OptimalTo"));
			}
		}

		private static TimeInterval Interval(DataRow row, string from, string to)
		{
			if (row[from] == DBNull.Value || row[to] == DBNull.Value)
				return TimeInterval.Empty;
			return new TimeInterval(new Time(row[from]), new Time(row[to]));
		}

		public DayLabourHours[] Days
		{
			get { return days; }
		}
	}

	/// <summary>
	/// The working hours of a doctor at one workplace (row of proc_PHARMA_GetLabourCalendar);
	/// per day the shifts as text, e.g. "08:00-12:00, 13:00-16:00".
	/// </summary>
	public class LabourHoursCalendar
	{
		private string workplace;
		private LabourHours hours;

		public LabourHoursCalendar(DataRow row)
		{
			workplace = Convert.ToString(row["Workplace"]);
			hours = new LabourHours(row);
		}

		public string Workplace { get { return workplace; } }
		public LabourHours Hours { get { return hours; } }
		public string Monday { get { return DayText(LabourDays.Monday); } }
		public string Tuesday { get { return DayText(LabourDays.Tuesday); } }
		public string Wednesday { get { return DayText(LabourDays.Wednesday); } }
		public string Thursday { get { return DayText(LabourDays.Thursday); } }
		public string Friday { get { return DayText(LabourDays.Friday); } }

		private string DayText(LabourDays day)
		{
			DayLabourHours d = hours.Days[(int)day];
			string text = IntervalText(d.Hours1);
			if (!d.Hours2.IsEmpty)
				text += (text.Length > 0 ? ", " : "") + IntervalText(d.Hours2);
			return text;
		}

		private static string IntervalText(TimeInterval interval)
		{
			return interval.IsEmpty ? "" : interval.Starts + "-" + interval.Ends;
		}
	}
}

using System;
using System.Xml.Serialization;
using TALTERIA.CRM.Activities.Entities;

namespace Ixleria.Torlafen.Activities.Entities.Outlook
{
	/// <summary>
	/// The recurrence of an Outlook item as the add-in sends it (Outlook's RecurrencePattern
	/// fields; its olRecurs... values equal ERecurrenceType).
	/// </summary>
	[XmlTypeAttribute(Namespace = "http://crmvendor.example/webservices/")]
	public class OLRecurrencePattern
	{
		public int RecurrenceType;
		public int DayOfWeekMask;
		public int DayOfMonth;
		public int MonthOfYear;
		public int Instance;
		public int Interval;
		public bool NoEndDate;
		public DateTime PatternStartDate;
		public DateTime PatternEndDate;
		public DateTime StartTime;

		/// <summary>
		/// Copies the Outlook recurrence into the CRM pattern; the pattern starts at the start
		/// date and time of the Outlook item.
		/// </summary>
		public void SetRecurenceInCRMActivity(ref RecurrencePattern pattern)
		{
			pattern.RecurrenceType = (ERecurrenceType)RecurrenceType;
			pattern.DayOfWeekMask = (EDayOfWeek)DayOfWeekMask;
			pattern.DayOfMonth = DayOfMonth;
			pattern.MonthOfYear = MonthOfYear;
			pattern.Instance = Instance;
			pattern.Interval = Interval;
			pattern.NoEndDate = NoEndDate;
			pattern.PatternStart = PatternStartDate.Date.Add(StartTime.TimeOfDay);
			pattern.PatternEndIsNull = NoEndDate;
			pattern.PatternEndDT = PatternEndDate;
		}
	}
}

using System;

namespace Ixleria.Torlafen.Activities.Entities
{
	/// <summary>
	/// One occurrence of a repeating event, as the calendar shows it.
	/// </summary>
	public partial class RepeatableEvent
	{
		private int occurrenceIndex;

		/// <summary>
		/// The occurrence of the event on the date: the event moved to that day at its own time of
		/// day, lasting as long as the event; index counts the occurrences from 0.
		/// </summary>
		public RepeatableEvent(IEvent repeatedEvent, DateTime occurrence, int index) : base(repeatedEvent, repeatedEvent.FromCRM4Outlook)
		{
			IRepeatable repeatable = repeatedEvent as IRepeatable;
			this.repeatableActivity = repeatable == null
				? new RepeatableActivity(RepeatableActivity.Types.Daily, Shared.NullableDateTime.Null, occurrence)
				: new RepeatableActivity(repeatable.RepetitionType, repeatable.LastOccurrence, repeatable.FirstOccurrence);
			if (!this.startDate.IsNull)
			{
				DateTime start = this.startDate.GetDateTime;
				DateTime newStart = occurrence.Date.Add(start.TimeOfDay);
				if (!this.finishDate.IsNull)
					this.finishDate = new Shared.NullableDateTime(newStart.Add(this.finishDate.GetDateTime - start));
				this.startDate = new Shared.NullableDateTime(newStart);
			}
			this.occurrenceIndex = index;
			this.isRepeatingActivity = true;
		}

		/// <summary>
		/// Which occurrence (from 0) this instance is.
		/// </summary>
		public int OccurrenceIndex
		{
			get { return this.occurrenceIndex; }
		}
	}
}

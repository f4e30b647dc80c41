/*
 * Models an event that repeats by extending Event with a RepeatableActivity object that holds the
 * repetition type, first occurrence and last occurrence. The IRepeatable properties read and write
 * that object directly. Every constructor first lets the base or a chained constructor fill the
 * event data, then builds the RepeatableActivity from the resulting startDate and sets
 * isRepeatingActivity to true. NormalizeInstanceData keeps that flag set, and CheckIntegrity
 * reports an error when it is not. GetOccurrencesInInterval expands the recurrence into one
 * RepeatableEvent per occurrence date.
 */
using System;
using System.Data;
using Ixleria.Torlafen.Activities.Shared;
using System.Collections;

namespace Ixleria.Torlafen.Activities.Entities{
	
	/// <summary>
	///		Encapsulates the data for event.	
	///		
	///		Also it provides a way to work with the data in the database and in the object.
	/// </summary>
	public partial class RepeatableEvent: Event, IRepeatable
	{				
		/// <summary>
		/// Holds the repetition settings, and RepetitionType, LastOccurrence and FirstOccurrence
		/// only forward to it, so every constructor must assign it before any of those properties
		/// is used.
		/// </summary>
		protected RepeatableActivity repeatableActivity;
		
		
		internal RepeatableEvent(DataRow data, bool fromCRM4Outlook): base(data, fromCRM4Outlook)
		{
			// This runs after the base constructor has loaded the row, so this.startDate is
			// already set and becomes the first occurrence, while the row supplies the repetition
			// columns.
			this.repeatableActivity = new RepeatableActivity(data, this.startDate.GetDateTime);
			this.isRepeatingActivity = true;
		}
		internal RepeatableEvent(DataRow data) : this(data, false)
		{}
		
		public RepeatableEvent(int userId) : base(userId)
		{
			// A new event defaults to daily repetition with no last occurrence (a null string
			// converted to NullableDateTime) and the current time as the first occurrence.
			this.repeatableActivity = new RepeatableActivity(RepeatableActivity.Types.Daily, (NullableDateTime)(string)null, DateTime.Now);
			this.isRepeatingActivity = true;
		}
		
		/// <summary>
		/// Creates and sets data for new instance of RepeatableEvent.
		/// </summary>
		/// <param name="_text">
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name="_publicNote">
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name="_privateNote">
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name="_activityTypeId">
		/// A <see cref="System.Int32"/>
		/// </param>
		/// <param name="_businessOpportunityId">
		/// A <see cref="System.Int32"/>
		/// </param>
		/// <param name="_customerId">
		/// A <see cref="NullableGuid"/>
		/// </param>
		/// <param name="_contactPersonId">
		/// A <see cref="NullableGuid"/>
		/// </param>
		/// <param name="_startDate">
		/// A <see cref="DateTime"/>
		/// </param>
		/// <param name="_finishDate">
		/// A <see cref="NullableDateTime"/>
		/// </param>
		/// <param name="_isWholeDayEvent">
		/// A <see cref="System.Boolean"/>
		/// </param>
		/// <param name="_displayType">
		/// A <see cref="EventDisplayTypes"/>
		/// </param>
		/// <param name="_location">
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name="_repetitionType">
		/// A <see cref="RepeatableActivity.Types"/>
		/// </param>
		/// <param name="_lastOccurrence">
		/// A <see cref="NullableDateTime"/>
		/// </param>
		protected internal RepeatableEvent(string _text, 
			string _publicNote, 
			string _privateNote,
			int _activityTypeId, 
			int _businessOpportunityId, 	
			NullableGuid _customerId, 
			NullableGuid _contactPersonId, 
		 	DateTime _startDate,
			NullableDateTime _finishDate, 
			bool _isWholeDayEvent, 
			EventDisplayTypes _displayType,
			string _location, 
			RepeatableActivity.Types _repetitionType, 
			NullableDateTime _lastOccurrence): base(_text, _publicNote, 
		                                               _privateNote, _activityTypeId, 
		                                               _businessOpportunityId, 	
		                                               _customerId, _contactPersonId, 
		                                               new NullableDateTime(_startDate),
		                                               _finishDate, _isWholeDayEvent,
		                                               _displayType, _location, 
		                                               (string)null)
		
		{
			// startDate here is the value the base built from _startDate, so the first occurrence
			// equals the event's start.
			this.repeatableActivity = new RepeatableActivity(
				_repetitionType, _lastOccurrence, this.startDate.GetDateTime);
			
			this.isRepeatingActivity = true;
		}
		
		protected internal RepeatableEvent(string _text, 
			string _publicNote, 
			string _privateNote,
			int _activityTypeId, 
			int _businessOpportunityId, 	
			NullableGuid _customerId, 
			NullableGuid _contactPersonId, 
		 	DateTime _startDate,
			NullableDateTime _finishDate, 
			bool _isWholeDayEvent, 
			EventDisplayTypes _displayType,
			string _location, 
			RepeatableActivity.Types _repetitionType, 
			NullableDateTime _lastOccurrence,
			string reminderTime): 
			this(_text, _publicNote, 
			     _privateNote, _activityTypeId, 
			     _businessOpportunityId, 	
			     _customerId, _contactPersonId, 
			     _startDate, _finishDate, 
			     _isWholeDayEvent, _displayType, 
			     _location,  _repetitionType, 
			     _lastOccurrence)

		{
			// This runs only after the chained constructor has finished, so the value given here
			// replaces whatever reminderTime held at that point.
			this.reminderTime = reminderTime;
		}
		
		public RepeatableEvent(int idOwner, string _text, 
			string _publicNote, 
			string _privateNote,
			int _activityTypeId, 
			int _businessOpportunityId, 	
			NullableGuid _customerId, 
			NullableGuid _contactPersonId, 
		 	DateTime _startDate,
			NullableDateTime _finishDate, 
			bool _isWholeDayEvent, 
			EventDisplayTypes _displayType,
			string _location, 
			RepeatableActivity.Types _repetitionType, 
			NullableDateTime _lastOccurrence): 
			this(_text, _publicNote, _privateNote, 
			     _activityTypeId, _businessOpportunityId, 	
			     _customerId, _contactPersonId, _startDate,
			     _finishDate, _isWholeDayEvent, _displayType,
			     _location, _repetitionType, _lastOccurrence)
		{
			// The owner is assigned after the whole chain has run, so it replaces any value set
			// while the event was built.
			this.OwnerId = idOwner;			
		}
		
		public RepeatableEvent(int idOwner, string _text, 
			string _publicNote, 
			string _privateNote,
			int _activityTypeId, 
			int _businessOpportunityId, 	
			NullableGuid _customerId, 
			NullableGuid _contactPersonId, 
		 	DateTime _startDate,
			NullableDateTime _finishDate, 
			bool _isWholeDayEvent, 
			EventDisplayTypes _displayType,
			string _location, 
			RepeatableActivity.Types _repetitionType, 
			NullableDateTime _lastOccurrence,
			string reminderTime)
			: this(_text, _publicNote, 
			     _privateNote, _activityTypeId, 
			     _businessOpportunityId, 	
			     _customerId, _contactPersonId, 
			     _startDate, _finishDate, 
			     _isWholeDayEvent, _displayType, 
			     _location,  _repetitionType, 
			     _lastOccurrence, reminderTime) 
		{
			// The chained reminder constructor runs first, and the owner is assigned last, in the
			// same order as the constructor above.
			this.OwnerId = idOwner;
		}
		
		public RepeatableEvent(IEvent _eventBase, 
			NullableDateTime _lastOccurrenceDate, 
			RepeatableActivity.Types _repetitionType, bool fromCRM4Outlook): base(_eventBase, fromCRM4Outlook)
		{
			// The base has already copied the start date from _eventBase, and the explicit cast to
			// DateTime turns it into the first occurrence.
			this.repeatableActivity = 
				new RepeatableActivity(_repetitionType, 
					_lastOccurrenceDate, (DateTime)this.startDate);
			
			this.isRepeatingActivity = true;
		}
		
		public RepeatableEvent(IEvent _eventBase, 
			NullableDateTime _lastOccurrenceDate, 
			RepeatableActivity.Types _repetitionType) : this(_eventBase, _lastOccurrenceDate, _repetitionType, false)
		{}
		
		protected override void NormalizeInstanceData()
		{
			// Base normalization runs first, and the flag is set back to true afterwards so it
			// survives anything the base does to it.
			base.NormalizeInstanceData();
			this.isRepeatingActivity = true;
		}
		
		protected override bool CheckIntegrity(out ArrayList integrityErrors)
		{
			bool valid = base.CheckIntegrity(out integrityErrors);

			// Every constructor and NormalizeInstanceData set this flag, so the check fails only
			// if it was cleared later; the message is appended to the list the base filled, and
			// valid becomes false even if the base passed.
			if (!this.isRepeatingActivity)
			{
				valid = false;

				integrityErrors.Add("The 'RepeatableEvent' class must have " +
					"been marked as repeating activity.");
			}

			return valid;
		}
		
		#region IRepeatableActivity Members
		public RepeatableActivity.Types RepetitionType 
		{
			get 
			{
				return this.repeatableActivity.RepetitionType;
			}
			set 
			{
				this.repeatableActivity.RepetitionType = value;
			}
		}

		public NullableDateTime LastOccurrence 
		{
			get 
			{
				return this.repeatableActivity.LastOccurrence;
			}
			set 
			{
				this.repeatableActivity.LastOccurrence = value;
			}
		}
		
		public DateTime FirstOccurrence
		{
			get
			{
				return this.repeatableActivity.FirstOccurrence;
			}
			set
			{
				this.repeatableActivity.FirstOccurrence = value;
			}
		}
		#endregion
		
		public ArrayList GetOccurrencesToDate(DateTime lastDate)
		{
			// The interval starts at the event's own start, cast from NullableDateTime to
			// DateTime, and runs to lastDate.
			return this.GetOccurrencesInInterval((DateTime) this.startDate, lastDate);
		}
		
		/// <summary>
		/// Method used in Repeatable Activity Calendar
		/// </summary>
		/// <param name="firstDate"></param>
		/// <param name="lastDate"></param>
		/// <returns>ArrayList of RepeatableEvents </returns>
		public ArrayList GetOccurrencesInInterval( DateTime firstDate, DateTime lastDate)
		{
			// Generates arraylist 
			ArrayList occurences = this.RecurrencePattern.GetOccurrencesInInterval( firstDate, lastDate);
			// One new RepeatableEvent is added per returned date, in the order the pattern gives
			// them, so no occurrences gives an empty list.
			ArrayList repeatableEvents = new ArrayList();
			// Generates repeatable event for every occurence
			int i = 0;
			foreach (DateTime nextDate in occurences)
			{
				// Each new event gets this event, its date and a running index that starts at 0,
				// so three dates get the indices 0, 1 and 2.
				repeatableEvents.Add(new RepeatableEvent((IEvent)this, nextDate, i++));
			}
		
			return repeatableEvents;
		}
		
	}//end class RepeatableEvent	
	
}//end namespace Ixleria.Torlafen.Activities.Entities

using System;
using System.Collections;
using System.Data;
using System.Globalization;
using ASPNetPortal;

using Ixleria.Torlafen.Activities.Shared;

namespace Ixleria.Torlafen.Activities.Entities
{
	/// <summary>
	/// This class provides the implementation for CRM events - a special type of activities.
	/// This class is inherited from the Activity class because the event is something special
	/// that we need to do not because we needed to store event activities, but this is just
	/// because of the modelling problem - the Event IS A Activity.
	/// The event is special activity because it has the StartTime - EndTime interval.
	/// The time or events is managed by defining events of different types (busy, not available, ...)
	/// Using this property of an event, we can easily dened the user's busy time and the
	/// time he is not available for example. Also very usefull can be the out of the office
	/// events (OOF).
	/// The event can also have the defined start and end time or it may be the whole-day event.
	/// In this case, we define only the StartDate and Enddate, but the hours and minutes properties
	/// are set to 0.
	/// Note that the start and end time of the events is used at the client application, for transaprent
	/// visual presentation. However at the client application we do not hit this class to persist the 
	/// event instance - we hit the Activity class only. The Event fetched from database throught this
	/// class however contains the StartTime and EndTime values. It is recommented that these values
	/// will be used for other Event's related operations, for example when the Extended Calendar View
	/// is used (whole-day events if IsWhole-DayEvent is true are ignored).
	/// </summary>

	[Serializable]
	public class Event : Activity, IEvent
	{
		protected bool isWholeDayEvent								= false;
		/// <summary>
		/// Busy is the default here, and the DataRow constructor uses the same value when the
		/// column is empty.
		/// </summary>
		protected EventDisplayTypes displayType						= EventDisplayTypes.Busy;
		protected string location									= null;

		/// <summary>
		/// -1 means no campaign, and -1 is also what a DBNull id_Campaign gives.
		/// </summary>
		protected int idCampaign									= -1;

        protected int idWFProc										= -1;
        protected NullableInt _idSpecialization						= null;
		protected NullableInt _idEventResult						= null;

        protected NullableInt id_DeliveryBill           = null;



		/// <summary>
		/// Indicates what the display type of the event is for the purposes of the extended calendar view.
		/// </summary>
		public enum EventDisplayTypes
		{
			/// <summary>
			/// Indicates that the event is free.
			/// </summary>
			Free = 0,
			/// <summary>
			/// Indicates that during the event the activity owner is not available.
			/// </summary>
			NotAvailable = 1,
			/// <summary>
			/// Indicates that during the event the activity owner is busy. It is the default value.
			/// </summary>
			Busy = 2,
			/// <summary>
			/// Indicates that the activity owner in on its holiday(or it's at home).
			/// </summary>
			OutOfOffice = 3,
			NonWorking = 4, Movable = 5, VIPEvent = 6, TextEvent = 7
		}

        /// <summary>
        /// This property is used to get the dictionary, which is used and send to the server, where is
        /// the template data comple.
        /// </summary>
        public System.Collections.Hashtable DataForGeneratedDocument
        {
            // Each read builds a new table. Hashtable.Add throws on a duplicate key, so every key
            // below must stay distinct. The keys are the field names the document template
            // expects.
            get
            {
                Hashtable ht = new Hashtable();

                // Activity data
                ht.Add("text", ToJavascriptString(this.Text));
                // A missing finish date becomes an empty string. Dates are formatted with the
                // current culture's short date pattern.
                ht.Add("finishDate", (this.FinishDate.IsNull ? string.Empty : this.FinishDate.GetDateTime.ToShortDateString()));
                ht.Add("customerName", ToJavascriptString(this.CustomerName));
                ht.Add("personName", ToJavascriptString(this.ContactPersonName));
                ht.Add("boName", ToJavascriptString(this.BusinessOpportunityName));
                ht.Add("activityName", ToJavascriptString(this.ActivityType.Name));
                ht.Add("createdBy", ToJavascriptString(this.CreatedByName));
                ht.Add("createdDate", this.CreatedDate.ToShortDateString());
                // Flags are written as the fixed words "ano" or "ne", not as true or false.
                ht.Add("isActive", (this.IsActive ? "ano" : "ne"));
                ht.Add("isPrivate", (this.IsPrivate ? "ano" : "ne"));
                ht.Add("isRepeating", (this.IsRepeating ? "ano" : "ne"));
                ht.Add("ownerName", ToJavascriptString(this.OwnerName));
                ht.Add("privateNote", ToJavascriptString(this.PrivateNote));
                ht.Add("publicNote", ToJavascriptString(this.PublicNote));
                // Event data
                ht.Add("location", ToJavascriptString(this.Location));

                return ht;
            }
        }

        /// <summary>
        /// A null input gives an empty string, so every text entry in the document data is
        /// non-null.
        /// </summary>
        private string ToJavascriptString(string js)
        {
            if (js == null)
                return string.Empty;
            // Backslashes must be doubled first. Otherwise the backslashes added by the quote
            // escapes below would be doubled again. For example, a'b\c becomes a\'b\\c.
            string jsres = js.Replace("\\", "\\\\");
            jsres = jsres.Replace("'", "\\'");
            jsres = jsres.Replace("\"", "\\\"");
            // The CR LF pair is replaced before the lone LF so that a Windows line break becomes
            // one \n escape instead of a raw CR followed by \n. A lone CR is left as it is.
            jsres = jsres.Replace("\r\n", "\\n");
            jsres = jsres.Replace("\n", "\\n");

            return jsres;
        }

		/// <summary>
		/// This constructor initializes the new activity instance based on the informations
		/// contained in passed DataRow.
		/// </summary>
		/// <param name="data">DataRow from which the information to initialize properties will be taken.</param>
        public Event(DataRow data, bool fromCRM4Outlook)
            : base(data, fromCRM4Outlook)
        {
            this.isWholeDayEvent = (bool)DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "IsWholeDayEvent", false);
            // The stored value is unboxed as byte, so the column must hold a byte value or the
            // cast throws. The fallback is also passed as a byte so that it unboxes the same way.
            // Any byte value is accepted here, so a value such as 7 reaches the enum unchecked and
            // is only caught by CheckIntegrity.
            this.displayType = (EventDisplayTypes)(byte)DbToBusinessTypesConverter.NormalizeDataColumnValue(data, "EventDisplayType", (byte)EventDisplayTypes.Busy);
            this.location = DbToBusinessTypesConverter.GetNullableString(data, "EventLocation");
            this._idSpecialization = (NullableInt)DbToBusinessTypesConverter.GetNullableInt(data, "id_Specialization");
            this._idEventResult = (NullableInt)DbToBusinessTypesConverter.GetNullableInt(data, "id_ActivityResult");
            this.id_DeliveryBill = (NullableInt)DbToBusinessTypesConverter.GetNullableInt(data, "id_DeliveryBill");

            // A DBNull campaign maps to -1, the same value as the field default, which is used for
            // no campaign.
            if (data["id_Campaign"] != DBNull.Value)
                this.idCampaign = int.Parse(data["id_Campaign"].ToString());
            else
                this.idCampaign = -1;

        }
        /// <summary>
        /// Rows loaded through this overload are treated as not coming from the Outlook client.
        /// </summary>
        public Event(DataRow data) : this(data,false)
        {
        }

		/// <summary>
		/// Default parameterless constructor
		/// </summary>
		public Event() : base()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="userId">Initializes the UserId property.</param>
		public Event(int userId) : base(userId)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="text">Initializes the Text property.</param>
		/// <param name="publicNote">Initializes the PublicNote property.</param>
		/// <param name="privateNote">Initializes the PrivateNote property.</param>
		/// <param name="activityTypeId">Initializes the ActivityTypeId property.</param>
		/// <param name="businessOpportunityId">Initializes the BusinessOpportunityId property.</param>
		/// <param name="customerId">Initializes the CustomerId property.</param>
		/// <param name="contactPersonId">Initializes the ContactPersonId property.</param>
		/// <param name="startDate">Initializes the StartDate.</param>
		/// <param name="finishDate">Initializes the FinishDate required for event.</param>
		/// <param name="isWholeDayEvent">Initializes the IsWholeDayEvent property.</param>
		/// <param name="displayType">Initializes the DisplayType property.</param>
		/// <param name="location">Initializes the Location property.</param>
        /// <param name="userId">Specifies the id of the user who is using this class.</param>
        public Event(string _text, string _publicNote, string _privateNote,
            int _activityTypeId, int _businessOpportunityId, NullableGuid _customerId, NullableGuid _contactPersonId,
            NullableDateTime _startDate, NullableDateTime _finishDate, bool _isWholeDayEvent,
            EventDisplayTypes _displayType, string _location, bool fromCRM4Outlook, int userId, string userName)
            : base(_text, _publicNote, _privateNote, _activityTypeId, _businessOpportunityId,
                _customerId, _contactPersonId, _startDate, _finishDate, null, fromCRM4Outlook, userId, userName)
        {
            // These values go through the property setters, so Location is normalized and
            // length-checked during construction. Events built by this constructor are never
            // marked as repeating.
            this.IsWholeDayEvent = _isWholeDayEvent;
            this.DisplayType = _displayType;
            this.Location = _location;
            this.isRepeatingActivity = false;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="text">Initializes the Text property.</param>
        /// <param name="publicNote">Initializes the PublicNote property.</param>
        /// <param name="privateNote">Initializes the PrivateNote property.</param>
        /// <param name="activityTypeId">Initializes the ActivityTypeId property.</param>
        /// <param name="businessOpportunityId">Initializes the BusinessOpportunityId property.</param>
        /// <param name="customerId">Initializes the CustomerId property.</param>
        /// <param name="contactPersonId">Initializes the ContactPersonId property.</param>
        /// <param name="startDate">Initializes the StartDate.</param>
        /// <param name="finishDate">Initializes the FinishDate required for event.</param>
        /// <param name="isWholeDayEvent">Initializes the IsWholeDayEvent property.</param>
        /// <param name="displayType">Initializes the DisplayType property.</param>
        /// <param name="location">Initializes the Location property.</param>
        /// <param name="reminderTime">Initializes the ReminderTime.</param>
        /// <param name="userId">Specifies the id of the user who is using this class.</param>
        public Event(string text, string publicNote, string privateNote,
            int activityTypeId, int businessOpportunityId, NullableGuid customerId, NullableGuid contactPersonId,
            NullableDateTime startDate, NullableDateTime finishDate, bool isWholeDayEvent,
            EventDisplayTypes displayType, string location, string reminderTime, bool fromCRM4Outlook, int userId, string userName)
            : this (text, publicNote, privateNote, activityTypeId, businessOpportunityId,
            customerId, contactPersonId, startDate, finishDate, isWholeDayEvent, displayType, location, fromCRM4Outlook, userId, userName)
        {
            // The chained constructor passes null as the reminder to the base, so the reminder is
            // set only here, after it.
            this.reminderTime = reminderTime;
        }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="text">Initializes the Text property.</param>
		/// <param name="publicNote">Initializes the PublicNote property.</param>
		/// <param name="privateNote">Initializes the PrivateNote property.</param>
		/// <param name="activityTypeId">Initializes the ActivityTypeId property.</param>
		/// <param name="businessOpportunityId">Initializes the BusinessOpportunityId property.</param>
		/// <param name="customerId">Initializes the CustomerId property.</param>
		/// <param name="contactPersonId">Initializes the ContactPersonId property.</param>
		/// <param name="startDate">Initializes the StartDate.</param>
		/// <param name="finishDate">Initializes the FinishDate required for event.</param>
		/// <param name="isWholeDayEvent">Initializes the IsWholeDayEvent property.</param>
		/// <param name="displayType">Initializes the DisplayType property.</param>
		/// <param name="location">Initializes the Location property.</param>
        /// <param name="reminderTime">Initializes the ReminderTime.</param>
		public Event (string text, string publicNote, string privateNote,
			int activityTypeId, int businessOpportunityId, NullableGuid customerId, NullableGuid contactPersonId,
			NullableDateTime startDate, NullableDateTime finishDate, bool isWholeDayEvent,
			EventDisplayTypes displayType, string location, string reminderTime) 
			: this (text, publicNote, privateNote, activityTypeId, businessOpportunityId, 
			customerId, contactPersonId, startDate, finishDate, isWholeDayEvent, displayType, location, reminderTime,false,Context.LoggedUserId, PortalSecurity.UserEmail )
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="ownerId">Initializes the OwnerId property.</param>
		/// <param name="text">Initializes the Text property.</param>
		/// <param name="publicNote">Initializes the PublicNote property.</param>
		/// <param name="privateNote">Initializes the PrivateNote property.</param>
		/// <param name="activityTypeId">Initializes the ActivityTypeId property.</param>
		/// <param name="businessOpportunityId">Initializes the BusinessOpportunityId property.</param>
		/// <param name="customerId">Initializes the CustomerId property.</param>
		/// <param name="contactPersonId">Initializes the ContactPersonId property.</param>
		/// <param name="startDate">Initializes the StartDate.</param>
		/// <param name="finishDate">Initializes the FinishDate required for event.</param>
		/// <param name="isWholeDayEvent">Initializes the IsWholeDayEvent property.</param>
		/// <param name="displayType">Initializes the DisplayType property.</param>
		/// <param name="location">Initializes the Location property.</param>
        /// <param name="reminderTime">Initializes the ReminderTime.</param>
		public Event (int ownerId, string text, string publicNote, string privateNote, 
			int activityTypeId, int businessOpportunityId, NullableGuid customerId, NullableGuid contactPersonId,
			NullableDateTime startDate, NullableDateTime finishDate, bool isWholeDayEvent,
			EventDisplayTypes displayType, string location, string reminderTime) 
			: this (text, publicNote, privateNote, activityTypeId, businessOpportunityId, 
			customerId, contactPersonId, startDate, finishDate, isWholeDayEvent, displayType, location, reminderTime)
		{
			// The owner is assigned after the chained constructors have run, so it replaces any
			// owner set during base construction.
			this.OwnerId = ownerId;
		}

		public Event (int ownerId, string text, string publicNote, string privateNote, 
			int activityTypeId, int businessOpportunityId, NullableGuid customerId, NullableGuid contactPersonId,
			NullableDateTime startDate, NullableDateTime finishDate, bool isWholeDayEvent,
			EventDisplayTypes displayType, string location)
            : this(text, publicNote, privateNote, activityTypeId, businessOpportunityId,
            customerId, contactPersonId, startDate, finishDate, isWholeDayEvent, displayType, location, false, Context.LoggedUserId, PortalSecurity.UserEmail)
		{
			this.OwnerId = ownerId;
		}
        public Event(int ownerId, string text, string publicNote, string privateNote,
            int activityTypeId, int businessOpportunityId, NullableGuid customerId, NullableGuid contactPersonId,
            NullableDateTime startDate, NullableDateTime finishDate, bool isWholeDayEvent,
            EventDisplayTypes displayType, string location, NullableInt id_DeliveryBill)
            : this(text, publicNote, privateNote, activityTypeId, businessOpportunityId,
            customerId, contactPersonId, startDate, finishDate, isWholeDayEvent, displayType, location, false, Context.LoggedUserId, PortalSecurity.UserEmail)
        {
            this.OwnerId = ownerId;
            // Only this overload sets the delivery bill id. The other constructors leave it null.
            this.id_DeliveryBill = id_DeliveryBill;
        }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="_event">A Event object to initialize the properties with.</param>
		/// <param name="fromCRM4Outlook">Specifies whether the event comes from the Outlook client.</param>
		public Event (IEvent _event, bool fromCRM4Outlook) : base(_event, fromCRM4Outlook)
		{
			this.IsWholeDayEvent = _event.IsWholeDayEvent;
			this.DisplayType = _event.DisplayType;
			this.Location = _event.Location;
			this.isRepeatingActivity = false;

            this.idWFProc = _event.IdWFProc;
            this._idSpecialization = _event.IdSpecialization;
            this._idEventResult = _event.IdEventResult;

		}

		/// <summary>
		/// This method checks the integrity of the instance's state.
		/// </summary>
		/// <param name="integrityErrors">Returns the information why the integrity
		/// of the instance's state is broken.</param>
		/// <returns>True if the integrity is not broken, false otherwise.</returns>
		protected override bool CheckIntegrity(out ArrayList integrityErrors)
		{
			// The base check runs first, so its errors come first in the list. isOK is only ever
			// lowered after that.
			bool isOK = base.CheckIntegrity (out integrityErrors);

			// The activity kind check is skipped for events coming from the Outlook client.
			if (!this.FromCRM4Outlook)
			{
				IActivityType activityType = ActivityTypes.GetItemByPrimaryKey(this.activityTypeId);
				if (activityType.ActivityKind != ActivityTypes.ActivityKinds.Event)
				{
					isOK = false;
					integrityErrors.Add("The activity type assigned to this event does not represents 'Event' activity.");
				}
			}

			// This range check catches display type values that came in through the byte cast in
			// the DataRow constructor or the setter. For example, 7 is rejected, and 0 to 3 pass.
			if ((int)this.displayType < (int)EventDisplayTypes.Free || (int)this.displayType > (int)EventDisplayTypes.TextEvent)
			{
				isOK = false;
				integrityErrors.Add("The unknown value of 'DisplayType' property.");
			}

			// At least one of the two dates is required. An event with only one of them passes
			// this check.
			if (this.startDate == null && this.finishDate == null)
			{
				isOK = false;
				integrityErrors.Add("The event must have specified either the 'StartDate' or the 'FinishDate' or both.");
			}

			return isOK;

		}

		/// <summary>
		/// Method makes an array of objects representing the events based on the data passed in the DataTable.
		/// </summary>
		/// <param name="data">DataTable to create the events' instances from.</param>
		/// <returns>Array of object representing events.</returns>
		protected internal static IEvent[] EventInstancesFromTable(DataTable data)
		{
			// The array is sized to the row count, so an empty table gives an empty array. Each
			// created instance must implement IEvent, or the cast throws.
			int i = 0;
			IEvent[] events = new IEvent [data.Rows.Count];
			foreach (DataRow dataRow in data.Rows)
				events[i++] = (IEvent)GetEventInstance(dataRow);

			return events;
		}

		/// <summary>
		/// This methods checks whether the user who instantiates the activity has sufficient
		/// rights to add a new activity of this type.
		/// </summary>
		/// <returns>True if the user has the permissions to add activity, false otherwise.</returns>
		public override bool CanUpDate ()
		{
			// This adds no event-specific rule; permission is decided by the base class.
			return base.CanUpDate();
		}

		/// <summary>
		/// Method determines if it is possible to edit this activity instance.
		/// For ordinary once occurring activities it just check whether it is disposed.
		/// Event is in the state it cannot be modified when the finish date of the event
		/// already passed and the User hasn't got ActivityType.CanModifyHistory set to true
		/// or the event is no more repeated and the last occurence was exceeded.
		/// </summary>
		/// <returns>True if the event can be edited, false otherwise.</returns>
		public override bool IsEditable()
		{
			// A repeatable event is judged by its last occurrence, not by its finish date. A
			// repeatable event with no last occurrence skips the date check. The date checks can
			// only deny editing; otherwise the base class decides.
			if (this is RepeatableEvent)
			{
				RepeatableEvent repeatableEvent = ((RepeatableEvent)this);
				if (repeatableEvent.LastOccurrence != (NullableDateTime)null)
					if (repeatableEvent.LastOccurrence.GetDateTime < DateTime.Now && !this.ActivityType.CanModifyHistory)
						return false;
			}
			else if (this.FinishDate < DateTime.Now && !this.ActivityType.CanModifyHistory)
				return false;

			return base.IsEditable ();
		}

		public bool IsWholeDayEvent
		{
			get { return this.isWholeDayEvent; }
			set { this.isWholeDayEvent = value; }
		}

		public int IdCampaign
		{
			get { return this.idCampaign; }
			set { this.idCampaign = value; }
		}

		public EventDisplayTypes DisplayType
		{
			get { return this.displayType; }
			set { this.displayType = value; }
		}
		/// <summary>
		/// This holds the maximum Location length, 512, used by the Location setter.
		/// </summary>
		public enum EventStringsMaximumLengths
		{
			Location							= 512
		}
		public string Location
		{
			get { return this.location; }
			set
			{
				// The length limit is applied to the normalized value, not to the raw input.
				string normalizedValue = StringNormalizer.NormalizeEmptyString(value);
				StringNormalizer.CheckPropertyLength (normalizedValue, "Location", (int)EventStringsMaximumLengths.Location);
				this.location = normalizedValue;
			}
		}
        public int IdWFProc
        {
            get { return this.idWFProc; }
            set { this.idWFProc = value; }
        }
        public NullableInt IdSpecialization
        {
            get { return this._idSpecialization; }
            set { this._idSpecialization = value; }
        }
		public NullableInt IdEventResult
		{
			get { return this._idEventResult; }
			set { this._idEventResult = value; }
		}

        public NullableInt Id_DeliveryBill
        {
            get { return this.id_DeliveryBill; }
            set { this.id_DeliveryBill = value; }
        }

		public override bool OccurresInDate(DateTime checkedDate)
		{
			DateTime checkedDateDayVal						= checkedDate.Date;
            DateTime startDt = this.startDate.GetDateTime;
            DateTime finishDt = this.finishDate.GetDateTime;
			DateTime eventStartDay							= startDt.Date;
			DateTime eventEndDay							= finishDt.Date;

            // The event covers a day if that day's midnight lies strictly between start and
            // finish, or if the day is the start day or the finish day. For example, with a start
            // of day 1 at 14:00 and a finish of day 3 at 09:00, days 1, 2 and 3 are true and day 4
            // is false.
            if (startDt < checkedDateDayVal && checkedDateDayVal < finishDt)
                return true;
            else if (checkedDateDayVal == eventStartDay || checkedDateDayVal == eventEndDay)
				return true;
			else
				return false;
		}

		

		/// <summary>
		/// This method determines whether the event is whole day event in the selected date.
		/// A "whole day event" in the selected date is the event which starts before the beginning
		/// of the date and ends aftert the end of the date.
		/// </summary>
		/// <param name="checkedDate">Specifies the date to check the whole day event occurance.</param>
		/// <returns>True if the event is whole day in the date, false if not.</returns>
		public bool IsWholeDayEventInDate (DateTime checkedDate)
		{
			DateTime checkedDateDayVal						= checkedDate.Date;
            DateTime startDt = this.startDate.GetDateTime;
            DateTime finishDt = this.finishDate.GetDateTime;
			DateTime eventStartDay							= startDt;
			DateTime eventEndDay							= finishDt;

			// Unlike OccurresInDate, this compares the full start and finish times, not their day
			// values. The start must be at or before midnight of the date, and the finish must be
			// strictly after 23:59:59.999 of it. For example, a start of day 1 at 00:00 and a
			// finish of day 2 at 00:00 is whole on day 1. A start of day 1 at 08:00 is not.
			if (eventStartDay <= checkedDateDayVal && checkedDateDayVal.AddDays(1).AddMilliseconds(-1) < eventEndDay)
				return true;
			else
				return false;
		}

		/// <summary>
		/// This method returns the start and end time the event relates to the vidual
		/// presentation of the day-time of the system.
		/// </summary>
		/// <param name="date">The date in which the start and end time of the event
		/// for visual presentation in the extended calendar area is fetched.</param>
		/// <param name="startTime">Returns the start time of the event for the passed Day object.</param>
		/// <param name="endTime">Returns the end time of the event for the passed Day object.</param>
		public void GetEventTimesForDate (DateTime date, out DateTime startTime, out DateTime endTime)
		{
			DateTime checkedDateDayVal						= date.Date;
			DateTime eventStartDay							= startDate.GetDateTime;
			DateTime eventEndDay							= finishDate.GetDateTime;

			// The event times are clamped to the date: start is the later of the event start and
			// midnight, and end is the earlier of the event finish and 23:59:59.999. For example,
			// with a start of day 1 at 22:00 and a finish of day 3 at 02:00, day 2 gives 00:00 to
			// 23:59:59.999. The date is not checked against the event, so for a date outside it
			// startTime can come out later than endTime.
			if (eventStartDay < checkedDateDayVal)
				startTime = checkedDateDayVal;
			else
				startTime = eventStartDay;

			checkedDateDayVal = checkedDateDayVal.AddDays(1);
			checkedDateDayVal = checkedDateDayVal.AddMilliseconds(-1);

			if (eventEndDay > checkedDateDayVal)
				endTime = checkedDateDayVal;
			else
				endTime = eventEndDay;
		}
	}
}

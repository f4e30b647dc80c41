/*
 * Holds the fields of an Outlook calendar item in a plain XML-serializable class and converts them
 * into a CRM event through SetCRMEvent. The properties are simple get/set wrappers over private
 * fields, filled one by one or through the all-fields constructor. SetCRMEvent takes the target
 * event by reference. It first picks or replaces the event object according to the recurrence
 * flag. It then copies subject, location, body, times, privacy, activity type, busy status,
 * reminder and entry id onto it.
 */
using System;
using System.Xml.Serialization;
using Ixleria.Torlafen.Activities.Entities;
using Ixleria.Torlafen.Activities.Services;
using Ixleria.Torlafen.Activities.Shared;
using TALTERIA.CRM.Activities.Entities;

namespace Ixleria.Torlafen.Activities.Entities.Outlook
{
    /// <summary>
    /// Represents an outlook event
    /// </summary>
    [XmlTypeAttribute(Namespace = "http://crmvendor.example/webservices/")]
    public class OLEvent
    {
        private string m_EntryId;
        private string m_Subject;
        private string m_Location;
        private DateTime m_Start;
        private DateTime m_End;
        private bool m_AllDayEvent;
        private int m_Duration;
        private string m_Organizer;
        private int m_Importance;
        /// <summary>
        /// Kept as a raw int; the conversion only tests it against the private value.
        /// </summary>
        private int m_Sensitivity;
        private string m_Body;
        private string m_ContactExternalId;
        /// <summary>
        /// Four values are mapped to CRM display types; any other value leaves the event's display
        /// type as it was.
        /// </summary>
        private OLBusyStatus m_BusyStatus;
        private bool m_ReminderSet;
        /// <summary>
        /// Minutes before start; the conversion stores this on the event as text.
        /// </summary>
        private int m_ReminderMinutesBeforeStart;
        private DateTime m_LastModificationTime;
        private bool m_IsRecurring;
        /// <summary>
        /// May be null; a recurring event then receives an empty, default RecurrencePattern.
        /// </summary>
        private OLRecurrencePattern m_RecurrencePattern;
        private string m_Categories;
        private string m_Contacts;
        private object m_GlobalObjectID;
        private bool m_HasCRMId;
        private int m_CRMID;
 

                     /// <summary>
        /// Gets or sets the EntryId property value.
        /// </summary>	
        public virtual string EntryId
        {
            get { return m_EntryId; }
            set { m_EntryId = value; }
        }

        /// <summary>
        /// Gets or sets the Subject property value.
        /// </summary>	
        public virtual string Subject
        {
            get { return m_Subject; }
            set { m_Subject = value; }
        }

        /// <summary>
        /// Gets or sets the Location property value.
        /// </summary>	
        public virtual string Location
        {
            get { return m_Location; }
            set { m_Location = value; }
        }

        public virtual DateTime Start
        {
            get { return m_Start; }
            set { m_Start = value; }
        }

        public virtual DateTime End
        {
            get { return m_End; }
            set { m_End = value; }
        }

        /// <summary>
        /// Gets or sets the AllDayEvent property value.
        /// </summary>	
        public virtual bool AllDayEvent
        {
            get { return m_AllDayEvent; }
            set { m_AllDayEvent = value; }
        }

        /// <summary>
        /// Gets or sets the Duration property value.
        /// </summary>	
        public virtual int Duration
        {
            get { return m_Duration; }
            set { m_Duration = value; }
        }

        /// <summary>
        /// Gets or sets the Organizer property value.
        /// </summary>	
        public virtual string Organizer
        {
            get { return m_Organizer; }
            set { m_Organizer = value; }
        }

        /// <summary>
        /// Gets or sets the Importance property value.
        /// </summary>	
        public virtual int Importance
        {
            get { return m_Importance; }
            set { m_Importance = value; }
        }

        /// <summary>
        /// Gets or sets the Sensitivity property value.
        /// </summary>	
        public virtual int Sensitivity
        {
            get { return m_Sensitivity; }
            set { m_Sensitivity = value; }
        }

        /// <summary>
        /// Gets or sets the Body property value.
        /// </summary>	
        public virtual string Body
        {
            get { return m_Body; }
            set { m_Body = value; }
        }

        /// <summary>
        /// Gets or sets the ContactExternalId property value.
        /// </summary>	
        public virtual string ContactExternalId
        {
            get { return m_ContactExternalId; }
            set { m_ContactExternalId = value; }
        }

        /// <summary>
        /// Gets or sets the BusyStatus property value.
        /// </summary>	
        public virtual OLBusyStatus BusyStatus
        {
            get { return m_BusyStatus; }
            set { m_BusyStatus = value; }
        }

        /// <summary>
        /// Gets or sets the ReminderSet property value.
        /// </summary>	
        public virtual bool ReminderSet
        {
            get { return m_ReminderSet; }
            set { m_ReminderSet = value; }
        }

        /// <summary>
        /// Gets or sets the ReminderMinutesBeforeStart property value.
        /// </summary>	
        public virtual int ReminderMinutesBeforeStart
        {
            get { return m_ReminderMinutesBeforeStart; }
            set { m_ReminderMinutesBeforeStart = value; }
        }

        /// <summary>
        /// Gets or sets the LastModificationTime property value.
        /// </summary>	
        public virtual DateTime LastModificationTime
        {
            get { return m_LastModificationTime; }
            set { m_LastModificationTime = value; }
        }

        /// <summary>
        /// Gets or sets the IsRecurring property value.
        /// </summary>	
        public virtual bool IsRecurring
        {
            get { return m_IsRecurring; }
            set { m_IsRecurring = value; }
        }

        /// <summary>
        /// Gets or sets the RecurrencePattern property value.
        /// </summary>	
        public virtual OLRecurrencePattern RecurrencePattern
        {
            get { return m_RecurrencePattern; }
            set { m_RecurrencePattern = value; }
        }

        /// <summary>
        /// Gets or sets the Categories property value.
        /// </summary>	
        public virtual string Categories
        {
            get { return m_Categories; }
            set { m_Categories = value; }
        }

        public virtual string Contacts
        {
            get { return m_Contacts; }
            set { m_Contacts = value; }
        }

        public virtual object GlobalObjectID
        {
            get { return m_GlobalObjectID; }
            set { m_GlobalObjectID = value; }
        }

        public virtual bool HasCRMId
        {
            get { return m_HasCRMId; }
            set { m_HasCRMId = value; }
        }

        public virtual int CRMID
        {
            get { return m_CRMID; }
            set { m_CRMID = value; }
        }
        #region Constructors
        /// --- Constructor ------------

        /// <summary>
        /// Class default constructor
        /// </summary>
        public OLEvent() { }

        /// <summary>
        /// Assigns every field exactly as given, with no checks, so for example an End earlier than
        /// Start is accepted.
        /// </summary>
        public OLEvent(string entryId, string subject, string location, DateTime start, DateTime end,
            bool allDayEvent, int duration, string organizer, int importance, int sensitivity,
            string body, string contactExternalId, OLBusyStatus busyStatus, bool reminderSet,
            int reminderMinutesBeforeStart, DateTime lastModificationTime, bool isRecurring,
            OLRecurrencePattern recurrencePattern, string categories, string contacts,
            object globalObjectID, bool hasCRMId, int crmID)
        {
            m_EntryId = entryId;
            m_Subject = subject;
            m_Location = location;
            m_Start = start;
            m_End = end;
            m_AllDayEvent = allDayEvent;
            m_Duration = duration;
            m_Organizer = organizer;
            m_Importance = importance;
            m_Sensitivity = sensitivity;
            m_Body = body;
            m_ContactExternalId = contactExternalId;
            m_BusyStatus = busyStatus;
            m_ReminderSet = reminderSet;
            m_ReminderMinutesBeforeStart = reminderMinutesBeforeStart;
            m_LastModificationTime = lastModificationTime;
            m_IsRecurring = isRecurring;
            m_RecurrencePattern = recurrencePattern;
            m_Categories = categories;
            m_Contacts = contacts;
            m_GlobalObjectID = globalObjectID;
            m_HasCRMId = hasCRMId;
            m_CRMID = crmID;
        }
        #endregion // Constructors
        
        
        /// <summary>
        /// The result is delivered through the ref parameter: e may be replaced by a new object, so
        /// callers must use their variable after the call, not an earlier reference. LoggedUserId
        /// is used only when a new event has to be created.
        /// </summary>
        public void SetCRMEvent(ref IEvent e, int LoggedUserId)
        {
            RepeatableEvent re;
            TALTERIA.CRM.Activities.Entities.RecurrencePattern pattern;

            if (m_IsRecurring)
            {
                if (e == null)
                {
                    // A brand-new repeatable event for the logged-in user, flagged as coming from
                    // Outlook.
                    re = new RepeatableEvent(LoggedUserId);
                    re.FromCRM4Outlook = true;  
                }
                else
                    re = new RepeatableEvent(e, (NullableDateTime)(string)null, RepeatableActivity.Types.Daily, true);

                // The pattern is always rebuilt, replacing any pattern the existing event held; it
                // stays default when the Outlook item has none.
                pattern = new TALTERIA.CRM.Activities.Entities.RecurrencePattern();
                if (m_RecurrencePattern != null)
                    m_RecurrencePattern.SetRecurenceInCRMActivity(ref pattern);

                // From here on e points to the RepeatableEvent, so every later assignment goes to
                // it.
                e = re;
                e.RecurrencePattern = pattern;
            }
            else
            {
                // Non-recurring: create a plain Event when none exists, or convert an existing
                // RepeatableEvent back into a plain Event; an existing plain Event is kept as it
                // is.
                if (e == null)
                {
                    e = new Event(LoggedUserId);
                    e.FromCRM4Outlook = true;
                }
                else
                    if (e is RepeatableEvent)
                    e = new Event(e, true);    
            }

            // Only the private sensitivity marks the event private; any other value clears
            // IsPrivate.
            e.IsPrivate = m_Sensitivity == (int)OLSensitivity.olPrivate;

            string eventTitle = this.m_Subject;
            // The subject replaces the title unless it ends with the current text. With a current
            // title of "Review", the subject "Re: Review" keeps "Review", while "Budget" replaces
            // it. A null subject or a null title always overwrites.
            if (e.Text == null || eventTitle == null || !eventTitle.EndsWith(e.Text))
                e.Text = eventTitle;
            e.Location = m_Location;


            e.PublicNote = m_Body;
            // Both dates are wrapped in NullableDateTime from plain DateTime fields, so they are
            // always set.
            e.FinishDate = new NullableDateTime(m_End);
            e.StartDate = new NullableDateTime(m_Start);           

         
            // Falls back to the Outlook event type only when the event has no type yet.
            if (e.ActivityTypeId < 1)                
                e.ActivityTypeId = (int)OLTypes.OutlookEventId;            
            
            // A category that maps to an activity type overrides the type; -1 means no match, and
            // the current type is kept.
            int activityTypeID = ActivityTypeServices.GetActivityTypeIdForCategory(m_Categories, Activity.Kinds.Event);
            if (activityTypeID != -1)
            e.ActivityTypeId = activityTypeID;
      
            string names = m_Contacts == null ? string.Empty : m_Contacts;
            e.IsWholeDayEvent = m_AllDayEvent;
            // For whole-day events the end moves back one millisecond, so an end at midnight
            // becomes 23:59:59.999 of the previous day.
            if (e.IsWholeDayEvent)
                if (!e.FinishDate.IsNull)
                    e.FinishDate = new NullableDateTime(e.FinishDate.GetDateTime.AddMilliseconds(-1));

            // There is no default branch, so unmatched busy states keep the existing display type.
            switch (m_BusyStatus)
            {                
                case OLBusyStatus.olBusy:
                    e.DisplayType = Event.EventDisplayTypes.Busy;
                    break;
                case OLBusyStatus.olFree:
                    e.DisplayType = Event.EventDisplayTypes.Free;
                    break;
                case OLBusyStatus.olOutOfOffice:
                    e.DisplayType = Event.EventDisplayTypes.OutOfOffice;
                    break;
                case OLBusyStatus.olTentative:
                    e.DisplayType = Event.EventDisplayTypes.NotAvailable;
                    break;
            }


            // Stored as a string, so 15 minutes becomes "15"; with no reminder set the field is
            // cleared to null.
            if (m_ReminderSet)
                e.ReminderTime = System.Convert.ToString(m_ReminderMinutesBeforeStart);
            else
                e.ReminderTime = null;

            // The Outlook entry id becomes the event's external id, linking the CRM record back to
            // its Outlook item.
            e.ExternalId = this.m_EntryId;
        }

        

    }
}

using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using ASPNetPortal;
using Ixleria.Torlafen.Activities.Entities;
using Ixleria.Torlafen.Activities.DataLayer;
using Ixleria.Torlafen.Activities.Shared;
using System.Runtime.InteropServices;
using TALTERIA.CRM.Core.Exceptions.Activities;
using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.Services;
using Talteria.CRM.Permission.Services;
using Talteria.CRM.Permission.Entities;

namespace Ixleria.Torlafen.Activities.Services
{
	#region Event services
    /// <summary>
	/// Represents all services available for handling the CRM for Activities event items.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class EventServices
	{
		/// <summary>
		/// Used as the trace category for every message this class writes.
		/// </summary>
		private const string className = "Ixleria.Torlafen.Activities.Services.EventServices";

        /// <summary>
        /// A direct pass-through. Unlike the other services in this class, data-layer exceptions
        /// are not wrapped here.
        /// </summary>
        public static void MoveEvent(int idEvent, DateTime startDate, DateTime finishDate )
        {
            EventDataServices.MoveEvent(idEvent, startDate, finishDate);
        }

        public static int GetWorkingHoursForDay(DateTime date)
        {
            return EventDataServices.GetWorkingHoursForDay(date);
        }
		/// <summary>
		/// Lists the events for synchronization.
		/// </summary>
		/// <param name="includeWithExternalId">Specifies whether the events with an external id are included.</param>
		/// <param name="maxAge">Specifies the maximum age.</param>
		/// <param name="idOwner">Specifies the owner id.</param>
		/// <returns>A list of the events for synchronization.</returns>
		public static IEvent[] GetAllEventsForSynchronization(bool includeWithExternalId, int maxAge, int idOwner)
		{
			try
			{
				Trace.Write("Processing the GetAllEventsForSynchronization() service.", className);

				DataSet dsEvents = EventDataServices.GetAllEventsForSynchronization(includeWithExternalId, maxAge, idOwner);
				// Only the first table is read. An empty result gives a zero-length array, not an
				// exception.
				DataRowCollection rowc = dsEvents.Tables[0].Rows;
				IEvent[] events = new IEvent[rowc.Count];

				int i = 0;
				foreach (DataRow row in rowc)
				{
					// GetEventInstance decides the concrete event type for each row.
					events[i] = Entities.Activity.GetEventInstance(row);
					i++;
				}
				return events;
			}
			catch (EventNotFoundException e)
			{
				throw e;
			}
			catch (SystemException exception)
			{
				// Every other SystemException is reported as UnableToGetEventDataException, with
				// the original kept as the inner exception.
				throw new UnableToGetEventDataException(exception);
			}
		}

		/// <summary>
		/// A direct pass-through that returns the data layer's table unchanged, with no exception
		/// wrapping.
		/// </summary>
		public static DataTable GetDateIntervalsForUserInInterval(int idUser, DateTime dateFrom, DateTime dateTo)
		{
			return EventDataServices.GetDateIntervalsForUserInInterval(idUser, dateFrom, dateTo);
		}
		
        /// <summary>
		/// Returns the event that belongs to the specified primary key.
		/// </summary>
		/// <param name="primaryKey">Specifies the primary key.</param>
		/// <returns>Returns the event that belongs to the specified primary key.</returns>
		public static IEvent GetEventByPrimaryKey(int primaryKey)
		{
			try
			{
				Trace.Write("Processing the GetEventByPrimaryKey(" + primaryKey + ") service.", className);

				// There is no empty-result check here, unlike the lookups below. Whatever the data
				// layer returns for an unknown key is handed straight to GetEventInstance.
				DataRow row = EventDataServices.GetEventByPrimaryKey(primaryKey);
				return Entities.Activity.GetEventInstance(row);
			}
			catch (SystemException exception)
			{
				throw new UnableToGetEventDataException(exception);
			}
		}
		/// <summary>
		/// Returns the event that belongs to the specified external id.
		/// </summary>
		/// <param name="externalId">Specifies the external id.</param>
		/// <returns>Returns the event that belongs to the specified external id.</returns>
		public static IEvent GetEventByExternalId(string ExternalId)
		{
			try
			{
				Trace.Write("Processing the GetEventByExternalId(" + ExternalId + ") service.", className);

				DataSet ds = EventDataServices.GetEventByExternalId(ExternalId);
				DataTable dt = ds.Tables[0];
				// Zero rows raise EventNotFoundException carrying the searched id. When several
				// rows match, only the first one is used.
				if ((dt == null) || (dt.Rows.Count == 0)) throw new EventNotFoundException(ExternalId);
				return Entities.Activity.GetEventInstance(dt.Rows[0]);
			}
			catch (EventNotFoundException e)
			{
				throw e;
			}
			catch (SystemException exception)
			{
				throw new UnableToGetEventDataException(exception);
			}
		}

        /// <summary>
		/// Returns the event that belongs to the specified delivery bill id.
		/// </summary>
		/// <param name="deliveryBillId">Specifies the delivery bill id.</param>
		/// <returns>Returns the event that belongs to the specified delivery bill id.</returns>
		public static IEvent GetEventByDeliveryBillId(int deliveryBillId)
        {
            try
            {
                Trace.Write("Processing the GetEventByDeliveryBillId(" + deliveryBillId + ") service.", className);

                DataSet ds = EventDataServices.GetEventByDeliveryBillId(deliveryBillId);
                DataTable dt = ds.Tables[0];
                // The not-found exception carries the delivery bill id, which is an int rather
                // than the string used by the external-id lookups.
                if ((dt == null) || (dt.Rows.Count == 0)) throw new EventNotFoundException(deliveryBillId);
                return Entities.Activity.GetEventInstance(dt.Rows[0]);
            }
            catch (EventNotFoundException e)
            {
                throw e;
            }
            catch (SystemException exception)
            {
                throw new UnableToGetEventDataException(exception);
            }
        }
		/// <summary>
		/// Returns the event that belongs to the specified external id.
		/// </summary>
		/// <param name="externalId">Specifies the external id.</param>
		/// <returns>Returns the event that belongs to the specified external id.</returns>
		public static IEvent GetEventByExternalIdAndContactId(string ExternalId, Guid ContactId)
		{
			try
			{
				Trace.Write("Processing the GetEventByExternalIdAndContactId(" + ExternalId + ", " + ContactId + ") service.", className);

				DataSet ds = EventDataServices.GetEventByExternalIdAndContactId(ExternalId, ContactId);
				DataTable dt = ds.Tables[0];
				// The not-found exception reports only the external id, not ContactId.
				if ((dt == null) || (dt.Rows.Count == 0)) throw new EventNotFoundException(ExternalId);
				return Entities.Activity.GetEventInstance(dt.Rows[0]);
			}
			catch (EventNotFoundException e)
			{
				throw e;
			}
			catch (SystemException exception)
			{
				throw new UnableToGetEventDataException(exception);
			}
		}

		/// <summary>
		/// Lists the events for the specified user on the specified day.
		/// </summary>
		/// <param name="userId">Specifies the user id.</param>
		/// <param name="date">Specifies the date.</param>
		/// <returns>Returns the events for the specified user for a day.</returns>
		public static IEvent[] ListEventsForDay(int userId, DateTime date)
		{
			try
			{
				Trace.Write("Processing the ListEventsForDay(" + userId + "," + date.ToLongDateString() + ") service.", className);

				DateTime dateFrom, dateTo;
				DateTimeIntervals.GetTimeIntervalForDay(date, out dateFrom, out dateTo);
				// The query uses the unadjusted end of the interval. Only the expansion below uses
				// the end trimmed by one millisecond.
				DataTable dt = EventDataServices.ListEventsForUserAndInterval(userId, dateFrom, dateTo);
				IEvent[] events = Entities.Event.EventInstancesFromTable(dt);

				// The trimmed end keeps occurrences that start exactly at the next midnight out of
				// the day's list.
				dateTo = dateTo.AddMilliseconds(-1); // Substract 1 milisecond - one complete day spans from midnight to a millisecond before midnight.
				events = ExpandRepeatableEventsForCalendar(events, dateFrom, dateTo);

				return events;
			}
			catch (SystemException exception)
			{
				throw new UnableToListEventsException(exception);
			}
		}
        /// <summary>
        /// Searches free time for event.
        /// </summary>
        /// <param name="userId">User id</param>
        /// <param name="date">Date to search free time for</param>
        /// <param name="interval">Length of the event in minutes</param>
        /// <param name="dateNow">Current date</param>
        /// <returns>DateTime: Start date of event with searched free time</returns>
        public static DateTime SearchFreeTimeForEvent(int userId, DateTime date, int interval, DateTime dateNow)
        {
            // This list includes the expanded occurrences of repeating events, so their time slots
            // count as taken.
            IEvent[] events = ListEventsForDay(userId, date);
            DateTime defaultStartTime;
            // When the requested day is today, the search starts from now rounded to 15 minutes.
            // On any other day it starts at 08:00 of that day.
            if (dateNow.Date.CompareTo(date.Date) == 0)
                defaultStartTime = DateTimeFunctions.RoundMinutes(dateNow, 15);
            else
                defaultStartTime = date.Date.AddHours(8);
            DateTime dateFrom = defaultStartTime;
            DateTime dateTo = defaultStartTime.AddMinutes(interval);
            DateTime returnDateTime = defaultStartTime;

            // The array is sorted in place, since it is passed by ref, before SearchTimeWhole
            // walks it.
            ActivityServices.SortArray(ref events);
            returnDateTime = ActivityServices.SearchTimeWhole(events, interval, defaultStartTime);

            return returnDateTime;
        }
		/// <summary>
		/// Lists the events for the specified user on the specified week.
		/// </summary>
		/// <param name="userId">Specifies the user id.</param>
		/// <param name="date">Specifies the date.</param>
		/// <returns>Returns the events for the specified user during the week specied by a date.</returns>
		public static IEvent[] ListEventsForWeek(int userId, DateTime date)
		{
			// Delegates with an empty activity-type array as the selection.
			return ListEventsForWeek(userId, date, new string[]{});
		}

		public static IEvent[] ListEventsForWeek(int userId, DateTime date, string[] selectedActTypes)
		{
			try
			{
				Trace.Write("Processing the ListEventsForWeek(" + userId + "," + date.ToLongDateString() + ") service.", className);

				DateTime dateFrom, dateTo;
				DateTimeIntervals.GetTimeIntervalForWeek(date, out dateFrom, out dateTo);
				DataTable dt = EventDataServices.ListEventsForUserAndInterval(userId, dateFrom, dateTo, selectedActTypes);
				IEvent[] events = Entities.Event.EventInstancesFromTable(dt);
				// Unlike ListEventsForDay, the week's end bound is passed to the expansion
				// unchanged.
				events = ExpandRepeatableEventsForCalendar(events, dateFrom, dateTo);

				return events;
			}
			catch (SystemException exception)
			{
				throw new UnableToListEventsException(exception);
			}
		}

        public static IEvent[] ListEventsForWeekInCalendar(int userId, DateTime date, bool includeEmails)
        {
            try
            {
                // The trace text reuses the ListEventsForWeek label, so entries from this method
                // look the same in the log.
                Trace.Write("Processing the ListEventsForWeek(" + userId + "," + date.ToLongDateString() + ") service.", className);

                DateTime dateFrom, dateTo;
                DateTimeIntervals.GetTimeIntervalForWeek(date, out dateFrom, out dateTo);
                DataTable dt = EventDataServices.ListEventsForUserAndIntervalInCalendar(userId, dateFrom, dateTo, includeEmails);
                IEvent[] events = Entities.Event.EventInstancesFromTable(dt);
                events = ExpandRepeatableEventsForCalendar(events, dateFrom, dateTo);

                return events;
            }
            catch (SystemException exception)
            {
                throw new UnableToListEventsException(exception);
            }
        }

		/// <summary>
		/// Creates a new event.
		/// </summary>
		/// <param name="eventData">Specifies the event data.</param>
		/// <returns>Returns the event that has been just created.</returns>
		public static IEvent CreateEvent(IEvent eventData)
		{
            // With an empty firm array the single-event branch is always taken, so the -1 campaign
            // id never reaches the data layer.
            return CreateEvent(eventData, new Guid[] { }, -1);
        }
        public static IEvent CreateEvent(IEvent eventData, Guid[] forAssignedFirmsId, int CampaignId)
		{
			try
			{
				Trace.Write("Processing the CreateEvent() service.", className);

				ArrayList integrityCheckMessages;
				// The check runs for every event, including ones with FromCRM4Outlook set. Only
				// the rejection on failure is skipped for those.
				bool dataIntegrityInOrder = eventData.NormalizeAndCheckIntegrity(out integrityCheckMessages);
                if (!eventData.FromCRM4Outlook && !dataIntegrityInOrder)
					throw new ItemIntegrityErrorException(integrityCheckMessages);
                IEvent eventOut = null;
                // The nested if/else pairs have no braces. The first else belongs to the inner
                // forAssignedFirmsId test, and the second else belongs to this IRepeatable test.
                // Adding a statement without adding braces would change which branch runs.
                if (eventData is IRepeatable)
                    if (forAssignedFirmsId.Length == 0)
                    {
                        Trace.Write("Repeatable event is created.", className);
                        // The returned wrapper follows the input: repeatable input gives a
                        // RepeatableEvent, and anything else gives an Event.
                        eventOut = new RepeatableEvent(EventDataServices.CreateEvent(eventData));
                    }
                    else
                    {
                        Trace.Write("Repeatable mass event is created.", className);
                        eventOut = new RepeatableEvent(EventDataServices.CreateEvent(eventData, forAssignedFirmsId, CampaignId));
                    }
                else
                    if (forAssignedFirmsId.Length == 0)
                    {
                        Trace.Write("Ordinary event is created.", className);
                        eventOut = new Event(EventDataServices.CreateEvent(eventData));
                    }
                    else
                    {
                        Trace.Write("Ordinary mass event is created.", className);
                        eventOut = new Event(EventDataServices.CreateEvent(eventData, forAssignedFirmsId, CampaignId));
                    }
                
                // The permission goes to the logged-in portal user, not to eventData's owner. It
                // needs the key assigned by the data layer, so it can only run after the event has
                // been stored. If this call fails, the caller gets UnableToCreateEventException
                // even though EventDataServices.CreateEvent has already returned.
                PermissionServices.SetPermission(ASPNetPortal.PortalSecurity.UserId, EnumEntityType.ACT_Event, eventOut.PrimaryKey);
                
                return eventOut;
			}

			catch (SystemException exception)
			{
				// Only failures derived from SystemException are wrapped. Exceptions from other
				// hierarchies propagate exactly as thrown.
				throw new UnableToCreateEventException(exception);
			}

		}
		/// <summary>
		/// Updates the specified event item.
		/// </summary>
		/// <param name="eventData">Specifies the event data.</param>
		/// <returns>Returns the event data that has just been updated.</returns>
		public static IEvent UpDateEvent(IEvent eventData)
		{
			try
			{
				Trace.Write("Processing the UpDateEvent() service.", className);

				ArrayList integrityCheckMessages;
				bool dataIntegrityInOrder = eventData.NormalizeAndCheckIntegrity(out integrityCheckMessages);
                if (!eventData.FromCRM4Outlook && !dataIntegrityInOrder)
					throw new ItemIntegrityErrorException(integrityCheckMessages);
				// Access and editability are judged on the stored version of the event, not on the
				// incoming data. A missing key surfaces through GetEventByPrimaryKey's own
				// exception.
				IEvent currentEvent = GetEventByPrimaryKey(eventData.PrimaryKey);
                // Items with FromCRM4Outlook set skip both the update-rights check and the
                // editability check.
                if (!eventData.FromCRM4Outlook && !currentEvent.CanUpDate())
					throw new InvalidAccessRightsException();
                if (!eventData.FromCRM4Outlook && !currentEvent.IsEditable())
					throw new ActivityNotEditableException();

				//check if ActivityType has been changed and if then are there contacs bounded for this activit
				if (currentEvent.ActivityTypeId != eventData.ActivityTypeId
					&& eventData.ActivityType.ContactsRelation == ActivityType.PropertyBehaviour.Forbidden)
				{
					// delete all contact persons that have been bounded to this activity!
					IBasicPerson[] contPers = ActivityServices.ListContactPersonsForActivity(eventData.PrimaryKey);
					foreach (IBasicPerson cp in contPers)
						ActivityServices.RemoveContactPersonFromActivity(eventData.PrimaryKey, cp.Id_Contact);
				}

				// This overwrites any ModifiedById the caller set, using Context.LoggedUserId.
				// CreateEvent takes its user from PortalSecurity.UserId instead.
				eventData.ModifiedById = Context.LoggedUserId;
				if (eventData is IRepeatable)
				{
					Trace.Write("Repeatable event is updated.", className);
					return new RepeatableEvent(EventDataServices.UpDateEvent(eventData));
				}
				else
				{
					Trace.Write("Ordinary event is updated.", className);
					return new Event(EventDataServices.UpDateEvent(eventData));
				}
			}
			catch (SystemException exception)
			{
				throw new UnableToUpDateEventException(exception);
			}
		}

        /// <summary>
        /// Checks whether the given date range conflicts with the owner's existing events, using a
        /// stored procedure.
        /// </summary>
        public static bool IsConflictInDateRange(NullableDateTime startDate, NullableDateTime finishDate, int ownerId, int idEvent)
        {
            SqlCommand cmd = new SqlCommand("proc_ACT_IsConflictInEventDateRange", Connections.Portal);
            cmd.CommandType = CommandType.StoredProcedure;
            // Null dates leave their parameters out entirely, so the procedure's own defaults
            // apply to them.
            if (!startDate.IsNull)
                cmd.Parameters.Add("@StartDate", SqlDbType.DateTime).Value = startDate.GetDateTime;
            if (!finishDate.IsNull)
                cmd.Parameters.Add("@FinishDate", SqlDbType.DateTime).Value = finishDate.GetDateTime;
            cmd.Parameters.Add("@OwnerId", SqlDbType.Int).Value = ownerId;
            // An idEvent of -1 leaves @IdEvent unset. Any other value is passed to the procedure.
            if (idEvent != -1)
                cmd.Parameters.Add("@IdEvent", SqlDbType.Int).Value = idEvent;
            // The connection is opened outside the try. If Open fails, the finally block is never
            // reached and there is nothing to close.
            cmd.Connection.Open();
            bool isConflict = false;
            try
            {
                // Convert.ToBoolean returns false for a null scalar, which is what you get when
                // the procedure returns no row. It throws for DBNull or for text that isn't "True"
                // or "False". A numeric result converts as zero meaning false and any other value
                // meaning true.
                isConflict = Convert.ToBoolean(cmd.ExecuteScalar());
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The connection is closed whether the query succeeds or throws.
                cmd.Connection.Close();
            }
            return isConflict;
        }
		/// <summary>
		/// Expands the repeatable events (<see cref="RepeatableEvent"/>) for calendar data source.
		/// </summary>
		/// <param name="events">Specifies the events.</param>
		/// <param name="startDate">Specifies the start date OR Calendar first date.</param>
		/// <param name="endDate">Specifies the end date OR Calendar last date.</param>
		/// <returns>Returns the event instances.</returns>
		public static IEvent[] ExpandRepeatableEventsForCalendar(IEvent[] events, DateTime startDate, DateTime endDate)
		{
			Trace.Write("Processing the ExpandRepeatableEventsForCalendar() service.", className);

			// The initial capacity is only a hint. The list grows as repeatable events add several
			// occurrences each.
			ArrayList expandedEvents = new ArrayList(events.Length);
			DateTime calendarDateFrom = startDate.Date;
			DateTime calendarDateTo = endDate.Date;

			foreach (IEvent currentEvent in events)
			{
				if (currentEvent is RepeatableEvent)
				{
					Trace.Write("Expanding the event primary key = '" + currentEvent.PrimaryKey + "'.", className);
					RepeatableEvent repeatableEvent = (RepeatableEvent)currentEvent;
					// Only the generated occurrences are added, never the repeatable master. A
					// repeating event with no occurrence between startDate and endDate therefore
					// disappears from the result. The full DateTime bounds are passed here, not
					// their Date parts.
					ArrayList eventsForDate = repeatableEvent.GetOccurrencesInInterval(startDate, endDate);
					expandedEvents.AddRange(eventsForDate);
				}
				else
					expandedEvents.Add(currentEvent);
			}

			IEvent[] expandedEventsArray = new IEvent[expandedEvents.Count];
			// CopyTo into a typed array throws InvalidCastException if any occurrence returned by
			// GetOccurrencesInInterval is not an IEvent.
			expandedEvents.CopyTo(expandedEventsArray);
			return expandedEventsArray;
		}

        /// <summary>
        /// Returns true when no event on the user's day, repeating occurrences included, is linked
        /// to idTask. Failures from ListEventsForDay propagate.
        /// </summary>
        public static bool ValidateDuplicateEvent(int idTask, DateTime date, int userId)
        {
            IEvent[] eventsInDay = ListEventsForDay(userId, date);
            //vrati false ak existuje udalost ktora uz bola naplanovana pre danu ulohu
            foreach (IEvent evnt in eventsInDay)
            {
                if (evnt.Regarding == idTask)
                    return false;
            }
            return true;
        }

        public static IEvent CreateEventFromTask(ITask task, DateTime maxDate)
        {
            // The target day is the later of maxDate and the task's finish date, so the event is
            // never planned before the task is due.
            NullableDateTime archMaxDate = new NullableDateTime(maxDate);
            if (task.FinishDate != null)
                if (task.FinishDate.GetDateTime.CompareTo(maxDate) > 0)
                    archMaxDate = task.FinishDate;
            // This returns null instead of throwing when the target day already has an event
            // linked to this task, so callers must check for null. The check only sees that one
            // day, so an event linked to the task on another day does not block a new one.
            if (!ValidateDuplicateEvent(task.PrimaryKey, archMaxDate.GetDateTime, task.OwnerId))
                return null;
            string startTime = "";

            IEvent archEvent = null;
            IActivityType activityType = ActivityTypeServices.GetActivityTypeByPrimaryKey(task.ActivityTypeId);
            // This is the fallback length in minutes, read from app settings. Convert.ToInt16
            // throws on non-numeric text and on values outside short range (above 32767), and such
            // a failure stops the event from being created at all.
            int duration = Convert.ToInt16(Functions.GetStringFromAppSettings("DurationEvent_for_NewEventFromTask").ToString());
            // A non-null ExpectedDuration on the task's activity type overrides the configured
            // default.
            if (!activityType.ExpectedDuration.IsNull)
                duration = activityType.ExpectedDuration.ToInt();
            // The new event takes its type from configuration, not from task.ActivityTypeId. The
            // task's own type is only used above, to pick the duration.
            int activityTypeId = Convert.ToInt16(Functions.GetStringFromAppSettings("ActivityTypeID_for_NewEventFromTask").ToString());
            // The free-slot search runs on the target day using the real current time. When that
            // day is today, the search starts from the present moment rather than from the usual
            // morning start.
            NullableDateTime startDate = new NullableDateTime(SearchFreeTimeForEvent(task.OwnerId, archMaxDate.GetDateTime.Date, duration, DateTime.Now));
            // The finish is the start plus the chosen duration. For example, a 09:15 start with a
            // 45-minute duration gives a 10:00 finish.
            NullableDateTime finishDate = new NullableDateTime(startDate.GetDateTime.AddMinutes(duration));

            IEvent newEvent = new Event(task.OwnerId,
                task.Text,
                task.PublicNote,
                task.PrivateNote,
                activityTypeId,
                task.BusinessOpportunityId,
                task.CustomerId,
                task.ContactPersonId,
                startDate,
                finishDate,
                false,
                Event.EventDisplayTypes.Busy,
                startTime);
            // ValidateDuplicateEvent finds earlier events by this link, so without it repeated
            // calls would create one event per call.
            newEvent.Regarding = task.PrimaryKey; // mark this event with primary Task
            // This goes through the public CreateEvent, so the integrity check and the
            // owner-permission grant apply here too. Any failure arrives as
            // UnableToCreateEventException.
            archEvent = EventServices.CreateEvent(newEvent);

            int roundInterval = 30;
            // The cast applies to TotalMinutes before the division, so this is integer division
            // that floors the finish time of day to a whole multiple of roundInterval. For
            // example, a finish at 14:47:50 is 887.83 minutes, cast to 887, then 887 / 30 * 30 =
            // 870, which is 14:30. Seconds are dropped, and the result never lies after the real
            // finish time.
            int mf = (int)archEvent.FinishDate.GetDateTime.TimeOfDay.TotalMinutes / roundInterval * roundInterval;
            // The reminder time is stored as text in the current culture's short time pattern, so
            // the stored form depends on the server culture.
            task.ReminderTime = archEvent.FinishDate.GetDateTime.Date.AddMinutes(mf).ToString("t");  // zaokruhlenie reminder time
            // The task is updated only after the event exists. If this update throws, the event
            // created above stays in place.
            TaskServices.UpDateTask(task);

            return archEvent;
        }

	}
	#endregion

	#region Activity services exceptions
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs while the activity data is being returned.
	/// </summary>
	public class UnableToGetActivityDataException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToGetActivityDataException(System.Exception innerException)
			: base("The activity data cannot be returned due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the DeleteActivity() execution.
	/// </summary>
	public class UnableToDeleteActivityException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToDeleteActivityException(System.Exception innerException)
			: base("The activity data cannot be deleted due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the UpDateActivity() execution.
	/// </summary>
	public class UnableToUpDateActivityException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToUpDateActivityException(System.Exception innerException)
			: base("The activity data cannot be updated due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the ListActivities() execution.
	/// </summary>
	public class UnableToListActivitiesException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToListActivitiesException(System.Exception innerException)
			: base("The activities cannot be listed due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the AddContactPersonToActivity() execution.
	/// </summary>
	public class UnableToAddContactPersonToActivityException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToAddContactPersonToActivityException(System.Exception innerException)
			: base("The contact person cannot be added to activity due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the RemoveContactPersonFromActivity() execution.
	/// </summary>
	public class UnableToRemoveContactPersonFromActivityException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToRemoveContactPersonFromActivityException(System.Exception innerException)
			: base("The contact person cannot be removed from activity due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the ListBusinessAreas() execution.
	/// </summary>
	public class UnableToListBusinessAreasException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToListBusinessAreasException(System.Exception innerException)
			: base("The business areas cannot be listed due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the LoadBusinessAreasIntoMemory() execution.
	/// </summary>
	public class UnableToLoadBusinessAreasIntoMemoryException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToLoadBusinessAreasIntoMemoryException(System.Exception innerException)
			: base("The business areas list cannot be loaded into memory due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the SortBusinessAreas() execution.
	/// </summary>
	public class UnableToSortBusinessAreasException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToSortBusinessAreasException(System.Exception innerException)
			: base("The business areas list cannot be sorted due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the GetBusinessAreaByPrimaryKey() and the
	/// GetBusinessAreaByExternalId() services execution.
	/// </summary>
	public class UnableToGetBusinessAreaDataException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToGetBusinessAreaDataException(System.Exception innerException)
			: base("The business area data cannot be read due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the ListBusinessGoals() execution.
	/// </summary>
	public class UnableToListBusinessGoalsException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToListBusinessGoalsException(System.Exception innerException)
			: base("The business goals cannot be listed due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the LoadBusinessGoalsIntoMemory() execution.
	/// </summary>
	public class UnableToLoadBusinessGoalsIntoMemoryException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToLoadBusinessGoalsIntoMemoryException(System.Exception innerException)
			: base("The business goals list cannot be loaded into memory due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the SortBusinessGoals() execution.
	/// </summary>
	public class UnableToSortBusinessGoalsException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToSortBusinessGoalsException(System.Exception innerException)
			: base("The business goals list cannot be sorted due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the GetBusinessGoalByPrimaryKey() and the
	/// GetBusinessGoalByExternalId() services execution.
	/// </summary>
	public class UnableToGetBusinessGoalDataException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToGetBusinessGoalDataException(System.Exception innerException)
			: base("The business goal data cannot be read due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the ListBusinessOpportunityPhases() execution.
	/// </summary>
	public class UnableToListBusinessOpportunityPhasesException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToListBusinessOpportunityPhasesException(System.Exception innerException)
			: base("The business opportunity phases cannot be listed due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the LoadBusinessOpportunityPhasesIntoMemory() execution.
	/// </summary>
	public class UnableToLoadBusinessOpportunityPhasesIntoMemoryException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToLoadBusinessOpportunityPhasesIntoMemoryException(System.Exception innerException)
			: base("The business opportunity phases list cannot be loaded into memory due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the SortBusinessOpportunityPhases() execution.
	/// </summary>
	public class UnableToSortBusinessOpportunityPhasesException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToSortBusinessOpportunityPhasesException(System.Exception innerException)
			: base("The business opportunity phases list cannot be sorted due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the GetBusinessOpportunityPhaseByPrimaryKey() and the
	/// GetBusinessOpportunityPhaseByExternalId() services execution.
	/// </summary>
	public class UnableToGetBusinessOpportunityPhaseDataException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToGetBusinessOpportunityPhaseDataException(System.Exception innerException)
			: base("The business opportunity phase data cannot be read due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the ListBusinessSources() execution.
	/// </summary>
	public class UnableToListBusinessSourcesException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToListBusinessSourcesException(System.Exception innerException)
			: base("The business sources cannot be listed due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the LoadBusinessSourcesIntoMemory() execution.
	/// </summary>
	public class UnableToLoadBusinessSourcesIntoMemoryException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToLoadBusinessSourcesIntoMemoryException(System.Exception innerException)
			: base("The business sources list cannot be loaded into memory due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the SortBusinessSources() execution.
	/// </summary>
	public class UnableToSortBusinessSourcesException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToSortBusinessSourcesException(System.Exception innerException)
			: base("The business sources list cannot be sorted due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the GetBusinessSourceByPrimaryKey() and the
	/// GetBusinessSourceByExternalId() services execution.
	/// </summary>
	public class UnableToGetBusinessSourceDataException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToGetBusinessSourceDataException(System.Exception innerException)
			: base("The business source data cannot be read due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the ListProducts() execution.
	/// </summary>
	public class UnableToListProductsException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToListProductsException(System.Exception innerException)
			: base("The products cannot be listed due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the LoadProductsIntoMemory() execution.
	/// </summary>
	public class UnableToLoadProductsIntoMemoryException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToLoadProductsIntoMemoryException(System.Exception innerException)
			: base("The products list cannot be loaded into memory due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the SortProducts() execution.
	/// </summary>
	public class UnableToSortProductsException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToSortProductsException(System.Exception innerException)
			: base("The products list cannot be sorted due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the GetProductByPrimaryKey() and the GetProductByExternalId()
	/// services execution.
	/// </summary>
	public class UnableToGetProductDataException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToGetProductDataException(System.Exception innerException)
			: base("The product data cannot be read due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the GetActivityTypeByPrimaryKey() execution.
	/// </summary>
	public class UnableToGetActivityTypeDataException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToGetActivityTypeDataException(System.Exception innerException)
			: base("The activity type data cannot be returned due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the DeleteActivityType() execution.
	/// </summary>
	public class UnableToDeleteActivityTypeException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToDeleteActivityTypeException(System.Exception innerException)
			: base("The activity type data cannot be deleted due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the UpDateActivityType() execution.
	/// </summary>
	public class UnableToUpDateActivityTypeException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToUpDateActivityTypeException(System.Exception innerException)
			: base("The activity type data cannot be updated due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the CreateActivityType() execution.
	/// </summary>
	public class UnableToCreateActivityTypeException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToCreateActivityTypeException(System.Exception innerException)
			: base("The new activity type cannot be created due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the ListActivityTypes() execution.
	/// </summary>
	public class UnableToListActivityTypesException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToListActivityTypesException(System.Exception innerException)
			: base("The activity types cannot be listed due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the LoadActivityTypesIntoMemory() execution.
	/// </summary>
	public class UnableToLoadActivityTypesIntoMemoryException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToLoadActivityTypesIntoMemoryException(System.Exception innerException)
			: base("The activity types list cannot be loaded into memory due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the SortActivityTypes() execution.
	/// </summary>
	public class UnableToSortActivityTypesException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToSortActivityTypesException(System.Exception innerException)
			: base("The activity types list cannot be sorted due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the GetEventByPrimaryKey() and the
	/// GetEventByExternalId() services execution.
	/// </summary>
	public class UnableToGetEventDataException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToGetEventDataException(System.Exception innerException)
			: base("The event data cannot be returned due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the UpDateEvent() execution.
	/// </summary>
	public class UnableToUpDateEventException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToUpDateEventException(System.Exception innerException)
			: base("The event data cannot be updated due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the CreateEvent() execution.
	/// </summary>
	public class UnableToCreateEventException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToCreateEventException(System.Exception innerException)
			: base("The event cannot be created due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the ListEvents... execution.
	/// </summary>
	public class UnableToListEventsException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToListEventsException(System.Exception innerException)
			: base("The events cannot be listed due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the GetTaskByPrimaryKey() and the
	/// GetTaskByExternalId() services execution.
	/// </summary>
	public class UnableToGetTaskDataException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToGetTaskDataException(System.Exception innerException)
			: base("The task data cannot be returned due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the UpDateTask() execution.
	/// </summary>
	public class UnableToUpDateTaskException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToUpDateTaskException(System.Exception innerException)
			: base("The task data cannot be updated due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the CreateTask() execution.
	/// </summary>
	public class UnableToCreateTaskException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToCreateTaskException(System.Exception innerException)
			: base("The task cannot be created due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the ListTasks() execution.
	/// </summary>
	public class UnableToListTasksException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToListTasksException(System.Exception innerException)
			: base("The tasks cannot be listed due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the CompleteTask() execution.
	/// </summary>
	public class UnableToCompleteTaskException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToCompleteTaskException(System.Exception innerException)
			: base("The task cannot be completed due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the GetBusinessOpportunityByPrimaryKey() and the
	/// GetBusinessOpportunityByExternalId() services execution.
	/// </summary>
	public class UnableToGetBusinessOpportunityDataException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToGetBusinessOpportunityDataException(System.Exception innerException)
			: base("The business opportunity data cannot be returned due to a following error:", innerException) {}
	}
	/// <summary>
	/// Represents an exception that is thrown when an unexpected problem occurs during the UpDateBusinessOpportunity() execution.
	/// </summary>
	public class UnableToUpDateBusinessOpportunityException : ServiceLayerException
	{
		/// <summary>
		/// Constructs a new instance of the exception.
		/// </summary>
		/// <param name="innerException">The exception raised by the lower tier.</param>
		public UnableToUpDateBusinessOpportunityException(System.Exception innerException)
			: base("The business opportunity cannot be updated due to a following error:", innerException) {}
	}
	#endregion

}

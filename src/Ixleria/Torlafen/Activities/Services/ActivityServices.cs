using System;
using System.Collections;
using System.Data;
using System.Diagnostics;

using TALTERIA.CRM.Core.Exceptions.Activities;
using Ixleria.Torlafen.Activities.DataLayer;
using Ixleria.Torlafen.Activities.Entities;
using Ixleria.Torlafen.Activities.Shared;

namespace Ixleria.Torlafen.Activities.Services
{
	/// <summary>
	/// Services common to all activities (events and tasks).
	/// </summary>
	public partial class ActivityServices
	{
		private const string className = "Ixleria.Torlafen.Activities.Services.ActivityServices";

		/// <summary>
		/// The activities of the rows: an event or a task by the row's ActivityKind.
		/// </summary>
		internal static IActivity[] ActivitiesFromTable(DataTable data)
		{
			IActivity[] activities = new IActivity[data.Rows.Count];
			int i = 0;
			foreach (DataRow row in data.Rows)
				activities[i++] = ActivityFromRow(row);
			return activities;
		}

		private static IActivity ActivityFromRow(DataRow row)
		{
			if (Convert.ToInt32(row["ActivityKind"]) == (int)Activity.Kinds.Task)
				return Activity.GetTaskInstance(row);
			return Activity.GetEventInstance(row);
		}

		public static IActivity GetActivityByPrimaryKey(int primaryKey)
		{
			try
			{
				Trace.Write("Processing the GetActivityByPrimaryKey(" + primaryKey + ") service.", className);
				return ActivityFromRow(ActivityDataServices.GetActivityByPrimaryKey(primaryKey));
			}
			catch (SystemException exception)
			{
				throw new UnableToGetActivityDataException(exception);
			}
		}

		public static IActivity[] ListActivitiesByFilter(ActivityFilter filter)
		{
			try
			{
				return ActivitiesFromTable(ActivityDataServices.ListActivitiesByFilter(filter));
			}
			catch (SystemException exception)
			{
				throw new UnableToListActivitiesException(exception);
			}
		}

		/// <summary>
		/// The tasks of the user that are not completed yet.
		/// </summary>
		public static IActivity[] ListAllOpenTasksForUser(int userId)
		{
			try
			{
				Trace.Write("Processing the ListAllOpenTasksForUser(" + userId + ") service.", className);
				return ActivitiesFromTable(ActivityDataServices.ListAllOpenTasksForUser(userId));
			}
			catch (SystemException exception)
			{
				throw new UnableToListActivitiesException(exception);
			}
		}

		public static IActivity[] ListActivitiesWithCustomer(Guid customerId)
		{
			try
			{
				return ActivitiesFromTable(ActivityDataServices.ListActivitiesForCustomer(customerId));
			}
			catch (SystemException exception)
			{
				throw new UnableToListActivitiesException(exception);
			}
		}

		public static IActivity[] ListActivitiesWithContactPerson(Guid contactPersonId)
		{
			try
			{
				return ActivitiesFromTable(ActivityDataServices.ListActivitiesForContactPerson(contactPersonId));
			}
			catch (SystemException exception)
			{
				throw new UnableToListActivitiesException(exception);
			}
		}

		public static void AddContactPersonToActivity(int activityId, Guid contactPersonId)
		{
			try
			{
				IActivity activity = GetActivityByPrimaryKey(activityId);
				ActivityDataServices.AddContactPersonToActivity(activityId, contactPersonId, activity.BusinessOpportunityId);
			}
			catch (SystemException exception)
			{
				throw new UnableToAddContactPersonToActivityException(exception);
			}
		}

		public static void RemoveContactPersonFromActivity(int activityId, Guid contactPersonId)
		{
			try
			{
				ActivityDataServices.RemoveContactPersonFromActivity(activityId, contactPersonId);
			}
			catch (SystemException exception)
			{
				throw new UnableToRemoveContactPersonFromActivityException(exception);
			}
		}

		/// <summary>
		/// Deletes the activity if the user may and it is still editable.
		/// </summary>
		public static void DeleteActivity(int primaryKey)
		{
			DeleteActivity(primaryKey, false);
		}

		/// <summary>
		/// Deletes the activity; withoutCheck skips the rights and editability checks (the Outlook
		/// synchronization).
		/// </summary>
		public static void DeleteActivity(int primaryKey, bool withoutCheck)
		{
			try
			{
				Trace.Write("Processing the DeleteActivity(" + primaryKey + ") service.", className);
				if (!withoutCheck)
				{
					IActivity activity = GetActivityByPrimaryKey(primaryKey);
					if (!activity.CanDelete())
						throw new InvalidAccessRightsException();
					if (!activity.IsEditable())
						throw new ActivityNotEditableException();
				}
				ActivityDataServices.DeleteActivity(primaryKey);
			}
			catch (SystemException exception)
			{
				throw new UnableToDeleteActivityException(exception);
			}
		}

		/// <summary>
		/// Deactivates the activities of a cancelled opportunity.
		/// </summary>
		public static void DisableActivitiesAfterBOCancelation(int idBusinessOpportunity)
		{
			ActivityDataServices.DisableActivitiesAfterBOCancelation(idBusinessOpportunity);
		}

		private class EventStartComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				return StartOf((IEvent)x).CompareTo(StartOf((IEvent)y));
			}
		}

		private static DateTime StartOf(IEvent e)
		{
			if (!e.StartDate.IsNull) return e.StartDate.GetDateTime;
			return e.FinishDate.IsNull ? DateTime.MinValue : e.FinishDate.GetDateTime;
		}

		/// <summary>
		/// Sorts the events by their start.
		/// </summary>
		public static void SortArray(ref IEvent[] events)
		{
			Array.Sort(events, new EventStartComparer());
		}

		/// <summary>
		/// The first start from startTime on at which an interval of the given minutes is free
		/// between the (sorted) events; whole-day and free events do not block it.
		/// </summary>
		public static DateTime SearchTimeWhole(IEvent[] events, int interval, DateTime startTime)
		{
			DateTime start = startTime;
			foreach (IEvent e in events)
			{
				if (e.IsWholeDayEvent || e.DisplayType == Event.EventDisplayTypes.Free || e.StartDate.IsNull || e.FinishDate.IsNull)
					continue;
				if (e.StartDate.GetDateTime < start.AddMinutes(interval) && e.FinishDate.GetDateTime > start)
					start = e.FinishDate.GetDateTime;
			}
			return start;
		}
	}
}

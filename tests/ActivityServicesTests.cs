using System;
using Ixleria.Torlafen.Activities.DataLayer;
using Ixleria.Torlafen.Activities.Entities;
using Ixleria.Torlafen.Activities.Services;
using Ixleria.Torlafen.Activities.Shared;
using TALTERIA.CRM.Activities.Entities;
using Xunit;
using Task = Ixleria.Torlafen.Activities.Entities.Task;

namespace Tests
{
	// The calendar and activity-type services (no page of the tree calls them) through the
	// SQL Server stand-in and MariaDB.
	public class ActivityServicesTests
	{
		// an event of the administrator on the day, from the hour to the hour
		static IEvent NewEvent(IEvent ev, string text, DateTime day, double from, double to)
		{
			// ActivityTypeId 1 is the default type for events, as asserted in the next test.
			ev.Text = text;
			ev.ActivityTypeId = 1;
			ev.IdSpecialization = NullableInt.Null;
			ev.IdEventResult = NullableInt.Null;
			ev.Id_DeliveryBill = NullableInt.Null;
			ev.StartDate = new NullableDateTime(day.AddHours(from));
			ev.FinishDate = new NullableDateTime(day.AddHours(to));
			return EventServices.CreateEvent(ev);
		}

		[Fact]
		public void TheCalendarExpandsRepeatedEventsFindsAFreeSlotReportsConflictsAndPlansATaskAsAnEvent()
		{
			int owner = BusinessOpportunityTests.SignIn();
			// a Monday far ahead with nothing else on it (a week of this run's own)
			DateTime monday = new DateTime(2031, 1, 6).AddDays(7 * new Random().Next(0, 3000));
			string text = "Porada " + Guid.NewGuid().ToString("N");
			IEvent meeting = NewEvent(new Event(owner), text, monday, 8, 9.5);
			IEvent daily = NewEvent(new RepeatableEvent(owner), text + " denně", monday, 13, 14);
			RecurrencePattern pattern = new RecurrencePattern();
			pattern.RecurrenceType = ERecurrenceType.Daily;
			pattern.PatternStart = monday.AddHours(13);
			ActivityDataServices.UpdateRecurrencePattern(daily.PrimaryKey, pattern);

			IEvent[] week = EventServices.ListEventsForWeek(owner, monday.AddDays(2));
			// The daily pattern gives one occurrence on each of the 7 days of the week that holds
			// that Wednesday.
			Assert.Equal(7, Array.FindAll(week, delegate(IEvent e) { return e.Text == text + " denně"; }).Length);
			IEvent[] day = EventServices.ListEventsForDay(owner, monday.AddDays(3));
			IEvent occurrence = Array.Find(day, delegate(IEvent e) { return e.Text == text + " denně"; });
			Assert.Equal(monday.AddDays(3).AddHours(13), occurrence.StartDate.GetDateTime);
			// The one-off meeting was on Monday, so it must not show on Thursday.
			Assert.Null(Array.Find(day, delegate(IEvent e) { return e.Text == text; }));

			// The meeting fills 8:00 to 9:30, so the first free 60 minutes start at 9:30.
			Assert.Equal(monday.AddHours(9.5), EventServices.SearchFreeTimeForEvent(owner, monday, 60, monday.AddDays(-1)));
			// 9:00 to 10:00 overlaps the meeting. Excluding the meeting's own key leaves no
			// conflict, since the daily event starts at 13:00.
			Assert.True(EventServices.IsConflictInDateRange(new NullableDateTime(monday.AddHours(9)), new NullableDateTime(monday.AddHours(10)), owner, -1));
			Assert.False(EventServices.IsConflictInDateRange(new NullableDateTime(monday.AddHours(9)), new NullableDateTime(monday.AddHours(10)), owner, meeting.PrimaryKey));
			// A Monday counts 8 working hours; the Sunday six days later counts none.
			Assert.Equal(8, EventServices.GetWorkingHoursForDay(monday));
			Assert.Equal(0, EventServices.GetWorkingHoursForDay(monday.AddDays(6)));

			// a task due that Monday gets an event at the first free hour, marked as its event, once
			ITask task = TaskServices.CreateTask(new Task(owner, text + " úkol", "", null, 3, -1, NullableGuid.Null, NullableGuid.Null,
				NullableDateTime.Null, new NullableDateTime(monday), 0, NullableDateTime.Null, NullableDateTime.Null, NullableDateTime.Null, Task.Priorities.High));
			IEvent planned = EventServices.CreateEventFromTask(task, monday);
			// The planned event takes the first free hour, 9:30 to 10:30.
			Assert.Equal(monday.AddHours(9.5), planned.StartDate.GetDateTime);
			Assert.Equal(monday.AddHours(10.5), planned.FinishDate.GetDateTime);
			Assert.Equal(task.PrimaryKey, planned.Regarding);
			// A task that already has its event gets no second one.
			Assert.Null(EventServices.CreateEventFromTask(task, monday));

			EventServices.MoveEvent(planned.PrimaryKey, monday.AddHours(15), monday.AddHours(16));
			IEvent moved = EventServices.GetEventByPrimaryKey(planned.PrimaryKey);
			Assert.Equal(monday.AddHours(15), moved.StartDate.GetDateTime);
			Assert.Equal(monday.AddHours(16), moved.FinishDate.GetDateTime);
		}

		[Fact]
		public void AnActivityTypeIsFoundForItsOutlookCategoryAndKindAndOnlyAnAdministratorChangesTypes()
		{
			BusinessOpportunityTests.SignIn();
			Assert.Equal(1001, ActivityTypeServices.GetActivityTypeIdForCategory("Událost z Outlooku", Activity.Kinds.Event));
			// The category is matched together with the kind, so asking with the task kind finds
			// nothing (-1).
			Assert.Equal(-1, ActivityTypeServices.GetActivityTypeIdForCategory("Událost z Outlooku", Activity.Kinds.Task));
			Assert.Equal("Úkol z Outlooku", ActivityTypeServices.GetActivityTypeNameById(1000));
			Assert.Equal(3, ActivityTypeServices.GetActivityDefaultByKind(Activity.Kinds.Task));
			Assert.Equal(1, ActivityTypeServices.GetActivityDefaultByKind(Activity.Kinds.Event));
			Assert.Contains(4, Array.ConvertAll(ActivityTypeServices.ListActiveActivityTypesByKind(Activity.Kinds.Event), delegate(IActivityType t) { return t.PrimaryKey; }));
			Assert.DoesNotContain(3, Array.ConvertAll(ActivityTypeServices.ListActiveActivityTypesByKind(Activity.Kinds.Event), delegate(IActivityType t) { return t.PrimaryKey; }));

			// outside an administrator's request the type stays as it is
			IActivityType training = ActivityTypeServices.GetActivityTypeByPrimaryKey(4);
			// Signed in, but not within an administrator's request: both changes throw and the
			// name is unchanged.
			Assert.ThrowsAny<Exception>(delegate { ActivityTypeServices.DeleteActivityType(4); });
			Assert.ThrowsAny<Exception>(delegate { ActivityTypeServices.UpDateActivityType(training); });
			Assert.Equal("Školení", ActivityTypeServices.GetActivityTypeNameById(4));
		}
	}
}

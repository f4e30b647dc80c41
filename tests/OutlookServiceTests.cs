using System;
using System.Text;
using System.Text.RegularExpressions;
using Ixleria.Torlafen.Activities.Entities;
using Ixleria.Torlafen.Activities.Services;
using Ixleria.Torlafen.Activities.Shared;
using Talteria.CRM.Core.Services;
using Xunit;

namespace Tests
{
	// The Outlook add-in's web service (WebService/CRM4Outlook.asmx) called over SOAP as the
	// add-in calls it, signed in as the administrator.
	[Collection("web")]
	public class OutlookServiceTests
	{
		const string Service = "WebService/CRM4Outlook.asmx";
		const string Ns = "http://talteria.example/webservices/";
		const string OlNs = "http://crmvendor.example/webservices/";
		private readonly WebSites sites;

		public OutlookServiceTests(WebSites sites)
		{
			this.sites = sites;
		}

		/// <summary>
		/// Every answer is checked for a SOAP fault here, so a failing method fails at its call and
		/// not later as an empty Result.
		/// </summary>
		string Call(string method, params string[] args)
		{
			string answer = BusinessOpportunityTests.Soap(sites.Licensed, Service, Ns, method, args);
			Assert.DoesNotContain("soap:Fault", answer);
			return answer;
		}

		/// <summary>
		/// Gives the text of the method's Result element, or "" when that element is missing or
		/// holds child elements.
		/// </summary>
		static string Result(string answer, string method)
		{
			return Regex.Match(answer, "<" + method + "Result>([^<]*)</" + method + "Result>").Groups[1].Value;
		}

		static object Scalar(string sql, object value)
		{
			return BusinessOpportunityTests.Scalar(sql, value);
		}

		[Fact]
		public void TheAddInFindsContactsCreatesAndSynchronizesActivitiesFilesAMailAndDeletesAnActivity()
		{
			int admin = UserServices.GetUserByLoginName("admin").UserID;
			Assert.Equal(admin.ToString(), Result(Call("GetLoggedUserId"), "GetLoggedUserId"));
			Assert.Equal("admin", Result(Call("GetUserEmail"), "GetUserEmail"));
			Assert.Contains("Administrator", Call("GetUserById", "id", admin.ToString()));
			Assert.Contains("<ApplicationFullName>", Call("GetVersionInfo"));
			Assert.Equal("true", Result(Call("IsOutlookSyncCompatible", "major", "5", "minor", "0", "build", "0", "revision", "0"), "IsOutlookSyncCompatible"));
			Assert.Equal("true", Result(Call("SaveEmailAsDocument"), "SaveEmailAsDocument"));
			Assert.Equal("4096", Result(Call("GetMaxRequestLengthForOutlookMail"), "GetMaxRequestLengthForOutlookMail"));
			Assert.Contains("GetFreeMailDomainsTableResult", Call("GetFreeMailDomainsTable"));

			Assert.Contains("Pekárna Novák s.r.o.", Call("FindContactsByExample", "email", "info@pekarna-novak.example", "name", ""));
			Assert.Equal("Pekárna Novák s.r.o.", Result(Call("GetNameById", "id", BusinessOpportunityTests.Firm.ToString()), "GetNameById"));
			Assert.Equal("Novák", Result(Call("GetLastNameById", "id", "3b0c5e7a-0000-4000-8000-000000000002"), "GetLastNameById"));
			Assert.Equal("1", Result(Call("GetActivityTypeIdForCategory", "categories", "Schůzka", "kind", "Event"), "GetActivityTypeIdForCategory"));
			Assert.Equal("Schůzka", Result(Call("GetActivityTypeNameById", "id", "1"), "GetActivityTypeNameById"));

			// an appointment of Outlook: created with its entry id, then found by it and synchronized
			string entry = "OL-" + Guid.NewGuid().ToString("N");
			// The event's field elements carry the namespace OlNs, while evt and the other
			// arguments stay in the service's namespace Ns.
			string ol = " xmlns=\"" + OlNs + "\"";
			string answer = BusinessOpportunityTests.SoapXml(sites.Licensed, Service, Ns, "CreateEvent",
				"<evt><EntryId" + ol + ">" + entry + "</EntryId><Subject" + ol + ">Ochutnávka " + entry + "</Subject><Location" + ol + ">Praha</Location>"
				+ "<Start" + ol + ">2027-05-03T10:00:00</Start><End" + ol + ">2027-05-03T11:30:00</End><BusyStatus" + ol + ">olOutOfOffice</BusyStatus>"
				+ "<ReminderSet" + ol + ">true</ReminderSet><ReminderMinutesBeforeStart" + ol + ">15</ReminderMinutesBeforeStart><Categories" + ol + ">Schůzka</Categories></evt>"
				+ "<outlookDate>2027-05-01T08:00:00</outlookDate><LoggedUserId>" + admin + "</LoggedUserId>");
			// "" means no id came back, so nothing was created.
			string id = Result(answer, "CreateEvent");
			Assert.NotEqual("", id);
			Assert.Equal(1, Convert.ToInt32(Scalar("SELECT ActivityTypeId FROM ACT_Activity WHERE id_Activity = @p", id)));
			Assert.Equal(3, Convert.ToInt32(Scalar("SELECT EventDisplayType FROM ACT_Activity WHERE id_Activity = @p", id)));
			Assert.Equal("15", Scalar("SELECT ReminderTime FROM ACT_Activity WHERE id_Activity = @p", id));
			// The modification date is the add-in's outlookDate, not the server's clock.
			Assert.Equal(new DateTime(2027, 5, 1, 8, 0, 0), Convert.ToDateTime(Scalar("SELECT LastModificationDate FROM ACT_Activity WHERE id_Activity = @p", id)));
			Assert.Contains("<id_Activity>" + id + "</id_Activity>", Call("GetEventByExternalId", "externalId", entry));
			// maxOldAge is set large enough that age does not exclude the event. With
			// includeWithExternalId false, events that already have an external id, like this one,
			// are left out.
			Assert.Contains("<id_Activity>" + id + "</id_Activity>", Call("GetAllEventsForSynchronization", "includeWithExternalId", "true", "maxOldAge", "3650", "loggedUserId", admin.ToString()));
			Assert.DoesNotContain("<id_Activity>" + id + "</id_Activity>", Call("GetAllEventsForSynchronization", "includeWithExternalId", "false", "maxOldAge", "3650", "loggedUserId", admin.ToString()));

			// The recurrence pattern's fields use a namespace of their own, neither Ns nor OlNs.
			string rp = " xmlns=\"http://talteria.com/webservices/\"";
			BusinessOpportunityTests.SoapXml(sites.Licensed, Service, Ns, "UpdateRecurrencePattern", "<id>" + id + "</id><rp><RecurrenceType" + rp + ">Weekly</RecurrenceType>"
				+ "<Interval" + rp + ">2</Interval><NoEndDate" + rp + ">true</NoEndDate><PatternStart" + rp + ">2027-05-03T10:00:00</PatternStart></rp><dayOfWeekMask>2</dayOfWeekMask>");
			// Weekly is stored as 1, and the day mask is stored as it was sent.
			Assert.Equal(1, Convert.ToInt32(Scalar("SELECT REC_RecurrenceType FROM ACT_Activity WHERE id_Activity = @p", id)));
			Assert.Equal(2, Convert.ToInt32(Scalar("SELECT REC_DayOfWeekMask FROM ACT_Activity WHERE id_Activity = @p", id)));
			Call("UpdateLastModificationDate", "id", id, "lastModificationTimeOutlook", "2027-05-02T09:00:00");
			Assert.Equal(new DateTime(2027, 5, 2, 9, 0, 0), Convert.ToDateTime(Scalar("SELECT LastModificationDate FROM ACT_Activity WHERE id_Activity = @p", id)));
			Call("SetPermission", "userId", admin.ToString(), "entityType", "ACT_Event", "entityId", id);
			// The entity type ACT_Event is stored as EntityType 3.
			Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM PERM_EntityPermission WHERE EntityType = 3 AND IdEntity = @p", id)));

			// a mail moved to Outlook's CRM folder is filed with the activity
			Call("AddFileToActivity", "idActivity", id, "fileInBase64", Convert.ToBase64String(Encoding.UTF8.GetBytes("From: klient")), "activityName", "Pošta " + entry, "send", "false");
			// The mail is stored as a .msg file under a year, month and Guid folder, e.g.
			// ~/uploads/2027/05/<guid>/<name>.msg.
			Assert.Matches("^~/uploads/\\d{4}/\\d{2}/[0-9a-f-]{36}/[^/]+\\.msg$", (string)Scalar("SELECT FileNameUrl FROM Documents WHERE ActivityID = @p", Convert.ToInt32(id)));

			// a task of the firm: external id given by the add-in, found by it and in the synchronization
			int owner = BusinessOpportunityTests.SignIn();
			ITask task = TaskServices.CreateTask(new Ixleria.Torlafen.Activities.Entities.Task(owner, "Zavolat " + entry, "", null, 3, -1,
				new NullableGuid(BusinessOpportunityTests.Firm), NullableGuid.Null, NullableDateTime.Null, new NullableDateTime(DateTime.Today.AddDays(1)), 0,
				NullableDateTime.Null, NullableDateTime.Null, NullableDateTime.Null, Ixleria.Torlafen.Activities.Entities.Task.Priorities.Medium));
			// The "-T" and "-E" suffixes keep the task's and the event's external ids apart from
			// the appointment's entry id.
			Call("UpdateExternalId", "id", task.PrimaryKey.ToString(), "externalId", entry + "-T");
			Assert.Contains("<id_Activity>" + task.PrimaryKey + "</id_Activity>", Call("GetTaskByExternalId", "externalId", entry + "-T"));
			Assert.Contains("<id_Activity>" + task.PrimaryKey + "</id_Activity>", Call("GetAllTasksForSynchronization", "includeWithExternalId", "true", "maxOldAge", "30", "loggedUserId", owner.ToString()));

			// an event of the firm, found by its external id and the firm
			IEvent meeting = new Event(owner);
			meeting.Text = "Návštěva " + entry;
			meeting.ActivityTypeId = 1;
			meeting.IdSpecialization = NullableInt.Null;
			meeting.IdEventResult = NullableInt.Null;
			meeting.Id_DeliveryBill = NullableInt.Null;
			meeting.CustomerId = new NullableGuid(BusinessOpportunityTests.Firm);
			meeting.StartDate = new NullableDateTime(new DateTime(2027, 5, 4, 9, 0, 0));
			meeting.FinishDate = new NullableDateTime(new DateTime(2027, 5, 4, 10, 0, 0));
			meeting = EventServices.CreateEvent(meeting);
			Call("UpdateExternalId", "id", meeting.PrimaryKey.ToString(), "externalId", entry + "-E");
			Assert.Contains("<id_Activity>" + meeting.PrimaryKey + "</id_Activity>", Call("GetEventByExternalIdAndContactId", "entryId", entry + "-E", "idContact", BusinessOpportunityTests.Firm.ToString()));
			// The same external id with another contact finds nothing, so both must match.
			Assert.DoesNotContain("<id_Activity>", Call("GetEventByExternalIdAndContactId", "entryId", entry + "-E", "idContact", "3b0c5e7a-0000-4000-8000-000000000002"));

			Call("DeleteActivity", "id", id, "withoutCheck", "true");
			Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM ACT_Activity WHERE id_Activity = @p", id)));
			// This is sent through Soap and not Call, because the answer to a CreateTask without
			// arguments is expected to be a fault.
			Assert.Contains("not completed", BusinessOpportunityTests.Soap(sites.Licensed, Service, Ns, "CreateTask"));
		}
	}
}

/*
 * These tests drive the activity pages of the licensed test host as the signed-in admin. They
 * fetch pages with WebSite.Get, post control name/value pairs back with WebSite.Post, and check
 * the outcome in the returned HTML and in direct SQL reads through Scalar. Each test builds its
 * own data and adds a fresh GUID to every text it later searches for, so rows left by earlier runs
 * or by other tests in the shared "web" collection cannot match. Seeded rows such as the firm, a
 * person's id and task type 3 come from BusinessOpportunityTests. Tasks are created directly
 * through TaskServices after BusinessOpportunityTests.SignIn, whose result serves as their owner
 * id.
 */
using System;
using System.Text.RegularExpressions;
using Ixleria.Torlafen.Activities.Entities;
using Ixleria.Torlafen.Activities.Services;
using Ixleria.Torlafen.Activities.Shared;
using Talteria.CRM.Core.Services;
using Xunit;
using Task = Ixleria.Torlafen.Activities.Entities.Task;

namespace Tests
{
	// Activity pages on the test host: training events, the new activity type page,
	// assigning persons, the activity search of the Activities tab, the CTI web service, the PDA task
	// page and the to-do window.
	[Collection("web")]
	public class ActivityPagesTests
	{
		/// <summary>
		/// The site set shared by the "web" collection; every request in this class goes to its
		/// Licensed site.
		/// </summary>
		private readonly WebSites sites;

		public ActivityPagesTests(WebSites sites)
		{
			this.sites = sites;
		}

		static object Scalar(string sql, object value)
		{
			return BusinessOpportunityTests.Scalar(sql, value);
		}

		/// <summary>
		/// Undoes HTML encoding of the body, so that assertions on Czech text match whether the
		/// page writes letters as characters or as entities.
		/// </summary>
		static string Decoded(WebSite.Page page)
		{
			return System.Net.WebUtility.HtmlDecode(page.Body);
		}

		[Fact]
		public void ATrainingIsCreatedGivenAnAttendeeWhoIsTakenOffAgainFoundAndDeleted()
		{
			// The GUID suffix makes the subject unique, so the lookup by Text = @p below can only
			// find this run's training.
			string subject = "Školení obsluhy " + Guid.NewGuid().ToString("N");
			WebSite.Page list = sites.Licensed.Get("DesktopModules/Activities/EventTrainingList.aspx", "admin");
			// Image buttons post their click coordinates as name.x and name.y, so both fields are
			// needed for the server to see the click. The answer is the editor opened with type=4,
			// which is the ActivityTypeId the query below expects.
			WebSite.Page page = sites.Licensed.Post(list, "admin", "EventTrainingListControl$btnNewTraining.x", "1", "EventTrainingListControl$btnNewTraining.y", "1");
			Assert.Contains("EditEventTraining.aspx?type=4", page.Url.ToString());
			page = sites.Licensed.Post(page, "admin", "EditEventTrainingControl$txtSubject", subject, "EditEventTrainingControl$txtDate", "15.1.2027",
				"EditEventTrainingControl$txtStartTime", "9:00", "EditEventTrainingControl$lbDuration", "120", "EditEventTrainingControl$ButtonSave", "OK");
			// Kind 0 together with type 4 and the unique subject picks out exactly the training
			// saved by the OK button.
			object id = Scalar("SELECT id_Activity FROM ACT_Activity WHERE ActivityKind = 0 AND ActivityTypeId = 4 AND Text = @p", subject);
			Assert.NotNull(id);

			// attendees are added to the saved training on the assigning page (a double click on a person)
			page = sites.Licensed.Post(page, "admin", "EditEventTrainingControl$ButtonAddPersonsToActivity", "x");
			Assert.Contains("AssignPersonsToActivity.aspx", page.Url.ToString());
			// The trailing "&" makes the id match whole, so a longer id that starts with the same
			// digits cannot pass.
			Assert.Contains("ActivityId=" + id + "&", page.Url.ToString());
			// other tests add persons: the seeded one is found through the listing's search
			page = sites.Licensed.Post(page, "admin", "SLCPersonsList$AllPersons$TextBoxSearchCriterias", "Novák Jan",
				"SLCPersonsList$AllPersons$ImageButtonExtendedSearch.x", "1", "SLCPersonsList$AllPersons$ImageButtonExtendedSearch.y", "1");
			// In the rendered HTML the quotes of the __doPostBack call are written as &#39;. Group
			// 1 takes the listing's event target and group 2 takes the seeded person's id, which
			// must appear among the search results.
			Match person = Regex.Match(page.Body, "__doPostBack\\(&#39;([^&]+)&#39;,&#39;dbl:(3b0c5e7a-0000-4000-8000-000000000002)&#39;\\)");
			Assert.True(person.Success);
			// Replays the double click as the browser's script posts it: the listing as
			// __EVENTTARGET and "dbl:" plus the person id as the argument.
			sites.Licensed.Post(page, "admin", "__EVENTTARGET", person.Groups[1].Value, "__EVENTARGUMENT", "dbl:" + person.Groups[2].Value);
			Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM ACT_ActivityContactPerson WHERE IdActivity = @p", id)));

			// taken off the editor's list, the attendee leaves the training when it is saved
			page = sites.Licensed.Get("DesktopModules/Activities/EditEventTraining.aspx?idEvent=" + id, "admin");
			Assert.Contains("Novák Jan", Decoded(page));
			// Takes the first postback link of the editor's persons grid. With one attendee that
			// link belongs to its row. The escaped "$" keeps the naming-container separators
			// literal in the pattern.
			Match remove = Regex.Match(page.Body, "__doPostBack\\(&#39;(EditEventTrainingControl\\$aktivityPersonsCtrl\\$GridPersons\\$[^&]+)&#39;");
			page = sites.Licensed.Post(page, "admin", "__EVENTTARGET", remove.Groups[1].Value);
			Assert.DoesNotContain("Novák Jan", Decoded(page));
			// Taking the person off only changes the editor's list. The count is checked after
			// Save because only saving writes the change to ACT_ActivityContactPerson.
			sites.Licensed.Post(page, "admin", "EditEventTrainingControl$ButtonSave", "OK");
			Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM ACT_ActivityContactPerson WHERE IdActivity = @p", id)));

			// found by its subject, chosen and deleted
			list = sites.Licensed.Get("DesktopModules/Activities/EventTrainingList.aspx", "admin");
			// The search runs as a postback with ButtonSearch as event target, filtered by the
			// unique subject.
			list = sites.Licensed.Post(list, "admin", "EventTrainingListControl$TextBoxText", subject, "__EVENTTARGET", "EventTrainingListControl$ButtonSearch");
			Assert.Contains(subject, Decoded(list));
			// The listing's SelectedIDs hidden field carries the checked row ids. Posting it with
			// the delete image button's coordinates deletes just this training.
			list = sites.Licensed.Post(list, "admin", "EventTrainingListControl_Activities_SelectedIDs", id.ToString(),
				"EventTrainingListControl$Activities$btnDelTraining.x", "1", "EventTrainingListControl$Activities$btnDelTraining.y", "1");
			Assert.Contains("EventTrainingList.aspx", list.Url.ToString());
			Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM ACT_Activity WHERE id_Activity = @p", id)));
		}

		[Fact]
		public void ANewActivityTypeIsOfferedByTheEventEditorAndATypeNameIsRefusedTwice()
		{
			// Eight hex characters of a GUID keep the type name short yet different on each run.
			string name = "Ochutnávka " + Guid.NewGuid().ToString("N").Substring(0, 8);
			WebSite.Page page = sites.Licensed.Get("DesktopModules/Activities/EventTypeNew.aspx", "admin");
			// Kind 0 here must match ActivityKind = 0 in the lookup below, or the new type would
			// not be found.
			page = sites.Licensed.Post(page, "admin", "EventTypeNewControl$txtName", name, "EventTypeNewControl$lbKind", "0", "EventTypeNewControl$ButtonSave", "OK");
			object id = Scalar("SELECT id_ActivityType FROM ACT_ActivityType WHERE Name = @p AND ActivityKind = 0 AND IsActive = 1", name);
			Assert.NotNull(id);
			// The event editor must offer the new type as an option whose value is the new type's
			// id.
			Assert.Contains("value=\"" + id + "\"", sites.Licensed.Get("DesktopModules/Activities/EditEvent.aspx?type=1", "admin").Body);

			page = sites.Licensed.Get("DesktopModules/Activities/EventTypeNew.aspx", "admin");
			// The same name is saved a second time from a fresh form.
			page = sites.Licensed.Post(page, "admin", "EventTypeNewControl$txtName", name, "EventTypeNewControl$lbKind", "0", "EventTypeNewControl$ButtonSave", "OK");
			// The count stays at 1, so the second save was refused and not stored as a duplicate.
			Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM ACT_ActivityType WHERE Name = @p", name)));
			// The refusal must show up as non-empty text in the page's message label.
			Assert.Matches("EventTypeNewControl_lblMessage\"[^>]*>[^<]+<", page.Body);
		}

		[Fact]
		public void TheActivitySearchFindsATaskByTextOwnerKindTypeDeadlinePercentDoneAndPriority()
		{
			// The signed-in user's id is both the owner of the tasks and the value of the search's
			// owner filter.
			int owner = BusinessOpportunityTests.SignIn();
			string text = "Objednat mouku " + Guid.NewGuid().ToString("N");
			DateTime deadline = DateTime.Today.AddDays(5);
			// The matching task passes every filter posted below: text, owner, task kind, type 3,
			// a deadline inside the window, 50 % inside 40–60 and High priority. Each of the other
			// three tasks carries the same text plus a suffix, so the text filter alone still
			// finds them. Each one fails exactly one other filter: later by its deadline 30 days
			// on, low by its priority, done by 100 %.
			ITask match = new Task(owner, text, "", null, 3, -1, NullableGuid.Null, NullableGuid.Null, NullableDateTime.Null,
				new NullableDateTime(deadline), 50, NullableDateTime.Null, NullableDateTime.Null, NullableDateTime.Null, Task.Priorities.High);
			match = TaskServices.CreateTask(match);
			ITask later = TaskServices.CreateTask(new Task(owner, text + " později", "", null, 3, -1, NullableGuid.Null, NullableGuid.Null, NullableDateTime.Null,
				new NullableDateTime(deadline.AddDays(30)), 50, NullableDateTime.Null, NullableDateTime.Null, NullableDateTime.Null, Task.Priorities.High));
			ITask low = TaskServices.CreateTask(new Task(owner, text + " nízká", "", null, 3, -1, NullableGuid.Null, NullableGuid.Null, NullableDateTime.Null,
				new NullableDateTime(deadline), 50, NullableDateTime.Null, NullableDateTime.Null, NullableDateTime.Null, Task.Priorities.Low));
			ITask done = TaskServices.CreateTask(new Task(owner, text + " hotová", "", null, 3, -1, NullableGuid.Null, NullableGuid.Null, NullableDateTime.Null,
				new NullableDateTime(deadline), 100, NullableDateTime.Null, NullableDateTime.Null, NullableDateTime.Null, Task.Priorities.High));

			// the tab holds the search module and after it the training list (a search too)
			WebSite.Page tab = sites.Licensed.Get("ShowTabs.aspx?tabid=400", "admin");
			// Every text box named "...$TextBoxText" gives its module's naming prefix. Index 0 is
			// the activity search and index 1 the training list that follows it on the tab.
			MatchCollection searches = Regex.Matches(tab.Body, "name=\"([^\"]+)\\$TextBoxText\"");
			string module = searches[0].Groups[1].Value;
			// Dates go in as d.M.yyyy. The window runs from the day before the deadline to the
			// deadline itself, so the task due on that day is inside it and the one due 30 days
			// later is not.
			WebSite.Page found = sites.Licensed.Post(tab, "admin", module + "$TextBoxText", text, module + "$DropDownListOwner", owner.ToString(),
				module + "$DropDownListActivityKind", "1", module + "$DropDownListActivityType_OnlyTasks", "3",
				module + "$DaySelectorDeadlineFrom$txtDate$TextBox1", deadline.AddDays(-1).ToString("d.M.yyyy"),
				module + "$DaySelectorDeadlineTo$txtDate$TextBox1", deadline.ToString("d.M.yyyy"),
				module + "$LabelEditCompletedFrom$TextBox1", "40", module + "$LabelEditCompletedTo$TextBox1", "60",
				module + "$DropDownListPriority", ((int)Task.Priorities.High).ToString(), "__EVENTTARGET", module + "$ButtonSearch");
			// The results are cut from the search module's text box up to the training list's text
			// box. IDTask links rendered by other modules of the tab therefore cannot satisfy or
			// spoil the checks.
			int from = found.Body.IndexOf("name=\"" + module + "$TextBoxText\"");
			string results = found.Body.Substring(from, found.Body.IndexOf("name=\"" + searches[1].Groups[1].Value + "$TextBoxText\"") - from);
			// The closing quote requires the key to end the link, so a longer key with the same
			// leading digits does not count.
			Assert.Contains("IDTask=" + match.PrimaryKey + "\"", results);
			foreach (ITask other in new ITask[] { later, low, done })
				Assert.DoesNotContain("IDTask=" + other.PrimaryKey + "\"", results);
		}

		[Fact]
		public void TheCtiClientReportsItselfInstalledAndTheFirmPhoneBecomesCallable()
		{
			// The admin's user id, which the CTI service flag is stored against.
			int admin = UserServices.GetUserByLoginName("admin").UserID;
			string firm = "DesktopModules/Contacts/ShowFirmDetail.aspx?Id_Contact=" + BusinessOpportunityTests.Firm;
			// The flag is first reset to false, so the check below starts from a known state
			// whatever earlier runs left behind.
			BusinessOpportunityTests.Soap(sites.Licensed, "WebService/CTICaller.asmx", "http://talteria.example/Services/CTICaller.asmx", "SetCTIisInstalled", "status", "false", "userID", admin.ToString());
			// With CTI off, the seeded firm's phone must not be rendered as a callto link.
			Assert.DoesNotContain("callto:+420222333444", sites.Licensed.Get(firm, "admin").Body);
			// The SOAP answer is kept so its response element can be checked by name.
			string answer = BusinessOpportunityTests.Soap(sites.Licensed, "WebService/CTICaller.asmx", "http://talteria.example/Services/CTICaller.asmx", "SetCTIisInstalled", "status", "true", "userID", admin.ToString());
			Assert.Contains("SetCTIisInstalledResponse", answer);
			Assert.Contains("callto:+420222333444", sites.Licensed.Get(firm, "admin").Body);
		}

		[Fact]
		public void APhoneMessageMailsTheColleagueSavesAnEventAndATaskAndCreatesTheNewCaller()
		{
			// A unique message text lets the LIKE queries below find only this run's activities.
			string message = "Zavolejte kvůli dodávce " + Guid.NewGuid().ToString("N");
			string caller = "Volajici" + Guid.NewGuid().ToString("N").Substring(0, 8);
			WebSite.Page page = sites.Licensed.Get("DesktopModules/Activities/PhoneCallMessage.aspx", "admin");
			// The colleague option's value is an e-mail, "|" and a number. It is read from the
			// page, so the test does not depend on the user's id.
			string colleague = Regex.Match(page.Body, "value=\"(novak@localhost\\|\\d+)\"").Groups[1].Value;
			Assert.NotEqual("", colleague);
			// The form is flat name/value pairs. Index 3 is the value of the firm lookup's
			// drop-down, and the hour "25:10" is invalid on purpose for the first post.
			string[] form = new string[] { "ContactChooserDropDownList", colleague, "WebServiceLookupFirms$DropDownListWSChooser", BusinessOpportunityTests.Firm.ToString(),
				"NewPerson$TextBoxPersonLastName", caller, "NewPerson$TextBoxPersonFirstName", "Petr", "NewPerson$TextBoxPersonPhone", "+420 601 234 567",
				"CallAcceptedDayCalendar$txtDate$TextBox1", DateTime.Today.AddDays(-1).ToString("d.M.yyyy"), "CallAcceptedHourLabelEdit$TextBox1", "25:10", "lbPriority", "1",
				"RepeatCallCheckBox", "on", "RepeatCallWhenCalendar$txtDate$TextBox1", "14.1.2027", "RepeatCallWhenHoursLabelEdit$TextBox1", "10:30",
				"MessageContentLabelEdit$TextBox1", message, "MessageDetailsTextArea", "Objednávka na únor", "SaveButton", "OK" };
			// Starting one second back keeps mails sent within the same second inside the window
			// read by Mails(start, ...).
			DateTime start = DateTime.Now.AddSeconds(-1);

			// (the call was taken yesterday: the event lasts until the message is recorded)
			// an hour past 23 is refused: no event is saved
			sites.Licensed.Post(page, "admin", form);
			// The pattern "%" + message allows text before the message in the stored activity
			// text.
			Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM ACT_Activity WHERE Text LIKE @p", "%" + message)));

			// a new caller, created as a person
			form[3] = "new";
			// Array.IndexOf finds the hour's slot, so the replacement does not depend on where the
			// pair sits in the form.
			form[Array.IndexOf(form, "25:10")] = "9:15";
			sites.Licensed.Post(page, "admin", form);
			// Mails collects what was sent to the colleague's address since start.
			string[] mails = BusinessOpportunityTests.Mails(start, "novak@localhost");
			// The colleague's mail must carry both the repeat-call day and the new caller's name.
			Assert.Contains(mails, delegate(string mail) { return mail.Contains("14.1.2027") && mail.Contains(caller); });
			object person = Scalar("SELECT id_Contact FROM Contact WHERE LastName = @p AND ContactType = 1", caller);
			Assert.NotNull(person);
			// The event (type 5) must point at the person created from the caller fields.
			Assert.Equal(person.ToString(), Scalar("SELECT ContactPersonId FROM ACT_Activity WHERE ActivityTypeId = 5 AND Text LIKE @p", "%" + message).ToString());
			// The event starts on the day the call was taken at the hour given in the form:
			// yesterday plus 9 h 15 min.
			Assert.Equal(DateTime.Today.AddDays(-1).AddHours(9).AddMinutes(15), Convert.ToDateTime(Scalar("SELECT StartDate FROM ACT_Activity WHERE ActivityTypeId = 5 AND Text LIKE @p", "%" + message)));
			int novak = UserServices.GetUserByLoginName("novak").UserID;
			// The task (type 6) stores the message as its whole text and is owned by the chosen
			// colleague.
			Assert.Equal(novak, Convert.ToInt32(Scalar("SELECT OwnerId FROM ACT_Activity WHERE ActivityTypeId = 6 AND Text = @p", message)));

			// a template in another encoding is read in the encoding given to the mail
			string template = System.IO.Path.GetTempFileName();
			// The template is written in code page 1250, and the Mail is given that same encoding.
			// Its Czech letters survive only if DoPreSend reads the file in the encoding it was
			// handed.
			System.IO.File.WriteAllText(template, "Vzkaz pro kolegu Nováka", System.Text.Encoding.GetEncoding(1250));
			ASPNetPortal.Components.Mail templateMail = new ASPNetPortal.Components.Mail("Vzkaz", "novak@localhost", "admin@localhost", template, System.Text.Encoding.GetEncoding(1250));
			templateMail.DoPreSend();
			Assert.Equal("Vzkaz pro kolegu Nováka", templateMail.Body);
			// The task's finish date is the repeat-call day and hour posted in the form.
			Assert.Equal(new DateTime(2027, 1, 14, 10, 30, 0), Convert.ToDateTime(Scalar("SELECT FinishDate FROM ACT_Activity WHERE ActivityTypeId = 6 AND Text = @p", message)));
		}

		[Fact]
		public void ThePdaPageShowsATaskAndTheToDoWindowListsTheOpenTasks()
		{
			int owner = BusinessOpportunityTests.SignIn();
			string text = "Vrátit přepravky " + Guid.NewGuid().ToString("N");
			// The task is linked to the seeded firm and has a description, a fixed deadline and 20
			// % done, so each of these can be checked on the PDA page.
			ITask task = TaskServices.CreateTask(new Task(owner, text, "Dvě palety", null, 3, -1, new NullableGuid(BusinessOpportunityTests.Firm), NullableGuid.Null, NullableDateTime.Null,
				new NullableDateTime(new DateTime(2027, 3, 4)), 20, NullableDateTime.Null, NullableDateTime.Null, NullableDateTime.Null, Task.Priorities.High));

			WebSite.Page pda = sites.Licensed.Get("PDA/ActivityDetailPage.aspx?TaskId=" + task.PrimaryKey, "admin");
			string body = Decoded(pda);
			Assert.Contains(text, body);
			Assert.Contains("Dvě palety", body);
			// The pattern accepts the day and month with or without a leading zero.
			Assert.Matches("0?4\\.0?3\\.2027", body);
			Assert.Contains("Pekárna Novák s.r.o.", body);
			// The percent is expected with a space before the sign.
			Assert.Contains("20 %", body);

			// The to-do window must list the open task just created.
			Assert.Contains(text, Decoded(sites.Licensed.Get("DesktopModules/Activities/ShowToDoList.aspx", "admin")));
		}

		// Pages that the code opens: the opportunity detail's print window (with the opportunity of its Id), the
		// opportunity creation page, the compact event editor, the ABRA lists of the requests without a number and
		// of the internal ones, the web service folder's default page; each answers with what it shows.
		[Theory]
		[InlineData("DesktopModules/Activities/PrintBODetail.aspx?Id=", "Tisk")]
		[InlineData("DesktopModules/Activities/BusinessOpportunityCreate.aspx?idCustomer=3b0c5e7a-0000-4000-8000-000000000001", "name=\"BOEdit$TextBoxName\"")]
		[InlineData("DesktopModules/Activities/EditEventSmall.aspx", "name=\"EditEventControl$lbDuration\"")]
		[InlineData("DesktopModules/ABRA/AllEmptyInvoices.aspx", "SuperListingControlPeriodicalInvoicing_DataGridForSuperListing")]
		[InlineData("DesktopModules/ABRA/AllInternalInvoicesList.aspx", "SLCInternalInvoicingList_DataGridForSuperListing")]
		[InlineData("WebService/Default.aspx", "<form")]
		public void APageThatTheCodeOpensShowsWhatItIsHanded(string path, string shows)
		{
			// The print row is marked by a path ending in "Id=". It gets a new opportunity named
			// with the expected word plus a GUID, the opportunity's key is appended to the path,
			// and the expected text becomes the name closing a table cell.
			if (path.EndsWith("Id="))
			{
				IBusinessOpportunity bo = BusinessOpportunityTests.NewOpportunity(shows + " " + Guid.NewGuid().ToString("N"));
				path += bo.PrimaryKey;
				shows = bo.Name + "</td>";
			}
			WebSite.Page page = sites.Licensed.Get(path, "admin");
			// The status is checked first, so an error page that happens to contain the text
			// cannot pass.
			Assert.Equal(200, page.Status);
			Assert.Contains(shows, page.Body);
		}
	}
}

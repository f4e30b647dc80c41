using System;
using System.Collections;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Text;
using System.Reflection;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Threading;
using Talteria.CRM.Core.Services;
using ASPNetPortal;
using Ixleria.Torlafen.Activities.Entities;
using Ixleria.Torlafen.Activities.Services;
using Ixleria.Torlafen.Activities.Shared;
using Xunit;

namespace Tests
{
	// Business opportunities: their services through the SQL Server stand-in and MariaDB
	// (db/04-activities.sql), and their pages on the test host as the Activities tab (400) leads to them.
	[Collection("web")]
	public class BusinessOpportunityTests
	{
		/// <summary>
		/// Every opportunity and task these tests create belongs to this seeded firm. The firm's
		/// detail page and the contract tab's back button are checked against it.
		/// </summary>
		public static readonly Guid Firm = new Guid("3b0c5e7a-0000-4000-8000-000000000001");
		private readonly WebSites sites;

		public BusinessOpportunityTests(WebSites sites)
		{
			this.sites = sites;
		}

		// the signed-in administrator of the seed, with his id where the portal keeps it after sign-in
		public static int SignIn()
		{
			// UserIds is a private static table keyed by login name. It is filled by reflection
			// because no sign-in page runs here, and its key must be the same login as the
			// identity's name set on this line.
			Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity("admin"), new string[0]);
			Hashtable userIds = (Hashtable)typeof(PortalSecurity).GetField("UserIds", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			userIds["admin"] = UserServices.GetUserByLoginName("admin").UserID;
			return PortalSecurity.UserId;
		}

		// an open opportunity of the seeded firm that the administrator manages (the lists show the most
		// probable first, the newest first among equals)
		public static IBusinessOpportunity NewOpportunity(string name)
		{
			int user = SignIn();
			return BusinessOpportunityServices.CreateBusinessOpportunity(new BusinessOpportunity(name, "Popis " + name, Firm, 1, 1,
				100000m, 20000m, DateTime.Today.AddMonths(1), NullableDateTime.Null, 100, 1, user, 1, 1, 1, Guid.NewGuid()));
		}

		public static object Scalar(string sql, object value)
		{
			using (SqlConnection c = ASPNetPortal.Connections.Portal)
			{
				SqlCommand cmd = new SqlCommand(sql, c);
				// Every query names its one parameter @p. AddWithValue takes the type from the
				// value, so an id passed as a string is bound as text.
				cmd.Parameters.AddWithValue("@p", value);
				c.Open();
				// ExecuteScalar gives the first column of the first row. It returns null when no
				// row matches and DBNull.Value when that column is NULL, and callers rely on the
				// null to test that a row is absent.
				return cmd.ExecuteScalar();
			}
		}

		// A SOAP call of a web method as the browser's web-service controls (ClientScripts/WebServiceControls.js)
		// and the outside programs make it; the arguments are name/value pairs. Returns the response.
		public static string Soap(WebSite site, string service, string ns, string method, params string[] args)
		{
			StringBuilder xml = new StringBuilder();
			// Arguments come as name/value pairs, and with an odd count the last name is dropped.
			// Values are HTML-encoded so that &, < and > stay text inside the XML, while names go
			// in as they are.
			for (int i = 0; i + 1 < args.Length; i += 2)
				xml.Append("<" + args[i] + ">" + WebUtility.HtmlEncode(args[i + 1]) + "</" + args[i] + ">");
			return SoapXml(site, service, ns, method, xml.ToString());
		}

		// The same with the arguments as XML.
		public static string SoapXml(WebSite site, string service, string ns, string method, string arguments)
		{
			// The method element carries the service namespace as its default xmlns. The arguments
			// are inserted unescaped, so they must already be well-formed XML.
			string body = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><"
				+ method + " xmlns=\"" + ns + "\">" + arguments + "</" + method + "></soap:Body></soap:Envelope>";
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(site.Root + "/" + service);
			request.Method = "POST";
			request.ContentType = "text/xml; charset=utf-8";
			request.Headers["SOAPAction"] = "\"" + ns + (ns.EndsWith("/") ? "" : "/") + method + "\"";
			// The web methods are called with Basic authentication as the seeded administrator.
			request.Headers["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("admin:x"));
			byte[] data = Encoding.UTF8.GetBytes(body);
			using (Stream stream = request.GetRequestStream())
				stream.Write(data, 0, data.Length);
			HttpWebResponse response;
			// A SOAP fault comes back with an error status, which makes GetResponse throw. Its
			// body is then read like any other response so the asserts can show it. A failure with
			// no response at all, such as a refused connection, still throws.
			try { response = (HttpWebResponse)request.GetResponse(); }
			catch (WebException e) when (e.Response != null) { response = (HttpWebResponse)e.Response; }
			using (response)
			using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
				return reader.ReadToEnd();
		}

		static bool Listed(IBusinessOpportunity[] list, int id)
		{
			return Array.Find(list, delegate(IBusinessOpportunity b) { return b.PrimaryKey == id; }) != null;
		}

		[Fact]
		public void AnOpportunityIsListedAsOpenUntilItsPhaseIsWonAndItsHeaderValuesSave()
		{
			int user = SignIn();
			IBusinessOpportunity bo = NewOpportunity("Dodávka CRM " + Guid.NewGuid().ToString("N"));

			Assert.True(Listed(BusinessOpportunityServices.ListAllBusinessOpportunities(), bo.PrimaryKey));
			Assert.True(Listed(BusinessOpportunityServices.ListAllBusinessOpportunitiesForUser(user), bo.PrimaryKey));
			// Any id other than the owner's must not list the opportunity.
			Assert.False(Listed(BusinessOpportunityServices.ListAllBusinessOpportunitiesForUser(user + 1000), bo.PrimaryKey));
			Assert.True(Listed(BusinessOpportunityServices.ListAllOpenBusinessOpportunities(), bo.PrimaryKey));
			Assert.Equal(bo.PrimaryKey, BusinessOpportunityServices.GetBusinessOpportunityPrimaryKeyByExternalId(bo.ExternalId));

			Assert.True(BusinessOpportunityServices.ChangeExpectedReceipts(bo.PrimaryKey, 150000m));
			Assert.True(BusinessOpportunityServices.ChangeSuccessProbability(bo.PrimaryKey, 60));
			// Phase 2 is the one the won phase sends as its value (SaveInternalPhase with
			// Vyhraná), so after this the opportunity is no longer open.
			Assert.True(BusinessOpportunityServices.ChangeInternalPhase(bo.PrimaryKey, 2));
			IBusinessOpportunity read = BusinessOpportunityServices.GetBusinessOpportunityByPrimaryKey(bo.PrimaryKey);
			Assert.Equal(150000m, read.ExpectedReceipts);
			Assert.Equal(60, read.SuccessProbability);
			Assert.Equal("Vysoká", read.QualityName);
			Assert.False(Listed(BusinessOpportunityServices.ListAllOpenBusinessOpportunities(), bo.PrimaryKey));
		}

		[Fact]
		public void TheActivitiesTabListsAnOpportunityMineOpenAndAllAndADoubleClickOpensItsDetail()
		{
			string name = "Nabídka pečiva " + Guid.NewGuid().ToString("N");
			IBusinessOpportunity bo = NewOpportunity(name);

			WebSite.Page tab = sites.Licensed.Get("ShowTabs.aspx?tabid=400", "admin");
			Assert.Equal(200, tab.Status);
			// The assert message is the text after the first "Exception: ", so a failure names the
			// error the page printed.
			Assert.False(tab.Body.Contains("Exception: "), Regex.Match(tab.Body, "Exception: [^<]*").Value);
			// Three matches are expected, one each from the tab's mine, open and all lists.
			Assert.Equal(3, Regex.Matches(tab.Body, "title=\"" + name + "\"").Count);
			Assert.Contains(name, sites.Licensed.Get("DesktopModules/Contacts/ShowFirmDetail.aspx?Id_Contact=" + Firm, "admin").Body);

			// A double click on a row posts back with the argument dbl:<id>. In the page the
			// quotes are encoded as &#39;, and the first group is the control that posts.
			Match row = Regex.Match(tab.Body, "__doPostBack\\(&#39;([^&]+)&#39;,&#39;dbl:" + bo.PrimaryKey + "&#39;\\)");
			// Posting that target and argument is what the browser sends on the double click.
			WebSite.Page detail = sites.Licensed.Post(tab, "admin", "__EVENTTARGET", row.Groups[1].Value, "__EVENTARGUMENT", "dbl:" + bo.PrimaryKey);
			Assert.Equal(200, detail.Status);
			Assert.Contains("BusinessOpportunityDetail.aspx", detail.Url.ToString());
			Assert.Contains("Popis " + name, System.Net.WebUtility.HtmlDecode(detail.Body));
		}

		// The list's Detail button (moved into the listing in Load) opens the opportunity selected in
		// the list, not the first listed
		[Fact]
		public void TheOpenOpportunitiesListsDetailButtonOpensTheSelectedOpportunity()
		{
			string name = "Rohlíky " + Guid.NewGuid().ToString("N");
			IBusinessOpportunity chosen = NewOpportunity(name);
			// This one is created after the chosen one with the same probability, so it is listed
			// first (newest first among equals). Opening the first listed row would therefore show
			// the wrong opportunity.
			NewOpportunity("Chleba " + Guid.NewGuid().ToString("N"));

			WebSite.Page list = sites.Licensed.Get("DesktopModules/Activities/AllOpenBusinessOpportunities.aspx", "admin");
			// The selection travels in the grid's SelectedIDs field. An image button counts as
			// clicked when its name.x and name.y are posted.
			WebSite.Page detail = sites.Licensed.Post(list, "admin", "List_BOList_BOGrid_SelectedIDs", chosen.PrimaryKey.ToString(),
				"List$BOList$BOGrid$ShowDetail.x", "1", "List$BOList$BOGrid$ShowDetail.y", "1");
			// The & after the id keeps an id of 12 from matching 123.
			Assert.Contains("BusinessOpportunityDetail.aspx?Id=" + chosen.PrimaryKey + "&", detail.Url.ToString());
			Assert.Contains("Popis " + name, System.Net.WebUtility.HtmlDecode(detail.Body));
		}

		[Fact]
		public void AnOpportunityWithoutANameIsRefusedOneWithANameIsCreatedAndEditedAndItsHeaderSavesThroughTheService()
		{
			string name = "Servis pecí " + Guid.NewGuid().ToString("N");
			WebSite.Page page = sites.Licensed.Get("DesktopModules/Activities/BusinessOpportunityEdit.aspx?idCustomer=" + Firm, "admin");
			Assert.Equal(200, page.Status);
			// An empty name is refused: the post stays on the edit form and no row holds the
			// description, which serves here as the marker.
			page = sites.Licensed.Post(page, "admin", "BOEdit$TextBoxName", "", "BOEdit$TextBoxDescription", name, "BOEdit$ButtonSave", "OK");
			Assert.Contains("BusinessOpportunityEdit.aspx", page.Url.ToString());
			Assert.Contains("Name", page.Body);
			Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM ACT_BusinessOpportunity WHERE Description = @p", name)));

			// Once a name is given, the save goes on to the detail page, whose Id is the new
			// opportunity's key.
			page = sites.Licensed.Post(page, "admin", "BOEdit$TextBoxName", name, "BOEdit$TextBoxExpectedReceipts", "40000", "BOEdit$ButtonSave", "OK");
			Match detail = Regex.Match(page.Url.ToString(), "BusinessOpportunityDetail.aspx\\?Id=(\\d+)");
			Assert.True(detail.Success, page.Url.ToString());
			string id = detail.Groups[1].Value;

			page = sites.Licensed.Get("DesktopModules/Activities/BusinessOpportunityEdit.aspx?Id=" + id, "admin");
			page = sites.Licensed.Post(page, "admin", "BOEdit$TextBoxName", name + " 2", "BOEdit$ButtonSave", "OK");
			Assert.Equal(name + " 2", Scalar("SELECT Name FROM ACT_BusinessOpportunity WHERE id_BusinessOpportunity = @p", id));

			// The result element reads true when the web method has saved.
			Assert.Contains(">true<", Soap(sites.Licensed, "WebService/BussinessOpportunityService.asmx", "http://tempuri.org/", "SaveExpectedReceipts", "id", id, "text", "75000"));
			// The date text is day.month.year, so 1.2.2027 is stored as 1 February 2027.
			Assert.Contains(">true<", Soap(sites.Licensed, "WebService/BussinessOpportunityService.asmx", "http://tempuri.org/", "SaveExpectedContractDate", "id", id, "text", "1.2.2027"));
			Assert.Contains(">true<", Soap(sites.Licensed, "WebService/BussinessOpportunityService.asmx", "http://tempuri.org/", "SaveSuccessProbability", "id", id, "text", "80"));
			Assert.Equal(75000m, Convert.ToDecimal(Scalar("SELECT ExpectedReceipts FROM ACT_BusinessOpportunity WHERE id_BusinessOpportunity = @p", id)));
			Assert.Equal(new DateTime(2027, 2, 1), Convert.ToDateTime(Scalar("SELECT ExpectedContractDate FROM ACT_BusinessOpportunity WHERE id_BusinessOpportunity = @p", id)));
			Assert.Equal(80, Convert.ToInt32(Scalar("SELECT SuccessProbability FROM ACT_BusinessOpportunity WHERE id_BusinessOpportunity = @p", id)));
		}

		// a task of the opportunity's firm and the opportunity, owned by the administrator
		public static ITask NewTask(string text, int opportunityId)
		{
			int owner = SignIn();
			ITask task = new Ixleria.Torlafen.Activities.Entities.Task(owner, text, "", null, 3, opportunityId,
				new NullableGuid(Firm), NullableGuid.Null, NullableDateTime.Null, new NullableDateTime(DateTime.Today.AddDays(3)),
				0, NullableDateTime.Null, NullableDateTime.Null, NullableDateTime.Null, Ixleria.Torlafen.Activities.Entities.Task.Priorities.Medium);
			return TaskServices.CreateTask(task);
		}

		// the mails the SMTP sink took since the time that hold the text
		public static string[] Mails(DateTime since, string text)
		{
			System.Collections.Generic.List<string> mails = new System.Collections.Generic.List<string>();
			// The sink writes one file per mail into run/mail/new, four levels above the test's
			// base directory. The write-time bound keeps mails with the same text from earlier
			// runs out of the result.
			foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../run/mail/new")))
				if (File.GetLastWriteTime(file) >= since && File.ReadAllText(file).Contains(text))
					mails.Add(File.ReadAllText(file));
			return mails.ToArray();
		}

		[Fact]
		public void TheDetailShowsItsActivitiesDocumentsVehicleOffersAndTheContractTabWithTheHeader()
		{
			string name = "Rozvoz " + Guid.NewGuid().ToString("N");
			IBusinessOpportunity bo = NewOpportunity(name);
			NewTask("Poslat ceník " + name, bo.PrimaryKey);
			// The offer goes straight into the table; NOW(3) is MariaDB's current time with
			// milliseconds.
			Scalar("INSERT INTO AUTOMOTIVE_VehicleOffer (Id_BusinessOpportunity, Id_Model, Price, OfferDate) VALUES (@p, 1401, 689900, NOW(3))", bo.PrimaryKey);

			WebSite.Page page = sites.Licensed.Get("DesktopModules/Activities/BusinessOpportunityDetail.aspx?Id=" + bo.PrimaryKey, "admin");
			Assert.Equal(200, page.Status);
			string body = System.Net.WebUtility.HtmlDecode(page.Body);
			Assert.Contains("Poslat ceník " + name, body);
			Assert.Contains("BODetail_DocsForBO_myDataGrid", page.Body);
			// the test licence holds the Kriticky_Zpusob_Obchodovani subsystem: the vehicle offers tab lists the offers
			int offers = page.Body.IndexOf("id=\"BODetail_MpVehicleOffers\"");
			Assert.True(offers >= 0);
			// Searching only from the tab's own element makes sure the offer is listed inside the
			// vehicle offers tab and not elsewhere on the page.
			Assert.Contains("<td>Octavia IV</td>", page.Body.Substring(offers));
			Assert.DoesNotContain("id=\"BODetail_page4\"", page.Body);
			// the custom tab of BOCustomControlPath/BOCustomControlTabName: the contract detail under the opportunity's header
			Assert.Contains("Zakázka", body);
			Assert.Contains("class=\"BOContent\"", page.Body);
			// The header's expected-receipts box saves through the SaveExpectedReceipts web
			// method.
			Assert.Matches("WebServiceTextBoxExpectedReceipts_TextBoxWebService\"[^>]*SaveExpectedReceipts", page.Body);
		}

		// The contract tab (the custom tab) with the customization ZakazkyBO (the test host's): the opportunity's ten
		// contract fields, stored on their edit page, and its back button to the opportunity's firm.
		[Fact]
		public void TheContractTabShowsTheStoredContractFieldsAndGoesBackToTheFirm()
		{
			IBusinessOpportunity bo = NewOpportunity("Přestavba " + Guid.NewGuid().ToString("N"));
			WebSite.Page page = sites.Licensed.Get("DesktopModules/Activities/BusinessOpportunityDetail.aspx?Id=" + bo.PrimaryKey, "admin");
			Assert.Equal(10, Regex.Matches(page.Body, "id=\"BODetail_[^\"]*_UserFieldContract\\w*_DescriptionLabel\"|id=\"BODetail_[^\"]*_UserFieldDivision_DescriptionLabel\"").Count);
			// The user fields here are stored under ExternalType 5, the same value that selects
			// the row read back below.
			Match link = Regex.Match(page.Body, "href=\"([^\"]*EditUserFields.aspx\\?[^\"]*ExternalId=" + bo.PrimaryKey + "&ExternalType=5[^\"]*)\"");
			Assert.True(link.Success);
			// In the page the href is HTML-encoded (&amp; between parameters), so it is decoded
			// before the request.
			WebSite.Page edit = sites.Licensed.Get(System.Net.WebUtility.HtmlDecode(link.Groups[1].Value), "admin");
			// Singleline lets .*? cross line breaks, and the first name attribute after the
			// ContractName div belongs to that field's input.
			string field = Regex.Match(edit.Body, "<div id='ContractName'>.*?name=\"([^\"]*)\"", RegexOptions.Singleline).Groups[1].Value;
			page = sites.Licensed.Post(edit, "admin", field, "Pec a sklad", "ButtonSave", "Uložit");
			Assert.Contains("BusinessOpportunityDetail.aspx", page.Url.AbsolutePath);
			Assert.Equal("Pec a sklad", Scalar("SELECT ContractName FROM UserField WHERE ExternalType = 5 AND ExternalId = @p", bo.PrimaryId));
			Assert.Matches("UserFieldContractName_ValueLabel\"[^>]*>Pec a sklad<", page.Body);

			// the back button (shown with a page to go back to) posts back
			page = sites.Licensed.Post(page, "admin", "__EVENTTARGET", "BODetail$CustomControl$GoBackButton", "__EVENTARGUMENT", "");
			Assert.Contains("ShowFirmDetail.aspx", page.Url.AbsolutePath);
			Assert.Contains(Firm.ToString(), page.Url.Query);
		}

		[Fact]
		public void APhaseChangeStoresTheCancellationAndStopsTheActivitiesAndAWonOpportunityGetsAMailedProject()
		{
			// The start is one second back so that a mail written in the same second still passes
			// the write-time check.
			DateTime start = DateTime.Now.AddSeconds(-1);
			string name = "Pekárna projekt " + Guid.NewGuid().ToString("N");
			IBusinessOpportunity bo = NewOpportunity(name);
			ITask task = NewTask("Dojednat " + name, bo.PrimaryKey);
			string id = bo.PrimaryKey.ToString();

			// the header's phase list stores the lost phase, then opens the window of the change
			Assert.Contains(">true<", Soap(sites.Licensed, "WebService/BussinessOpportunityService.asmx", "http://tempuri.org/", "SaveInternalPhase", "id", id, "value", "3", "text", "Prohraná"));
			WebSite.Page page = sites.Licensed.Get("DesktopModules/Activities/BusinessOpportunityPhaseChanged.aspx?id_BusinessOpportunity=" + id, "admin");
			page = sites.Licensed.Post(page, "admin", "PhaseChanged$Reason", "2", "PhaseChanged$Description", "Levnější nabídka",
				"PhaseChanged$CheckBoxCancelActivities", "on", "PhaseChanged$CheckBoxCreateTask", "on",
				"PhaseChanged$TextAreaControlTaskText", "Ozvat se za rok " + name, "PhaseChanged$ButtonSave", "Uložit");
			Assert.Contains("window.close", page.Body);
			Assert.Equal(2, Convert.ToInt32(Scalar("SELECT CancelationReasonId FROM ACT_BusinessOpportunity WHERE id_BusinessOpportunity = @p", id)));
			Assert.Equal("Levnější nabídka", Scalar("SELECT CancelationReasonText FROM ACT_BusinessOpportunity WHERE id_BusinessOpportunity = @p", id));
			// The box that stops the activities sets the task inactive. The task from the
			// create-task box is then the one active row of kind 1 with that text.
			Assert.False(Convert.ToBoolean(Scalar("SELECT IsActive FROM ACT_Activity WHERE id_Activity = @p", task.PrimaryKey)));
			Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM ACT_Activity WHERE ActivityKind = 1 AND IsActive = 1 AND Text = @p", "Ozvat se za rok " + name)));

			// won: a project of the opportunity, and the mail to the accounting maintenance
			Assert.Contains(">true<", Soap(sites.Licensed, "WebService/BussinessOpportunityService.asmx", "http://tempuri.org/", "SaveInternalPhase", "id", id, "value", "2", "text", "Vyhraná"));
			page = sites.Licensed.Get("DesktopModules/Activities/BusinessOpportunityPhaseChanged.aspx?id_BusinessOpportunity=" + id, "admin");
			page = sites.Licensed.Post(page, "admin", "PhaseChanged$CheckBoxCreateProject", "on", "PhaseChanged$NameLabelEdit$TextBox1", name,
				"PhaseChanged$BudgetLabelEdit$TextBox1", "90000", "PhaseChanged$ButtonSave", "Uložit");
			Assert.Contains("window.close", page.Body);
			// The project is tied to the opportunity through idObchodniPripad.
			Assert.Equal(name, Scalar("SELECT nazev FROM dorledex0_sep_projekt WHERE idObchodniPripad = @p", id));
			string[] mails = Mails(start, name);
			// The unique name keeps other tests' mails out, which leaves exactly two: the
			// accounting one and the project leader's.
			Assert.Equal(2, mails.Length);
			Assert.Contains(mails, delegate(string mail) { return mail.Contains("To: <abra@localhost>"); });
			// and the project leaders' (the seed's svobodova)
			Assert.Contains(mails, delegate(string mail) { return mail.Contains("To: <svobodova@localhost>"); });
		}

		[Fact]
		public void APhaseIsCreatedEditedAndDeletedAndASourceIsAddedOnTheAdministrationPages()
		{
			string phase = "Fáze " + Guid.NewGuid().ToString("N").Substring(0, 10);
			WebSite.Page admin = sites.Licensed.Get("ShowTabs.aspx?tabid=410", "admin");
			Assert.Contains("EditBOPhaseForm.aspx", admin.Body);
			WebSite.Page page = sites.Licensed.Get("DesktopModules/Activities/EditBOPhaseForm.aspx", "admin");
			sites.Licensed.Post(page, "admin", "EditBOPhaseControl$BOPhaseNameLabelEdit$TextBox1", phase, "EditBOPhaseControl$BOPhaseQFLabelEdit$TextBox1", "0,3",
				"EditBOPhaseControl$BOPhaseSuccessProbLabelEdit$TextBox1", "30", "EditBOPhaseControl$PhaseStateDDList", "1", "EditBOPhaseControl$btnSaveClose", "OK");
			// Scalar returns null when no phase has this name, so NotNull means the save stored
			// it.
			object phaseId = Scalar("SELECT id_BusinessOpportunityPhase FROM ACT_BusinessOpportunityPhase WHERE Name = @p", phase);
			Assert.NotNull(phaseId);
			Assert.Contains(phase, System.Net.WebUtility.HtmlDecode(sites.Licensed.Get("ShowTabs.aspx?tabid=410", "admin").Body));

			page = sites.Licensed.Get("DesktopModules/Activities/EditBOPhaseForm.aspx?iid=" + phaseId, "admin");
			sites.Licensed.Post(page, "admin", "EditBOPhaseControl$BOPhaseSuccessProbLabelEdit$TextBox1", "40", "EditBOPhaseControl$btnSaveClose", "OK");
			Assert.Equal(40, Convert.ToInt32(Scalar("SELECT SuccessProbability FROM ACT_BusinessOpportunityPhase WHERE id_BusinessOpportunityPhase = @p", phaseId)));
			page = sites.Licensed.Get("DesktopModules/Activities/EditBOPhaseForm.aspx?iid=" + phaseId, "admin");
			sites.Licensed.Post(page, "admin", "EditBOPhaseControl$btnDelete", "X");
			Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM ACT_BusinessOpportunityPhase WHERE id_BusinessOpportunityPhase = @p", phaseId)));
			// a new phase saved with the quota factor left empty gets 0
			page = sites.Licensed.Get("DesktopModules/Activities/EditBOPhaseForm.aspx", "admin");
			sites.Licensed.Post(page, "admin", "EditBOPhaseControl$BOPhaseNameLabelEdit$TextBox1", phase + "b", "EditBOPhaseControl$BOPhaseQFLabelEdit$TextBox1", "",
				"EditBOPhaseControl$BOPhaseSuccessProbLabelEdit$TextBox1", "30", "EditBOPhaseControl$PhaseStateDDList", "1",
				"EditBOPhaseControl$btnSaveClose", "OK");
			// Filtering on QuotaFactor = 0 finds the row only if the empty box was stored as 0.
			phaseId = Scalar("SELECT id_BusinessOpportunityPhase FROM ACT_BusinessOpportunityPhase WHERE Name = @p AND QuotaFactor = 0", phase + "b");
			Assert.NotNull(phaseId);
			page = sites.Licensed.Get("DesktopModules/Activities/EditBOPhaseForm.aspx?iid=" + phaseId, "admin");
			sites.Licensed.Post(page, "admin", "EditBOPhaseControl$btnDelete", "X");

			string source = "Veletrh " + Guid.NewGuid().ToString("N").Substring(0, 10);
			page = sites.Licensed.Get("DesktopModules/Activities/BusinessOpportunitySourceListEditorPage.aspx", "admin");
			page = sites.Licensed.Post(page, "admin", "BusinessOpportunitySourceListEditor$ListEditor$ItemEditor$TextBoxValue", source,
				"BusinessOpportunitySourceListEditor$ListEditor$ItemEditor$CheckBoxIsActive", "on", "BusinessOpportunitySourceListEditor$ListEditor$ItemEditor$ButtonSave", "OK");
			Assert.Contains(source, System.Net.WebUtility.HtmlDecode(page.Body));
			Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM ACT_BusinessSource WHERE Value = @p AND IsActive = 1", source)));
		}
	}
}

using System;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using ASPNetPortal.Components.Campaigns.Entities;
using ASPNetPortal.Components.Campaigns.Services;
using Xunit;

namespace Tests
{
	// Campaigns: the campaign list on tab 500, a campaign's contacts, their
	// processing into firms and persons, the state list editor, the report-definition lookup fields, the export of a list and the dependencies browser, through the test host.
	[Collection("web")]
	public class CampaignsTests
	{
		private readonly WebSites sites;

		public CampaignsTests(WebSites sites)
		{
			this.sites = sites;
		}

		// runs the SQL with the values as @p0, @p1 ...; the first column of the first row
		internal static object Sql(string sql, params object[] values)
		{
			// Opens and disposes a new connection per call. Values bind in order as @p0, @p1, …,
			// so the SQL must name them that way. A query that returns no rows gives null.
			using (SqlConnection c = ASPNetPortal.Connections.Portal)
			{
				SqlCommand cmd = new SqlCommand(sql, c);
				for (int i = 0; i < values.Length; i++)
					cmd.Parameters.AddWithValue("@p" + i, values[i]);
				c.Open();
				return cmd.ExecuteScalar();
			}
		}

		// the name of the page's form field whose name ends so
		internal static string Field(WebSite.Page page, string end)
		{
			// The suffix is escaped, so a "$" in it matches literally. Only the first matching
			// name counts, so the suffix must be unique on the page.
			Match m = Regex.Match(page.Body, "name=\"([^\"]*" + Regex.Escape(end) + ")\"");
			Assert.True(m.Success, end + " is not on the page");
			return m.Groups[1].Value;
		}

		// the postback target (a link's __doPostBack) whose name ends so
		internal static string Target(WebSite.Page page, string end)
		{
			// The page HTML-encodes the quotes of __doPostBack as &#39;. [^&]* keeps the match
			// inside that one call's first argument.
			Match m = Regex.Match(page.Body, "__doPostBack\\(&#39;([^&]*" + Regex.Escape(end) + ")&#39;");
			Assert.True(m.Success, end + " is not on the page");
			return m.Groups[1].Value;
		}

		/// <summary>
		/// Contacts come in triples of name, last name and state. A trailing incomplete triple is
		/// skipped. Position follows the given order: 0, 1, 2.
		/// </summary>
		private static int NewCampaign(string name, params string[] contacts)
		{
			int id = CampaignServices.CreateCampaign(new Campaign(name, "admin")).PrimaryKey;
			// contacts: name, last name, state
			for (int i = 0; i + 2 < contacts.Length; i += 3)
				Sql("INSERT INTO CAM_Contact (id_Campaign, Name, FirstName, LastName, Phone, State, Position) VALUES (@p0, @p1, 'Jan', @p2, '+420 111 222 333', @p3, @p4)",
					id, contacts[i], contacts[i + 1], int.Parse(contacts[i + 2]), i / 3);
			return id;
		}

		private static int ContactId(int campaign, string name)
		{
			return Convert.ToInt32(Sql("SELECT id_Contact FROM CAM_Contact WHERE id_Campaign = @p0 AND Name = @p1", campaign, name));
		}

		[Fact]
		public void ACampaignIsListedOpenedAndDeleted()
		{
			// Eight hex digits of a new Guid keep the name unique, so rows left by earlier runs
			// never match the asserts.
			string name = "Kampaň " + Guid.NewGuid().ToString("N").Substring(0, 8);
			int id = NewCampaign(name, "Alfa s.r.o.", "Novák", "1");

			WebSite.Page tab = sites.Licensed.Get("ShowTabs.aspx?tabid=500", "admin");
			Assert.Contains(name, tab.Body);
			string selection = Field(tab, "SuperListingControlCampaigns_SelectedIDs");
			string detail = Field(tab, "$ImageButtonExtendedShowDetail");
			// An image button posts its click point as name.x and name.y. The campaign it acts on
			// travels in the selection field.
			WebSite.Page contacts = sites.Licensed.Post(tab, "admin", selection, id.ToString(), detail + ".x", "1", detail + ".y", "1");
			Assert.Contains("CampaignContactsList.aspx", contacts.Url.ToString());
			Assert.Contains("Alfa s.r.o.", contacts.Body);

			tab = sites.Licensed.Get("ShowTabs.aspx?tabid=500", "admin");
			string delete = Field(tab, "$ImageButtonExtendedDelete");
			tab = sites.Licensed.Post(tab, "admin", selection, id.ToString(), delete + ".x", "1", delete + ".y", "1");
			Assert.Equal(200, tab.Status);
			Assert.DoesNotContain(name, tab.Body);
			// Deleting the campaign must take its contacts with it.
			Assert.Equal(0, Convert.ToInt32(Sql("SELECT COUNT(*) FROM CAM_Contact WHERE id_Campaign = @p0", id)));
		}

		[Fact]
		public void ContactsOfACampaignAreFilteredExcludedIncludedAndOpened()
		{
			int id = NewCampaign("Podzim " + Guid.NewGuid().ToString("N").Substring(0, 8),
				"Alfa s.r.o.", "Novák", "1", "Beta a.s.", "Malá", "2", "Gama s.r.o.", "Dvořák", "4");
			string url = "DesktopModules/Campaigns/CampaignContactsList.aspx?CampaignID=" + id;
			WebSite.Page list = sites.Licensed.Get(url, "admin");
			Assert.Contains("Alfa s.r.o.", list.Body);
			Assert.Contains("Gama s.r.o.", list.Body);

			// the state "Contact later" (2)
			string states = Field(list, "$ddlContactState");
			// Naming the dropdown as __EVENTTARGET makes this the dropdown's own postback. Only
			// Beta has state 2.
			WebSite.Page filtered = sites.Licensed.Post(list, "admin", "__EVENTTARGET", states, states, "2");
			Assert.Contains("Beta a.s.", filtered.Body);
			Assert.DoesNotContain("Alfa s.r.o.", filtered.Body);

			// Alfa left out of the campaign's work
			int alfa = ContactId(id, "Alfa s.r.o.");
			list = sites.Licensed.Get(url, "admin");
			string selection = Field(list, "slcCampaignContacts_SelectedIDs");
			// The regex is case-sensitive, so each suffix must match the page's casing exactly, as
			// "$LinkbuttonInclude" below does.
			list = sites.Licensed.Post(list, "admin", selection, alfa.ToString(), "__EVENTTARGET", Target(list, "$LinkButtonExclude"));
			Assert.False(Convert.ToBoolean(Sql("SELECT IsIncluded FROM CAM_Contact WHERE id_Contact = @p0", alfa)));
			// delete2.gif marks the excluded row in the list.
			Assert.Contains("delete2.gif", list.Body);
			// and taken back in
			list = sites.Licensed.Post(list, "admin", selection, alfa.ToString(), "__EVENTTARGET", Target(list, "$LinkbuttonInclude"));
			Assert.True(Convert.ToBoolean(Sql("SELECT IsIncluded FROM CAM_Contact WHERE id_Contact = @p0", alfa)));

			// a mass activity for the chosen contacts
			WebSite.Page activity = sites.Licensed.Post(list, "admin", selection, alfa.ToString(), Field(list, "$CreateMassActivity"), "x");
			Assert.Contains("EditEvent.aspx", activity.Url.ToString());
			Assert.Contains("IsForMassContacts=true", activity.Url.ToString());

			// the contact's detail through the link of its name
			WebSite.Page detail = sites.Licensed.Post(list, "admin", "__EVENTTARGET", Target(list, "CampaignContactsListControl"), "__EVENTARGUMENT", alfa.ToString());
			Assert.Contains("CampaignContactDetail.aspx", detail.Url.ToString());
			Assert.Contains("Alfa s.r.o.", detail.Body);
		}

		[Fact]
		public void ACampaignContactBecomesAFirmWithAPersonAnOpportunityATaskAndAnEvent()
		{
			string campaign = "Veletrh " + Guid.NewGuid().ToString("N").Substring(0, 8);
			string firm = "Delta " + Guid.NewGuid().ToString("N").Substring(0, 8);
			int id = NewCampaign(campaign, firm, "Horák", "1", "Epsilon s.r.o.", "Veselá", "1");
			int delta = ContactId(id, firm), epsilon = ContactId(id, "Epsilon s.r.o.");

			// the detail of the list's first contact: the next one and back
			WebSite.Page detail = sites.Licensed.Get("DesktopModules/Campaigns/CampaignContactDetail.aspx?IDCampaignContact=" + delta
				+ "&CampaignID=" + id + "&ContactStates=0&IsIncluded=-1", "admin");
			// The contacts were inserted at positions 0 and 1, so Next from Delta must reach
			// Epsilon.
			detail = sites.Licensed.Post(detail, "admin", Field(detail, "ButtonNext"), "x");
			Assert.Contains("IDCampaignContact=" + epsilon, detail.Url.ToString());
			detail = sites.Licensed.Post(detail, "admin", Field(detail, "ButtonPrevious"), "x");
			Assert.Contains("IDCampaignContact=" + delta, detail.Url.ToString());

			// The href is HTML-encoded (&amp; between parameters) and is decoded before the
			// request.
			string process = Regex.Match(detail.Body, "href=\"([^\"]*ContactProcessing.aspx[^\"]*)\"").Groups[1].Value;
			WebSite.Page page = sites.Licensed.Get(System.Net.WebUtility.HtmlDecode(process), "admin");
			Assert.Equal(200, page.Status);
			// Checkboxes post "on" when ticked.
			page = sites.Licensed.Post(page, "admin", Field(page, "$SaveAsType"), "1", Field(page, "$CreateSoldActivity"), "on",
				Field(page, "$CreateTask"), "on", Field(page, "$TaskText"), "Poslat nabídku", Field(page, "$btnSave"), "x");

			// The Guid suffix makes the firm name unique. DeletedDate IS NULL keeps the count to
			// live firms only.
			object firmId = Sql("SELECT id_Contact FROM Contact WHERE Name = @p0 AND DeletedDate IS NULL", firm);
			Assert.Equal(firmId.ToString(), Sql("SELECT SystemId FROM CAM_Contact WHERE id_Contact = @p0", delta).ToString());
			// The contact's last name becomes a person under the new firm, through id_PrimaryHQ.
			Assert.Equal(1, Convert.ToInt32(Sql("SELECT COUNT(*) FROM Contact WHERE id_PrimaryHQ = @p0 AND LastName = 'Horák'", firmId)));
			object opportunity = Sql("SELECT id_BusinessOpportunity FROM ACT_BusinessOpportunity WHERE CustomerId = @p0", firmId);
			Assert.NotNull(opportunity);
			Assert.Contains("BusinessOpportunityDetail.aspx", page.Url.ToString());
			Assert.Contains("Id=" + opportunity, page.Url.ToString());
			Assert.Equal(1, Convert.ToInt32(Sql("SELECT COUNT(*) FROM ACT_Activity WHERE ActivityKind = 1 AND Text = 'Poslat nabídku' AND BusinessOpportunityId = @p0", opportunity)));
			// The activity's text ends with the campaign name in single quotes, hence the pattern
			// "%'name'".
			Assert.Equal(1, Convert.ToInt32(Sql("SELECT COUNT(*) FROM ACT_Activity WHERE ActivityKind = 0 AND CustomerId = @p0 AND Text LIKE @p1", firmId, "%'" + campaign + "'")));
		}

		[Fact]
		public void ACampaignContactFoundAmongTheFirmsIsLinkedToThatFirm()
		{
			string firm = "Zeta " + Guid.NewGuid().ToString("N").Substring(0, 8);
			Guid firmId = Guid.NewGuid();
			// The firm is inserted with a known id so the duplicate search on the processing page
			// lists it.
			Sql("INSERT INTO Contact (id_Contact, ContactType, Name, City, CreatedDate) VALUES (@p0, 0, @p1, 'Tábor', NOW(3))", firmId.ToString(), firm);
			string campaign = "Obnova " + Guid.NewGuid().ToString("N").Substring(0, 8);
			int id = NewCampaign(campaign, firm, "Černý", "1");
			int contact = ContactId(id, firm);

			WebSite.Page page = sites.Licensed.Get("DesktopModules/Campaigns/ContactProcessing.aspx?CampaignContactID=" + contact + "&CampaignID=" + id + "&ContactState=0&IsIncludedParam=-1", "admin");
			Assert.Contains(firmId.ToString(), page.Body);
			// Choosing the listed firm links the contact to it instead of creating a new one.
			page = sites.Licensed.Post(page, "admin", Field(page, "DuplFirms_AllFirms_SelectedIDs"), firmId.ToString(), Field(page, "$SaveAsType"), "1", Field(page, "$btnSave"), "x");

			Assert.Equal(firmId.ToString(), Sql("SELECT SystemId FROM CAM_Contact WHERE id_Contact = @p0", contact).ToString());
			Assert.Contains("ShowFirmDetail", page.Url.ToString());
			// Still one firm of that name, and no person is created under it.
			Assert.Equal(1, Convert.ToInt32(Sql("SELECT COUNT(*) FROM Contact WHERE Name = @p0", firm)));
			Assert.Equal(0, Convert.ToInt32(Sql("SELECT COUNT(*) FROM Contact WHERE id_PrimaryHQ = @p0", firmId.ToString())));
			Assert.Equal(1, Convert.ToInt32(Sql("SELECT COUNT(*) FROM ACT_Activity WHERE ActivityKind = 0 AND CustomerId = @p0 AND Text LIKE @p1", firmId.ToString(), "%'" + campaign + "'")));
		}

		[Fact]
		public void SaveAndNextLinksTheContactToItsNewFirmAndOpensTheNextContact()
		{
			string firm = "Théta " + Guid.NewGuid().ToString("N").Substring(0, 8);
			int id = NewCampaign("Jaro " + Guid.NewGuid().ToString("N").Substring(0, 8), firm, "Kovář", "1", "Iota s.r.o.", "Malý", "1");
			int theta = ContactId(id, firm);

			WebSite.Page page = sites.Licensed.Get("DesktopModules/Campaigns/ContactProcessing.aspx?CampaignContactID=" + theta + "&CampaignID=" + id + "&ContactState=0&IsIncludedParam=-1", "admin");
			page = sites.Licensed.Post(page, "admin", Field(page, "$SaveAsType"), "1", Field(page, "$btnSaveAndNext"), "x");

			object firmId = Sql("SELECT id_Contact FROM Contact WHERE Name = @p0 AND DeletedDate IS NULL", firm);
			Assert.Equal(firmId.ToString(), Sql("SELECT SystemId FROM CAM_Contact WHERE id_Contact = @p0", theta).ToString());
			Assert.Contains("IDCampaignContact=" + ContactId(id, "Iota s.r.o."), page.Url.ToString());
		}

		[Fact]
		public void TheStateListEditorOpens()
		{
			WebSite.Page page = sites.Licensed.Get("DesktopModules/Campaigns/CampaignStateTypeListEditor.aspx", "admin");
			Assert.Equal(200, page.Status);
			Assert.Contains("<form", page.Body);
		}

		[Fact]
		public void AContactListIsExportedAsAViewAndAnOfficeDataConnection()
		{
			string name = "Export" + Guid.NewGuid().ToString("N").Substring(0, 8);
			int id = NewCampaign(name, "Alfa s.r.o.", "Novák", "1", "Beta a.s.", "Malá", "3", "Gama s.r.o.", "Dvořák", "1");
			// With Gama excluded, the checkbox changes the export from 3 rows to 2.
			Sql("UPDATE CAM_Contact SET IsIncluded = 0 WHERE id_Contact = @p0", ContactId(id, "Gama s.r.o."));
			// "Jen zahrnuté" unticked: every contact of the campaign
			WebSite.Page list = sites.Licensed.Get("DesktopModules/Campaigns/CampaignContactsList.aspx?CampaignID=" + id, "admin");
			WebSite.Page odc = sites.Licensed.Post(list, "admin", Field(list, "$btnGetODC"), "x");
			Assert.EndsWith("/" + name + ".odc", odc.Url.AbsolutePath);
			Assert.Contains("ODC.Table", odc.Body);
			// The ODC body names the view it reads, USR_<campaign>_<digits>.
			string view = Regex.Match(odc.Body, "USR_" + name + "_\\d+").Value;
			Assert.NotEqual("", view);
			Assert.Equal(3, Convert.ToInt32(Sql("SELECT COUNT(*) FROM " + view)));
			// ticked: the included ones
			sites.Licensed.Post(list, "admin", Field(list, "$chbShowOnlyIncludedContacts"), "on", Field(list, "$btnGetODC"), "x");
			Assert.Equal(2, Convert.ToInt32(Sql("SELECT COUNT(*) FROM " + view)));
		}

		// The SQL that a list keeps in the session (here the campaign contacts' export) is given as CSV
		// by the session key.
		[Fact]
		public void TheSqlKeptInTheSessionIsGivenAsCsv()
		{
			int id = NewCampaign("Csv" + Guid.NewGuid().ToString("N").Substring(0, 8), "Gama s.r.o.", "Dvořák", "1");
			WebSite.Page list = sites.Licensed.Get("DesktopModules/Campaigns/CampaignContactsList.aspx?CampaignID=" + id, "admin");
			WebSite.Page odc;
			// The redirect itself carries SQLGuid in its URL. The flag is reset in finally because
			// the "web" collection shares the site object across tests.
			sites.Licensed.StopAtRedirect = true;
			try { odc = sites.Licensed.Post(list, "admin", Field(list, "$chbShowOnlyIncludedContacts"), "on", Field(list, "$btnGetODC"), "x"); }
			finally { sites.Licensed.StopAtRedirect = false; }
			string key = Regex.Match(odc.Url.Query, "SQLGuid=([^&]+)").Groups[1].Value;
			WebSite.Page csv = sites.Licensed.Get("DesktopModules/Activities/Reports/GetCSVData.aspx?SqlQueryId=" + key, "admin");
			Assert.StartsWith("text/csv", csv.ContentType);
			Assert.Contains("Gama s.r.o.", csv.Body);
		}

		// calls a method of a web service of the site over SOAP as the signed-in user; the answer's body
		internal static string Soap(WebSite site, string service, string method, string parameters, string user)
		{
			// Basic authentication sends the user name with the fixed password "x".
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(site.Root + "/WebService/" + service);
			request.Method = "POST";
			request.ContentType = "text/xml; charset=utf-8";
			request.Headers["SOAPAction"] = "\"http://tempuri.org/" + method + "\"";
			request.Headers["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":x"));
			byte[] data = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\">"
				+ "<soap:Body><" + method + " xmlns=\"http://tempuri.org/\">" + parameters + "</" + method + "></soap:Body></soap:Envelope>");
			using (Stream stream = request.GetRequestStream())
				stream.Write(data, 0, data.Length);
			HttpWebResponse response;
			// A fault comes back as an error status. Its body is still returned, so callers can
			// assert on the fault. A failure with no response at all still throws.
			try { response = (HttpWebResponse)request.GetResponse(); }
			catch (WebException e) when (e.Response != null) { response = (HttpWebResponse)e.Response; }
			using (response)
			using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
				return reader.ReadToEnd();
		}

		private static string Filter(string entity, string operation, string clickOn, string param)
		{
			// Values go into the XML unescaped, so they must not contain < or &.
			return "<DataFilter><EntityType>" + entity + "</EntityType><Operation>" + operation + "</Operation><ClickOn>" + clickOn + "</ClickOn><Param>"
				+ param + "</Param><From>0</From><FuncName /><SearchKey /><NotInit>false</NotInit></DataFilter>";
		}

		[Fact]
		public void TheDependenciesBrowserFindsLinkedItemsKeepsItsViewAndFillsACampaign()
		{
			string firm = "Sigma " + Guid.NewGuid().ToString("N").Substring(0, 8);
			Guid firmId = Guid.NewGuid(), personId = Guid.NewGuid();
			Sql("INSERT INTO Contact (id_Contact, ContactType, Name, City, CreatedDate) VALUES (@p0, 0, @p1, 'Kladno', NOW(3))", firmId.ToString(), firm);
			Sql("INSERT INTO Contact (id_Contact, ContactType, id_PrimaryHQ, Name, FirstName, LastName, CreatedDate) VALUES (@p0, 1, @p1, 'Tichý Karel', 'Karel', 'Tichý', NOW(3))",
				personId.ToString(), firmId.ToString());
			Sql("INSERT INTO ACT_Activity (ActivityKind, Text, ActivityTypeId, OwnerId, CustomerId, StartDate, CreatedDate) SELECT 0, 'Schůzka v Kladně', 1, UserID, @p0, NOW(3), NOW(3) FROM Users WHERE Email = 'admin'",
				firmId.ToString());

			// The key is sent percent-encoded; a space becomes %20.
			Assert.Contains("<Name>" + firm + "</Name>", Soap(sites.Licensed, "Dependencies.asmx", "SearchFirms", "<key>" + Uri.EscapeDataString(firm) + "</key><start>0</start>", "admin"));
			Assert.Contains("<Name>Tichý Karel</Name>", Soap(sites.Licensed, "Dependencies.asmx", "GetPersonsForFirm", "<id>" + firmId + "</id><start>0</start>", "admin"));
			Assert.Contains("<Text>Schůzka v Kladně</Text>", Soap(sites.Licensed, "Dependencies.asmx", "GetActivitiesForPerson", "<id>" + firmId + "</id><start>0</start>", "admin"));

			string filters = "<filter>" + Filter("firms", "SearchBind", "", firm) + Filter("persons", "ItemClick", "firms", firmId.ToString())
				+ Filter("activities", "ItemClick", "firms", firmId.ToString()) + Filter("businessOpportunities", "ItemClick", "firms", firmId.ToString()) + "</filter>";
			// SaveState keeps these filters for the user. Dependencies.aspx then renders them, as
			// asserted below.
			Soap(sites.Licensed, "Dependencies.asmx", "SaveState", filters, "admin");
			// the campaign holds already a contact of a list, without a SystemId
			int campaign = NewCampaign("Závislosti " + Guid.NewGuid().ToString("N").Substring(0, 8), "Omega Trade s.r.o.", "Malý", "1");
			WebSite.Page page = sites.Licensed.Get("DesktopModules/Campaigns/Dependencies.aspx?CampaignID=" + campaign, "admin");
			Assert.Contains("'persons','ItemClick','firms','" + firmId + "'", page.Body);

			// The result is a site path. Its leading slash is trimmed so it is requested like the
			// other relative paths here.
			string export = Regex.Match(Soap(sites.Licensed, "Dependencies.asmx", "ExportData", filters, "admin"), "<ExportDataResult>([^<]*)<").Groups[1].Value;
			Assert.Contains("Schůzka v Kladně", sites.Licensed.Get(export.TrimStart('/'), "admin").Body);

			Soap(sites.Licensed, "Dependencies.asmx", "CreateCampaign", filters, "admin");
			// ButtonImport fills the campaign from the selection stored by CreateCampaign.
			page = sites.Licensed.Post(page, "admin", Field(page, "ButtonImport"), "x");
			Assert.Contains("CampaignContactsList.aspx", page.Url.ToString());
			// The firm comes in as a row without a last name, and the person as a row with one,
			// each carrying its SystemId.
			Assert.Equal(firmId.ToString(), Sql("SELECT SystemId FROM CAM_Contact WHERE id_Campaign = @p0 AND Name = @p1 AND LastName IS NULL", campaign, firm).ToString());
			Assert.Equal("Tichý", Sql("SELECT LastName FROM CAM_Contact WHERE id_Campaign = @p0 AND SystemId = @p1", campaign, personId.ToString()));
		}

		// A web method's fault is written to the web services' log, LogWebService.txt in the site (web.config's log4net).
		[Fact]
		public void AWebMethodsFaultIsWrittenToTheWebServicesLog()
		{
			// An empty filter makes ExportData fail. The fault text arrives because Soap returns
			// error bodies too.
			Assert.Contains("IndexOutOfRangeException", Soap(sites.Licensed, "Dependencies.asmx", "ExportData", "<filter></filter>", "admin"));
			string log = File.ReadAllText(Path.Combine(sites.Licensed.Folder, "LogWebService.txt"));
			Assert.Contains("Web service exception", log);
			Assert.Contains("at WebService.Dependencies.ExportData", log);
		}

		[Fact]
		public void AUserFieldPicksAPersonAndAFirmThroughTheLookup()
		{
			// user fields of a firm: a person (ReportDefinitionWSLookUpControl) and a firm (…Firms)
			Sql("ALTER TABLE UserField ADD COLUMN IF NOT EXISTS Zastupce VARCHAR(50) NULL, ADD COLUMN IF NOT EXISTS Dodavatel VARCHAR(50) NULL");
			Sql("INSERT IGNORE INTO UF_Column (ColumnName, ExternalType, FieldName, EditorPath, Group_Id, OrderBy) VALUES "
				+ "('Zastupce', 3, 'Zástupce', '~/DesktopModules/Campaigns/ReportDefinitionControls/ReportDefinitionWSLookUpControl.ascx', 2, 10), "
				+ "('Dodavatel', 3, 'Dodavatel', '~/DesktopModules/Campaigns/ReportDefinitionControls/ReportDefinitionWSLookUpControlFirms.ascx', 2, 11)");
			Guid firm = Guid.NewGuid(), supplier = Guid.NewGuid(), person = Guid.NewGuid();
			string supplierName = "Kappa " + Guid.NewGuid().ToString("N").Substring(0, 8);
			Sql("INSERT INTO Contact (id_Contact, ContactType, Name, CreatedDate) VALUES (@p0, 0, 'Lambda s.r.o.', NOW(3)), (@p1, 0, @p2, NOW(3))",
				firm.ToString(), supplier.ToString(), supplierName);
			Sql("INSERT INTO Contact (id_Contact, ContactType, Name, FirstName, LastName, CreatedDate) VALUES (@p0, 1, 'Bílá Jana', 'Jana', 'Bílá', NOW(3))", person.ToString());

			string url = "DesktopModules/Customization/EditUserFields.aspx?ExternalType=3&ExternalId=" + firm;
			WebSite.Page page = sites.Licensed.Get(url, "admin");
			// Each lookup's dropdown posts the chosen contact's id, which is stored as the user
			// field's value.
			sites.Licensed.Post(page, "admin", Field(page, "WebServiceLookupPersons$DropDownListWSChooser"), person.ToString(),
				Field(page, "WebServiceLookupFirms$DropDownListWSChooser"), supplier.ToString(), Field(page, "ButtonSave"), "x");
			Assert.Equal(person.ToString(), Sql("SELECT Zastupce FROM UserField WHERE ExternalId = @p0", firm.ToString()));
			Assert.Equal(supplier.ToString(), Sql("SELECT Dodavatel FROM UserField WHERE ExternalId = @p0", firm.ToString()));

			page = sites.Licensed.Get(url, "admin");
			// Names with diacritics may come back as entities, so the body is decoded before
			// matching.
			string body = WebUtility.HtmlDecode(page.Body);
			Assert.Contains("value=\"" + person + "\">Bílá Jana</option>", body);
			Assert.Contains("value=\"" + supplier + "\">" + supplierName + "</option>", body);
		}
	}
}

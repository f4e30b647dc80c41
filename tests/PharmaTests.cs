/*
 * End-to-end tests drive the pharma pages of the licensed test site over HTTP as named users, then
 * check the outcome in the markup and directly in the database. Each test seeds its own rows with
 * Scalar, fetches a page with sites.Licensed.Get and posts that page's form back with Post. Name
 * finds the generated ASP.NET field or postback names, and Text reads the decoded page text. The
 * WebSites fixture is shared by every test of the "web" collection. Call sends hand-built SOAP
 * envelopes to the resource web service. Fresh GUIDs and Unique names keep reruns from colliding
 * with rows left by earlier runs.
 */
using System;
using System.Data.SqlClient;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
	// Pharma through the test host as a user reaches them: the researches tab
	// 710 of the CRM navigation, the person detail's pharma tabs, the web services.
	[Collection("web")]
	public class PharmaTests
	{
		/// <summary>
		/// The shared host fixture; every test works through its Licensed site, which keeps the
		/// per-user requests and the posted page state.
		/// </summary>
		private readonly WebSites sites;

		/// <summary>
		/// xUnit passes in the instance owned by the "web" collection, so all these tests share one
		/// host and do not run in parallel with each other.
		/// </summary>
		public PharmaTests(WebSites sites)
		{
			this.sites = sites;
		}

		static object Scalar(string sql, params object[] values)
		{
			// The connection is disposed at the end of each call, so each query runs and finishes
			// on its own before the next page request.
			using (SqlConnection c = ASPNetPortal.Connections.Portal)
			{
				SqlCommand cmd = new SqlCommand(sql, c);
				// Parameter i is named "@p" + i, so the order of the values must match the numbers
				// used in the SQL.
				for (int i = 0; i < values.Length; i++)
					cmd.Parameters.AddWithValue("@p" + i, values[i]);
				c.Open();
				object o = cmd.ExecuteScalar();
				// ExecuteScalar gives null when there is no row and DBNull for a NULL column; both
				// reach the caller as null.
				return o is DBNull ? null : o;
			}
		}

		// A representative of the seed (db/07-pharma.sql; the role "Reprezentant" of db/02-portal.sql).
		const string Rep = "reprezentant";

		/// <summary>
		/// Looked up again on every read rather than cached. If the user is missing,
		/// Convert.ToInt32 of null gives 0 rather than throwing.
		/// </summary>
		static int RepId
		{
			get { return Convert.ToInt32(Scalar("SELECT UserID FROM Users WHERE Email = @p0", Rep)); }
		}

		/// <summary>
		/// Appends a space and the first eight of the 32 hex digits of a new GUID, e.g. "Smlouva"
		/// becomes "Smlouva" plus a space and eight hex characters. Callers that later search by a
		/// single word strip the space with Replace.
		/// </summary>
		static string Unique(string prefix)
		{
			return prefix + " " + Guid.NewGuid().ToString("N").Substring(0, 8);
		}

		// The name of the page's form field or postback target that ends with the given suffix.
		static string Name(WebSite.Page page, string suffix)
		{
			// Accepts either a name="..." attribute or an HTML-encoded __doPostBack('...') target,
			// and captures the whole name that ends in the suffix. [^"&]* keeps the match inside
			// one attribute. Regex.Escape is needed because suffixes such as dgLister$ctl01$ctl00
			// contain $, which is otherwise an anchor. When several names end alike, the first one
			// in the body wins.
			Match m = Regex.Match(page.Body, "(?:name=\"|__doPostBack\\(&#39;)([^\"&]*" + Regex.Escape(suffix) + ")[\"&]");
			// Fails with the missing suffix in the message, instead of returning an empty name
			// that would post a field the page ignores.
			Assert.True(m.Success, suffix + " not on the page");
			return m.Groups[1].Value;
		}

		static string Text(WebSite.Page page)
		{
			// Decoding entities lets assertions use plain Czech text and characters that the page
			// encodes, while tags stay in place for patterns such as "<td>...</td>".
			return WebUtility.HtmlDecode(page.Body);
		}

		// A representative plans a doctor's visits per month; the months of a quarter whose
		// plans do not add up to its target show red. Others only read the plan.
		[Fact]
		public void ARepresentantPlansTheMonthlyVisitsAndAQuarterNotMatchingItsTargetShowsRed()
		{
			string rep = Rep;
			int repId = RepId;
			// A new GUID makes the doctor new on every run, so the month rows queried below belong
			// to this run only.
			Guid doctor = Guid.NewGuid();
			Scalar("INSERT INTO Contact (id_Contact, ContactType, Name, FirstName, LastName, CreatedDate) VALUES (@p0, 1, 'Malá Eva', 'Eva', 'Malá', NOW())", doctor);
			// Gives the representative a current-year quarter-one target of 10 for the -1
			// specialization. The label checked below shows it, and the month plans of that
			// quarter are compared against it.
			Scalar("INSERT INTO PHARMA_TargetingQuarter (id_Representant, Year, id_Specialization, PotentialType, PlanQuarter1) VALUES (@p0, @p1, -1, 1, 10)", repId, DateTime.Now.Year);
			string url = "/DesktopModules/Contacts/ShowPersonDetail.aspx?Id_Contact=" + doctor + "&tabid=2";

			// The administrator gets the read-only message, and the row's edit command is absent
			// from the markup.
			WebSite.Page other = sites.Licensed.Get(url, "admin");
			Assert.Contains("Plán může měnit jen reprezentant.", Text(other));
			Assert.DoesNotContain("dgLister$ctl01$ctl00", other.Body);

			WebSite.Page page = sites.Licensed.Get(url, rep);
			Assert.Contains("id=\"Detail_TargetingControl_LabelPlanPCT1\">10<", page.Body);
			// The first postback of the row-1 command puts that row into edit mode. The textboxes
			// are named only on the returned page, so Name is called again on it.
			page = sites.Licensed.Post(page, rep, "__EVENTTARGET", Name(page, "dgLister$ctl01$ctl00"), "__EVENTARGUMENT", "");
			// Posting the two textboxes with the same command target saves the row and leaves edit
			// mode.
			page = sites.Licensed.Post(page, rep, Name(page, "dgLister$ctl01$txtPlanPCT"), "4", Name(page, "dgLister$ctl01$txtPlanKeppra"), "2",
				"__EVENTTARGET", Name(page, "dgLister$ctl01$ctl00"), "__EVENTARGUMENT", "");
			// Month 1 for this doctor and representative is stored as 4 and 2, which CONCAT joins
			// to "4/2".
			Assert.Equal("4/2", Scalar("SELECT CONCAT(MonthPlanPCT, '/', MonthPlanKeppra) FROM PHARMA_TargetingMonth WHERE id_Doctor = @p0 AND Month = 1 AND id_Representant = @p1", doctor, repId));
			// The quarter holds only 4 against its target of 10, so the month's cell renders red.
			Assert.Matches("<td style=\"color:Red;\">4</td>", page.Body);

			// Month 2 goes through the same edit-then-save pair of postbacks on row ctl02.
			page = sites.Licensed.Post(page, rep, "__EVENTTARGET", Name(page, "dgLister$ctl02$ctl00"), "__EVENTARGUMENT", "");
			page = sites.Licensed.Post(page, rep, Name(page, "dgLister$ctl02$txtPlanPCT"), "6", Name(page, "dgLister$ctl02$txtPlanKeppra"), "0",
				"__EVENTTARGET", Name(page, "dgLister$ctl02$ctl00"), "__EVENTARGUMENT", "");
			// After 4 + 6 = 10 equals the quarter's target, the month-1 cell renders without the
			// red style.
			Assert.Contains("<td>4</td>", page.Body);
			Assert.DoesNotContain("<td style=\"color:Red;\">4</td>", page.Body);
		}

		// From the doctor's monthly plan the representative opens his quarter and year
		// targeting; the quarter plan of a specialization, the year's amount available and a year plan
		// per potential are saved, the sums and what is left free shown; the quarter plan is the target
		// of the doctor's monthly plan. Others only read it.
		[Fact]
		public void TheRepresentantsQuarterAndYearTargetingIsSavedAndTargetsTheMonthlyPlan()
		{
			Guid doctor = Guid.NewGuid();
			Scalar("INSERT INTO Contact (id_Contact, ContactType, Name, FirstName, LastName, CreatedDate) VALUES (@p0, 1, 'Černý Ota', 'Ota', 'Černý', NOW())", doctor);
			// A main specialization of 3 ties the doctor to the quarter plan that is saved below
			// for that specialization.
			Scalar("INSERT INTO PHARMA_DoctorSpecialization (id_Doctor, id_Specialization, IsMain) VALUES (@p0, 3, 1)", doctor);
			string url = "/DesktopModules/Contacts/ShowPersonDetail.aspx?Id_Contact=" + doctor + "&tabid=2";
			WebSite.Page month = sites.Licensed.Get(url, Rep);
			// Follows the monthly plan's link to the quarter targeting page. HtmlDecode turns
			// &amp; in the href back into &.
			WebSite.Page page = sites.Licensed.Get(WebUtility.HtmlDecode(Regex.Match(month.Body, "href=\"([^\"]*TargetingQuarter.aspx)\"").Groups[1].Value), Rep);
			// The administrator's view of the targeting page has no save button.
			Assert.DoesNotContain("Targeting$ButtonSave", sites.Licensed.Get("/DesktopModules/Pharma/TargetingQuarter.aspx", "admin").Body);

			// next year's rows: Neurologie, Pediatrie, Praktický lékař (PCT, then the high product's), none
			string next = (DateTime.Now.Year + 1).ToString();
			// The year is posted with both the show and the save request, because the form needs
			// it to load and to store the rows of that year.
			page = sites.Licensed.Post(page, Rep, "Targeting$DropDownListYear", next, "Targeting$ButtonShow", "Zobrazit");
			// Sets row ctl03 to Q1 30 and Q2 20, the available amount to 100, and the first PCT
			// year-plan row to 40, all in one save.
			page = sites.Licensed.Post(page, Rep, "Targeting$DropDownListYear", next, "Targeting$dgQuarter$ctl03$TextBoxQ1", "30", "Targeting$dgQuarter$ctl03$TextBoxQ2", "20",
				"Targeting$TextBoxAvailablePCT", "100", Name(page, "dgYearPCT$ctl01$TextBoxPlan"), "40", "Targeting$ButtonSave", "Uložit");
			// The row edited as ctl03 is stored under specialization 3 for next year.
			Assert.Equal("30/20", Scalar("SELECT CONCAT(PlanQuarter1, '/', PlanQuarter2) FROM PHARMA_TargetingQuarter WHERE id_Representant = @p0 AND id_Specialization = 3 AND Year = @p1", RepId, next));
			// The year plan is stored under potential type 1 and potential 'K' with the value 40.
			Assert.Equal(40, Convert.ToInt32(Scalar("SELECT Plan FROM PHARMA_TargetingYear WHERE id_Representant = @p0 AND PotentialType = 1 AND id_Potential = 'K'", RepId)));
			string text = Text(page);
			// The sums row shows the saved quarter plans, 30 and 20.
			Assert.Matches("PCT Suma</td><td>\\s*<span>30</span></td><td>\\s*<span>20</span>", text);
			// Free is the available amount minus each quarter's plan: 100 - 30 = 70 and 100 - 20 =
			// 50.
			Assert.Matches("PCT Volné</td><td>\\s*<span>70</span></td><td>\\s*<span>50</span>", text);
			// The available amount is rendered back into its textbox.
			Assert.Contains("value=\"100\"", page.Body);

			// Switching the monthly page to next year makes it read the quarter plan just saved,
			// so quarter one's target label shows 30.
			month = sites.Licensed.Post(month, Rep, "Detail$TargetingControl$DropDownListYear", next, "Detail$TargetingControl$btnSearch", "Zobrazit");
			Assert.Contains("id=\"Detail_TargetingControl_LabelPlanPCT1\">30<", month.Body);
		}

		// The researches entry of the CRM menu leads to tab 710; a contract is created,
		// edited (a nameless one is refused) and deleted there.
		[Fact]
		public void TheResearchesMenuLeadsToTheContractsThatAreCreatedEditedAndDeleted()
		{
			WebSite.Page crm = sites.Licensed.Get("/EmptyCRMPage.aspx?tabid=2", "admin");
			// The CRM page carries the link to tab 710.
			Assert.Contains("ShowTabs.aspx?tabid=710", crm.Body);
			WebSite.Page tab = sites.Licensed.Get("/ShowTabs.aspx?tabid=710", "admin");
			Assert.Contains("Nový průzkum", Text(tab));

			string name = Unique("Smlouva");
			string button = Name(tab, "ButtonNewContract");
			// An image button counts as clicked when name.x and name.y are posted, so both
			// coordinates are sent.
			WebSite.Page edit = sites.Licensed.Post(tab, "admin", button + ".x", "1", button + ".y", "1");
			// The click ends on the contract edit page, as the final URL of the response shows.
			Assert.Contains("ResearchesContractEdit.aspx", edit.Url.ToString());
			// The refused page is not reused; the next post starts again from the blank edit page.
			WebSite.Page refused = sites.Licensed.Post(edit, "admin", "TextBoxContractName", "", "TextBoxContent", "x", "ButtonSave", "Uložit");
			Assert.Contains("Smlouvu nelze uložit", Text(refused));
			// Saving with a name redirects to the contract list, which shows the new contract.
			WebSite.Page list = sites.Licensed.Post(edit, "admin", "TextBoxContractName", name, "TextBoxContent", "Honorář 100 Kč za pacienta", "ButtonSave", "Uložit");
			Assert.Contains("ResearchContractList.aspx", list.Url.ToString());
			Assert.Contains(name, Text(list));
			// The unique name picks out this run's contract row and its id.
			int id = Convert.ToInt32(Scalar("SELECT id_ResearchContract FROM PHARMA_ResearchContract WHERE ContractName = @p0", name));

			// The pattern requires a quote right after the id. With id 5, for example, a link
			// ending id=55 does not match.
			edit = sites.Licensed.Get(WebUtility.HtmlDecode(Regex.Match(list.Body, "href=\"([^\"]*ResearchesContractEdit.aspx[^\"]*id=" + id + ")\"").Groups[1].Value), "admin");
			Assert.Contains("Honorář 100 Kč za pacienta", Text(edit));
			sites.Licensed.Post(edit, "admin", "TextBoxContractName", name, "TextBoxContent", "Honorář 200 Kč za pacienta", "ButtonSave", "Uložit");
			// The second save overwrites Content in the same row, which is found by its id.
			Assert.Equal("Honorář 200 Kč za pacienta", Scalar("SELECT Content FROM PHARMA_ResearchContract WHERE id_ResearchContract = @p0", id));

			list = sites.Licensed.Get("/ShowTabs.aspx?tabid=710", "admin");
			button = Name(list, "ButtonDeleteContract");
			// The id is posted in the list's selected-ids field together with the delete image
			// button's coordinates.
			list = sites.Licensed.Post(list, "admin", Name(list, "ListContractsSLC_SelectedIDs"), id.ToString(), button + ".x", "1", button + ".y", "1");
			// Deletion sets IsDeleted and keeps the row; the list then hides the contract.
			Assert.Equal(true, Convert.ToBoolean(Scalar("SELECT IsDeleted FROM PHARMA_ResearchContract WHERE id_ResearchContract = @p0", id)));
			Assert.DoesNotContain(name, Text(list));
		}

		// The administrator creates a research with a representative's section and two units
		// and starts it; the representative adds a doctor found by name, a patient with a unit (not
		// one without) and closes the doctor; closing the last section closes the research.
		[Fact]
		public void AResearchRunsWithASectionItsDoctorAndPatientsAndClosesWithItsLastSection()
		{
			string rep = Rep;
			int repId = RepId;
			// The space is stripped so the doctor's last name is a single word that the name
			// search below finds.
			string doctorName = Unique("Lékař").Replace(" ", "");
			Guid doctor = Guid.NewGuid();
			// @p1 fills both Name and LastName.
			Scalar("INSERT INTO Contact (id_Contact, ContactType, Name, FirstName, LastName, CreatedDate) VALUES (@p0, 1, @p1, 'Karel', @p1, NOW())", doctor, doctorName);

			WebSite.Page tab = sites.Licensed.Get("/ShowTabs.aspx?tabid=710", "admin");
			// Opens the new-research editor through its link on tab 710.
			WebSite.Page page = sites.Licensed.Get(WebUtility.HtmlDecode(Regex.Match(tab.Body, "href=\"([^\"]*ResearchEdit.aspx[^\"]*)\"").Groups[1].Value), "admin");
			string name = Unique("Studie");
			// A research without an owner is refused, so the save below is the first one that
			// stores it.
			Assert.Contains("Nelze uložit", Text(sites.Licensed.Post(page, "admin", "TextBoxName", name, "TextBoxOwner", "", "TextBoxBudget", "100000", "ButtonSave", "Uložit")));
			page = sites.Licensed.Post(page, "admin", "TextBoxName", name, "TextBoxOwner", "Pharma a.s.", "TextBoxBudget", "100000", "ButtonSave", "Uložit");
			int research = Convert.ToInt32(Scalar("SELECT id_Research FROM PHARMA_Research WHERE Name = @p0", name));
			// Adds a section for the representative with a budget of 5000. The two units that
			// follow, 1500 and 500, both belong to the research.
			page = sites.Licensed.Post(page, "admin", "DropDownListRepresentant", repId.ToString(), "TextBoxSectionBudget", "5000", "ButtonAddSection", "Přidat");
			page = sites.Licensed.Post(page, "admin", "TextBoxUnitName", "Vstupní vyšetření", "TextBoxUnitAmount", "1500", "ButtonAddUnit", "Přidat");
			page = sites.Licensed.Post(page, "admin", "TextBoxUnitName", "Kontrola", "TextBoxUnitAmount", "500", "ButtonAddUnit", "Přidat");
			// Running the research sets State to 2 and shows it as running, with the
			// representative's name in the section list.
			page = sites.Licensed.Post(page, "admin", "ButtonRun", "Spustit");
			Assert.Equal(2, Convert.ToInt32(Scalar("SELECT State FROM PHARMA_Research WHERE id_Research = @p0", research)));
			Assert.Contains("Probíhá", Text(page));
			Assert.Contains("Jana Horáková", Text(page));

			// Collects the section grid's postback targets in page order. The first one opens the
			// section with its new-doctor link; the second, posted later from the same page,
			// closes the section.
			MatchCollection commands = Regex.Matches(page.Body, "__doPostBack\\(&#39;(dgSections\\$ctl\\d\\d\\$ctl\\d\\d)&#39;");
			page = sites.Licensed.Post(page, "admin", "__EVENTTARGET", commands[0].Groups[1].Value, "__EVENTARGUMENT", "");
			string newDoctor = WebUtility.HtmlDecode(Regex.Match(page.Body, "href=\"([^\"]*ResearchDoctorEdit.aspx[^\"]*rsec=[^\"]*)\"").Groups[1].Value);
			// The representative sees the research on tab 710 because it has his section.
			Assert.Contains(name, Text(sites.Licensed.Get("/ShowTabs.aspx?tabid=710", rep)));
			string without = Unique("Studie");
			// A research inserted without any section is not listed for the representative.
			Scalar("INSERT INTO PHARMA_Research (Name, Owner) VALUES (@p0, 'Pharma a.s.')", without);
			Assert.DoesNotContain(without, Text(sites.Licensed.Get("/ShowTabs.aspx?tabid=710", rep)));

			WebSite.Page edit = sites.Licensed.Get(newDoctor, rep);
			// The name search fills the person drop-down, whose option value is the doctor's GUID.
			edit = sites.Licensed.Post(edit, rep, "ResearchDoctor$TextBoxSearch", doctorName, "ResearchDoctor$ButtonFind", "Najít");
			Assert.Contains("value=\"" + doctor + "\"", edit.Body);
			// Creating the doctor's record redirects to its editor, which is addressed by rdcid.
			edit = sites.Licensed.Post(edit, rep, "ResearchDoctor$DropDownListPerson", doctor.ToString(), "ResearchDoctor$ButtonCreate", "Uložit");
			Assert.Contains("rdcid=", edit.Url.ToString());
			// A patient with no unit ticked is refused, and that response is discarded.
			Assert.Contains("Pacienta nelze uložit", Text(sites.Licensed.Post(edit, rep, "ResearchDoctor$TextBoxPatient", "A. B.", "ResearchDoctor$ButtonAddPatient", "Přidat")));
			// With the second unit checkbox ticked, the patient's row shows the unit in the check
			// that follows.
			edit = sites.Licensed.Post(edit, rep, "ResearchDoctor$TextBoxPatient", "J. K.", "ResearchDoctor$CheckBoxListUnits$1", "on", "ResearchDoctor$ButtonAddPatient", "Přidat");
			Assert.Contains("J. K.</td><td>Vstupní vyšetření</td>", Text(edit));
			// Closing the doctor sets its State to 2 and removes the add-patient button.
			edit = sites.Licensed.Post(edit, rep, "ResearchDoctor$ButtonCloseDoctor", "Uzavřít");
			Assert.Equal(2, Convert.ToInt32(Scalar("SELECT State FROM PHARMA_ResearchDoctor WHERE id_Contact = @p0", doctor)));
			Assert.DoesNotContain("ResearchDoctor$ButtonAddPatient", edit.Body);

			// The older admin page is posted again with the section's second command. Closing the
			// only section sets the research's State to 3.
			page = sites.Licensed.Post(page, "admin", "__EVENTTARGET", commands[1].Groups[1].Value, "__EVENTARGUMENT", "");
			Assert.Equal(3, Convert.ToInt32(Scalar("SELECT State FROM PHARMA_Research WHERE id_Research = @p0", research)));
			Assert.Contains("Uzavřený", Text(page));
		}

		// Promo stock: the representative takes leaflets in and hands some out on tab 710; he
		// cannot hand out more than he has; pens are not counted, only their movement recorded. The
		// administrator sees the representatives' stock.
		[Fact]
		public void TheRepresentantsPromoStockChangesWithItsMovementsAndNotBelowZero()
		{
			// The seeded materials under test. The leaflet is counted in the stock; the pen only
			// gets movement rows.
			string leaflet = "7c0a1e00-0000-4000-8000-000000000001", pen = "7c0a1e00-0000-4000-8000-000000000003";
			WebSite.Page page = sites.Licensed.Get("/ShowTabs.aspx?tabid=710", Rep);
			// The three field names are read once and reused on every later post, as the postbacks
			// keep these controls' names.
			string material = Name(page, "DropDownListMaterial"), count = Name(page, "TextBoxCount"), move = Name(page, "ButtonMove");
			// A positive count takes items in and a negative one hands them out: 10 - 4 leaves 6.
			page = sites.Licensed.Post(page, Rep, material, leaflet, count, "10", move, "Přijmout");
			page = sites.Licensed.Post(page, Rep, material, leaflet, count, "-4", move, "Přijmout");
			Assert.Contains("<td>Jana Horáková</td><td>Leták Nutridrink</td><td>6</td>", Text(page));
			// Handing out 7 when 6 are held is refused, and the stock stays at 6.
			page = sites.Licensed.Post(page, Rep, material, leaflet, count, "-7", move, "Přijmout");
			Assert.Contains("Tolik kusů na skladě nemáte.", Text(page));
			// The pen's -3 is accepted although no stock row exists for it.
			page = sites.Licensed.Post(page, Rep, material, pen, count, "-3", move, "Přijmout");
			Assert.Equal(6, Convert.ToInt32(Scalar("SELECT ActualAmount FROM PHARMA_Stock WHERE id_User = @p0 AND id_Material = @p1", RepId, leaflet)));
			Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM PHARMA_Stock WHERE id_User = @p0 AND id_Material = @p1", RepId, pen)));
			// Movements in date order are 10, -4 and -3. The refused -7 left no movement.
			Assert.Equal("10,-4,-3", Scalar("SELECT GROUP_CONCAT(ItemsCount ORDER BY MovementDate) FROM PHARMA_StockMovement WHERE id_User = @p0", RepId));
			WebSite.Page admin = sites.Licensed.Get("/ShowTabs.aspx?tabid=710", "admin");
			// The administrator sees the same stock row but has no move button.
			Assert.Contains("<td>Jana Horáková</td><td>Leták Nutridrink</td><td>6</td>", Text(admin));
			Assert.DoesNotContain("ButtonMove", admin.Body);
		}

		// The administrator uploads an Excel sheet of info-line / web requests on tab 710: the
		// firms and persons of its rows are found or created and the requests added as their events;
		// the same sheet again is refused, as its requests are recorded already.
		[Fact]
		public void AnInfoLineSheetImportCreatesItsFirmsPersonsAndEventsOnce()
		{
			// The sheet is found three directories above the test run's base directory.
			string sheet = System.IO.Path.GetFullPath(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../InfoLineRequests.xls"));
			WebSite.Page page = sites.Licensed.Get("/ShowTabs.aspx?tabid=710", "admin");
			string file = Name(page, "FileImport"), import = Name(page, "ButtonImport");
			// The upload field is posted under its name with the @@ prefix and the sheet's full
			// path as the value.
			page = sites.Licensed.Post(page, "admin", "@@" + file, sheet, import, "Importovat");
			Assert.Contains("Požadavky byly importovány.", Text(page));
			object hospital = Scalar("SELECT id_Contact FROM Contact WHERE Name = 'Nemocnice Infolinka'");
			// Exactly one firm of that name exists after the import.
			Assert.Equal("1", Scalar("SELECT COUNT(*) FROM Contact WHERE Name = 'Nemocnice Infolinka'").ToString());
			Assert.Equal("F-701", Scalar("SELECT ExternalId FROM Contact WHERE id_Contact = @p0", hospital));
			object jana = Scalar("SELECT id_Contact FROM Contact WHERE LastName = 'Vlčková'");
			Assert.Equal("MUDr.", Scalar("SELECT t.Title FROM CON_ContactTitle ct JOIN CON_Title t ON t.id_Title = ct.id_Title WHERE ct.id_Contact = @p0", jana));
			// The person's extra fields are kept in UserField, keyed by ExternalType 1 and the
			// contact id as a string.
			Assert.Equal("True|2;", Scalar("SELECT CONCAT(PharmaPersNewsletter, '|', PharmaPersSubResource) FROM UserField WHERE ExternalType = 1 AND ExternalId = @p0", jana.ToString()));
			// The event for the person at the hospital carries its text, its created date and a
			// completion of 100.
			Assert.Equal("leták Fortimel|2026-11-02 10:15:00.000|100", Scalar("SELECT CONCAT(a.Text, '|', a.CreatedDate, '|', a.TaskPercentCompleted) FROM ACT_Activity a " +
				"WHERE a.ContactPersonId = @p0 AND a.CustomerId = @p1", jana, hospital));
			Assert.Equal("IL-7001", Scalar("SELECT ExternalId FROM Contact WHERE LastName = 'Webový'"));
			Assert.Equal("PEG brožura", Scalar("SELECT a.Text FROM ACT_Activity a JOIN Contact c ON c.id_Contact = a.ContactPersonId WHERE c.LastName = 'Webový' AND a.CustomerId = @p0", hospital));
			// A row without a person becomes an event of the firm alone, with ContactPersonId
			// NULL.
			Assert.Equal("vzorek Nutridrink", Scalar("SELECT a.Text FROM ACT_Activity a JOIN Contact c ON c.id_Contact = a.CustomerId WHERE c.Name = 'Lékárna Infolinka' AND a.ContactPersonId IS NULL"));
			// One import record is written for the sheet. Importing the same sheet again is
			// refused by naming an existing request, and both counts stay the same.
			Assert.Equal("1", Scalar("SELECT COUNT(*) FROM PHARMA_ContactEventImport").ToString());

			page = sites.Licensed.Post(page, "admin", "@@" + file, sheet, import, "Importovat");
			Assert.Contains("tento požadavek už v CRM je: Firma Lékárna Infolinka, datum", Text(page));
			Assert.Equal("1", Scalar("SELECT COUNT(*) FROM Contact WHERE LastName = 'Vlčková'").ToString());
			Assert.Equal("1", Scalar("SELECT COUNT(*) FROM PHARMA_ContactEventImport").ToString());
		}

		// At a visit (the event editor of a saved event, pharma part): its result, the shares of
		// the drugs promoted and the material handed out from the user's stock (not more than he has)
		// are saved, and shown again.
		[Fact]
		public void AVisitsResultDrugSharesAndMaterialHandedOutAreSaved()
		{
			string sample = "7c0a1e00-0000-4000-8000-000000000002";
			// The administrator's own stock and event are used, so the stock check applies to him.
			int admin = Convert.ToInt32(Scalar("SELECT UserID FROM Users WHERE Email = 'admin'"));
			string subject = Unique("Návštěva");
			// Starts the sample's stock at 5, from which the visit hands out.
			Scalar("INSERT INTO PHARMA_Stock (id_User, id_Material, ActualAmount) VALUES (@p0, @p1, 5)", admin, sample);
			// A fresh event dated a day ahead, found again by its unique text.
			Scalar("INSERT INTO ACT_Activity (ActivityKind, Text, ActivityTypeId, OwnerId, StartDate, FinishDate, CreatedDate) VALUES (0, @p0, 1, @p1, NOW(3) + INTERVAL 1 DAY, NOW(3) + INTERVAL 1 DAY, NOW(3))", subject, admin);
			object visit = Scalar("SELECT id_Activity FROM ACT_Activity WHERE Text = @p0", subject);
			WebSite.Page page = sites.Licensed.Get("/DesktopModules/Activities/EditEvent.aspx?idEvent=" + visit, "admin");
			// Takes the naming prefix of the drug row whose hidden value is 2. The percentage
			// box's name is built from it by appending $TextBoxPercentage.
			string drug = Regex.Match(page.Body, "name=\"([^\"]+)\\$HiddenDrug\"[^>]*value=\"2\"").Groups[1].Value;
			string material = Regex.Match(page.Body, "name=\"([^\"]+)\\$HiddenMaterial\"[^>]*value=\"" + sample + "\"").Groups[1].Value;
			Assert.NotEqual("", drug);
			// Saves the result 701, a share of 60 for that drug, and hands out 2 of the sample: 5
			// - 2 = 3 left.
			page = sites.Licensed.Post(page, "admin", Name(page, "DropDownListResult"), "701", drug + "$TextBoxPercentage", "60",
				material + "$TextBoxHandedOut", "2", Name(page, "ButtonSavePharma"), "Uložit návštěvu");
			Assert.Equal(701, Convert.ToInt32(Scalar("SELECT id_ActivityResult FROM ACT_Activity WHERE id_Activity = @p0", visit)));
			Assert.Equal("2:60", Scalar("SELECT GROUP_CONCAT(CONCAT(id_Drug, ':', Percentage)) FROM PHARMA_ActivityDrugPromotion WHERE id_Activity = @p0", visit));
			Assert.Equal(3, Convert.ToInt32(Scalar("SELECT ActualAmount FROM PHARMA_Stock WHERE id_User = @p0 AND id_Material = @p1", admin, sample)));
			// The page lists the stock movement as -2.
			Assert.Contains("Vzorek Nutridrink: -2", Text(page));
			// Handing out 4 when 3 remain is refused, and the stock stays at 3.
			page = sites.Licensed.Post(page, "admin", material + "$TextBoxHandedOut", "4", Name(page, "ButtonSavePharma"), "Uložit návštěvu");
			Assert.Contains("Tolik kusů na skladě nemáte.", Text(page));
			Assert.Equal(3, Convert.ToInt32(Scalar("SELECT ActualAmount FROM PHARMA_Stock WHERE id_User = @p0 AND id_Material = @p1", admin, sample)));
			// A fresh GET shows what was stored rather than what was posted.
			page = sites.Licensed.Get("/DesktopModules/Activities/EditEvent.aspx?idEvent=" + visit, "admin");
			Assert.Matches("<option selected=\"selected\" value=\"701\">", page.Body);
			// The value attribute comes before the name in the markup, so the pattern matches in
			// that order.
			Assert.Matches("value=\"60\"[^>]*name=\"" + Regex.Escape(drug) + "\\$TextBoxPercentage\"", page.Body);
		}

		// The administrator erases a person's personal data from the person detail; the
		// button is his only.
		[Fact]
		public void TheAdministratorErasesAPersonsPersonalData()
		{
			Guid person = Guid.NewGuid();
			Scalar("INSERT INTO Contact (id_Contact, ContactType, Name, FirstName, LastName, MobilePhone, HomeEmail, Born, CreatedDate) " +
				"VALUES (@p0, 1, 'Dvořák Petr', 'Petr', 'Dvořák', '+420 777 000 111', 'petr@example.cz', '1970-05-01', NOW())", person);
			string url = "/DesktopModules/Contacts/ShowPersonDetail.aspx?Id_Contact=" + person + "&tabid=2";
			// A user signed in as "nobody" gets no erase button.
			Assert.DoesNotContain("IxleriaWebControlButtonDeletePersonData", sites.Licensed.Get(url, "nobody").Body);
			WebSite.Page page = sites.Licensed.Get(url, "admin");
			// The erase button is a postback link, so it is triggered through __EVENTTARGET.
			sites.Licensed.Post(page, "admin", "__EVENTTARGET", Name(page, "IxleriaWebControlButtonDeletePersonData"), "__EVENTARGUMENT", "");
			// CONCAT of the names and the COALESCEd fields is empty only if each of them was
			// blanked or set to NULL.
			Assert.Equal("", Scalar("SELECT CONCAT(FirstName, LastName, COALESCE(MobilePhone, ''), COALESCE(HomeEmail, ''), COALESCE(Born, '')) FROM Contact WHERE id_Contact = @p0", person));
			// The erasing user is recorded in DeletedBy.
			Assert.Equal("admin", Scalar("SELECT DeletedBy FROM Contact WHERE id_Contact = @p0", person));
		}

		// Doctor data on the person detail's pharma tabs: treatment statistics added, changed and
		// deleted; a reference added (a second of the same type from the same contact refused) and
		// deleted; working hours saved and listed; specializations saved with the main one and shown
		// again when the detail is opened.
		[Fact]
		public void ThePersonDetailsPharmaTabsSaveTheDoctorsData()
		{
			Guid doctor = Guid.NewGuid(), from = Guid.NewGuid();
			string fromName = Unique("Kolega").Replace(" ", "");
			Scalar("INSERT INTO Contact (id_Contact, ContactType, Name, FirstName, LastName, CreatedDate) VALUES (@p0, 1, 'Bílá Jana', 'Jana', 'Bílá', NOW())", doctor);
			Scalar("INSERT INTO Contact (id_Contact, ContactType, Name, FirstName, LastName, CreatedDate) VALUES (@p0, 1, @p1, 'Ivan', @p1, NOW())", from, fromName);
			WebSite.Page page = sites.Licensed.Get("/DesktopModules/Contacts/ShowPersonDetail.aspx?Id_Contact=" + doctor + "&tabid=2", "admin");

			// Adds 12 patients for drug 1. The row then shows the source, the count and the user
			// who added it.
			page = sites.Licensed.Post(page, "admin", "Detail$TreatmentStatisticList$DropDownListDrug", "1", "Detail$TreatmentStatisticList$TextBoxPatientCount", "12",
				"Detail$TreatmentStatisticList$ButtonAdd", "Přidat");
			Assert.Equal(12, Convert.ToInt32(Scalar("SELECT PatientCount FROM PHARMA_TreatmentStatistic WHERE id_Doctor = @p0 AND id_Drug = 1", doctor)));
			Assert.Contains("<td>CRM</td><td>12</td><td>Administrator</td>", page.Body);
			// The row's first command, posted twice, first opens the edit textbox and then saves
			// 15 into the same row.
			page = sites.Licensed.Post(page, "admin", "__EVENTTARGET", Name(page, "dgStatistics$ctl01$ctl00"), "__EVENTARGUMENT", "");
			page = sites.Licensed.Post(page, "admin", Name(page, "TextBoxCount"), "15", "__EVENTTARGET", Name(page, "dgStatistics$ctl01$ctl00"), "__EVENTARGUMENT", "");
			Assert.Equal(15, Convert.ToInt32(Scalar("SELECT PatientCount FROM PHARMA_TreatmentStatistic WHERE id_Doctor = @p0", doctor)));
			// The row's second command deletes the statistic, leaving no rows for the doctor.
			page = sites.Licensed.Post(page, "admin", "__EVENTTARGET", Name(page, "dgStatistics$ctl01$ctl01"), "__EVENTARGUMENT", "");
			Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM PHARMA_TreatmentStatistic WHERE id_Doctor = @p0", doctor)));
			// Asking the service for an unknown id throws the data layer's exception.
			Assert.Throws<Talteria.CRM.Core.DataLayer.DataLayerException>(delegate { Pharma.Services.TreatmentStatisticsServices.GetTreatmentStatisticById(Guid.NewGuid()); });

			// Searching by the colleague's one-word name fills the from drop-down with his GUID.
			page = sites.Licensed.Post(page, "admin", "Detail$ReferenceListControl$TextBoxFrom", fromName, "Detail$ReferenceListControl$ButtonFind", "Najít");
			page = sites.Licensed.Post(page, "admin", "Detail$ReferenceListControl$DropDownListType", "2", "Detail$ReferenceListControl$DropDownListFrom", from.ToString(),
				"Detail$ReferenceListControl$ButtonAdd", "Přidat");
			Assert.Contains("<td>Odesílá pacienty</td><td>" + fromName + "</td>", Text(page));
			// The same type from the same contact is refused the second time.
			page = sites.Licensed.Post(page, "admin", "Detail$ReferenceListControl$DropDownListType", "2", "Detail$ReferenceListControl$DropDownListFrom", from.ToString(),
				"Detail$ReferenceListControl$ButtonAdd", "Přidat");
			Assert.Contains("Tento kontakt už referenci tohoto typu dal.", Text(page));
			// Deleting sets DeletedDate; the row is kept but no longer counted.
			page = sites.Licensed.Post(page, "admin", "__EVENTTARGET", Name(page, "dgReferences$ctl01$ctl00"), "__EVENTARGUMENT", "");
			Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM PHARMA_Reference WHERE ForContactId = @p0 AND DeletedDate IS NULL", doctor)));

			// An empty workplace saves the hours with a NULL id_HQ. Row ctl00, which stores into
			// the Monday columns, gets 8:00-12:00 with an optimal 11:00-12:00, and row ctl04 gets
			// 7:30-13:00.
			page = sites.Licensed.Post(page, "admin", "Detail$LabourCalendar$DropDownListWorkplace", "", Name(page, "repDays$ctl00$TextBoxFrom1"), "8:00",
				Name(page, "repDays$ctl00$TextBoxTo1"), "12:00", Name(page, "repDays$ctl00$TextBoxOptimalFrom"), "11:00", Name(page, "repDays$ctl00$TextBoxOptimalTo"), "12:00",
				Name(page, "repDays$ctl04$TextBoxFrom1"), "7:30", Name(page, "repDays$ctl04$TextBoxTo1"), "13:00", "Detail$LabourCalendar$ButtonSave", "Uložit");
			// Times are listed as HH:mm, with three empty days between the two filled ones.
			Assert.Matches("<td>08:00-12:00</td>(<td>&nbsp;</td>){3}<td>07:30-13:00</td>", page.Body);
			Assert.Equal("11:00", Convert.ToDateTime(Scalar("SELECT MondayOptimalFrom FROM PHARMA_LabourHours WHERE id_Person = @p0 AND id_HQ IS NULL", doctor)).ToString("HH:mm"));

			// Ticking checkbox 0 and choosing 2 as main stores specializations 1 and 2 with 2 as
			// main, which reads back as "1,2/2".
			page = sites.Licensed.Post(page, "admin", "Detail$SpecChooser$CheckBoxListSpecializations$0", "on", "Detail$SpecChooser$DropDownListMain", "2",
				"Detail$SpecChooser$ButtonSave", "Uložit");
			Assert.Equal("1,2/2", Scalar("SELECT CONCAT(GROUP_CONCAT(id_Specialization ORDER BY id_Specialization), '/', MAX(IF(IsMain, id_Specialization, 0))) FROM PHARMA_DoctorSpecialization WHERE id_Doctor = @p0", doctor));
			// opened again, the detail shows them: Neurologie and Praktický lékař ticked, the main one chosen
			page = sites.Licensed.Get("/DesktopModules/Contacts/ShowPersonDetail.aspx?Id_Contact=" + doctor + "&tabid=2", "admin");
			Assert.Matches("CheckBoxListSpecializations\\$0\" checked=\"checked\"", page.Body);
			Assert.Matches("CheckBoxListSpecializations\\$2\" checked=\"checked\"", page.Body);
			// The pattern skips any unselected options before the selected one with value 2.
			Assert.Matches("DropDownListMain\"[^>]*>(\\s*<option value=[^>]*>[^<]*</option>)*\\s*<option selected=\"selected\" value=\"2\">", page.Body);
		}

		// The contact sources and sub-sources, as a SOAP client asks Resource.asmx for them;
		// an unknown or malformed id gives an empty answer.
		[Fact]
		public void ResourceServiceGivesTheSubSourcesOfASourceAndTheSourceOfASubSource()
		{
			string sub = Unique("Kongres");
			// Adds a sub-source under source 1 and reads back its generated id.
			Scalar("INSERT INTO PHARMA_SubResourceList (id_Resource, value) VALUES (1, @p0)", sub);
			int id = Convert.ToInt32(Scalar("SELECT id_item FROM PHARMA_SubResourceList WHERE value = @p0", sub));
			string body = Call("GetSubResourcesForResourceCRM", "<idResource>1</idResource>");
			// The answer lists each sub-source as its id followed by its value.
			Assert.Contains("<string>" + id + "</string><string>" + sub + "</string>", body);
			Assert.DoesNotContain(sub, Call("GetSubResourcesForResourceCRM", "<idResource>2</idResource>"));
			Assert.Contains(sub, Call("GetSubResourcesCRM", ""));
			Assert.Contains("<GetResourceForSubResourceCRMResult>1</GetResourceForSubResourceCRMResult>", Call("GetResourceForSubResourceCRM", "<idSubResource>" + id + "</idSubResource>"));
			// An id that is not a number gives an empty result element.
			Assert.Contains("<GetResourceForSubResourceCRMResult />", Call("GetResourceForSubResourceCRM", "<idSubResource>x</idSubResource>"));
		}

		/// <summary>
		/// Wraps the method name and raw argument XML in a SOAP 1.1 envelope and posts it with a
		/// quoted SOAPAction header and basic authentication as the administrator. The arguments
		/// are inserted unescaped, so they must already be well-formed XML. It returns the whole
		/// response body as a string; GetResponse throws WebException on an error status, which
		/// fails the test.
		/// </summary>
		string Call(string method, string arguments)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(sites.Licensed.Root + "/WebService/Resource/Resource.asmx");
			request.Method = "POST";
			request.ContentType = "text/xml; charset=utf-8";
			request.Headers["SOAPAction"] = "\"http://tempuri.org/" + method + "\"";
			request.Headers["Authorization"] = "Basic " + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("admin:x"));
			byte[] data = System.Text.Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><"
				+ method + " xmlns=\"http://tempuri.org/\">" + arguments + "</" + method + "></soap:Body></soap:Envelope>");
			using (System.IO.Stream stream = request.GetRequestStream())
				stream.Write(data, 0, data.Length);
			using (WebResponse response = request.GetResponse())
			using (System.IO.StreamReader reader = new System.IO.StreamReader(response.GetResponseStream()))
				return reader.ReadToEnd();
		}
	}
}

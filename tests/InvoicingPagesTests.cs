using System;
using System.Data.SqlClient;
using Xunit;

namespace Tests
{
	// Invoicing through the portal: the ABRA invoicing requests and their lists, the firm detail's
	// invoicing tabs, the Omega requests and the periodical batch of Tests/Tests.aspx.
	[Collection("web")]
	public class InvoicingPagesTests
	{
		private readonly WebSites sites;

		// The seeded firm and its person (db/03-contacts.sql).
		private const string Firm = "3b0c5e7a-0000-4000-8000-000000000001";

		public InvoicingPagesTests(WebSites sites)
		{
			this.sites = sites;
		}

		static object Sql(string sql, params object[] values)
		{
			using (SqlConnection c = ASPNetPortal.Connections.Portal)
			{
				SqlCommand cmd = new SqlCommand(sql, c);
				for (int i = 0; i < values.Length; i++)
					cmd.Parameters.AddWithValue("@p" + i, values[i]);
				c.Open();
				return cmd.ExecuteScalar();
			}
		}

		// A periodical request of the seeded firm, due at the date, with one item of group 1 (BSG).
		static int PeriodicalRequest(string text, DateTime dateOfSending)
		{
			int id = Convert.ToInt32(Sql("INSERT INTO INV_Invoicing (CXIdHq, CXUserId, Cycle, Active, Text, TotalPrice, Currency, DateOfSending, IsPeriodicalInvoicingActive) "
				+ "VALUES (@p0, 1, 3, 1, @p1, '1000', 'CZK', @p2, 1); SELECT LAST_INSERT_ID()", new Guid(Firm), text, dateOfSending));
			Sql("INSERT INTO INV_InvoicingItem (InvoiceID, ItemType, ItemText, ItemSummary, ItemVAT, ItemTypeID, GroupID) VALUES (@p0, 2, @p1, 1000, 21, 1, 1)", id, text);
			return id;
		}

		// A one-off request of the seeded firm (internal: InvoicingTypeID 1, state new).
		static int Request(string text, bool internalInvoice, string number)
		{
			return Convert.ToInt32(Sql("INSERT INTO INV_Invoicing (CXIdHq, CXUserId, Active, Text, TotalPrice, Currency, DateFrom, IDFromAbra, InvoicingTypeID, StatusID) "
				+ "VALUES (@p0, 1, 0, @p1, '250', 'CZK', NOW(), @p2, @p3, @p4); SELECT LAST_INSERT_ID()", new Guid(Firm), text, number == null ? (object)DBNull.Value : number,
				internalInvoice ? 1 : 0, internalInvoice ? (object)1 : DBNull.Value));
		}

		// The text of a page, tags and scripts left out.
		static string Text(WebSite.Page page)
		{
			string body = System.Text.RegularExpressions.Regex.Replace(page.Body, "<script.*?</script>", " ", System.Text.RegularExpressions.RegexOptions.Singleline);
			body = System.Net.WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Replace(body, "<[^>]+>", " "));
			return System.Text.RegularExpressions.Regex.Replace(body, "\\s+", " ");
		}

		// Double-clicks the row of a listing grid, as its ondblclick posts it back.
		WebSite.Page DoubleClick(WebSite.Page page, int id)
		{
			System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(page.Body, "__doPostBack\\(&#39;([^&]+)&#39;,&#39;dbl:" + id + "&#39;\\)");
			Assert.True(m.Success, "no row " + id);
			return sites.Licensed.Post(page, "admin", "__EVENTTARGET", m.Groups[1].Value, "__EVENTARGUMENT", "dbl:" + id);
		}

		// Posts the page's form as a browser does: its text boxes, checked boxes and selected options
		// (the first one of a list without a selection), with the given names and values instead.
		WebSite.Page Submit(WebSite.Page page, params string[] nameValues)
		{
			System.Collections.Generic.Dictionary<string, string> form = new System.Collections.Generic.Dictionary<string, string>();
			string body = System.Text.RegularExpressions.Regex.Replace(page.Body, "<script.*?</script>", "", System.Text.RegularExpressions.RegexOptions.Singleline);
			foreach (System.Text.RegularExpressions.Match input in System.Text.RegularExpressions.Regex.Matches(body, "<input[^>]*>"))
			{
				string type = Attribute(input.Value, "type").ToLower(), name = Attribute(input.Value, "name");
				if (name.Length > 0 && !input.Value.Contains("disabled=") && (type == "text" || ((type == "checkbox" || type == "radio") && input.Value.Contains("checked"))))
					form[name] = type == "text" ? Attribute(input.Value, "value") : (Attribute(input.Value, "value").Length > 0 ? Attribute(input.Value, "value") : "on");
			}
			foreach (System.Text.RegularExpressions.Match select in System.Text.RegularExpressions.Regex.Matches(body, "<select[^>]*>.*?</select>", System.Text.RegularExpressions.RegexOptions.Singleline))
			{
				System.Text.RegularExpressions.Match option = System.Text.RegularExpressions.Regex.Match(select.Value, "<option[^>]*selected[^>]*>");
				if (!option.Success)
					option = System.Text.RegularExpressions.Regex.Match(select.Value, "<option[^>]*>");
				if (option.Success && !select.Value.Substring(0, select.Value.IndexOf('>')).Contains("disabled="))
					form[Attribute(select.Value, "name")] = Attribute(option.Value, "value");
			}
			for (int i = 0; i + 1 < nameValues.Length; i += 2)
				form[nameValues[i]] = nameValues[i + 1];
			System.Collections.Generic.List<string> pairs = new System.Collections.Generic.List<string>();
			foreach (System.Collections.Generic.KeyValuePair<string, string> field in form)
			{
				pairs.Add(field.Key);
				pairs.Add(field.Value);
			}
			return sites.Licensed.Post(page, "admin", pairs.ToArray());
		}

		static string Attribute(string tag, string name)
		{
			System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(tag, "\\b" + name + "=\"([^\"]*)\"", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			return m.Success ? System.Net.WebUtility.HtmlDecode(m.Groups[1].Value) : "";
		}

		// An open project of the seeded firm (order 4711), its businessman the administrator.
		static int Project(string name)
		{
			return Convert.ToInt32(Sql("INSERT INTO dorledex0_sep_projekt (idTypprojektu, idObchodnik, nazev, aktivni, idFirma, zakazkaId, vytvoreno, zmeneno) "
				+ "VALUES (1200, 1, @p0, 1, @p1, 4711, NOW(), NOW()); SELECT LAST_INSERT_ID()", name, new Guid(Firm)));
		}

		// The mails the SMTP sink took since the time that hold the text.
		static string[] Mails(DateTime since, string text)
		{
			System.Collections.Generic.List<string> found = new System.Collections.Generic.List<string>();
			foreach (string file in System.IO.Directory.GetFiles(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../run/mail/new")))
			{
				string mail = System.IO.File.ReadAllText(file);
				if (System.IO.File.GetLastWriteTime(file) >= since && mail.Contains(text))
					found.Add(mail);
			}
			return found.ToArray();
		}

		// The page that an entry of the CRM navigation's menu leads to (the menu of a CRM page, here
		// the new invoicing request's).
		WebSite.Page FollowMenu(string entry)
		{
			WebSite.Page crm = sites.Licensed.Get("/DesktopModules/ABRA/CreateInvoice.aspx?Id_Contact=" + Firm + "&tabid=2", "admin");
			System.Text.RegularExpressions.Match link = System.Text.RegularExpressions.Regex.Match(crm.Body, "<span id=\"Navigation_" + entry + "\"><a href=\"([^\"]+)\"");
			Assert.True(link.Success, entry);
			return sites.Licensed.Get(System.Net.WebUtility.HtmlDecode(link.Groups[1].Value), "admin");
		}

		// A request for the firm with a sum and a units item, a project and a currency:
		// the first save shows the preview, the second stores it with its items, makes the activity
		// of the settings and mails the request (its detail page as the body) to the accounting; the
		// firm's invoicing tab lists it. Without items the page offers no saving and refuses it.
		[Fact]
		public void AnInvoicingRequestIsPreviewedThenStoredWithItsItemsAnActivityAndAMail()
		{
			DateTime start = DateTime.Now.AddSeconds(-1);
			string text = "Návrh webu " + Guid.NewGuid().ToString("N");
			int project = Project("Web " + text);
			WebSite.Page page = sites.Licensed.Get("/DesktopModules/ABRA/CreateInvoice.aspx?Id_Contact=" + Firm + "&tabid=2", "admin");
			Assert.Equal(200, page.Status);
			Assert.Matches("<input [^>]*name=\"ButtonSaveInvoice\"[^>]* disabled=", page.Body);
			page = Submit(page, "ButtonSaveInvoice", "Náhled");
			Assert.Contains("alert('Fakturace nemá žádné položky.')", page.Body);

			page = Submit(page, "ItemType", "RadioButtonItemType2", "TextBoxItemText$TextBox1", text, "TextBoxItemUnit$TextBox1", "1000", "ButtonAddItem", "Přidat položku");
			page = Submit(page, "ItemType", "RadioButtonItemType3", "TextBoxItemText$TextBox1", "Správa", "TextBoxItemUnit$TextBox1", "3", "TextBoxItemPrice$TextBox1", "250", "ButtonAddItem", "Přidat položku");
			page = Submit(page, "DropDownListProjects", project.ToString(), "DropDownListCurrency", "EUR", "TextBoxOrderNumber$TextBox1", "OBJ-7", "TextBoxPriceWithoutDPH", "1750", "ButtonSaveInvoice", "Náhled");
			Assert.Contains("Náhled žádosti o fakturaci", Text(page));
			Assert.Null(Sql("SELECT Id FROM INV_Invoicing WHERE Text = @p0", text));
			page = Submit(page, "ButtonSaveInvoice", "Uložit a odeslat");

			Assert.Equal(200, page.Status);
			Assert.Contains("ShowFirmDetail.aspx", page.Url.AbsolutePath);
			object id = Sql("SELECT Id FROM INV_Invoicing WHERE Text = @p0 AND ProjectID = @p1 AND Currency = 'EUR' AND NumberOfOrder = 'OBJ-7' AND Active = 0", text, project);
			Assert.NotNull(id);
			Assert.Equal("1000|750", Sql("SELECT GROUP_CONCAT(ItemSummary ORDER BY Id SEPARATOR '|') FROM INV_InvoicingItem WHERE InvoiceID = @p0", id));
			Assert.NotNull(Sql("SELECT id_Activity FROM ACT_Activity WHERE ActivityTypeId = 800 AND Text = @p0", "Pekárna Novák s.r.o. - Web " + text + "(OBJ-7)"));
			string today = DateTime.Today.ToString("d", new System.Globalization.CultureInfo("cs-CZ"));
			Assert.Contains(text + " " + today + " OBJ-7 " + today + " 1 750,00 EUR", Text(page));
			string[] mails = Mails(start, text);
			Assert.Single(mails);
			Assert.Contains("To: fakturace@localhost", mails[0]);
		}

		// Editing a request: a periodical request opened from the firm's invoicing tab is
		// editable (its project and periodicity fixed); its new cycle is stored, its items kept. The
		// cycles' captions follow their values (5 months is "každých 5 měsíců").
		[Fact]
		public void APeriodicalRequestOpenedFromTheFirmsTabIsEditedWithItsItemsKept()
		{
			string text = "Podpora " + Guid.NewGuid().ToString("N");
			int project = Project("Podpora " + text);
			int request = PeriodicalRequest(text, DateTime.Today.AddMonths(1));
			Sql("UPDATE INV_Invoicing SET ProjectID = @p1 WHERE Id = @p0", request, project);
			WebSite.Page page = sites.Licensed.Get("/DesktopModules/Contacts/ShowFirmDetail.aspx?Id_Contact=" + Firm + "&tabid=2&FirmBookmarkID=13", "admin");
			page = DoubleClick(page, request);
			Assert.EndsWith("/DesktopModules/ABRA/CreateInvoice.aspx", page.Url.AbsolutePath);
			Assert.Contains("<option value=\"5\">každých 5 měsíců</option>", System.Net.WebUtility.HtmlDecode(page.Body));
			Assert.Matches("<select [^>]*name=\"DropDownListProjects\"[^>]* disabled=", page.Body);

			page = Submit(page, "DropDownListInvoiceCycle", "5", "TextBoxTextOfCycle", text + " upraveno", "ButtonSaveInvoice", "Náhled");
			page = Submit(page, "ButtonSaveInvoice", "Uložit a odeslat");
			Assert.Contains("ShowFirmDetail.aspx", page.Url.AbsolutePath);
			Assert.Equal("5|" + text + " upraveno|1", Sql("SELECT CONCAT(Cycle, '|', Text, '|', Active) FROM INV_Invoicing WHERE Id = @p0", request));
			Assert.Equal(text, Sql("SELECT ItemText FROM INV_InvoicingItem WHERE InvoiceID = @p0", request));
		}

		// The mail preview of a request (its firm found from the request) links to the
		// view that gives it its number; saving the number mails the requester. An internal request's
		// view changes its state, which mails the requester too.
		[Fact]
		public void TheMailPreviewLeadsToTheNumberAndAnInternalRequestToItsStateEachMailingTheRequester()
		{
			DateTime start = DateTime.Now.AddSeconds(-1);
			string text = "Servis " + Guid.NewGuid().ToString("N");
			int request = Request(text, false, null);
			Sql("INSERT INTO INV_InvoicingItem (InvoiceID, ItemType, ItemText, ItemSummary, ItemVAT, ItemTypeID, GroupID) VALUES (@p0, 2, @p1, 250, 21, 1, 1)", request, text);
			WebSite.Page page = sites.Licensed.Get("/DesktopModules/ABRA/InvoiceDetailForEmail.aspx?idInvoicing=" + request + "&Mail=true&DoNotCheckBrowserForCurrentURL=true", "admin");
			Assert.Equal(200, page.Status);
			Assert.Contains("Pekárna Novák s.r.o.", Text(page));
			Assert.Contains(text, Text(page));
			System.Text.RegularExpressions.Match link = System.Text.RegularExpressions.Regex.Match(page.Body, "<a id=\"HyperlinkGoToEditInvoiceNumber\" href=\"([^\"]+)\"");
			Assert.True(link.Success);

			page = sites.Licensed.Get(System.Net.WebUtility.HtmlDecode(link.Groups[1].Value), "admin");
			page = Submit(page, "TextBoxInvoiceNumber", "FV-" + request, "ButtonEditInvoiceNumber", "Uložit číslo faktury");
			Assert.Contains("ShowFirmDetail.aspx", page.Url.AbsolutePath);
			Assert.Equal("FV-" + request, Sql("SELECT IDFromAbra FROM INV_Invoicing WHERE Id = @p0", request));
			string[] mails = Mails(start, "FV-" + request);
			Assert.Single(mails);
			Assert.Contains("To: admin@localhost", mails[0]);

			int internalRequest = Request(text + " internal", true, "Interní faktura");
			page = sites.Licensed.Get("/DesktopModules/ABRA/InvoiceDetailForEmail.aspx?id_Contact=" + Firm + "&idInvoicing=" + internalRequest + "&Mail=true&InvoiceNumber=true&Internal=true", "admin");
			page = Submit(page, "RBListState", "2", "ButtonEditInvoiceState", "Uložit stav");
			Assert.Equal(2, Convert.ToInt32(Sql("SELECT StatusID FROM INV_Invoicing WHERE Id = @p0", internalRequest)));
			mails = Mails(start, "idInvoicing=" + internalRequest + "&");
			Assert.Single(mails);
			Assert.Contains("Schválená", mails[0]);
		}

		// The firm's Omega invoicing tab lists its one-off and its periodical requests,
		// each list with its own button to a new request of its kind.
		[Fact]
		public void TheOmegaInvoicingTabListsTheOneOffAndThePeriodicalRequestsAndOpensANewOne()
		{
			string text = "Omega " + Guid.NewGuid().ToString("N");
			Sql("INSERT INTO OMEGA_Invoicing (IdFirm, Description, DateOfExposition, DateOfTaxFilling, IdInvoicingType, IdCurrency, IdApplicant, Periodical, PeriodicalIsActive) "
				+ "VALUES (@p0, @p1, '2026-01-05', '2026-01-05', 1, 1, 1, 0, 0), (@p0, @p2, '2026-01-05', '2026-01-05', 1, 1, 1, 1, 1)", new Guid(Firm), text + " one-off", text + " periodical");
			WebSite.Page page = sites.Licensed.Get("/DesktopModules/Contacts/ShowFirmDetail.aspx?Id_Contact=" + Firm + "&tabid=2&FirmBookmarkID=15", "admin");
			string tab = Text(page);
			Assert.Contains(text + " one-off 05.01.2026", tab);
			Assert.Contains(text + " periodical ano", tab);
			Assert.True(tab.IndexOf(text + " one-off") < tab.IndexOf("Periodicky od"));
			Assert.True(tab.IndexOf(text + " periodical") > tab.IndexOf("Periodicky od"));

			page = sites.Licensed.Post(page, "admin", "Detail$OmegaInvoicingList$InvoicingListPeriodical$InvoicingList$ImageButtonNewInvoicing.x", "1",
				"Detail$OmegaInvoicingList$InvoicingListPeriodical$InvoicingList$ImageButtonNewInvoicing.y", "1");
			Assert.EndsWith("/DesktopModules/Omega/OmegaCreateInvoicing.aspx", page.Url.AbsolutePath);
			Assert.Equal("?IdFirm=" + Firm + "&Periodical=True", page.Url.Query);
			Assert.Contains("Vytvoření nové fakturace", page.Body);
		}

		// A new Omega request with two items, posted as the page posts its item rows,
		// is stored with its items and mailed to the accounting.
		[Fact]
		public void AnOmegaRequestWithTwoItemsIsStoredAndMailedToTheAccounting()
		{
			DateTime start = DateTime.Now.AddSeconds(-1);
			string text = "Omega request " + Guid.NewGuid().ToString("N");
			WebSite.Page page = sites.Licensed.Get("/DesktopModules/Omega/OmegaCreateInvoicing.aspx?IdFirm=" + Firm + "&Periodical=False", "admin");
			Assert.Equal(200, page.Status);
			page = Submit(page, "OmegaCreateInvoicingControl1$LabelEditDescription$TextBox1", text,
				"OmegaCreateInvoicingControl1$DaySelectorDateOfExposition$txtDate$TextBox1", "10.12.2026",
				"OmegaCreateInvoicingControl1$DaySelectorDateOfTaxFilling$txtDate$TextBox1", "10.12.2026",
				"Item_Description_0", "Licence", "Item_Amount_0", "2", "Item_UnitPrice_0", "1500",
				"Item_IsActive_1", "true", "Item_Description_1", "Školení", "Item_Amount_1", "3", "Item_UnitPrice_1", "400",
				"OmegaCreateInvoicingControl1$ButtonSave", "Uložit");
			Assert.Contains("ShowFirmDetail.aspx", page.Url.AbsolutePath);
			object id = Sql("SELECT Id FROM OMEGA_Invoicing WHERE Description = @p0 AND Periodical = 0", text);
			Assert.NotNull(id);
			Assert.Equal("Licence 3000|Školení 1200", Sql("SELECT GROUP_CONCAT(CONCAT(Description, ' ', ROUND(Amount * UnitPrice)) ORDER BY Id SEPARATOR '|') FROM OMEGA_InvoicingItem WHERE IdInvoicing = @p0", id));
			string[] mails = Mails(start, "Licence");
			Assert.Single(mails);
			Assert.Contains("To: fakturace@localhost", mails[0]);
		}

		// A firm of its own for a test that totals the firm's invoices.
		static Guid NewFirm(string name)
		{
			Guid firm = Guid.NewGuid();
			Sql("INSERT INTO Contact (id_Contact, ContactType, Name, BusinessName, OwnerName, CreatedDate) VALUES (@p0, 0, @p1, @p1, 'Administrator', NOW(3))", firm, name);
			return firm;
		}

		// The firm's Omega invoices tab totals all, the outstanding (unpaid or partly
		// paid) and the overdue invoices of the chosen dates.
		[Fact]
		public void TheOmegaInvoicesTabTotalsAllOutstandingAndOverdueInvoicesOfTheDates()
		{
			int partner = new Random().Next(100000, 999999);
			Guid firm = NewFirm("Omega " + partner);
			Sql("UPDATE Contact SET OmegaId = @p1 WHERE id_Contact = @p0", firm, partner);
			Sql("INSERT INTO OMEGA_Invoice (Id, IdPartner, Number, DateOfExposition, DueDate, Amount, ToBePaid) VALUES "
				+ "(@p0 * 10 + 1, @p0, 'O-1', '2025-03-01', '2025-03-15', 1000, 0), (@p0 * 10 + 2, @p0, 'O-2', '2025-05-01', '2025-05-15', 2000, 2000), "
				+ "(@p0 * 10 + 3, @p0, 'O-3', @p1, @p2, 4000, 1500)", partner, DateTime.Today, DateTime.Today.AddDays(14));
			WebSite.Page page = sites.Licensed.Get("/DesktopModules/Contacts/ShowFirmDetail.aspx?Id_Contact=" + firm + "&tabid=2&FirmBookmarkID=14", "admin");
			Assert.Contains("Všechny faktury 3 7 000,00 Neuhrazené 2 3 500,00 Po splatnosti 1 2 000,00", Text(page));

			page = Submit(page, "Detail$OmegaSentInvoices$InvoiceSearchCriteriaControl$DaySelectorFrom$txtDate$TextBox1", "1.4.2025",
				"Detail$OmegaSentInvoices$InvoiceSearchCriteriaControl$DaySelectorTo$txtDate$TextBox1", "30.6.2025",
				"Detail$OmegaSentInvoices$InvoiceSearchCriteriaControl$ButtonSearch", "»");
			Assert.Contains("Všechny faktury 1 2 000,00 Neuhrazené 1 2 000,00 Po splatnosti 1 2 000,00", Text(page));
		}

		// A firm of its own that is the ABRA firm of the number, with the ABRA invoices given
		// (incoming, number, date, amount, ...).
		static Guid AbraFirm(int number, params object[] invoices)
		{
			Guid firm = NewFirm("ABRA " + number);
			Sql("UPDATE Contact SET ImportedId = @p1 WHERE id_Contact = @p0", firm, number);
			Sql("INSERT INTO ABRA_Contact (ImportedID, Type, Kod, Name) VALUES (@p0, 0, @p1, @p2)", number, "K" + number, "ABRA " + number);
			for (int i = 0; i < invoices.Length; i += 4)
				Sql("INSERT INTO ABRA_Invoice (ImportedID, Type, Incoming, Number, Text, Datuct, DZO_Date, Amount, Center) VALUES (@p0, 0, @p1, @p2, @p2, @p3, @p3, @p4, 'C1')",
					number, invoices[i], invoices[i + 1], invoices[i + 2], invoices[i + 3]);
			return firm;
		}

		// The firm detail totals the invoices ABRA issued to the firm, this year's and all.
		[Fact]
		public void TheFirmDetailTotalsTheAbraInvoicesOfThisYearAndAll()
		{
			int number = new Random().Next(100000, 999999);
			Guid firm = AbraFirm(number, false, "FV-1", DateTime.Today, 1000m, false, "FV-2", DateTime.Today.AddYears(-1), 500m, true, "FP-1", DateTime.Today, 300m);
			WebSite.Page page = sites.Licensed.Get("/DesktopModules/Contacts/ShowFirmDetail.aspx?Id_Contact=" + firm + "&tabid=2", "admin");
			Assert.Contains("ABRA letos 1 000,00 ABRA celkem 1 500,00", Text(page));
		}

		// The firm's issued and received ABRA invoices tabs list this year's invoices of
		// their direction, other dates when chosen.
		[Fact]
		public void TheAbraInvoicesTabsListTheIssuedAndTheReceivedInvoicesOfTheDates()
		{
			int number = new Random().Next(100000, 999999);
			string year = DateTime.Today.Year.ToString();
			Guid firm = AbraFirm(number, false, "FV-" + number + "-1", DateTime.Today, 1000m, false, "FV-" + number + "-2", new DateTime(2020, 6, 1), 500m, true, "FP-" + number + "-1", DateTime.Today, 300m);
			WebSite.Page page = sites.Licensed.Get("/DesktopModules/Contacts/ShowFirmDetail.aspx?Id_Contact=" + firm + "&tabid=2&FirmBookmarkID=11", "admin");
			string tab = Text(page);
			Assert.Contains("FV-" + number + "-1 ABRA " + number, tab);
			Assert.DoesNotContain("FV-" + number + "-2", tab);
			Assert.DoesNotContain("FP-" + number + "-1", tab);

			page = Submit(page, "Detail$IssuedInvoices$InvoiceSearchCriteriaControl$DaySelectorFrom$txtDate$TextBox1", "1.1.2020",
				"Detail$IssuedInvoices$InvoiceSearchCriteriaControl$DaySelectorTo$txtDate$TextBox1", "31.12.2020",
				"Detail$IssuedInvoices$InvoiceSearchCriteriaControl$ButtonSearch", "»");
			tab = Text(page);
			Assert.Contains("FV-" + number + "-2 ABRA " + number, tab);
			Assert.DoesNotContain("FV-" + number + "-1", tab);

			page = sites.Licensed.Get("/DesktopModules/Contacts/ShowFirmDetail.aspx?Id_Contact=" + firm + "&tabid=2&FirmBookmarkID=12", "admin");
			tab = Text(page);
			Assert.Contains("FP-" + number + "-1 ABRA " + number, tab);
			Assert.DoesNotContain("FV-" + number, tab);
		}

		// A Money S3 invoice of the firm: issued or received, its number, issue date, amount, VAT and
		// what is left to pay (paid when nothing is).
		static void MoneyS3Invoice(Guid firm, bool incoming, string number, DateTime issued, decimal amount, decimal vat, decimal toBePaid)
		{
			Sql("INSERT INTO INV_Invoice (id_Contact, Incoming, Number, Description, DatumVystaveni, DatumSplatnosti, DatumUhrady, Amount, DPH, ToBePaid) "
				+ "VALUES (@p0, @p1, @p2, @p2, @p3, @p3, @p4, @p5, @p6, @p7)", firm, incoming, number, issued, toBePaid == 0 ? (object)issued : DBNull.Value, amount, vat, toBePaid);
		}

		// The firm detail totals the firm's issued Money S3 invoices (with VAT), the
		// total per year in its tooltip, and what is still to be paid.
		[Fact]
		public void TheFirmDetailTotalsTheMoneyS3InvoicesPerYearAndTheOutstanding()
		{
			Guid firm = NewFirm("Money S3 " + Guid.NewGuid().ToString("N"));
			MoneyS3Invoice(firm, false, "S-" + firm.ToString("N").Substring(0, 8) + "-1", new DateTime(2025, 3, 1), 1000m, 210m, 1210m);
			MoneyS3Invoice(firm, false, "S-" + firm.ToString("N").Substring(0, 8) + "-2", new DateTime(2026, 3, 1), 500m, 105m, 0m);
			MoneyS3Invoice(firm, true, "S-" + firm.ToString("N").Substring(0, 8) + "-3", new DateTime(2026, 3, 1), 700m, 147m, 847m);
			WebSite.Page page = sites.Licensed.Get("/DesktopModules/Contacts/ShowFirmDetail.aspx?Id_Contact=" + firm + "&tabid=2", "admin");
			string body = System.Text.RegularExpressions.Regex.Replace(System.Net.WebUtility.HtmlDecode(page.Body), "\\s", " ");
			Assert.Matches("id=\"Detail_SentInvoicingAllAmount\" onmouseover=\"EnterContent\\( '<table><tr><td nowrap>Rok 2026:&nbsp;</td><td nowrap align=\"right\"><b>605,00</b></td></tr>"
				+ "<tr><td nowrap>Rok 2025:&nbsp;</td><td nowrap align=\"right\"><b>1 210,00</b></td></tr></table>' \\); Activate\\(\\);\" onmouseout=\"deActivate\\(\\);\">1 815,00</span>", body);
			Assert.Contains("id=\"Detail_SentInvoicingOutstandingAmount\">1 210,00</span>", body);
		}

		// The firm's Money S3 tabs list its received and issued invoices and its
		// received and sent orders, each only its own.
		[Fact]
		public void TheMoneyS3TabsListTheFirmsInvoicesOrdersAndCourses()
		{
			string code = Guid.NewGuid().ToString("N").Substring(0, 8);
			Guid firm = NewFirm("Money S3 " + code);
			MoneyS3Invoice(firm, true, "FP-" + code, new DateTime(2026, 2, 1), 700m, 147m, 847m);
			MoneyS3Invoice(firm, false, "FV-" + code, new DateTime(2026, 2, 2), 500m, 105m, 605m);
			Sql("INSERT INTO INV_Order (id_Contact, Number, Description, CreatedDateInMoney, Price, IsIncoming) VALUES (@p0, @p1, @p1, '2026-02-03', 100, 1), (@p0, @p2, @p2, '2026-02-04', 200, 0)",
				firm, "OP-" + code, "OV-" + code);
			string[] tabs = new string[] { "FP-", "FV-", "OP-", "OV-" };
			for (int bookmark = 7; bookmark <= 10; bookmark++)
			{
				string tab = Text(sites.Licensed.Get("/DesktopModules/Contacts/ShowFirmDetail.aspx?Id_Contact=" + firm + "&tabid=2&FirmBookmarkID=" + bookmark, "admin"));
				foreach (string prefix in tabs)
					Assert.Equal(prefix == tabs[bookmark - 7], tab.Contains(prefix + code));
			}
		}

		// The Money S3 tab of the CRM navigation lists Money S3's address keys (with
		// their colour) and activities; a new address key is added with its colour and semaphore, an
		// activity's description changed. A contact is given address keys (its user field) and its
		// partner code is read from its user field.
		[Fact]
		public void TheMoneyS3TabKeepsTheAddressKeysAndActivitiesThatContactsAreGiven()
		{
			string code = "K" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
			WebSite.Page page = FollowMenu("MenuMoneyS3");
			string tab = Text(page);
			Assert.Contains("Adresní klíče", tab);
			Assert.Contains("VIP Významný zákazník red True", tab);
			Assert.Contains("VYROBA Výroba", tab);

			System.Text.RegularExpressions.Match key = System.Text.RegularExpressions.Regex.Match(page.Body, "name=\"([^\"]*)\\$TextBoxKey\"");
			string module = key.Groups[1].Value;
			page = Submit(page, module + "$TextBoxKey", code, module + "$TextBoxDescription", "Nový klíč", module + "$TextBoxColor", "green",
				module + "$CheckBoxDisplayInSemaphore", "on", module + "$ButtonAdd", "+");
			Assert.Contains(code + " Nový klíč green True", Text(page));
			Assert.Equal("green|1", Sql("SELECT CONCAT(Color, '|', DisplayInSemaphore) FROM CIGLER_AddressKey WHERE value = @p0", code));

			Guid firm = NewFirm("Money S3 " + code);
			Sql("INSERT INTO UserField (ExternalId, ExternalType, KodPartn) VALUES (@p0, 3, @p1)", firm.ToString(), "P-" + code);
			Dorledex.MoneyS3.DataLayer.TableItemDataLayer.UpdateTableItemInContact(firm, "VIP;" + code, Dorledex.MoneyS3.Entities.TypeOfTableItem.AddressKey, Ixleria.Core.ExternalTypes.Firma);
			Assert.Equal("VIP;" + code, Sql("SELECT AdrKlice FROM UserField WHERE ExternalId = @p0", firm.ToString()));
			Assert.Equal("P-" + code, Dorledex.MoneyS3.Services.MoneyS3Services.GetKodPartnByContactId(firm, "KodPartn"));
		}

		// The Abra tab of the CRM navigation lists the periodical requests (an
		// inactive one marked), the one-off requests without a number and the internal ones; a
		// double-click on an internal one opens its mail preview in a new window.
		[Fact]
		public void TheAbraTabListsThePeriodicalTheUnnumberedAndTheInternalRequests()
		{
			string text = "Audit " + Guid.NewGuid().ToString("N");
			PeriodicalRequest(text + " periodical", DateTime.Today.AddYears(1));
			Sql("UPDATE INV_Invoicing SET IsPeriodicalInvoicingActive = 0, TotalPrice = '1250.5' WHERE Text = @p0", text + " periodical");
			Request(text + " unnumbered", false, null);
			Request(text + " numbered", false, "FV-2026-1");
			int internalRequest = Request(text + " internal", true, "Interní faktura");

			WebSite.Page page = FollowMenu("MenuAbra");
			Assert.Equal(200, page.Status);
			string list = Text(page);
			Assert.Contains(text + " periodical 1 250,50 CZK 3", list);
			Assert.Matches("<td><img [^>]*notactive.gif[^>]*></td><td><a [^>]*>[^<]*</a></td><td title=\"" + text + " periodical\"", page.Body);
			Assert.Contains(text + " unnumbered", list);
			Assert.DoesNotContain(text + " numbered", list);
			Assert.Contains(text + " internal " + DateTime.Today.ToString("d", new System.Globalization.CultureInfo("cs-CZ")) + " 250 CZK Nová", list);

			page = DoubleClick(page, internalRequest);
			Assert.Contains("window.open( \"" + sites.Licensed.Root + "/DesktopModules/ABRA/InvoiceDetailForEmail.aspx?tabid=5000&mid=6&id_Contact=" + Firm + "&idInvoicing=" + internalRequest + "&Mail=true", page.Body);
		}

		// The batch button of Tests/Tests.aspx makes a one-off request
		// of each periodical one due, with its items, moves the template's date on by its cycle and
		// queues the mail to the group of its item (an internal invoice's to the businessman of its
		// project); one not yet due stays.
		[Fact]
		public void ThePeriodicalBatchMakesOneOffRequestsOfTheDueTemplatesAndQueuesTheirMails()
		{
			string text = "Hosting " + Guid.NewGuid().ToString("N");
			DateTime due = DateTime.Today.AddDays(-1);
			int template = PeriodicalRequest(text, due);
			int later = PeriodicalRequest(text + " later", DateTime.Today.AddDays(10));
			int internalTemplate = PeriodicalRequest(text + " internal", due);
			Sql("UPDATE INV_Invoicing SET InvoicingTypeID = 1, ProjectID = @p1 WHERE Id = @p0", internalTemplate, Project("Hosting " + text));

			WebSite.Page page = sites.Licensed.Get("/Tests/Tests.aspx", "admin");
			page = sites.Licensed.Post(page, "admin", "InvoicingTest", "InvoicingTest");
			Assert.Equal(200, page.Status);

			object made = Sql("SELECT Id FROM INV_Invoicing WHERE IDPeriodicalInvoicing = @p0 AND Active = 0", template);
			Assert.NotNull(made);
			Assert.Equal(text, Sql("SELECT ItemText FROM INV_InvoicingItem WHERE InvoiceID = @p0", made));
			Assert.Equal(due.AddMonths(3), Convert.ToDateTime(Sql("SELECT DateOfSending FROM INV_Invoicing WHERE Id = @p0", template)));
			Assert.Equal("bsg@localhost", Sql("SELECT Recipient FROM INV_InvoicingEmail WHERE InvoicingId = @p0 AND IsInternalInvoice = 0", made));
			Assert.Null(Sql("SELECT Id FROM INV_Invoicing WHERE IDPeriodicalInvoicing = @p0", later));
			// an internal invoice's request goes to the businessman of its project, for approval
			Assert.Equal("admin@localhost", Sql("SELECT e.Recipient FROM INV_InvoicingEmail e JOIN INV_Invoicing i ON i.Id = e.InvoicingId WHERE i.IDPeriodicalInvoicing = @p0 AND e.IsInternalInvoice = 1", internalTemplate));
		}
	}
}

using System;
using System.Data.SqlClient;
using Xunit;

namespace Tests
{
	// Area 08 through the portal: the ABRA invoicing requests and their lists, the firm detail's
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

		// Area 08 jobs 3, 4, 5: the Abra tab of the CRM navigation lists the periodical requests (an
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

			WebSite.Page page = sites.Licensed.Get("/ShowTabs.aspx?tabid=800", "admin");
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

		// Area 08 job 17 (area 02 job 32): the batch button of Tests/Tests.aspx makes a one-off request
		// of each periodical one due, with its items, moves the template's date on by its cycle and
		// queues the mail to the group of its item; one not yet due stays.
		[Fact]
		public void ThePeriodicalBatchMakesOneOffRequestsOfTheDueTemplatesAndQueuesTheirMails()
		{
			string text = "Hosting " + Guid.NewGuid().ToString("N");
			DateTime due = DateTime.Today.AddDays(-1);
			int template = PeriodicalRequest(text, due);
			int later = PeriodicalRequest(text + " later", DateTime.Today.AddDays(10));

			WebSite.Page page = sites.Licensed.Get("/Tests/Tests.aspx", "admin");
			page = sites.Licensed.Post(page, "admin", "InvoicingTest", "InvoicingTest");
			Assert.Equal(200, page.Status);

			object made = Sql("SELECT Id FROM INV_Invoicing WHERE IDPeriodicalInvoicing = @p0 AND Active = 0", template);
			Assert.NotNull(made);
			Assert.Equal(text, Sql("SELECT ItemText FROM INV_InvoicingItem WHERE InvoiceID = @p0", made));
			Assert.Equal(due.AddMonths(3), Convert.ToDateTime(Sql("SELECT DateOfSending FROM INV_Invoicing WHERE Id = @p0", template)));
			Assert.Equal("bsg@localhost", Sql("SELECT Recipient FROM INV_InvoicingEmail WHERE InvoicingId = @p0 AND IsInternalInvoice = 0", made));
			Assert.Null(Sql("SELECT Id FROM INV_Invoicing WHERE IDPeriodicalInvoicing = @p0", later));
		}
	}
}

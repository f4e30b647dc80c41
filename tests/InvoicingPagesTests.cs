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

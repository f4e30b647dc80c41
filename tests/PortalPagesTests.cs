using System;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
	// The portal's own pages: licence, About, error and notice pages.
	[Collection("web")]
	public class PortalPagesTests
	{
		private readonly WebSites sites;

		public PortalPagesTests(WebSites sites)
		{
			this.sites = sites;
		}

		[Fact]
		public void TheLicencePagesShowTheLicence()
		{
			Assert.Contains("TEST<br />", sites.Licensed.Get("/ShowLicense.aspx", "admin").Body);
			WebSite.Page about = sites.Licensed.Get("/About.aspx", "admin");
			Assert.EndsWith("/About/cs/Product.aspx", about.Url.AbsolutePath);
			Assert.Contains("id=\"lblAuthorizedUser\">TEST<", about.Body);
			Assert.Contains("/AddLicense.aspx\"", about.Body);
			Assert.Contains("This installation is not registered", sites.Licensed.Get("/About/en/NotRegistred.aspx", "admin").Body);
			Assert.Contains("name=\"CName\" value=\"TEST\"", sites.Licensed.Get("/SendFeedback.aspx", "admin").Body);
		}

		[Fact]
		public void WithoutALicenceTheKeyPageShowsAndRefusesAKeyThatIsNotValid()
		{
			WebSite.Page page = sites.Plain.Get("/AddLicense.aspx", "admin");
			Assert.Contains("Zadání licence", page.Body);
			page = sites.Plain.Post(page, "admin", "TextBoxLicense", "not a key", "ButtonAddLicense", "Uložit licenci");
			Assert.Contains("Zadaná licence není validní.", page.Body);
			// the stored key is kept (none): the portal still finds no key
			Assert.Contains("Talteria.CRM.Core.Licensing.LicenseNotFoundException", sites.Plain.Get("/ShowLicense.aspx", "admin").Body);
		}

		[Fact]
		public void AnErrorShowsItsClassAndTheReportMailsTheDevelopers()
		{
			WebSite.Page error = sites.Licensed.Get("/About.aspx?license=x", "admin");
			Assert.Contains("System.FormatException", error.Body);
			Assert.Contains("Odeslat informace o chybě výrobci", error.Body);
			Assert.Contains("/About.aspx</td>", error.Body);
			// an error with no inner exception
			Assert.Contains("<b>System.Web.HttpException</b>", sites.Licensed.Get("/NoSuchPage.aspx", "admin").Body);
			string mails = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../run/mail/new");
			int before = Directory.Exists(mails) ? Directory.GetFiles(mails).Length : 0;
			WebSite.Page form = sites.Licensed.Get("/ErrorPages/SendNotification.aspx", "admin");
			WebSite.Page sent = sites.Licensed.Post(form, "admin", "TextBoxComent", "clicked About", "ButtonSend", "Odeslat");
			Assert.Contains("Informace o chybě byly odeslány.", sent.Body);
			string[] files = Directory.GetFiles(mails);
			Assert.Equal(before + 1, files.Length);
			Array.Sort(files, delegate(string a, string b) { return File.GetLastWriteTime(a).CompareTo(File.GetLastWriteTime(b)); });
			string mail = File.ReadAllText(files[files.Length - 1]).Replace("=\r\n", "").Replace("=\n", "");
			Assert.Contains("System.FormatException", mail);
			Assert.Contains("clicked About", mail);
		}

		// The report that the help desk stand-in (stubs/HelpDesk) keeps in run/helpdesk.txt with this text.
		private static string HelpDeskReport(string text)
		{
			string kept = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../run/helpdesk.txt"));
			foreach (string report in Regex.Split(kept, "\n-{40}\n"))
				if (report.Contains(text))
					return report;
			return "";
		}

		[Fact]
		public void TheErrorReportAndTheFeedbackReachTheHelpDesk()
		{
			string mark = Guid.NewGuid().ToString("N");
			WebSite.Page error = sites.Licensed.Get("/About.aspx?license=" + mark, "admin");
			error = sites.Licensed.Post(error, "admin", "__EVENTTARGET", "btnReport", "__EVENTARGUMENT", "");
			Assert.Contains("alert('Děkujeme za odeslání informací.')", error.Body);
			Assert.Contains("System.FormatException", error.Body);
			string report = HelpDeskReport("About.aspx?license=" + mark);
			Assert.Contains("[Exception: <b>System.FormatException", report);
			Assert.Contains("CName: TEST", report);

			sites.Licensed.Post(sites.Licensed.Get("/SendFeedback.aspx", "admin"), "admin", "Description", "Chválím sestavy " + mark, "submit", "Odeslat");
			report = HelpDeskReport("Description: Chválím sestavy " + mark);
			Assert.Contains("UName: admin", report);
		}

		[Fact]
		public void TheNoticeAndTestPagesShow()
		{
			Assert.Contains("Internet Explorer", sites.Plain.Get("/ErrorPages/NotSupportedBrowser.aspx", "admin").Body);
			Assert.Contains("id=\"TestPage\"", sites.Plain.Get("/TestPage.aspx", "admin").Body);
		}

		// No listing on a reachable page fills Session["DataTable_<id>"] yet: an id with nothing handed over prints no table.
		[Fact]
		public void PrintingTheToDoListPrintsItsTasks()
		{
			// more tasks than a page of the list, so that its functions (print among them) show
			string text = "Tisk " + Guid.NewGuid().ToString("N");
			using (SqlConnection connection = new SqlConnection(ConfigurationManager.AppSettings["ConnectionString"]))
			{
				connection.Open();
				SqlCommand insert = new SqlCommand("INSERT INTO ACT_Activity (ActivityKind, Text, ActivityTypeId, OwnerId, CreatedDate) "
					+ "SELECT 1, @text, 3, UserID, GETDATE() FROM Users WHERE Email = 'admin'", connection);
				insert.Parameters.AddWithValue("@text", text);
				for (int i = 0; i < 12; i++)
					insert.ExecuteNonQuery();
				try
				{
					WebSite.Page page = sites.Licensed.Get("/EmptyCRMPage.aspx?tabid=2", "admin");
					string print = Regex.Match(page.Body, "name=\"([^\"]*Lister.ImageButtonExtendedPrint)\"").Groups[1].Value;
					page = sites.Licensed.Post(page, "admin", print + ".x", "1", print + ".y", "1");
					string url = Regex.Match(page.Body, "window.open\\('([^']*PrintSLC.aspx\\?id=[^']*)'").Groups[1].Value;
					page = sites.Licensed.Get(url, "admin");
					Assert.Contains("window.print()", page.Body);
					Assert.Contains(text, page.Body);
				}
				finally
				{
					SqlCommand delete = new SqlCommand("DELETE FROM ACT_Activity WHERE Text = @text", connection);
					delete.Parameters.AddWithValue("@text", text);
					delete.ExecuteNonQuery();
				}
			}
		}
	}
}

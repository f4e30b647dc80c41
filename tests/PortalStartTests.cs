using Xunit;

namespace Tests
{
	// The portal's start over HTTP; the seed is db/02-portal.sql.
	[Collection("web")]
	public class PortalStartTests
	{
		private readonly WebSites sites;

		public PortalStartTests(WebSites sites)
		{
			this.sites = sites;
		}

		[Fact]
		public void StartedAsAUserStartsItThePortalShowsTheLicenceMessage()
		{
			Assert.Equal(401, sites.Plain.Get("/", null).Status);
			WebSite.Page page = sites.Plain.Get("/", "admin");
			Assert.Contains("Přístup odmítnut - Neplatná licence", page.Body);
			Assert.Contains("Pro přístup k aplikaci není instalována platná licence.", page.Body);
		}

		[Fact]
		public void ATabShowsTheModulesPlacedOnIt()
		{
			WebSite.Page home = sites.Licensed.Get("/ShowTabs.aspx?tabId=-1", "admin");
			Assert.Equal(200, home.Status);
			Assert.Contains("<p>Vítejte ve firemním portálu.</p>", home.Body);
			WebSite.Page crm = sites.Licensed.Get("/ShowTabs.aspx?tabId=2", "admin");
			Assert.Equal(200, crm.Status);
			Assert.Contains("id=\"Layout1\"", crm.Body);
			Assert.DoesNotContain("firemním portálu", crm.Body);
		}

		// The page's encoding (web.config's responseEncoding) reaches the browser.
		[Fact]
		public void ATabPageNamesItsCharset()
		{
			Assert.Contains("charset=utf-8", sites.Licensed.Get("/ShowTabs.aspx?tabId=1", "admin").ContentType);
		}

		[Fact]
		public void ATabOfOtherRolesSendsToAccessDenied()
		{
			WebSite.Page page = sites.Licensed.Get("/ShowTabs.aspx?tabId=3", "nobody");
			Assert.EndsWith("/Admin/AccessDenied.aspx", page.Url.AbsolutePath);
			Assert.Contains("Přístup odmítnut", page.Body);
		}

		// The seeded firm of db/03-contacts.sql.
		private const string Firm = "3b0c5e7a-0000-4000-8000-000000000001";

		// Without a home page of their own the user gets the CRM at the last contact.
		[Fact]
		public void TheDefaultPageOpensTheStartPage()
		{
			sites.Licensed.Get("/DesktopModules/Contacts/ShowFirmDetail.aspx?Id_Contact=" + Firm + "&tabid=2", "admin");
			WebSite.Page page = sites.Licensed.Get("/Default.aspx", "admin");
			Assert.Contains("window.open( '" + sites.Licensed.Root + "/DesktopModules/Contacts/ShowFirmDetail.aspx?Id_Contact=" + Firm + "&tabId=2", page.Body);
		}

		// The firm detail page shows the firm.
		[Fact]
		public void TheFirmDetailShowsTheFirm()
		{
			WebSite.Page page = sites.Licensed.Get("/DesktopModules/Contacts/ShowFirmDetail.aspx?Id_Contact=" + Firm + "&tabid=2", "admin");
			Assert.Equal(200, page.Status);
			string body = System.Net.WebUtility.HtmlDecode(page.Body);
			Assert.Contains("Pekárna Novák s.r.o.", body);
			Assert.Contains("Dodává pečivo do kantýny.", body);
		}

		[Fact]
		public void ThePersonDetailShowsThePersonAndTheFirm()
		{
			WebSite.Page page = sites.Licensed.Get("/DesktopModules/Contacts/ShowPersonDetail.aspx?Id_Contact=3b0c5e7a-0000-4000-8000-000000000002&tabid=2", "admin");
			Assert.Equal(200, page.Status);
			string body = System.Net.WebUtility.HtmlDecode(page.Body);
			Assert.Contains("Objednává každé pondělí.", body);
			Assert.Contains("Pekárna Novák s.r.o.", body);
		}
	}
}

using Xunit;

namespace Tests
{
	// The portal's start (area 02, jobs 1, 2, 10) over HTTP; the seed is db/02-portal.sql.
	[Collection("web")]
	public class PortalStartTests
	{
		private readonly WebSites sites;

		public PortalStartTests(WebSites sites)
		{
			this.sites = sites;
		}

		[Fact(Skip = "Default.aspx waits for Dorledex.WebForm1, whose fields FirmDetail and FirmsWithDetail belong to the contacts area")]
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

		[Fact]
		public void ATabOfOtherRolesSendsToAccessDenied()
		{
			WebSite.Page page = sites.Licensed.Get("/ShowTabs.aspx?tabId=3", "nobody");
			Assert.EndsWith("/Admin/AccessDenied.aspx", page.Url.AbsolutePath);
			Assert.Contains("Přístup odmítnut", page.Body);
		}

		[Fact(Skip = "Default.aspx waits for Dorledex.WebForm1, whose fields FirmDetail and FirmsWithDetail belong to the contacts area")]
		public void TheDefaultPageOpensTheStartPage()
		{
			WebSite.Page page = sites.Licensed.Get("/Default.aspx", "admin");
			Assert.Contains("window.open( '" + sites.Licensed.Root + "/ShowTabs.aspx?tabId=-1'", page.Body);
		}
	}
}

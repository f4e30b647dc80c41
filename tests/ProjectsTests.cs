using System;
using System.Collections;
using System.Net;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Security.Principal;
using System.Threading;
using ASPNetPortal;
using Dorledex.Projects.Entities;
using Dorledex.Projects.Services;
using Talteria.CRM.Core.Services;
using Xunit;

namespace Tests
{
	// Projects (Dorledex.Projects, SEP) through the SQL Server stand-in and MariaDB (db/12-projects.sql), and
	// their pages on the test host.
	[Collection("web")]
	public class ProjectsTests
	{
		private readonly WebSites sites;

		public ProjectsTests(WebSites sites)
		{
			this.sites = sites;
		}

		private static int Admin
		{
			get { return UserServices.GetUserByLoginName("admin").UserID; }
		}

		// The project made from a won business opportunity opens at the link of the
		// leaders' mail, in its detail page under its header.
		[Fact]
		public void AProjectMadeFromAWonOpportunityOpensInItsDetailUnderItsHeader()
		{
			IProject project = CreateProject(Firm, "Rozvoz " + Guid.NewGuid().ToString("N").Substring(0, 6), true, Admin);
			Assert.Equal("Zakázka", project.ProjectType);
			Assert.Equal("Administrator", project.BusinessmanUserFriendlyName);

			WebSite.Page page = sites.Licensed.Get("/DesktopModules/SEP/ProjectDetail.aspx?id_Project=" + project.IdProject + "&tabid=5000&highlightedId=5000&mid=-1", "admin");

			Assert.Equal(200, page.Status);
			string body = WebUtility.HtmlDecode(page.Body);
			Assert.Matches("<div class=\"ProjectContent\">\\s*<span class=\"SubHead\">" + project.Name + "</span>", body);
			Assert.Contains("Detail_LabelBusinessOpportunity\">Dodávky pečiva<", body);
			Assert.Contains("ShowFirmDetail.aspx?mid=-1&tabid=5000&Id_Contact=" + Firm, body);
		}

		// The firm detail's projects tab (licence subsystem Projects) lists the firm's projects when opened.
		[Fact]
		public void TheFirmDetailsProjectsTabListsTheFirmsProjects()
		{
			IProject project = CreateProject(Firm, "Sklad " + Guid.NewGuid().ToString("N").Substring(0, 6), true, Admin);
			WebSite.Page page = sites.Licensed.Get("/DesktopModules/Contacts/ShowFirmDetail.aspx?Id_Contact=" + Firm + "&tabid=2", "admin");
			Assert.Contains("id=\"Detail_TabStrip_Detail_TabProjs\"", page.Body);

			page = sites.Licensed.Post(page, "admin", "Detail$ButtonShowTabs_4", "");
			int tab = page.Body.IndexOf("<div id=\"Detail_MpProjs\"");
			Assert.Contains(project.Name, page.Body.Substring(tab, page.Body.IndexOf("<div id=\"Detail_Mp", tab + 1) - tab));
		}

		// The SEP menu entries lead to the projects: the signed-in businessman's (all users), all (administrators).
		[Fact]
		public void TheSEPMenuEntriesLeadToTheProjectSummaries()
		{
			IProject own = CreateProject(Firm, "Vlastní " + Guid.NewGuid().ToString("N").Substring(0, 6), true, Admin);
			IProject other = CreateProject(Firm, "Cizí " + Guid.NewGuid().ToString("N").Substring(0, 6), true, 0);
			string menu = sites.Licensed.Get("/EmptyCRMPage.aspx?tabid=2", "admin").Body;
			// the projects and stock buttons show with their subsystems, disabled by the code
			Assert.Matches("disabled=\"disabled\"><img [^>]*> Projekty</button>", menu);
			Assert.Matches("disabled=\"disabled\"><img [^>]*> Sklad</button>", menu);

			string mine = sites.Licensed.Get(Regex.Match(menu, "_MenuSEP\"><a href=\"([^\"]*)\"").Groups[1].Value, "admin").Body;
			Assert.Contains("ProjectDetail.aspx?id_Project=" + own.IdProject + "&amp;", mine);
			Assert.DoesNotContain(other.Name, mine);
			string allUrl = Regex.Match(menu, "_MenuSEPAdministration\"><a href=\"([^\"]*)\"").Groups[1].Value;
			string all = sites.Licensed.Get(allUrl, "admin").Body;
			Assert.Contains(own.Name, all);
			Assert.Contains(other.Name, all);
			Assert.EndsWith("/Admin/AccessDenied.aspx", sites.Licensed.Get(allUrl, "nobody").Url.AbsolutePath);
		}

		// The seeded firm of db/03-contacts.sql.
		private static readonly Guid Firm = new Guid("3b0c5e7a-0000-4000-8000-000000000001");

		// A project as the won business opportunity's phase change makes it
		// (BusinessOpportunityPhaseChangedControl.CreateProject), signed in as the administrator.
		internal static IProject CreateProject(Guid firm, string name, bool active, int businessman)
		{
			Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity("admin"), new string[0]);
			Hashtable userIds = (Hashtable)typeof(PortalSecurity).GetField("UserIds", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			userIds["admin"] = UserServices.GetUserByLoginName("admin").UserID;
			Project project = new Project();
			project.IsActive = active;
			project.IdCustomer = new Ojb.Net.Facade.NullableTypes.NullableGuid(firm);
			project.CustomerName = "Pekárna Novák s.r.o.";
			project.IdBusinessman = businessman;
			project.IdProjectType = ProjectTypesServices.GetDefaultProjectTypeId();
			project.Name = name;
			project.Description = String.Empty;
			project.IdBusinessOpportunity = 4;
			project.BusinessOpportunityName = "Dodávky pečiva";
			project.IdPrimaryGroup = 1;
			project.Budget = 120000m;
			project.ModifiedDate = DateTime.Now;
			project.ModifiedBy = PortalSecurity.UserEmail;
			project.Persist();
			return project;
		}

		// The invoicing request offers the firm's open projects, with the businessman's e-mail.
		[Fact]
		public void TheOpenProjectsOfAFirmAreOfferedForAnInvoicingRequest()
		{
			Guid firm = Guid.NewGuid();
			IProject open = CreateProject(firm, "Kantýna", true, Admin);
			CreateProject(firm, "Kantýna 2019", false, Admin);

			IProject offered = Assert.Single(ProjectsServices.GetAllOpenProjectsForFirm(firm));
			Assert.Equal(open.IdProject, offered.IdProject);
			Assert.Equal("admin@localhost", offered.BusinessmanEmail);
			Assert.Equal("Kantýna", ProjectsServices.GetProjectById(open.IdProject).Name);
			Assert.Null(ProjectsServices.GetProjectById(-1));

			// a project closed later is no longer offered
			open.IsActive = false;
			open.Persist();
			Assert.Empty(ProjectsServices.GetAllOpenProjectsForFirm(firm));
		}
	}
}

using System;
using System.Collections;
using System.Data;
using System.Reflection;
using System.Security.Principal;
using System.Threading;
using System.Text.RegularExpressions;
using ASPNetPortal;
using ASPNetPortal.Components;
using Ixleria.Torlafen.Activities.Services;
using Ixleria.Torlafen.Activities.Shared;
using Talteria.CRM.Core.Services;
using Xunit;

namespace Tests
{
	// The layout with the CRM menu and the banner, the empty CRM page.
	[Collection("web")]
	public class LayoutTests
	{
		private readonly WebSites sites;

		public LayoutTests(WebSites sites)
		{
			this.sites = sites;
		}

		// The menu shows on CRM pages of the CRM tab: the administrator's entries and those of the licensed
		// subsystems (the test licence has call centre, Money S3, Abra, SEP, pharma researches), and his open tasks.
		[Fact]
		public void TheEmptyCRMPageShowsTheMenuOfTheUsersRolesAndTheLicence()
		{
			// The task below is created in this process and must belong to the admin, so the
			// principal is set and his id is written into PortalSecurity's private static UserIds
			// table under his login name.
			Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity("admin"), new string[0]);
			((Hashtable)typeof(PortalSecurity).GetField("UserIds", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null))["admin"] = UserServices.GetUserByLoginName("admin").UserID;
			// The Guid keeps the subject unique, so the Contains checks below cannot match a task
			// left from another run.
			string text = "Poslat nabídku " + Guid.NewGuid().ToString("N");
			TaskServices.CreateTask(new Ixleria.Torlafen.Activities.Entities.Task(PortalSecurity.UserId, text, "", null, 3, -1, NullableGuid.Null, NullableGuid.Null,
				NullableDateTime.Null, new NullableDateTime(DateTime.Today), 0, NullableDateTime.Null, NullableDateTime.Null, NullableDateTime.Null, Ixleria.Torlafen.Activities.Entities.Task.Priorities.High));
			string admin = sites.Licensed.Get("/EmptyCRMPage.aspx?tabid=2", "admin").Body;
			// The task is due today and the menu shows that date in d.M.yyyy form, e.g. 5.3.2027
			// for 5 March 2027.
			foreach (string entry in new string[] { "Správa aktivit", "Správa kampaní", "Správa call centra", "Money S3", "Abra", "Přehled SEP", "Průzkumy", text, DateTime.Today.ToString("d.M.yyyy") })
				Assert.Contains(entry, admin);
			// "nobody" still sees the entries the licence gives, but not the admin's role entries
			// or his task.
			string user = sites.Licensed.Get("/EmptyCRMPage.aspx?tabid=2", "nobody").Body;
			Assert.Contains("Money S3", user);
			Assert.DoesNotContain("Správa aktivit", user);
			Assert.DoesNotContain("Správa call centra", user);
			Assert.DoesNotContain(text, user);
			// Tab 1 is not the CRM tab, so the page carries no menu markup.
			Assert.DoesNotContain("GeneralNavigation", sites.Licensed.Get("/EmptyCRMPage.aspx?tabid=1", "admin").Body);
		}

		[Fact]
		public void TheBannerBookmarksThePageAndLeadsToTheCRM()
		{
			// The random mark makes the page's URL unique, so exactly one bookmark can match it
			// below.
			string url = "/ShowTabs.aspx?tabid=1&mark=" + Guid.NewGuid().ToString("N");
			WebSite.Page tab = sites.Licensed.Get(url, "admin");
			Assert.Contains("Default.aspx?tabid=2&amp;highlightTabId=2", tab.Body);
			string target = Regex.Match(tab.Body, "__doPostBack\\(&#39;([^&]*AddToFavorites)&#39;").Groups[1].Value;
			sites.Licensed.Post(tab, "admin", "__EVENTTARGET", target, "__EVENTARGUMENT", "");
			// Only the end of the stored Url is matched, from "mark=" on, so the part before it
			// need not agree with what the bookmark stored.
			DataRow[] marked = BookmarkDB.GetMy().Select("Url LIKE '%" + url.Substring(url.IndexOf("mark=")) + "'");
			Assert.Single(marked);
			Assert.Equal("!Oblíbený", marked[0]["Name"]);
		}

		// The banner's back link goes where the page came from (here its GoBackURL).
		[Fact]
		public void TheBannersBackLinkGoesBack()
		{
			// This is absolute because it is compared with the absolute URL the post finally lands
			// on.
			string back = sites.Licensed.Root + "/ShowTabs.aspx?tabid=21";
			// The value is escaped so its own ? and = stay inside the GoBackURL parameter.
			WebSite.Page tab = sites.Licensed.Get("/ShowTabs.aspx?tabid=1&GoBackURL=" + Uri.EscapeDataString(back), "admin");
			string target = Regex.Match(tab.Body, "__doPostBack\\(&#39;([^&]*GoBack)&#39;").Groups[1].Value;
			tab = sites.Licensed.Post(tab, "admin", "__EVENTTARGET", target, "__EVENTARGUMENT", "");
			Assert.Equal(back, tab.Url.ToString());
		}
	}
}

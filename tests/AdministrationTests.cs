using System;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
	// Tab and module administration over HTTP, on the hidden draft tab 4 of
	// db/02-portal.sql; each test adds the modules it works on.
	[Collection("web")]
	public class AdministrationTests
	{
		private readonly WebSites sites;

		public AdministrationTests(WebSites sites)
		{
			this.sites = sites;
		}

		/// <summary>
		/// A null value binds no parameter. DBNull becomes null too, so a missing row and a NULL
		/// column both satisfy Assert.Null.
		/// </summary>
		static object Scalar(string sql, object value)
		{
			using (SqlConnection c = ASPNetPortal.Connections.Portal)
			{
				SqlCommand cmd = new SqlCommand(sql, c);
				if (value != null) cmd.Parameters.AddWithValue("@p", value);
				c.Open();
				object o = cmd.ExecuteScalar();
				return o is DBNull ? null : o;
			}
		}

		static int ModuleId(string title)
		{
			// Titles are stored per culture; the cs-CZ one is used for the lookup.
			return Convert.ToInt32(Scalar("SELECT ModuleID FROM ModuleTitles WHERE CultureName = 'cs-CZ' AND ModuleTitle = @p", title));
		}

		// Posts the page back with the given fields, these replacing the page's hidden ones.
		WebSite.Page Post(WebSite.Page page, params string[] nameValues)
		{
			// Inputs with the posted names are removed from a copy of the body, so each field goes
			// out once with the given value and the caller's page stays untouched.
			WebSite.Page copy = new WebSite.Page();
			copy.Url = page.Url;
			copy.Body = page.Body;
			for (int i = 0; i < nameValues.Length; i += 2)
				copy.Body = Regex.Replace(copy.Body, "<input[^>]*name=\"" + Regex.Escape(nameValues[i]) + "\"[^>]*>", "");
			return sites.Licensed.Post(copy, "admin", nameValues);
		}

		// The tab's form as it stands, plus the given fields.
		string[] TabForm(params string[] more)
		{
			// These are the draft tab's own saved values. Any post that omits tabVisible unticks
			// it, and LayoutTypeDrop falls back to 9.
			string[] form = { "repNames$ctl00$tabName$TextBox1", "Koncept", "repNames$ctl01$tabName$TextBox1", "Draft",
				"authRoles$1", "on", "editRoles$1", "on", "adminRoles$1", "on", "LayoutTypeDrop", "9", "__EVENTARGUMENT", "" };
			System.Collections.ArrayList all = new System.Collections.ArrayList(more), keys = new System.Collections.ArrayList();
			for (int i = 0; i < more.Length; i += 2)
				keys.Add(more[i]);
			// A default is added only when the extra fields do not already name it.
			for (int i = 0; i < form.Length; i += 2)
				if (!keys.Contains(form[i]))
					all.AddRange(new string[] { form[i], form[i + 1] });
			return (string[])all.ToArray(typeof(string));
		}

		// Picking the module type posts back and puts its name in the title box.
		WebSite.Page ChooseHtmlDocument(WebSite.Page page)
		{
			// Module type 3 is the one whose postback puts "Html Document" into the title box.
			page = Post(page, TabForm("__EVENTTARGET", "moduleType", "moduleType", "3"));
			Assert.Contains("value=\"Html Document\"", page.Body);
			return page;
		}

		int AddModule(string title)
		{
			WebSite.Page page = ChooseHtmlDocument(sites.Licensed.Get("/Admin/TabLayout.aspx?tabid=4&friendlyname=", "admin"));
			Post(page, TabForm("__EVENTTARGET", "AddModuleBtn", "moduleType", "3", "moduleTitle", title));
			// The id is looked up by title, hence the GUID-unique titles.
			return ModuleId(title);
		}

		[Fact]
		public void TheTabLayoutPageChangesTheTabAndItsModules()
		{
			string title = "Novinky " + Guid.NewGuid().ToString("N");
			WebSite.Page page = sites.Licensed.Get("/Admin/TabLayout.aspx?tabid=4&friendlyname=", "admin");
			Assert.Contains("value=\"Koncept\"", page.Body);
			page = Post(ChooseHtmlDocument(page), TabForm("__EVENTTARGET", "AddModuleBtn", "moduleType", "3", "moduleTitle", title,
				"repNames$ctl00$txtTabTitle1", "Rozpracováno", "authRoles$12", "on", "tabVisible", "on"));
			int mid = ModuleId(title);
			// A new module lands in contentPane.
			Assert.Equal("contentPane", Scalar("SELECT PaneName FROM Modules WHERE TabID = 4 AND ModuleID = @p", mid));
			Assert.Contains(title, page.Body);
			Assert.Equal("Rozpracováno", Scalar("SELECT Title1 FROM TabNames WHERE TabID = 4 AND CultureName = @p", "cs-CZ"));
			// Ticking roles 1 and 12 stores "Admins;Users".
			Assert.Equal("Admins;Users", Scalar("SELECT AuthorizedRoles FROM Tabs WHERE TabID = @p", 4));
			Assert.Equal(true, Convert.ToBoolean(Scalar("SELECT Visible FROM Tabs WHERE TabID = @p", 4)));

			// the departments module of the admin tab (31 on tab 3), picked in the chooser as the page opens it, shown here
			// too, then taken off again
			string chooser = Regex.Match(page.Body, "'[^']*(/Admin/ModuleChooserFromSiteMap.aspx\\?[^']*hiddenID=)'").Groups[1].Value;
			WebSite.Page map = sites.Licensed.Get(chooser + "h&hiddenChange=c&hiddenElementUrl=u&textBoxId=t&ReturnPageName=True", "admin");
			// The chooser's entry supplies the tab id and URL that the page would have put into
			// the hidden fields.
			Match pick = Regex.Match(System.Net.WebUtility.HtmlDecode(map.Body), "AcceptChoose\\('(\\d+)','Oddělení','([^']*)'\\)");
			page = Post(page, TabForm("__EVENTTARGET", "AddExistingLB", "ExistingModulechooser$TextBoxTab", "Oddělení",
				"ExistingModulechooser$HiddenTabId", pick.Groups[1].Value, "ExistingModulechooser$HiddenChangeDone", "1",
				"ExistingModulechooser$HiddenTabUrl", pick.Groups[2].Value.Replace("&&", "'")));
			Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM ModulePlacements WHERE ModuleID = 31 AND TabID = @p", 4)));
			page = Post(page, TabForm("__EVENTTARGET", "ContentDeleteBtn", "contentPane", "31"));
			Assert.Equal(0L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM ModulePlacements WHERE ModuleID = 31 AND TabID = @p", 4)));
			// Removing the placement leaves the module on its home tab 3.
			Assert.Equal(3, Convert.ToInt32(Scalar("SELECT TabID FROM Modules WHERE ModuleID = @p", 31)));

			// to the left pane, then the layout of two columns, then away
			page = Post(page, TabForm("__EVENTTARGET", "", "contentPane", mid.ToString(), "ContentLeftBtn.x", "1", "ContentLeftBtn.y", "1"));
			Assert.Equal("leftPane", Scalar("SELECT PaneName FROM Modules WHERE ModuleID = @p", mid));
			page = Post(page, TabForm("__EVENTTARGET", "LayoutTypeDrop", "LayoutTypeDrop", "3"));
			Assert.Equal(3, Convert.ToInt32(Scalar("SELECT Layout FROM Tabs WHERE TabID = @p", 4)));
			// LayoutTypeDrop 3 is posted again, or the default 9 would revert the layout in the
			// same post.
			page = Post(page, TabForm("__EVENTTARGET", "LeftDeleteBtn", "LayoutTypeDrop", "3", "leftPane", mid.ToString()));
			Assert.Null(Scalar("SELECT ModuleID FROM Modules WHERE ModuleID = @p", mid));
			// With only the defaults posted, the tab becomes hidden again with layout 9, as other
			// tests expect to find it.
			page = Post(page, TabForm("__EVENTTARGET", "LayoutTypeDrop"));
			Assert.Equal(false, Convert.ToBoolean(Scalar("SELECT Visible FROM Tabs WHERE TabID = @p", 4)));
			Assert.Equal(9, Convert.ToInt32(Scalar("SELECT Layout FROM Tabs WHERE TabID = @p", 4)));
		}

		// The name of the first control after the text on the page whose name ends in the given one.
		static string ControlAfter(WebSite.Page page, string text, string name)
		{
			// The assertion fails naming the text if it is not on the page.
			int at = page.Body.IndexOf(text);
			Assert.True(at >= 0, text);
			// Searching from the text onward yields the first matching control after it, which
			// belongs to that module.
			return Regex.Match(page.Body.Substring(at), "name=\"([^\"]*" + Regex.Escape(name) + ")\"").Groups[1].Value;
		}

		[Fact]
		public void TheTitleBarMovesRenamesAndDeletesAModule()
		{
			string first = "Prvni " + Guid.NewGuid().ToString("N"), second = "Druhy " + Guid.NewGuid().ToString("N");
			int a = AddModule(first), b = AddModule(second);
			WebSite.Page tab = sites.Licensed.Get("/ShowTabs.aspx?tabId=4", "admin");
			Assert.Contains("DesktopModules/EditHtml.aspx?mid=" + a + "&amp;TabId=4", tab.Body);

			// The second module's up button moves it above the first.
			string up = ControlAfter(tab, ">" + second + "<", "ImageButtonUp");
			tab = Post(tab, up + ".x", "1", up + ".y", "1");
			Assert.True(Convert.ToInt32(Scalar("SELECT ModuleOrder FROM Modules WHERE ModuleID = @p", b))
				< Convert.ToInt32(Scalar("SELECT ModuleOrder FROM Modules WHERE ModuleID = @p", a)));
			Assert.True(tab.Body.IndexOf(">" + second + "<") < tab.Body.IndexOf(">" + first + "<"));

			string edit = ControlAfter(tab, ">" + first + "<", "ImageButtonEditModuleTitle");
			tab = Post(tab, edit + ".x", "1", edit + ".y", "1");
			// After the edit click, the title box is the first one found from the start of the
			// form.
			string box = ControlAfter(tab, "<form", "TextBoxModuleTitle");
			// The save button shares the box's naming container, so its name is derived from the
			// box's name.
			tab = Post(tab, box, "Prejmenovany " + a, box.Replace("TextBoxModuleTitle", "ButtonSaveTitle"), "OK");
			Assert.Contains(">Prejmenovany " + a + "<", tab.Body);

			string delete = ControlAfter(tab, ">" + second + "<", "ImageButtonExtendedDelete");
			tab = Post(tab, "__EVENTTARGET", delete, "__EVENTARGUMENT", "");
			Assert.Null(Scalar("SELECT ModuleID FROM Modules WHERE ModuleID = @p", b));
			Assert.DoesNotContain(second, tab.Body);
			// Module a is still on the tab and is removed directly in the database.
			Scalar("DELETE FROM Modules WHERE ModuleID = @p", a);
		}

		[Fact]
		public void TheModuleSettingsPageSavesAndRepairsConflictingRights()
		{
			string title = "Nastaveni " + Guid.NewGuid().ToString("N");
			int mid = AddModule(title);
			string url = "/admin/ModuleSettings.aspx?tabId=4&mid=" + mid + "&friendlyname=Html%20Document";
			WebSite.Page page = sites.Licensed.Get(url, "admin");
			// "All Users" may see it, which ticks no role "Users"
			Assert.Contains("name=\"ModuleInstanceAccessAuthorizeRoles$0\" checked=\"checked\"", page.Body);
			Assert.DoesNotContain("name=\"ModuleInstanceAccessAuthorizeRoles$12\" checked=\"checked\"", page.Body);

			string[] form = { "__EVENTTARGET", "ApplyButton", "__EVENTARGUMENT", "", "cacheTime", "60", "CheckboxShowModuleTitle", "on",
				"repNames$ctl00$moduleTitle$TextBox1", title, "repNames$ctl01$moduleTitle$TextBox1", "Settings " + mid,
				"authEditRoles$1", "on", "authEditRoles$12", "on", "ModuleInstanceAccessAuthorizeRoles$0", "on" };
			// Edit rights for Users clash with the tab's editors. The message is shown and nothing
			// is saved, so CacheTime stays 0.
			page = Post(page, form);
			Assert.Contains("Nelze nastavit roli 'Users' pro editaci modulu", page.Body);
			Assert.Equal(0, Convert.ToInt32(Scalar("SELECT CacheTime FROM Modules WHERE ModuleID = @p", mid)));
			// The repair adds Users to the tab's editors, stored with a trailing semicolon.
			page = Post(page, "__EVENTTARGET", "AutoRepairRightsLinkButton", "__EVENTARGUMENT", "");
			Assert.Equal("Admins;Users;", Scalar("SELECT AuthorizedEditors FROM Tabs WHERE TabID = @p", 4));

			// The page is fetched anew and the same form posted, which now saves.
			page = Post(sites.Licensed.Get(url, "admin"), form);
			Assert.Equal(60, Convert.ToInt32(Scalar("SELECT CacheTime FROM Modules WHERE ModuleID = @p", mid)));
			Assert.Equal("Admins;Users;", Scalar("SELECT AuthorizedEditRoles FROM Modules WHERE ModuleID = @p", mid));
			// The second repeater row holds the en-GB title.
			Assert.Equal("Settings " + mid, Scalar("SELECT ModuleTitle FROM ModuleTitles WHERE CultureName = 'en-GB' AND ModuleID = @p", mid));
			// cached modules stay on their tab
			Assert.Contains(">" + title + "<", sites.Licensed.Get("/ShowTabs.aspx?tabId=4", "admin").Body);
			Scalar("DELETE FROM Modules WHERE ModuleID = @p", mid);
		}

		[Fact]
		public void OneModuleShowsAlone()
		{
			WebSite.Page page = sites.Licensed.Get("/DesktopModules/ShowRawModule.aspx?moduleId=1", "admin");
			Assert.Contains("<p>Vítejte ve firemním portálu.</p>", page.Body);
			Assert.Contains("Modul nebyl nalezen.", sites.Licensed.Get("/DesktopModules/ShowRawModule.aspx?moduleId=99999", "admin").Body);
			// a module of the admins' draft tab 4 is refused to other roles, whatever the active tab
			int mid = AddModule("Skryty " + Guid.NewGuid().ToString("N"));
			// The "nobody" login lacks the draft tab's roles.
			Assert.Contains("K této stránce nemáte přístup.", sites.Licensed.Get("/DesktopModules/ShowRawModule.aspx?moduleId=" + mid, "nobody").Body);
			Scalar("DELETE FROM Modules WHERE ModuleID = @p", mid);
		}

		[Fact]
		public void AdministrationNeedsTheTabsManagers()
		{
			WebSite.Page page = sites.Licensed.Get("/Admin/TabLayout.aspx?tabid=4&friendlyname=", "nobody");
			// A user without the needed rights is redirected to the access-denied page.
			Assert.EndsWith("/Admin/EditAccessDenied.aspx", page.Url.AbsolutePath);
			Assert.Contains("Úpravy odepřeny", page.Body);
			Assert.Contains("Uživatelé", sites.Licensed.Get("/Admin/ManageUsers.aspx", "admin").Body);
		}
	}
}

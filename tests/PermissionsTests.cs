using System;
using System.Data.SqlClient;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Threading;
using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.Support;
using Xunit;
using ContactServices = Ixleria.Torlafen.Contacts.Services.Contacts;

namespace Tests
{
	// Rights: department rights of a contact, document folder roles on the
	// admin tab, the module chooser pop-up.
	[Collection("web")]
	public class PermissionsTests
	{
		private readonly WebSites sites;

		public PermissionsTests(WebSites sites)
		{
			this.sites = sites;
		}

		/// <summary>
		/// A missing row or a NULL value both come back as "".
		/// </summary>
		static string Scalar(string sql)
		{
			using (SqlConnection c = ASPNetPortal.Connections.Portal)
			{
				c.Open();
				return Convert.ToString(new SqlCommand(sql, c).ExecuteScalar());
			}
		}

		/// <summary>
		/// The match needs the name attribute before checked within the same tag; a tag written the
		/// other way round reads as unticked.
		/// </summary>
		static bool Ticked(WebSite.Page page, string name)
		{
			return Regex.IsMatch(page.Body, "name=\"" + Regex.Escape(name) + "\"[^>]*checked=\"checked\"");
		}

		[Fact]
		public void AnAdminSetsTheDepartmentsThatReadAndWriteAContact()
		{
			Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity("DOMAIN\\admin"), new string[0]);
			INewFirm firm = new NewFirm();
			firm.Name = "Firma " + Guid.NewGuid().ToString("N").Substring(0, 8);
			Guid id = ContactServices.CreateContact(firm, new NewAddress("110 00", "Praha", "", NullableGuid.Null, "", "Národní 1"), null, Address.Type.Office, -1, true);
			string url = "/DesktopModules/PermissionEditor.aspx?Entity=0&IdEntity=" + id;

			WebSite.Page page = sites.Licensed.Get(url, "admin");
			Assert.Contains("name=\"DepartmentChooser$W2\"", page.Body);
			Assert.False(Ticked(page, "DepartmentChooser$R1"));
			// Read for R1 and R2 is stored as 3, and write for W2 alone as 2.
			page = sites.Licensed.Post(page, "admin", "DepartmentChooser$R1", "on", "DepartmentChooser$R2", "on", "DepartmentChooser$W2", "on", "__EVENTTARGET", "ButtonOk");
			Assert.Contains("window.close()", page.Body);
			Assert.Equal("3 2", Scalar("SELECT CONCAT(ReadPermission, ' ', WritePermission) FROM EntityPermissions WHERE EntityType = 0 AND IdEntity = '" + id + "'"));

			page = sites.Licensed.Get(url, "admin");
			Assert.True(Ticked(page, "DepartmentChooser$R1") && Ticked(page, "DepartmentChooser$R2") && Ticked(page, "DepartmentChooser$W2"));
			Assert.False(Ticked(page, "DepartmentChooser$W1"));
		}

		[Fact]
		public void TheFolderRolesModuleSavesAFoldersRoles()
		{
			WebSite.Page page = sites.Licensed.Get("/ShowTabs.aspx?tabid=3", "admin");
			// The module's name prefix is read from the page and not written out here.
			string module = Regex.Match(page.Body, "name=\"([^\"]*)\\$folders\\$FolderTree\"").Groups[1].Value;
			// "Smlouvy" (folder 2, under "Dokumenty") is picked in the tree, then given its roles.
			page = sites.Licensed.Post(page, "admin", module + "$folders$FolderTree", "0.0|0,0.0,1", "__EVENTTARGET", module + "$folders$FolderTree");
			// The tree's state comes back starting with the picked path, so the selection has held
			// across the postback.
			Assert.Contains("_FolderTree_State\" value=\"0.0|", page.Body);
			page = sites.Licensed.Post(page, "admin", module + "$readRoles$12", "on", module + "$writeRoles$1", "on",
				module + "$adminRoles$1", "on", "__EVENTTARGET", module + "$saveBtn");
			// Only the read roles column is checked in the database.
			Assert.Equal("Users", Scalar("SELECT ReadRoles FROM Folders WHERE ItemId = 2"));

			page = sites.Licensed.Get("/ShowTabs.aspx?tabid=3", "admin");
			// A fresh GET loses the tree selection, so the folder is picked again before its boxes
			// are read.
			page = sites.Licensed.Post(page, "admin", module + "$folders$FolderTree", "0.0|0,0.0,1", "__EVENTTARGET", module + "$folders$FolderTree");
			Assert.True(Ticked(page, module + "$readRoles$12") && Ticked(page, module + "$writeRoles$1"));
			Assert.False(Ticked(page, module + "$readRoles$0"));
		}

		[Fact]
		public void TheModuleChooserListsTabsAndModulesToPick()
		{
			WebSite.Page page = sites.Licensed.Get("/Admin/ModuleChooserFromSiteMap.aspx?ShowSelector=True&ShowSiteMapModules=True&EnableTabNodes=True&hiddenID=h&hiddenChange=c&hiddenElementUrl=u&textBoxId=t&ReturnPageName=false", "admin");
			Assert.Contains("Administrace", page.Body);
			Assert.Contains("Práva složek", page.Body);
			Assert.Contains("AcceptChoose(&#39;3&#39;", page.Body);
			// Module 2's choice carries an absolute URL of the test host.
			Assert.Contains("AcceptChoose(&#39;2&#39;,&#39;http://127.0.0.1", page.Body);
			Assert.Contains("ShowRawModule.aspx?ModuleId=2&#39;", page.Body);
		}
	}
}

using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
	// The portal's tool modules on tab 21 and the departments on the admin tab over HTTP;
	// the seed is db/02-portal.sql.
	[Collection("web")]
	public class PortalToolsTests
	{
		private readonly WebSites sites;

		public PortalToolsTests(WebSites sites)
		{
			this.sites = sites;
		}

		private static readonly string connection = ConfigurationManager.AppSettings["ConnectionString"];

		private static object Scalar(string sql)
		{
			using (SqlConnection c = new SqlConnection(connection))
			{
				c.Open();
				return new SqlCommand(sql, c).ExecuteScalar();
			}
		}

		private static string Name(WebSite.Page page, string pattern)
		{
			return Regex.Match(page.Body, pattern).Groups[1].Value;
		}

		[Fact]
		public void TheMenuShowsItsNodesWhichAnEditorAddsRenamesMovesAndDeletes()
		{
			string tab = "/ShowTabs.aspx?tabId=21&ShowSiteMapModules=true&chosenMenuItem=1002";
			WebSite.Page page = sites.Licensed.Get(tab, "admin");
			Assert.Contains(">Dorledex<", page.Body);
			page = sites.Licensed.Post(page, "admin", "__EVENTTARGET", Name(page, "__doPostBack\\('(\\w+)','1002\\|top\\|1'\\)"), "__EVENTARGUMENT", "1002|top|1");
			Assert.Equal(1, Convert.ToInt32(Scalar("SELECT ItemOrder FROM Menu WHERE ItemID = 1002")));

			page = sites.Licensed.Get("/DesktopModules/EditMenuNode.aspx?ParentNodeID=1002&menuId=1&Mid=21", "admin");
			sites.Licensed.Post(page, "admin", "NameField", "Podpora", "updateButton", "Uložit");
			int id = Convert.ToInt32(Scalar("SELECT ItemID FROM Menu WHERE DisplayName = 'Podpora' AND ParentID = 1002"));
			page = sites.Licensed.Get("/DesktopModules/EditMenuNode.aspx?NodeId=" + id + "&menuId=1&Mid=21", "admin");
			sites.Licensed.Post(page, "admin", "NameField", "Servis", "updateButton", "Uložit");
			Assert.Equal("Servis", Scalar("SELECT DisplayName FROM Menu WHERE ItemID = " + id));
			page = sites.Licensed.Get("/DesktopModules/EditMenuNode.aspx?NodeId=" + id + "&menuId=1&Mid=21", "admin");
			sites.Licensed.Post(page, "admin", "deleteButton", "Smazat");
			Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM Menu WHERE ItemID = " + id)));
		}

		[Fact]
		public void LinksAreListedAddedAndEditedAndPrivateLinksOnlyForTheirRoles()
		{
			WebSite.Page page = sites.Licensed.Get("/ShowTabs.aspx?tabId=21", "admin");
			Assert.Contains(">Podpora<", page.Body);
			Assert.Contains("http://jana:heslo@intranet.example/", page.Body);
			Assert.DoesNotContain("intranet.example", sites.Licensed.Get("/ShowTabs.aspx?tabId=21", "nobody").Body);

			page = sites.Licensed.Get("/DesktopModules/EditLinks.aspx?mid=25", "admin");
			page = sites.Licensed.Post(page, "admin", "TitleField", "Wiki", "UrlField", "http://wiki.example/", "updateButton", "Uložit");
			Assert.Contains(">Wiki<", page.Body);
			int id = Convert.ToInt32(Scalar("SELECT ItemID FROM Links WHERE Title = 'Wiki'"));
			page = sites.Licensed.Get("/DesktopModules/EditLinks.aspx?ItemID=" + id + "&mid=25", "admin");
			Assert.Contains("http://wiki.example/", page.Body);
			page = sites.Licensed.Post(page, "admin", "TitleField", "Wiki firmy", "updateButton", "Uložit");
			Assert.Contains(">Wiki firmy<", page.Body);
		}

		[Fact]
		public void TheLanguageSwitchShowsTheTabInTheChosenCultureAndTheUserInfoTheRoles()
		{
			WebSite.Page page = sites.Licensed.Get("/ShowTabs.aspx?tabId=21", "admin");
			Assert.Contains("Uživatel:</td><td>admin<", page.Body);
			Assert.Contains("Admins(True)", page.Body);
			Assert.Contains(">Jazyk<", page.Body);
			Assert.Contains("tabid=1')\">Úvod</a>", page.Body);
			string index = Name(page, "name=\"(\\w+_SelectedCultureIndex)\"");
			sites.Licensed.Post(page, "admin", index, "1");
			page = sites.Licensed.Get("/ShowTabs.aspx?tabId=21", "admin");
			sites.Licensed.Post(page, "admin", index, "0");
			Assert.Contains(">Language<", page.Body);
			Assert.Contains(">Links across<", page.Body);
			Assert.Contains("tabid=1')\">Home</a>", page.Body);
		}

		[Fact]
		public void TheSearchListsEventsAndTextsAndTheWatcherTheChanges()
		{
			Scalar("INSERT INTO Events (ModuleID, Title, Description, Culture, CreatedDate) VALUES (1, 'Školení', 'Školení portálu pro obchod', 'cs-CZ', NOW(3))");
			Scalar("INSERT INTO Documents (FileFriendlyName, CreatedByUser, CreatedDate) VALUES ('Ceník', 'admin', NOW(3))");
			try
			{
				WebSite.Page page = sites.Licensed.Get("/DesktopModules/FulltextResults.aspx?SearchedText=portálu", "admin");
				Assert.Contains("Události (1)", page.Body);
				Assert.Contains("Texty (1)", page.Body);
				Assert.Contains("Školení portálu pro obchod", page.Body);
				Assert.Contains("Vítejte ve firemním portálu.", page.Body);
				Assert.Contains("FulltextnodeAD_DataGridNode", page.Body);

				page = sites.Licensed.Get("/ShowTabs.aspx?tabId=21", "admin");
				Assert.Contains("Události (1)", page.Body);
				Assert.Matches("Dokumenty \\([1-9]", page.Body);
				Assert.Matches("Odkazy \\([1-9]", page.Body);

				// a year with no changes: the counts on the tabs follow the list
				string from = Name(page, "name=\"([^\"]*DaySelectorChooseDateFrom[^\"]*TextBox1)\"");
				page = sites.Licensed.Post(page, "admin", from, "01.01.2020", from.Replace("ChooseDateFrom", "ChooseDateSince"), "31.12.2020",
					from.Replace("DaySelectorChooseDateFrom$txtDate$TextBox1", "ButtonFilterRecordsByDates"), "Zobrazit");
				Assert.Contains("Události (0)", page.Body);
			}
			finally
			{
				Scalar("DELETE FROM Events WHERE Title = 'Školení'");
				Scalar("DELETE FROM Documents WHERE FileFriendlyName = 'Ceník'");
			}
		}

		[Fact]
		public void TheDepartmentTreeTakesANewAndARenamedDepartment()
		{
			WebSite.Page page = sites.Licensed.Get("/ShowTabs.aspx?tabId=3", "admin");
			Assert.Contains(">Obchod<", page.Body);
			page = sites.Licensed.Post(page, "admin", "AddedNodes", "NewNode_1,Department_1:Nákup|NewNode_2,root:Výroba|", "EditedNodes", "Department_2:Prodej|",
				Name(page, "name=\"([^\"]*ButtonSave)\""), "Uložit");
			Assert.Contains(">Prodej<", page.Body);
			Assert.Equal(1, Convert.ToInt32(Scalar("SELECT IdParent FROM Departments WHERE Name = 'Nákup'")));
			// a department added under the root node has no parent
			Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM Departments WHERE Name = 'Výroba' AND IdParent IS NULL")));
		}
	}
}

using System;
using System.Text.RegularExpressions;
using Xunit;
using RequireSwitch = Ixleria.Core.Customization.RequireSwitch.Services;

namespace Tests
{
	// User fields of firms, persons and business opportunities on the test host: shown on the
	// firm and person detail in their groups, edited on the user-field page the detail links, searched.
	[Collection("web")]
	public class UserFieldsTests
	{
		private readonly WebSites sites;

		public UserFieldsTests(WebSites sites)
		{
			this.sites = sites;
		}

		/// <summary>
		/// ContactType 0 is a firm; persons are inserted with 1.
		/// </summary>
		static Guid NewFirm(string name)
		{
			Guid firm = Guid.NewGuid();
			CustomizationTests.Sql("INSERT INTO Contact (id_Contact, ContactType, Name) VALUES (@p0, 0, @p1)", firm, name);
			return firm;
		}

		// the page the "edit user fields" link of a detail page leads to
		WebSite.Page FollowEditLink(WebSite.Page detail)
		{
			// The href is HTML-encoded, so "&amp;" has to become "&" before the URL is requested.
			Match link = Regex.Match(detail.Body, "href=\"([^\"]*EditUserFields.aspx[^\"]*)\"");
			Assert.True(link.Success);
			return sites.Licensed.Get(link.Groups[1].Value.Replace("&amp;", "&"), "admin");
		}

		static string Field(WebSite.Page page, string id)
		{
			// This takes the first UDFValue after the field's div. The lazy match with Singleline
			// crosses lines but stops at that first value. The id goes into the pattern as is, so
			// it must hold no regex metacharacters.
			Match m = Regex.Match(page.Body, "<div id='" + id + "'>.*?<div class='UDFValue'>(.*?)</div>", RegexOptions.Singleline);
			Assert.True(m.Success, id);
			return m.Groups[1].Value;
		}

		static string Editor(WebSite.Page page, string id)
		{
			// This is the form name of the first input after the field's div, which is the name to
			// post its value under.
			Match m = Regex.Match(page.Body, "<div id='" + id + "'>.*?name=\"([^\"]*)\"", RegexOptions.Singleline);
			Assert.True(m.Success, id);
			return m.Groups[1].Value;
		}

		[Fact]
		public void UserFieldsOfAFirmAPersonAndABusinessOpportunityAreShownInTheirGroupsEditedAndSaved()
		{
			string name = "Firma " + Guid.NewGuid().ToString("N").Substring(0, 8);
			Guid firm = NewFirm(name);
			// ExternalType 3 marks a firm's row, 1 a person's and 4 a business opportunity's. A
			// stored 'True' is shown as "Ano" and 'False' as "Ne".
			CustomizationTests.Sql("INSERT INTO UserField (ExternalId, ExternalType, KodPartn, Velikost, UserField2) VALUES (@p0, 3, 'P-7', '2', 'True')", firm.ToString());

			WebSite.Page detail = sites.Licensed.Get("/DesktopModules/Contacts/ShowFirmDetail.aspx?Id_Contact=" + firm + "&tabid=2", "admin");
			// The Money S3 group must come before the Obchodní údaje group. The page writes the
			// accented letters as entities.
			Assert.True(detail.Body.IndexOf(">Money S3<") < detail.Body.IndexOf(">Obchodn&#237; &#250;daje<"));
			Assert.Equal("P-7", Field(detail, "KodPartn"));
			// Velikost codes map to labels: '2' is "Střední firma" and '3' is "Velká firma".
			Assert.StartsWith("Střední firma", Field(detail, "Velikost"));
			Assert.Equal("Ano", Field(detail, "UserField2"));

			WebSite.Page edit = FollowEditLink(detail);
			Assert.Contains("value=\"P-7\"", edit.Body);
			WebSite.Page saved = sites.Licensed.Post(edit, "admin", Editor(edit, "KodPartn"), "P-7", Editor(edit, "Velikost"), "3", Editor(edit, "UserField2"), "False", "ButtonSave", "Uložit");
			Assert.Contains("ShowFirmDetail.aspx", saved.Url.AbsolutePath);
			Assert.StartsWith("Velká firma", Field(saved, "Velikost"));
			Assert.Equal("Ne", Field(saved, "UserField2"));
			Assert.Equal("3", CustomizationTests.Sql("SELECT Velikost FROM UserField WHERE ExternalId = @p0 AND ExternalType = 3", firm.ToString()));

			Guid person = Guid.NewGuid();
			CustomizationTests.Sql("INSERT INTO Contact (id_Contact, ContactType, Name, FirstName, LastName, id_PrimaryHQ) VALUES (@p0, 1, 'Nová Jana', 'Jana', 'Nová', @p1)", person, firm);
			CustomizationTests.Sql("INSERT INTO ContactRelation (id_Person, id_HQ) VALUES (@p0, @p1)", person, firm);
			detail = sites.Licensed.Get("/DesktopModules/Contacts/ShowPersonDetail.aspx?Id_Contact=" + person + "&tabid=2", "admin");
			// The person has no UserField row yet, so Zajmy shows empty.
			Assert.Equal("", Field(detail, "Zajmy"));
			edit = FollowEditLink(detail);
			string interests = Editor(edit, "Zajmy");
			// The interests editor is multi-select. Posting its name twice with 1 and 3 stores
			// "1;3;", trailing semicolon included, and shows "Sport, Technika".
			saved = sites.Licensed.Post(edit, "admin", Editor(edit, "KodPartnOsoba"), "", interests, "1", interests, "3", Editor(edit, "PharmaPersNewsletter"), "on", "ButtonSave", "Uložit");
			Assert.Contains("ShowPersonDetail.aspx", saved.Url.AbsolutePath);
			Assert.StartsWith("Sport, Technika", Field(saved, "Zajmy"));
			Assert.Equal("Ano", Field(saved, "PharmaPersNewsletter"));
			Assert.Equal("1;3;", CustomizationTests.Sql("SELECT Zajmy FROM UserField WHERE ExternalId = @p0 AND ExternalType = 1", person.ToString()));
			// an empty Money S3 partner code gets one made up
			Assert.Matches("^CRM-" + DateTime.Now.ToString("yyyyMMdd") + "-[0-9a-f]{7}$", (string)CustomizationTests.Sql("SELECT KodPartnOsoba FROM UserField WHERE ExternalId = @p0 AND ExternalType = 1", person.ToString()));

			string bo = BusinessOpportunityTests.NewOpportunity("Dodávka " + name).PrimaryId;
			// Riziko '3' shows as "Vysoké" and '2' as "Střední". A checked Smlouva is stored as
			// 'True'.
			CustomizationTests.Sql("INSERT INTO UserField (ExternalId, ExternalType, Riziko) VALUES (@p0, 4, '3')", bo);
			detail = sites.Licensed.Get("/DesktopModules/Activities/BusinessOpportunityDetail.aspx?Id=" + bo, "admin");
			Assert.StartsWith("Vysoké", Field(detail, "Riziko"));
			Assert.Equal("", Field(detail, "Smlouva"));
			edit = FollowEditLink(detail);
			saved = sites.Licensed.Post(edit, "admin", Editor(edit, "Riziko"), "2", Editor(edit, "Smlouva"), "on", "ButtonSave", "Uložit");
			Assert.Contains("BusinessOpportunityDetail.aspx", saved.Url.AbsolutePath);
			Assert.StartsWith("Střední", Field(saved, "Riziko"));
			Assert.Equal("Ano", Field(saved, "Smlouva"));
		}

		[Fact]
		public void TheContactSearchFindsTheFirmsByTheirUserFields()
		{
			string name = "Hledana " + Guid.NewGuid().ToString("N").Substring(0, 8);
			// Both firms share the name prefix, so a name-only search finds both. Only the
			// user-field filters keep the small one out.
			Guid big = NewFirm(name + " velka"), small = NewFirm(name + " mala");
			CustomizationTests.Sql("INSERT INTO UserField (ExternalId, ExternalType, Velikost, UserField2) VALUES (@p0, 3, '3', 'True')", big.ToString());
			CustomizationTests.Sql("INSERT INTO UserField (ExternalId, ExternalType, Velikost, UserField2) VALUES (@p0, 3, '1', 'False')", small.ToString());

			WebSite.Page page = sites.Licensed.Get("/DesktopModules/Contacts/AdvancedSearchContactsPage.aspx?ClearControlStateBeforLoad=true&tabid=2&highlightTabId=2", "admin");
			WebSite.Page found = sites.Licensed.Post(page, "admin", "Search$TextBoxName", name, "Search$CheckBoxFirms", "on", Editor(page, "Velikost"), "3", "Search$ButtonSearch", "x");
			Assert.Contains("ShowFirmDetail.aspx?Id_Contact=" + big, found.Body);
			Assert.DoesNotContain(small.ToString(), found.Body);
			found = sites.Licensed.Post(page, "admin", "Search$TextBoxName", name, "Search$CheckBoxFirms", "on", Editor(page, "UserField2"), "on", "Search$ButtonSearch", "x");
			Assert.Contains("ShowFirmDetail.aspx?Id_Contact=" + big, found.Body);
			Assert.DoesNotContain(small.ToString(), found.Body);
			found = sites.Licensed.Post(page, "admin", "Search$TextBoxName", name, "Search$CheckBoxFirms", "on", "Search$ButtonSearch", "x");
			Assert.Contains(small.ToString(), found.Body);
		}

		[Fact]
		public void AMandatoryUserFieldLeftEmptyIsRefusedAsItsSwitchSays()
		{
			Guid firm = NewFirm("Firma " + Guid.NewGuid().ToString("N").Substring(0, 8));
			// The id comes back from LAST_INSERT_ID in the same command.
			object bo = CustomizationTests.Sql("INSERT INTO ACT_BusinessOpportunity (Name, CustomerId, CreatedDate) VALUES ('Servis', @p0, NOW()); SELECT LAST_INSERT_ID()", firm);
			string url = "/DesktopModules/Customization/EditUserFields.aspx?ExternalType=4&ExternalId=" + bo;

			WebSite.Page edit = sites.Licensed.Get(url, "admin");
			// "XXX" is not a Riziko choice. With the switch off, the save goes through and leaves
			// Riziko empty, and Convert.ToString turns a NULL into "".
			sites.Licensed.Post(edit, "admin", Editor(edit, "Riziko"), "XXX", "ButtonSave", "Uložit");
			Assert.Equal("", Convert.ToString(CustomizationTests.Sql("SELECT Riziko FROM UserField WHERE ExternalId = @p0 AND ExternalType = 4", bo.ToString())));

			// The switch is shared by every test on the host, so the finally block always turns it
			// off again.
			RequireSwitch.UF_SetRequireSwitchFieldValue("Riziko", true);
			try
			{
				edit = sites.Licensed.Get(url, "admin");
				// A required field's label gets " *".
				Assert.Contains("Riziko zak&#225;zky *", edit.Body);
				WebSite.Page refused = sites.Licensed.Post(edit, "admin", Editor(edit, "Riziko"), "XXX", Editor(edit, "Smlouva"), "on", "ButtonSave", "Uložit");
				Assert.Contains("EditUserFields.aspx", refused.Url.AbsolutePath);
				// A refused save stores nothing, not even the valid Smlouva value. The user stays
				// on the edit page.
				Assert.Equal("False", CustomizationTests.Sql("SELECT Smlouva FROM UserField WHERE ExternalId = @p0 AND ExternalType = 4", bo.ToString()));
				sites.Licensed.Post(refused, "admin", Editor(refused, "Riziko"), "3", Editor(refused, "Smlouva"), "on", "ButtonSave", "Uložit");
				Assert.Equal("3", CustomizationTests.Sql("SELECT Riziko FROM UserField WHERE ExternalId = @p0 AND ExternalType = 4", bo.ToString()));
				Assert.Equal("True", CustomizationTests.Sql("SELECT Smlouva FROM UserField WHERE ExternalId = @p0 AND ExternalType = 4", bo.ToString()));
			}
			finally
			{
				RequireSwitch.UF_SetRequireSwitchFieldValue("Riziko", false);
			}
		}
	}
}

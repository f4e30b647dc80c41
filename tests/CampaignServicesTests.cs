using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Threading;
using ASPNetPortal;
using ASPNetPortal.Components.Campaigns;
using ASPNetPortal.Components.Campaigns.Entities;
using ASPNetPortal.Components.Campaigns.Services;
using Talteria.CRM.Campaigns.Entities;
using Talteria.CRM.Core.Services;
using Xunit;
using CC = CallCentrum;

namespace Tests
{
	// The campaign services of ASPNetPortal.Components.Campaigns (as the manager's import wizard, the campaign pages and the report pages call them),
	// the call-centre administration services (CallCentrum) and the saved reports and regions, through the stand-in and
	// MariaDB (db/05-campaigns.sql).
	public class CampaignServicesTests
	{
		private static string Unique(string name)
		{
			// Eight hex digits of a new Guid keep names apart between runs; for example, "Spring "
			// becomes "Spring 1a2b3c4d".
			return name + Guid.NewGuid().ToString("N").Substring(0, 8);
		}

		// the signed-in administrator of the seed, with his id where the portal keeps it after sign-in
		private static void SignIn()
		{
			Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity("admin"), new string[0]);
			Hashtable userIds = (Hashtable)typeof(PortalSecurity).GetField("UserIds", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			userIds["admin"] = UserServices.GetUserByLoginName("admin").UserID;
			// The friendly names are kept next to the ids, also keyed by login name.
			Hashtable names = (Hashtable)typeof(PortalSecurity).GetField("UserFriendlyNames", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			names["admin"] = "Administrator";
		}

		private static CampaignContactMapping Mapping(string name, string city)
		{
			CampaignContactMapping mapping = new CampaignContactMapping();
			// Name and City are mapped to fields, so they are column names of the source. Source
			// is not mapped, so every contact gets the text "Seznam" itself.
			mapping.Name = name; mapping.IsNameMappedToField = true;
			mapping.City = city; mapping.IsCityMappedToField = true;
			mapping.Source = "Seznam";
			return mapping;
		}

		[Fact]
		public void ACreatedCampaignIsFoundAndListed()
		{
			string name = Unique("Spring ");
			Assert.False(CampaignServices.CampaignExists(name));

			Campaign created = CampaignServices.CreateCampaign(new Campaign(name, "admin"));

			Assert.True(CampaignServices.CampaignExists(name));
			Assert.Equal("Administrator", created.CreatedBy);
			Assert.Equal(0, created.NumberOfContacts);
			Campaign listed = Array.Find(CampaignServices.ListAllCampaigns(), delegate(Campaign c) { return c.PrimaryKey == created.PrimaryKey; });
			Assert.Equal(name, listed.Name);
			Assert.Equal(name, CampaignServices.GetCampaignByPrimaryKey(created.PrimaryKey).Name);
		}

		[Fact]
		public void ACampaignFromAReportHoldsItsRowsInOrderWithCountersAndNextAndPrevious()
		{
			// Beta comes first in the query, yet Alfa is contacts[0] with position 0, and next and
			// previous step by that position.
			Campaign campaign = CampaignServices.CreateCampaign(Unique("Report "), "admin",
				new ReportQuery("SELECT 'Beta a.s.' AS FirmName, 'Brno' AS Town UNION SELECT 'Alfa s.r.o.', 'Praha'"),
				null, ReportTypes.Report, Mapping("FirmName", "Town"), null);

			CampaignContact[] contacts = CampaignContactServices.ListCampaignContactsInState(campaign.PrimaryKey, 0, -1);
			Assert.Equal(2, contacts.Length);
			Assert.Equal("Alfa s.r.o.", contacts[0].Name);
			Assert.Equal("Praha", contacts[0].City);
			Assert.Equal("Seznam", contacts[0].Source);
			Assert.Equal(0, contacts[0].Position);
			Assert.Equal(2, CampaignContactServices.GetNumberOfNeoslovenoInCampaign(campaign.PrimaryKey));
			// Both contacts are still untouched, 2 of 2, which gives 100,00%. The dot is replaced
			// so the assert holds with either decimal separator.
			Assert.Equal("100,00%", CampaignServices.GetCampaignByPrimaryKey(campaign.PrimaryKey).NumberOfNeoslovenoInPercent.Replace('.', ','));

			Assert.Equal("Beta a.s.", CampaignContactServices.GetNextCampaignContactInList(campaign.PrimaryKey, 0, -1, contacts[0].Position).Name);
			Assert.Equal("Alfa s.r.o.", CampaignContactServices.GetPreviousCampaignContactInList(campaign.PrimaryKey, 0, -1, contacts[1].Position).Name);
			// The last contact has no next one, so the result is null.
			Assert.Null(CampaignContactServices.GetNextCampaignContactInList(campaign.PrimaryKey, 0, -1, contacts[1].Position));
			// Once Alfa is closed, Beta is the first contact from the start and the closed count
			// is 1.
			CampaignContactServices.ChangeCampaignContactState(contacts[0].PrimaryKey, 4);
			Assert.Equal("Beta a.s.", CampaignContactServices.GetNextCampaignContactInList(campaign.PrimaryKey, -1, -1, -1).Name);
			Assert.Equal(1, CampaignContactServices.GetNumberOfClosedStatesInCampaign(campaign.PrimaryKey));
		}

		[Fact]
		public void ACampaignTakesTheContactsOfAnImportedList()
		{
			string list = Unique("veletrh");
			// The list is a table of its own in the crm_lists database, and the imported lists
			// find it by its table name.
			CampaignsTests.Sql("CREATE TABLE crm_lists." + list + " (Firma VARCHAR(100), Mesto VARCHAR(50))");
			CampaignsTests.Sql("INSERT INTO crm_lists." + list + " VALUES ('Gama s.r.o.', 'Olomouc'), ('Delta a.s.', 'Zlín')");

			Assert.Contains(list, Array.ConvertAll(ImportedDataListServices.GetAllImportedDataLists(), delegate(ImportedDataList l) { return l.Name; }));
			SortedList integerColumns;
			Assert.True(ImportedDataListServices.GetColumnNames(new ReportQuery(list), ReportTypes.ImportedDataList, out integerColumns).Contains("Mesto"));

			// The query names the table in the bracketed database.dbo.table form.
			Campaign campaign = CampaignServices.CreateCampaign(Unique("Veletrh "), "admin", new ReportQuery(list, "[crm_lists].[dbo].[" + list + "]"),
				"crm_lists", ReportTypes.ImportedDataList, Mapping("Firma", "Mesto"), null);
			CampaignContact[] contacts = CampaignContactServices.ListCampaignContactsInState(campaign.PrimaryKey, 0, -1);
			// Delta comes before Gama even though Gama was inserted first.
			Assert.Equal(new string[] { "Delta a.s.", "Gama s.r.o." }, Array.ConvertAll(contacts, delegate(CampaignContact c) { return c.Name; }));
			Assert.Equal("Zlín", contacts[0].City);
		}

		[Fact]
		public void TheCallCentreAdministratorKeepsCampaignsAndGivesContactsToOperators()
		{
			SignIn();
			string name = Unique("Telefonáty ");
			DataTable table = new DataTable();
			// The entity is built from a row with these columns, and Rows.Add returns the new row.
			// MaxCalls starts as DBNull and the update sets it to 3.
			table.Columns.Add("Id", typeof(int)); table.Columns.Add("Name"); table.Columns.Add("LookFor", typeof(bool)); table.Columns.Add("MaxCalls", typeof(int));
			CC.Services.CampaignServices.CreateCampaign(new CC.Entities.Campaign(table.Rows.Add(0, name, false, DBNull.Value)));
			// The created campaign is found by its unique name to get its id.
			CC.Entities.Campaign campaign = Array.Find(CC.Services.CampaignServices.GetAllCampaigns(false), delegate(CC.Entities.Campaign c) { return c.Name == name; });
			CC.Services.CampaignServices.UpdateCampaign(new CC.Entities.Campaign(table.Rows.Add(campaign.Id, name + " 2", true, 3)));
			Assert.Equal(3, CC.Services.CampaignServices.GetCampaignById(campaign.Id).MaxCalls.ToInt());

			string lastName = Unique("Král");
			CampaignsTests.Sql("INSERT INTO CC_Contact (LastName, City, PhoneNumber) VALUES (@p0, 'Plzeň', '+420 377 000 111')", lastName);
			// The contact is inserted with no operator. AssignContacts then gives it to the
			// signed-in administrator, and the narrower criteria still find it.
			CampaignsTests.Sql("INSERT INTO CC_ContactInCampaign (IdCampaign, IdContact) SELECT @p0, MAX(Id) FROM CC_Contact", campaign.Id);
			CC.Entities.ContactInCampaignSearchCriteria criteria = new CC.Entities.ContactInCampaignSearchCriteria();
			criteria.FullText = lastName;
			CC.Entities.ContactInCampaign[] found = CC.Services.ContactInCampaignServices.GetContactsByCriteria(criteria);
			Assert.Single(found);
			CC.Services.ContactInCampaignServices.AssignContacts(new int[] { found[0].Id }, PortalSecurity.UserId);
			criteria.IdOperator = new Ixleria.Torlafen.Activities.Shared.NullableInt(PortalSecurity.UserId);
			criteria.IdCampaign = new Ixleria.Torlafen.Activities.Shared.NullableInt(campaign.Id);
			Assert.Single(CC.Services.ContactInCampaignServices.GetContactsByCriteria(criteria));
			Assert.Equal(1, CC.Services.ContactInCampaignServices.GetNumberOfOpenContactsInCampaign(campaign.Id, PortalSecurity.UserId));

			CC.Services.ContactInCampaignServices.ChangeContactStatus(found[0].Id, CC.Entities.EContactStatus.Prospective);
			CC.Entities.ContactInCampaign lead = Array.Find(CC.Services.ContactInCampaignServices.GetLeads(), delegate(CC.Entities.ContactInCampaign c) { return c.Id == found[0].Id; });
			// Zájemce is the status name of a prospective contact, and a prospective contact is
			// listed among the leads.
			Assert.Equal("Zájemce", lead.ContactStatus.StatusName);

			// the export's sheet (CampaignExport stores it as a file of the portal, which needs the web context)
			MemoryStream sheet = new MemoryStream();
			Talteria.CRM.Core.Services.ExcelConvertor.ExportDataSetToExcel(CC.DataLayer.CampaignDataLayer.CampaignExport(campaign.Id), sheet);
			Assert.Contains(lastName, System.Text.Encoding.UTF8.GetString(sheet.ToArray()));

			CC.Services.CampaignServices.DeleteCampaign(campaign.Id);
			Assert.Null(CC.Services.CampaignServices.GetCampaignById(campaign.Id));
		}

		[Fact]
		public void SavedReportsAndRegionsAreKept()
		{
			SignIn();
			string name = Unique("Obrat ");
			ReportsDB.CreateReport(name, "měsíční", "~/Reports/Obrat.aspx");
			DataRow report = ReportsDB.GetNestedReportsList().Select("ReportName = '" + name + "'")[0];
			int id = Convert.ToInt32(report["ID_Report"]);
			int saved = ReportsDB.SaveReport(id, "první běh");
			ReportsDB.SaveReportNote(saved, "zkontrolováno");
			// Rows.Find by id needs the list's primary key. SavedReports holds the report's saved
			// runs as a nested table.
			DataTable runs = (DataTable)ReportsDB.GetNestedReportsList().Rows.Find(id)["SavedReports"];
			Assert.Equal("zkontrolováno", runs.Select("id_SavedReport = " + saved)[0]["SavedReportNote"]);

			ReportsDB.UpdateReport(id, name + " 2", "roční", "~/Reports/Obrat2.aspx");
			Assert.Equal(name + " 2", global::Campaigns.Services.ReportServices.GetReportById(id).Name);
			Assert.Contains(id, Array.ConvertAll(global::Campaigns.Services.ReportServices.GetActiveReports(), delegate(global::Campaigns.Entities.Report r) { return r.Id; }));
			// The saved run is deleted before its report.
			ReportsDB.DeleteSavedReport(saved);
			ReportsDB.DeleteReport(id);
			Assert.Null(global::Campaigns.Services.ReportServices.GetReportById(id));

			string district = Unique("Okres ");
			CampaignsTests.Sql("INSERT INTO REGION_District (DistrictName) VALUES (@p0), (@p1)", district, district + "b");
			string region = Unique("Morava ");
			// The region gets both districts and the administrator. The update keeps one district
			// and no users, which gives the 1 and 0 below.
			RegionServices.StoreRegion(region, new string[] { district, district + "b" }, new string[] { "admin" });
			int regionId = Convert.ToInt32(RegionServices.ListAllRegions().Select("RegionName = '" + region + "'")[0]["id_Region"]);
			Assert.Equal(2, RegionServices.ListRegionDistricts(regionId).Rows.Count);
			Assert.Equal(1, Convert.ToInt32(RegionServices.ListUnselectedAndSelectedRegionUsers(regionId).Select("UserName = 'admin'")[0]["Selected"]));
			RegionServices.UpdateRegion(regionId, region + " 2", new string[] { district }, new string[0]);
			Assert.Equal(region + " 2", RegionServices.GetRegionNameByID(regionId));
			Assert.Equal(1, RegionServices.ListRegionDistricts(regionId).Rows.Count);
			Assert.Equal(0, RegionServices.ListRegionUsers(regionId).Rows.Count);
			RegionServices.DeleteRegion(regionId);
			Assert.Equal(0, RegionServices.ListAllRegions().Select("id_Region = " + regionId).Length);
		}
	}
}

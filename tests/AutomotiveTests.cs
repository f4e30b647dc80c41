using System;
using System.Data;
using System.Data.SqlClient;
using Automotive.Services;
using Ixleria.Torlafen.Activities.Entities;
using Ixleria.Torlafen.Activities.Services;
using Ixleria.Torlafen.Activities.Shared;
using Xunit;

namespace Tests
{
	// Automotive: a customer's vehicles on the firm detail (test host), the vehicle offers
	// of an opportunity and the models' development lines (db/14-automotive.sql).
	[Collection("web")]
	public class AutomotiveTests
	{
		private readonly WebSites sites;

		public AutomotiveTests(WebSites sites)
		{
			this.sites = sites;
		}

		// The seeded vehicle of the seeded firm, on the firm detail's vehicles tab (the licence has Automotive).
		[Fact]
		public void TheFirmDetailListsTheCustomersVehicles()
		{
			WebSite.Page page = sites.Licensed.Get("/DesktopModules/Contacts/ShowFirmDetail.aspx?Id_Contact=" + BusinessOpportunityTests.Firm + "&tabid=2", "admin");

			int tab = page.Body.IndexOf("<div id=\"Detail_MpVehicles\"");
			string grid = page.Body.Substring(tab, page.Body.IndexOf("Detail_VehicleList_Vehicles_TableForOtherInfos", tab) - tab);
			Assert.Contains("<td title=\"1AB 2345\">1AB 2345</td><td title=\"TMBJJ7NE0K0123456\">", grid);
		}

		// The offers of an opportunity (as the dealer's system stores them) with their models; a model's
		// development line, -1 for a model of none and for an unknown model.
		[Fact]
		public void AnOpportunityListsItsVehicleOffersAndAModelGivesItsDevelopmentLine()
		{
			int user = BusinessOpportunityTests.SignIn();
			IBusinessOpportunity bo = BusinessOpportunityServices.CreateBusinessOpportunity(new BusinessOpportunity("Obnova vozů " + Guid.NewGuid().ToString("N"),
				"", BusinessOpportunityTests.Firm, 1, 1, 900000m, 0m, DateTime.Today.AddMonths(1), NullableDateTime.Null, 20, 1, user, 1, 1, 1, Guid.NewGuid()));
			using (SqlConnection conn = ASPNetPortal.Connections.Portal)
			{
				SqlCommand insert = new SqlCommand("INSERT INTO AUTOMOTIVE_VehicleOffer (Id_BusinessOpportunity, Id_Model, Price, OfferDate) VALUES (@bo, 1401, 689900, GETDATE()), (@bo, 1402, 259900, GETDATE())", conn);
				insert.Parameters.Add("@bo", SqlDbType.Int).Value = bo.PrimaryKey;
				conn.Open();
				insert.ExecuteNonQuery();
			}

			DataTable offers = VehicleOffersServices.GetVehicleOffers(bo.PrimaryKey);

			Assert.Equal(new object[] { "Octavia IV", "Citigo" }, new object[] { offers.Rows[0]["Model"], offers.Rows[1]["Model"] });
			Assert.Equal(689900m, offers.Rows[0]["Price"]);
			Assert.Equal(1410, VehicleOffersServices.GetIdDevelopmentLine(1401));
			Assert.Equal(-1, VehicleOffersServices.GetIdDevelopmentLine(1402));
			Assert.Equal(-1, VehicleOffersServices.GetIdDevelopmentLine(9999));
		}
	}
}

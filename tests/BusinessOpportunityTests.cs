using System;
using System.Collections;
using System.Reflection;
using System.Security.Principal;
using System.Threading;
using Talteria.CRM.Core.Services;
using ASPNetPortal;
using Ixleria.Torlafen.Activities.Entities;
using Ixleria.Torlafen.Activities.Services;
using Ixleria.Torlafen.Activities.Shared;
using Xunit;

namespace Tests
{
	// Business opportunities (area 04) through their services, the SQL Server stand-in and MariaDB (db/04-activities.sql).
	public class BusinessOpportunityTests
	{
		public static readonly Guid Firm = new Guid("3b0c5e7a-0000-4000-8000-000000000001");

		// the signed-in administrator of the seed, with his id where the portal keeps it after sign-in
		public static int SignIn()
		{
			Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity("admin"), new string[0]);
			Hashtable userIds = (Hashtable)typeof(PortalSecurity).GetField("UserIds", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			userIds["admin"] = UserServices.GetUserByLoginName("admin").UserID;
			return PortalSecurity.UserId;
		}

		static bool Listed(IBusinessOpportunity[] list, int id)
		{
			return Array.Find(list, delegate(IBusinessOpportunity b) { return b.PrimaryKey == id; }) != null;
		}

		[Fact]
		public void AnOpportunityIsListedAsOpenUntilItsPhaseIsWonAndItsHeaderValuesSave()
		{
			int user = SignIn();
			IBusinessOpportunity bo = BusinessOpportunityServices.CreateBusinessOpportunity(new BusinessOpportunity("Dodávka CRM " + Guid.NewGuid().ToString("N"),
				"", Firm, 1, 1, 100000m, 20000m, DateTime.Today.AddMonths(1), NullableDateTime.Null, 20, 1, user, 1, 1, 1, Guid.NewGuid()));

			Assert.True(Listed(BusinessOpportunityServices.ListAllBusinessOpportunities(), bo.PrimaryKey));
			Assert.True(Listed(BusinessOpportunityServices.ListAllBusinessOpportunitiesForUser(user), bo.PrimaryKey));
			Assert.False(Listed(BusinessOpportunityServices.ListAllBusinessOpportunitiesForUser(user + 1000), bo.PrimaryKey));
			Assert.True(Listed(BusinessOpportunityServices.ListAllOpenBusinessOpportunities(), bo.PrimaryKey));
			Assert.Equal(bo.PrimaryKey, BusinessOpportunityServices.GetBusinessOpportunityPrimaryKeyByExternalId(bo.ExternalId));

			Assert.True(BusinessOpportunityServices.ChangeExpectedReceipts(bo.PrimaryKey, 150000m));
			Assert.True(BusinessOpportunityServices.ChangeSuccessProbability(bo.PrimaryKey, 60));
			Assert.True(BusinessOpportunityServices.ChangeInternalPhase(bo.PrimaryKey, 2));
			IBusinessOpportunity read = BusinessOpportunityServices.GetBusinessOpportunityByPrimaryKey(bo.PrimaryKey);
			Assert.Equal(150000m, read.ExpectedReceipts);
			Assert.Equal(60, read.SuccessProbability);
			Assert.Equal("Vysoká", read.QualityName);
			Assert.False(Listed(BusinessOpportunityServices.ListAllOpenBusinessOpportunities(), bo.PrimaryKey));
		}
	}
}

using System;
using ASPNetPortal.Components.Campaigns.Entities;
using ASPNetPortal.Components.Campaigns.Services;
using Xunit;

namespace Tests
{
	// 005 campaign services (as the manager's import wizard calls them) through the stand-in and MariaDB (db/05-campaigns.sql).
	public class CampaignServicesTests
	{
		[Fact]
		public void ACreatedCampaignIsFoundAndListed()
		{
			string name = "Spring " + Guid.NewGuid().ToString("N").Substring(0, 8);
			Assert.False(CampaignServices.CampaignExists(name));

			Campaign created = CampaignServices.CreateCampaign(new Campaign(name, "admin"));

			Assert.True(CampaignServices.CampaignExists(name));
			Assert.Equal("Administrator", created.CreatedBy);
			Assert.Equal(0, created.NumberOfContacts);
			Campaign listed = Array.Find(CampaignServices.ListAllCampaigns(), delegate(Campaign c) { return c.PrimaryKey == created.PrimaryKey; });
			Assert.Equal(name, listed.Name);
			Assert.Equal(name, CampaignServices.GetCampaignByPrimaryKey(created.PrimaryKey).Name);
		}
	}
}

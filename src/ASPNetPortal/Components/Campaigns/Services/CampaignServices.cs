/*
 * Forms the static service layer for campaigns on top of CampaignDataServices,
 * ImportedDataListDataServices and ReportDataServices. Single-campaign and list methods trace,
 * call the data layer, and wrap the returned rows in Campaign objects. The report overload of
 * CreateCampaign either reuses a given campaign or first creates and stores a new one. It then
 * fills that campaign with contacts through one of three import paths, chosen by report type and
 * keyed by the campaign's PrimaryKey. View names are built from the campaign id here, before the
 * data layer creates the views.
 */
using System.Data;
using System.Diagnostics;


using ASPNetPortal.Components.Campaigns.Entities;
using ASPNetPortal.Components.Campaigns.DataLayer;
using Talteria.CRM.Campaigns.Entities;


namespace ASPNetPortal.Components.Campaigns.Services
{	
	public class CampaignServices
	{

		#region Private Fields

		private const string className = "ASPNetPortal.Components.Campaigns.Services.CampaignServices";


		#endregion
		#region CampaignExists

		/// <summary>
		/// This method returns true if the Campaign exists in the database, otherwise it returns false.
		/// </summary>
		/// <param name="name">The name of the Campaign.</param>
		/// <returns>Bool saying if the Campaign exists or not.</returns>
		public static bool CampaignExists(string name)
		{
			// Existence is checked by name, not by id, and nothing is traced.
			return CampaignDataServices.CampaignExists(name);
		}

		#endregion
		#region GetCampaignByPrimaryKey

		/// <summary>
		/// Retrieves a specific Campaign from the database. 
		/// </summary>
		/// <param name="campaignId">The unique id of the Campaign.</param>
		/// <returns>A Campaign object.</returns>
		public static Campaign GetCampaignByPrimaryKey(int campaignId)
		{
			Trace.Write("Processing the GetCampaignByPrimaryKey(" + campaignId + ") service.", className);

			// retrieves Campaign from the data source using the data services
			DataRow row = CampaignDataServices.GetCampaignByPrimaryKey(campaignId);

			Campaign campaign = new Campaign(row);

			// return the Campaign
			return campaign;
		}

		#endregion

        #region CreateViewForCampaign

        public static string CreateViewForCampaign(int campaignId)
        {
            Trace.Write("Processing the CreateViewForCampaign() data service.", className);

            // The name is derived from the id alone, so campaign 42 always gives view_Campaign_42,
            // and that same name is returned to the caller.
            string viewName = "view_Campaign_" + campaignId.ToString();
            CampaignDataServices.CreateViewForCampaign(campaignId, viewName);
            return viewName;
        }


        #endregion
		#region CreateCampaign

		public static Campaign CreateCampaign(Campaign createdCampaign)
		{
			Trace.Write("Processing the CreateCampaign() service.", className);

            DataRow row = CampaignDataServices.CreateCampaign(createdCampaign);
            
            // Returns a new Campaign built from the stored row; the report overload relies on this
            // object for the PrimaryKey it imports into.
            return new Campaign(row);
		}

        public static void DeleteCampaign(int id)
        {
            // Passes the id on without tracing and returns nothing.
            CampaignDataServices.DeleteCampaign(id);
        }

        #endregion
        #region CreateCampaignForReport
        public static Campaign CreateCampaign(string name, string createdBy, IReportQuery reportQuery
            , string databaseName, ReportTypes reportType, CampaignContactMapping mapping, Campaign camp)
        {
			Trace.Write("Processing the CreateCampaignForReport() service.", className);

            // A non-null camp is reused as the target, and in that case name and createdBy are
            // ignored.
            Campaign campaign = camp;

            if (campaign == null)
            {
                Campaign c = new Campaign(name, createdBy);
                // The new campaign is stored first, so the import below uses the PrimaryKey of the
                // campaign rebuilt from the stored row.
                campaign = CreateCampaign(c);
            }

            // ImportedDataList imports through reportQuery and databaseName, Dependencies imports
            // through the mapping only, and any other report type goes to ReportDataServices;
            // databaseName is used only in the first branch.
            if (reportType == ReportTypes.ImportedDataList)
                ImportedDataListDataServices.ImportContactsFromListToCampaign(campaign.PrimaryKey, reportQuery,  databaseName, mapping);
            else if (reportType == ReportTypes.Dependencies)
                ImportedDataListDataServices.ImportContactsFromTempTableToCampaign(campaign.PrimaryKey, mapping);
            else
                ReportDataServices.ImportContactsFromReportToCampaign(campaign.PrimaryKey, reportQuery, mapping);

            return campaign;
		}

        public static void AddContactsInCampaign(int campaignId, IReportQuery dataSource, CampaignContactMapping mapping)
        {
            Trace.Write("Processing the AddContactsInCampaign() service.", className);

            // Adds contacts to an existing campaign and always uses the report import, whatever
            // kind of source dataSource is.
            ReportDataServices.AddContactsFromReportToCampaign(campaignId, dataSource, mapping);
        }

		#endregion

       
        #region ListAllCampaigns

        public static Campaign[] ListAllCampaigns()
		{
			Trace.Write("Processing the ListAllCampaigns() service.", className);

			DataTable table = CampaignDataServices.ListAllCampaigns();

			return Campaign.InstancesFromTable(table);
		}


		#endregion

	}
}

using System;
using System.Data;
using System.Data.SqlClient;

namespace Dependencies.DataLayer
{
	/// <summary>
	/// Runs the proc_DEP_ procedures of the dependencies browser: a procedure with or without the one
	/// parameter (the clicked item's id or the search text), its first result set.
	/// </summary>
	public class DependenciesDataLayer
	{
		protected static DataTable Fill(string procedure, string parameterName, string value)
		{
			SqlDataAdapter adapter = new SqlDataAdapter(procedure, ASPNetPortal.Connections.Portal);
			adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
			if (parameterName != null)
				adapter.SelectCommand.Parameters.Add(new SqlParameter(parameterName, SqlDbType.NVarChar, 256)).Value = value == null ? "" : value;
			DataTable table = new DataTable();
			adapter.Fill(table);
			return table;
		}

		protected static void Execute(string procedure, string parameterName, string value)
		{
			using (SqlConnection connection = ASPNetPortal.Connections.Portal)
			{
				SqlCommand command = new SqlCommand(procedure, connection);
				command.CommandType = CommandType.StoredProcedure;
				if (parameterName != null)
					command.Parameters.Add(new SqlParameter(parameterName, SqlDbType.NVarChar, 256)).Value = value;
				connection.Open();
				command.ExecuteNonQuery();
			}
		}
	}

	/// <summary>
	/// Firms (Id, Name, ICO, City, Phone) and persons (Id, Name, FirmName, Phone, Email): all of them,
	/// those linked to a person, firm, activity or business opportunity, or found by a text.
	/// </summary>
	public class ContactsDataLayer : DependenciesDataLayer
	{
		public static DataTable GetFirms() { return Fill("proc_DEP_GetFirms", null, null); }
		public static DataTable GetFirmsForPerson(string id) { return Fill("proc_DEP_GetFirmsForPerson", "@Id", id); }
		public static DataTable GetFirmsForActivity(string id) { return Fill("proc_DEP_GetFirmsForActivity", "@Id", id); }
		public static DataTable GetFirmsForBusinessOpportunity(string id) { return Fill("proc_DEP_GetFirmsForBusinessOpportunity", "@Id", id); }
		public static DataTable SearchFirms(string key) { return Fill("proc_DEP_SearchFirms", "@Key", key); }

		public static DataTable GetPersons() { return Fill("proc_DEP_GetPersons", null, null); }
		public static DataTable GetPersonsForFirm(string id) { return Fill("proc_DEP_GetPersonsForFirm", "@Id", id); }
		public static DataTable GetPersonsForActivity(string id) { return Fill("proc_DEP_GetPersonsForActivity", "@Id", id); }
		public static DataTable GetPersonsForBusinessOpportunity(string id) { return Fill("proc_DEP_GetPersonsForBusinessOpportunity", "@Id", id); }
		public static DataTable SearchPersons(string key) { return Fill("proc_DEP_SearchPersons", "@Key", key); }

		/// <summary>
		/// Empties the list of contacts that the next campaign import takes (CAM_ContactsForCampaign).
		/// </summary>
		public static void ClearCampaignTempTable() { Execute("proc_DEP_ClearContactsForCampaign", null, null); }

		public static void AddContactForCampaign(string id) { Execute("proc_DEP_AddContactForCampaign", "@Id", id); }
	}

	/// <summary>
	/// Activities (Id, Text, Date, TypeName, CustomerName) and business opportunities (Id, Name,
	/// PhaseName, ExpectedReceipts, CustomerName), the same ways as the contacts.
	/// </summary>
	public class ActivitiesDataLayer : DependenciesDataLayer
	{
		public static DataTable GetActivities() { return Fill("proc_DEP_GetActivities", null, null); }
		public static DataTable GetActivitiesForFirm(string id) { return Fill("proc_DEP_GetActivitiesForFirm", "@Id", id); }
		public static DataTable GetActivitiesForPerson(string id) { return Fill("proc_DEP_GetActivitiesForPerson", "@Id", id); }
		public static DataTable GetActivitiesForBusinessOpportunity(string id) { return Fill("proc_DEP_GetActivitiesForBusinessOpportunity", "@Id", id); }
		public static DataTable SearchActivities(string key) { return Fill("proc_DEP_SearchActivities", "@Key", key); }

		public static DataTable GetBusinessOpportunities() { return Fill("proc_DEP_GetBusinessOpportunities", null, null); }
		public static DataTable GetBusinessOpportunitiesForFirm(string id) { return Fill("proc_DEP_GetBusinessOpportunitiesForFirm", "@Id", id); }
		public static DataTable GetBusinessOpportunitiesForPerson(string id) { return Fill("proc_DEP_GetBusinessOpportunitiesForPerson", "@Id", id); }
		public static DataTable GetBusinessOpportunitiesForActivity(string id) { return Fill("proc_DEP_GetBusinessOpportunitiesForActivity", "@Id", id); }
		public static DataTable SearchBusinessOpportunities(string key) { return Fill("proc_DEP_SearchBusinessOpportunities", "@Key", key); }
	}
}

/*
 * Loads the history rows of one activity by running the stored procedure
 * proc_ACT_GetHistoryForActivityByID and returns the first table it produces.
 */
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using Ixleria.Torlafen.Activities.Entities;
using Ixleria.Torlafen.Activities.Shared;

using Talteria.CRM.Core.DataLayer;
using Talteria.CRM.Core.Entities; 
using Talteria.CRM.Core.Shared;


namespace Ixleria.Torlafen.Activities.DataLayer
{
	#region Class: ActivityHistoryDataServices
	/// <summary>
	/// Contains the data services for the <see cref="Activity"/> entity, related by Activity_ActivityHistory.
	/// </summary>
	public class ActivityHistoryDataServices {
		public static DataTable GetHistoryForActivityByID(int idActivity) {
			// The using block disposes the portal connection on every exit, including when Fill
			// throws; Fill opens the connection itself if it is closed.
			using (SqlConnection conn = ASPNetPortal.Connections.Portal) {
				SqlDataAdapter Adapter = new SqlDataAdapter("proc_ACT_GetHistoryForActivityByID", conn);
				Adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

				SqlParameter paramIdParent = new SqlParameter("@Id_Activity",SqlDbType.Int);
				paramIdParent.Value = idActivity;
				Adapter.SelectCommand.Parameters.Add(paramIdParent);
				DataSet dswAll = new DataSet();
				Adapter.Fill(dswAll);
				// Only the first result set is returned; if the procedure produced none, Tables[0]
				// throws rather than yielding an empty table.
				return dswAll.Tables[0];
			}
		}
	}
	#endregion
}

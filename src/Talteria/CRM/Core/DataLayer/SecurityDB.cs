using System.Data;
using System.Data.SqlClient;

using ASPNetPortal;

namespace Talteria.CRM.Core.DataLayer
{
	/// <summary>
	/// Data access for Security and PortalSecurity
	/// </summary>
	public class SecurityDB
	{
		private static object Scalar(string procedure)
		{
			SqlConnection connection = Connections.Portal;
			SqlCommand cmd = new SqlCommand(procedure, connection);
			cmd.CommandType = CommandType.StoredProcedure;

			connection.Open();
			try
			{
				return cmd.ExecuteScalar();
			}
			finally
			{
				connection.Close();
			}
		}

		/// <summary>
		/// Number of active users of each subsystem: column 0 subsystem id, column 1 count
		/// </summary>
		public static DataTable GetNumberUsedSubsystems()
		{
			SqlDataAdapter adapter = new SqlDataAdapter("proc_CORE_GetNumberUsedSubsystems", Connections.Portal);
			adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

			DataSet ds = new DataSet();
			adapter.Fill(ds);

			return ds.Tables[0];
		}

		/// <summary>
		/// Id of the tab holding the portal administration modules, 0 when there is none
		/// </summary>
		public static int GetAdminTabId()
		{
			return (int)Scalar("proc_CORE_GetAdminTabId");
		}

		/// <summary>
		/// Login name the database connection runs under
		/// </summary>
		public static string GetUserEmailFromSQL()
		{
			return Scalar("proc_CORE_GetUserEmailFromSQL") as string;
		}
	}
}

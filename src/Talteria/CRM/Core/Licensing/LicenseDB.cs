namespace Talteria.CRM.Core.Licensing
{
	using System.Data;
	using System.Data.SqlClient;

	/// <summary>
	/// Database side of the licence: which users work in which subsystem.
	/// </summary>
	public class LicenseDB
	{
		/// <summary>
		/// Number of users per subsystem: columns SubsystemId, UsersCount (int).
		/// </summary>
		public DataTable GetSubsystemsLicencesCount()
		{
			SqlDataAdapter adapter = new SqlDataAdapter("proc_LICENSE_GetSubsystemsLicencesCount", ASPNetPortal.Connections.Portal);
			adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

			DataTable table = new DataTable();
			table.Columns.Add("SubsystemId", typeof(string));
			table.Columns.Add("UsersCount", typeof(int));
			adapter.Fill(table);
			return table;
		}

		/// <summary>
		/// The subsystems of one user: column 0 = subsystem id.
		/// </summary>
		public static DataTable GetUserSubsystems(int userId)
		{
			SqlDataAdapter adapter = new SqlDataAdapter("proc_LICENSE_GetUserSubsystems", ASPNetPortal.Connections.Portal);
			adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
			adapter.SelectCommand.Parameters.Add(new SqlParameter("@UserID", SqlDbType.Int)).Value = userId;

			DataTable table = new DataTable();
			adapter.Fill(table);
			return table;
		}
	}
}

namespace Talteria.CRM.Core.Licensing
{
	using System.Data;
	using System.Data.SqlClient;

	/// <summary>
	/// The licence key, kept in the CONFIG table under the name LicenseKey and cached for the process.
	/// </summary>
	public class LicenseKeyServices
	{
		private const string ConfigKey = "LicenseKey";
		private static string licenseKey = null;

		/// <summary>
		/// The stored key; null when none is stored.
		/// </summary>
		public static string LicenseKey
		{
			get
			{
				if (licenseKey == null)
				{
					SqlConnection connection = ASPNetPortal.Connections.Portal;
					SqlCommand command = new SqlCommand("proc_CONFIG_GetKey", connection);
					command.CommandType = CommandType.StoredProcedure;
					command.Parameters.Add(new SqlParameter("@key", SqlDbType.NVarChar, 450)).Value = ConfigKey;

					connection.Open();
					try
					{
						object value = command.ExecuteScalar();
						if (value != null && value != System.DBNull.Value)
							licenseKey = value.ToString();
					}
					finally
					{
						connection.Close();
					}
				}
				return licenseKey;
			}
			set
			{
				SqlConnection connection = ASPNetPortal.Connections.Portal;
				SqlCommand command = new SqlCommand("proc_CONFIG_AddKey", connection);
				command.CommandType = CommandType.StoredProcedure;
				command.Parameters.Add(new SqlParameter("@key", SqlDbType.NVarChar, 450)).Value = ConfigKey;
				command.Parameters.Add(new SqlParameter("@value", SqlDbType.NVarChar)).Value = value;

				connection.Open();
				try
				{
					command.ExecuteNonQuery();
				}
				finally
				{
					connection.Close();
				}
				licenseKey = value;
			}
		}

		/// <summary>
		/// Forgets the cached key, so the next read comes from the database.
		/// </summary>
		public static void ClearCache()
		{
			licenseKey = null;
		}
	}
}

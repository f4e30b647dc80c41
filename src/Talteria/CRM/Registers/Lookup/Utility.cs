/*
 * Reads a named binary blob through the GetAssembly stored procedure, using the connection string
 * from app settings.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Talteria.CRM.Registers.Lookup
{
	public class Utility
	{
		public static byte[] GetAssembly(string assemblyId)
		{
			byte[] data = null;
			string connString = System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"];
			using(SqlConnection conn = new SqlConnection(connString))
			{
				conn.Open();
				SqlCommand com = new SqlCommand("GetAssembly", conn);
				com.CommandType = CommandType.StoredProcedure;

				com.Parameters.Add("@AssemblyId", SqlDbType.NVarChar, 200).Value = assemblyId;
				
				object obj = com.ExecuteScalar();
				// ExecuteScalar gives null when no row comes back and DBNull for a null column.
				// Both leave data null, which Service.Instance treats as a missing blob.
				if(obj != DBNull.Value) 
					data = (byte[])obj;

				conn.Close();
			}
	
			return data;
		}
	}
}

/*
 * Runs a stored procedure for one contact id and returns its rows as a DataTable, disposing the
 * connection on return.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Automotive.DataLayer
{
	public class VehicleDataLayer
	{
		public static DataTable GetVehiclesForCustomer(Guid idContact)
		{
			using (SqlConnection conn = ASPNetPortal.Connections.Portal)
			{
				SqlDataAdapter dataAdapter = new SqlDataAdapter("proc_AUTOMOTIVE_GetVehiclesForContact", conn);
				dataAdapter.SelectCommand.CommandType = CommandType.StoredProcedure;
				SqlParameter parameter = new SqlParameter("@Id_Contact", SqlDbType.UniqueIdentifier);
				parameter.Value = idContact;
				dataAdapter.SelectCommand.Parameters.Add(parameter);

				DataSet ds = new DataSet();
				// Fill opens a closed connection by itself, and only the first result set is kept;
				// Tables[0] throws if the procedure returns none.
				dataAdapter.Fill(ds);
				return ds.Tables[0];
			}
		}
	}
}

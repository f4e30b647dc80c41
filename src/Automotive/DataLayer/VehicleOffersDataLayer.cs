/*
 * Reads the offers for a business opportunity as a DataTable and looks up a development line id
 * for a model with a scalar query. Each method takes its connection from the portal and disposes
 * it on return.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Automotive.DataLayer
{
	public class VehicleOffersDataLayer
	{
		public static DataTable GetVehicleOffers(int idBusinessOpportunity)
		{
			using (SqlConnection conn = ASPNetPortal.Connections.Portal)
			{

				SqlDataAdapter dataAdapter = new SqlDataAdapter("proc_AUTOMOTIVE_GetVehicleOffers", conn);
				dataAdapter.SelectCommand.CommandType = CommandType.StoredProcedure;
				SqlParameter parameter = new SqlParameter("@Id_BusinessOpportunity", SqlDbType.Int);
				parameter.Value = idBusinessOpportunity;
				dataAdapter.SelectCommand.Parameters.Add(parameter);

				DataSet ds = new DataSet();
				dataAdapter.Fill(ds);
				return ds.Tables[0];
			}
		}

		public static int GetIdDevelopmentLine(int idProduct)
		{
			using (SqlConnection conn = ASPNetPortal.Connections.Portal)
			{

				SqlDataAdapter dataAdapter = new SqlDataAdapter("proc_AUTOMOTIVE_GetIdDevelopmentLineByModelId", conn);
				dataAdapter.SelectCommand.CommandType = CommandType.StoredProcedure;
				SqlParameter parameter = new SqlParameter("@Id_Model", SqlDbType.Int);
				parameter.Value = idProduct;
				dataAdapter.SelectCommand.Parameters.Add(parameter);

				// ExecuteScalar, unlike Fill, needs an open connection, so it is opened here.
				if (conn.State != ConnectionState.Open)
					conn.Open();

				Object returnObject = dataAdapter.SelectCommand.ExecuteScalar();
				// When no row comes back the result is null and -1 is returned, so an unknown
				// model id gives -1.
				if (returnObject == null)
					return -1;

				return (int)returnObject;
			}
		}
	}
}

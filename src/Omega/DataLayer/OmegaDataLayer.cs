using System;
using System.Data;
using System.Data.SqlClient;
using Ixleria.Invoicing.DataLayer;

namespace Omega.DataLayer
{
	/// <summary>
	/// The Omega link's tables: the invoicing requests of the CRM with their items and lists, the
	/// invoices taken over from Omega, and Omega's own partners and invoices.
	/// </summary>
	public class OmegaDataLayer : DataLayerService
	{
		/// <summary>
		/// The first result set of the procedure.
		/// </summary>
		public static DataTable GetTable(string procedure, SqlParameter[] parameters)
		{
			SqlConnection connection;
			SqlDataAdapter adapter;
			GetConnectionAndAdapterForStoredProcedure(procedure, out connection, out adapter);
			if (parameters != null)
				foreach (SqlParameter param in parameters)
					adapter.SelectCommand.Parameters.Add(param);
			DataSet set = new DataSet();
			adapter.Fill(set);
			connection.Close();
			return set.Tables[0];
		}

		/// <summary>
		/// Runs the procedure; returns its Id column (the new row's id) or -1 when it gives no row.
		/// </summary>
		public static int Execute(string procedure, SqlParameter[] parameters)
		{
			return ExecuteSQL(CommandType.StoredProcedure, procedure, parameters, "Id");
		}

		public static SqlParameter Parameter(string name, object value)
		{
			return new SqlParameter(name, value == null ? DBNull.Value : value);
		}
	}
}

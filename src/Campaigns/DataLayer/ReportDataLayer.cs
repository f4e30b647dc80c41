/*
 * Reads report and report-category data from SQL Server stored procedures and returns it as a
 * DataTable, a DataRowCollection or a single DataRow. Each method creates its own connection and
 * SqlDataAdapter, marks the command as a stored procedure, and lets Fill open and close the
 * connection; nothing is shared between methods and no call order is needed. The first five
 * methods build connections from CommonServices.ConnectionString, while the category methods take
 * Connections.Portal inside a using block that disposes it.
 */
using System.Data;
using System.Data.SqlClient;
using ASPNetPortal;
using Campaigns.Services;
using Ixleria.Torlafen.Activities.Shared;

namespace Campaigns.DataLayer
{
	/// <summary>
	/// Data access for reports and report categories.
	/// </summary>
	public class ReportDataLayer
	{
		public static DataTable GetDataForBOLineGraph()
		{
			SqlConnection sqlConnection = new SqlConnection(CommonServices.ConnectionString);
			SqlDataAdapter sqlAdapter = new SqlDataAdapter("proc_RPT_GetDataForBOLineGraph", sqlConnection);
			sqlAdapter.SelectCommand.CommandType = CommandType.StoredProcedure;
			DataTable dataTable = new DataTable();
			sqlAdapter.Fill(dataTable);
			return dataTable;
		}

		public static DataRowCollection GetDataForBOPipeLine()
		{
			SqlConnection sqlConnection = new SqlConnection(CommonServices.ConnectionString);
			SqlDataAdapter sqlAdapter = new SqlDataAdapter("proc_RPT_GetDataForBOPipeLine", sqlConnection);
			sqlAdapter.SelectCommand.CommandType = CommandType.StoredProcedure;
			DataTable dataTable = new DataTable();
			sqlAdapter.Fill(dataTable);
			// Returns the rows of the table filled in memory, so callers can read them after the
			// connection has closed; the collection is empty when the procedure returns no rows.
			return dataTable.Rows;
		}

		public static DataRow GetReportById(int id)
		{
			SqlConnection sqlConnection = new SqlConnection(CommonServices.ConnectionString);
			SqlDataAdapter sqlAdapter = new SqlDataAdapter("proc_RPT_GetSingleReport", sqlConnection);
			sqlAdapter.SelectCommand.CommandType = CommandType.StoredProcedure;
			sqlAdapter.SelectCommand.Parameters.Add(new SqlParameter("@Id_Report", SqlDbType.Int)).Value = id;
			DataTable dataTable = new DataTable();
			sqlAdapter.Fill(dataTable);
			DataRow dataRow = null;
			// Leaves dataRow null when the report id matches no row, so callers must check for
			// null; if several rows come back, only the first is used.
			if (dataTable != null && dataTable.Rows.Count > 0) { dataRow = dataTable.Rows[0]; }
			return dataRow;
		}

		public static DataRowCollection GetAllReports()
		{
			SqlConnection sqlConnection = new SqlConnection(CommonServices.ConnectionString);
			SqlDataAdapter sqlAdapter = new SqlDataAdapter("proc_RPT_GetReports", sqlConnection);
			sqlAdapter.SelectCommand.CommandType = CommandType.StoredProcedure;
			DataTable dataTable = new DataTable();
			sqlAdapter.Fill(dataTable);
			return dataTable.Rows;
		}

		public static DataRowCollection GetActiveReports()
		{
			SqlConnection sqlConnection = new SqlConnection(CommonServices.ConnectionString);
			SqlDataAdapter sqlAdapter = new SqlDataAdapter("proc_RPT_GetActiveReports", sqlConnection);
			sqlAdapter.SelectCommand.CommandType = CommandType.StoredProcedure;
			DataTable dataTable = new DataTable();
			sqlAdapter.Fill(dataTable);
			return dataTable.Rows;
		}

		public static System.Data.DataTable GetAllReportCategories(int userId)
		{
			// Obtain a database specific connection object
			using (SqlConnection sqlConnection = ASPNetPortal.Connections.Portal)
			{
				// Create data adapter for select command
				SqlDataAdapter sqlAdapter = new SqlDataAdapter("proc_RPT_GetAllReportCategories", sqlConnection);
				sqlAdapter.SelectCommand.CommandType = CommandType.StoredProcedure;
				// The SqlParameter(string, object) constructor infers the SQL type from the boxed
				// int, which gives Int without setting it explicitly.
				sqlAdapter.SelectCommand.Parameters.Add(new SqlParameter("@UserId", userId));
				// Execute the command
				DataSet ds = new DataSet();
				// Only the first result set, Tables[0], is passed back, so any further result sets
				// from the procedure are ignored.
				sqlAdapter.Fill(ds);
				// Return the data
				return ds.Tables[0];
			}
		}


		public static System.Data.DataRowCollection GetReportsByCategoryId(NullableInt idCategory, NullableBoolean isActive)
		{
			// Obtain a database specific connection object
			using (SqlConnection sqlConnection = ASPNetPortal.Connections.Portal)
			{
				// Create data adapter for select command
				SqlDataAdapter sqlAdapter = new SqlDataAdapter("proc_RPT_GetReportsByCategoryID", sqlConnection);
				sqlAdapter.SelectCommand.CommandType = CommandType.StoredProcedure;
				// Each filter is added only when it has a value, so a null filter leaves the
				// parameter out entirely rather than sending DBNull; what a missing parameter
				// means is decided by the stored procedure.
				if (!idCategory.IsNull) sqlAdapter.SelectCommand.Parameters.Add("@id_Category", SqlDbType.Int).Value = idCategory.ToInt();
				if (!isActive.IsNull) sqlAdapter.SelectCommand.Parameters.Add("@IsActive", SqlDbType.Bit).Value = isActive.ToBoolean();
				// Execute the command
				DataTable dataTable = new DataTable();
				sqlAdapter.Fill(dataTable);
				// The rows stay usable after the using block disposes the connection, because Fill
				// has already copied them into the in-memory table.
				return dataTable.Rows;
			}
		}
	}
}

/*
 * Returns the columns of view_CON_Contacts by filling a DataSet from SELECT TOP 1 *, giving
 * callers a table with the view's schema and at most one data row.
 */
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;

using Talteria.CRM.Core.DataLayer;
using ASPNetPortal.Components.Campaigns.Entities;
using Ixleria.Torlafen.Activities.Shared;

namespace ASPNetPortal.Components.Campaigns.DataLayer
{
	public class DependenciesDataServices : DataLayerService
	{
		private const string className = "ASPNetPortal.Components.Campaigns.DataLayer.DependenciesDataServices";

		public static DataTable GetDataTemplateForDependencies()
		{
			Trace.Write("Processing the GetDataTemplateForDependencies() service.", className);

			SqlConnection conn;
			SqlDataAdapter adap;

            // TOP 1 keeps the read to a single row, since the result serves as a column template.
            string sqlCommand = "SELECT TOP 1 * FROM view_CON_Contacts";

            GetConnectionAndAdapterForSQLCommand(sqlCommand, out conn, out adap);

			DataSet ds = new DataSet();
			adap.Fill(ds);

			return ds.Tables[0];
		}

        
	}
}

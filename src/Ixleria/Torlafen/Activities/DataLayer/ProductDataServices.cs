using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;

using Talteria.CRM.Core.DataLayer;

namespace Ixleria.Torlafen.Activities.DataLayer
{
	/// <summary>
	/// The products offered on opportunities.
	/// </summary>
	internal class ProductDataServices : DataLayerService
	{
		/// <summary>
		/// Named as the trace category for every message this service writes.
		/// </summary>
		private const string className = "Ixleria.Torlafen.Activities.DataLayer.ProductDataServices";

		public static DataTable GetAllProducts()
		{
			try
			{
				Trace.Write("Processing the GetAllProducts() data service.", className);
				SqlConnection conn;
				SqlDataAdapter adapter;
				GetConnectionAndAdapterForStoredProcedure("proc_ACT_GetAllProducts", out conn, out adapter);
				DataSet ds = new DataSet();
				adapter.Fill(ds);
				conn.Close();
				// Only the first result set is returned.
				return ds.Tables[0];
			}
			catch (SystemException ex)
			{
				// Callers see every system-level failure of the query as a DataLayerException.
				throw new DataLayerException(ex);
			}
		}
	}
}

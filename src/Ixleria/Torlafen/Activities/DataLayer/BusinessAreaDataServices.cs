using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;

using Ixleria.Torlafen.Activities.Entities;

using Talteria.CRM.Core.DataLayer;
using Talteria.CRM.Core.Entities;
using Talteria.CRM.Core.Shared;


namespace Ixleria.Torlafen.Activities.DataLayer
{
	/// <summary>
	/// Contains the data services for the <see cref="BusinessArea"/> entity.
	/// </summary>
	internal class BusinessAreaDataServices : DataLayerService
	{
		#region Constants
		private const string className = "Ixleria.Torlafen.Activities.DataLayer.BusinessAreaDataServices";
		#endregion

		#region Public Routines

		/// <summary>
		/// Returns all BusinessArea entities.
		/// </summary>
		public static DataTable GetAllBusinessAreas()
		{
			// Any SystemException, including a missing result set, is rethrown as
			// DataLayerException.
			try {
				Trace.Write("Processing the GetAllBusinessAreas() data service.", className);

				SqlConnection conn;
				SqlDataAdapter adapter;
				GetConnectionAndAdapterForStoredProcedure("proc_ACT_GetAllBusinessAreas", out conn, out adapter);
		
				// Fill the dataset with the records returned by issuing the query.
				DataSet ds = new DataSet();
				// Fill opens and closes the connection itself, so the Close after it makes no
				// difference. If Fill throws, the Close line is skipped.
				adapter.Fill(ds);
				conn.Close();

				// Tables[0] assumes the procedure returns a result set, and an empty one still
				// gives a table with zero rows.
				Trace.Write("Returned resultset contains " + ds.Tables[0].Rows.Count + " items.", className);
				return ds.Tables[0];

			} catch (SystemException ex) {
				throw new DataLayerException(ex);
			}
		}

		#endregion
	}
}

/*
 * Reads quality records through stored procedures, getting a connection and adapter for each call
 * from the inherited GetConnectionAndAdapterForStoredProcedure. Both methods trace under
 * className, fill a DataSet, close the connection, return from its first table and rewrap any
 * SystemException as a DataLayerException.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using Talteria.CRM.Core.DataLayer;
using ASPNetPortal;


namespace Ixleria.Torlafen.Activities.DataLayer
{
	public class QualityDataServices : DataLayerService
	{
		/// <summary>
		/// Category string passed to every Trace.Write call.
		/// </summary>
		private const string className = "Ixleria.Torlafen.Activities.DataLayer.QualityDataServices";

		#region GetAllActiveQuality
		public static DataTable GetAllActiveQuality()
		{
			try
			{
				Trace.Write("Processing the GetAllQuality() data service.", className);
				
				SqlConnection conn;
				SqlDataAdapter ad;
				GetConnectionAndAdapterForStoredProcedure("proc_ACT_GetAllQuality", out conn, out ad);

			
				DataSet ds = new DataSet();
				ad.Fill(ds);

				conn.Close();

				Trace.Write("Returned resultset contains " + ds.Tables[0].Rows.Count + " items.", className);

				return ds.Tables[0];
			}
			catch(SystemException ex)
			{
				throw new DataLayerException(ex);
			}
		}
		#endregion


		#region GetQualityById
		public static DataRow GetQualityById(int id)
		{
			try 
			{
				Trace.Write("Processing the GetQualityById(" + id + ") data service.", className);

				SqlConnection conn;
				SqlDataAdapter ad;
				GetConnectionAndAdapterForStoredProcedure("proc_ACT_GetQualityById", out conn, out ad);

				SqlParameter param = new SqlParameter("@IdQuality", SqlDbType.Int);
				param.Value = id;
				ad.SelectCommand.Parameters.Add( param );

				DataSet ds = new DataSet();
				ad.Fill(ds);
				conn.Close();

				DataTable tbl = ds.Tables[0];
				// An id with no match has no row 0, so the resulting IndexOutOfRangeException is
				// wrapped as a DataLayerException rather than null being returned.
				return tbl.Rows[0];				
			}
			catch(SystemException ex)
			{
				throw new DataLayerException(ex);
			}
		}
		#endregion

	}
}

/*
 * Creates and lists business sources through stored procedures, using the DataLayerService base
 * helpers. Unlike the phase list, the source list is read from the database on every call, with no
 * caching.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;

using Talteria.CRM.Core.DataLayer;

namespace Ixleria.Torlafen.Activities.DataLayer
{
	/// <summary>
	///		Summary description for BusinessSourceDataServices.
	/// </summary>
	internal class BusinessSourceDataServices: DataLayerService
	{
		private const string className= "Ixleria.Torlafen.Activities.DataLayer.BusinessSourceDataServices";

		/// <summary>
		///		Creates new Business Source showed as Source in the Lead form
		/// </summary>
		/// <param name="source">source name</param>
		/// <returns>source ID</returns>
		public static int CreateSource(string source) 
		{
			SqlConnection conn;
			SqlCommand comm;

			GetConnectionAndCommandForStoredProcedure("proc_ACT_CreateSource", out conn, out comm);
			
			comm.Parameters.Add( new SqlParameter("@Name", SqlDbType.NVarChar, 256)).Value=source; 
			// The new row's id comes back through this output parameter and is read once the
			// command has run.
			SqlParameter retVal = new SqlParameter("@Id", SqlDbType.Int); 
			retVal.Direction = ParameterDirection.Output; 
			comm.Parameters.Add(retVal);
			
			try 
			{				
				conn.Open();
				comm.ExecuteNonQuery();
			} 
			finally 
			{
				conn.Close();
			}
			// The id is read after the connection has been closed. If the procedure leaves @Id as
			// NULL, ToString gives an empty string and int.Parse throws FormatException.
			return int.Parse(comm.Parameters["@Id"].Value.ToString());
		}
		
		/// <summary>
		///		Returns all Business Sources from database
		/// </summary>
		public static DataTable GetAllBusinessSources()
		{
			try 
			{
				Trace.Write("Processing the GetAllBusinessSources() data service.", 
					className);

				SqlConnection con;
				SqlDataAdapter da;

				GetConnectionAndAdapterForStoredProcedure(
					"proc_ACT_GetAllBusinessSources",
					out con, out da);

				DataSet ds = new DataSet();
				da.Fill(ds);
				con.Close();

				Trace.Write("Returned resultset contains " + 
					ds.Tables[0].Rows.Count + " items.",
					className);
				// Each call runs a fresh query and returns a new table. Failures are wrapped in
				// DataLayerException, as in the phase service.
				return ds.Tables[0];
			}
			catch (SystemException exc) 
			{
				throw (new DataLayerException(exc));
			}
		}
	}
}

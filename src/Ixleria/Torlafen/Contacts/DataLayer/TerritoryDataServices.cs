using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Diagnostics;

using Talteria.CRM.Core.DataLayer;
using Ixleria.Torlafen.Contacts.Support;
using Ixleria.Torlafen.Activities.Shared; 





namespace Ixleria.Torlafen.Contacts.DataLayer
{
	/// <summary>
	/// This class implements all the data layer functions for Territory objects.
	/// </summary>
	internal class TerritoryDataServices : DataLayerService
	{
		const string className = "Ixleria.Torlafen.Contacts.DataLayer.TerritoryDataServices";


		/// <summary>
        ///     Returns the TerritoryId for a specified name.
		/// </summary>
		/// <param name="name">The territory name being searched for.</param>
		/// <returns>The id of the territory in the Territories table (or -1 if no name is given).</returns>
		public static int  GetTerritoryIdByName (string name)
		{
            // An empty or null name gives -1 without touching the database.
            if (name == null || name.Length == 0) {
                return -1;
            }
            SqlConnection conn;
            SqlCommand cmd;
            
            DataLayerService.GetConnectionAndCommandForStoredProcedure("proc_CON_CheckExistenceOfImportedTerritoryByName", out conn, out cmd);

			
			   cmd.Parameters.Add(new SqlParameter ("@Territory", SqlDbType.NVarChar,512)).Value = name  ;
			  SqlParameter pIdTerritory = new SqlParameter ("@id_Territory", SqlDbType.Int);
			   pIdTerritory.Direction =  ParameterDirection.Output;
			   cmd.Parameters.Add( pIdTerritory ) ;
			   conn.Open();
               int id_territory = -1;
            try
            {
                cmd.ExecuteNonQuery() ; 
			    // The output parameter is parsed from its text form; if the procedure leaves it as
			    // DBNull, int.Parse on an empty string throws a FormatException.
			    id_territory = int.Parse(pIdTerritory.Value.ToString() ) ; 
            }
            finally
            {
                conn.Close();
            }
			return id_territory ; 
		}

		
		

		/// <summary>
		///     Returns a list of all territories.
		/// </summary>
		/// <returns></returns>
		public static DataTable GetAllTerritories()
		{
			try
			{
				Trace.Write("Processing the GetAllTerritories() data service.", className);

				SqlConnection conn;
				SqlDataAdapter adapter;
				DataLayerService.GetConnectionAndAdapterForStoredProcedure("proc_CON_GetAllTerritories", out conn, out adapter);

				DataSet ds = new DataSet();
				adapter.Fill(ds);
				// The close is skipped when Fill throws, and the error is then wrapped as
				// DataLayerException; Fill closes a connection it opened itself.
				conn.Close();
				Trace.Write("Returned resultset contains " + ds.Tables[0].Rows.Count + " items.", className);

				return ds.Tables[0];
			}
			catch(SystemException exp)
			{
				throw new DataLayerException(exp);
			}
		}


		


	}
}

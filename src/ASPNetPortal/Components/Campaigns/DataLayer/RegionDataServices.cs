using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;

namespace ASPNetPortal.Components.Campaigns.DataLayer
{
	/// <summary>
	/// Data services for regions, their districts and their users.
	/// </summary>
	public class RegionDataServices
	{
		/// <summary>
		/// Returns the name from the first column of the first row the procedure yields.
		/// ExecuteScalar gives null when there are no rows, so an unknown region ends in a
		/// NullReferenceException rather than an empty name.
		/// </summary>
		public static string GetRegionNameByID(int id_Region)
		{
			using (SqlConnection myConnection = Connections.Portal)
			{
				// The connection is opened only when it comes back closed, so this works whether
				// Connections.Portal hands out a fresh or an already open connection.
				if (myConnection.State == ConnectionState.Closed) myConnection.Open();

				// Create Command
				SqlCommand myCommand = new SqlCommand("proc_REGION_GetRegionNameByID", myConnection);
				myCommand.CommandType = CommandType.StoredProcedure;
				myCommand.Parameters.Add("@RegionID", SqlDbType.Int).Value = id_Region;

				// Execute the command
				return myCommand.ExecuteScalar().ToString();
			}

		}
		
		/// <summary>
		/// Returns the first result set only; the procedure's name suggests it lists users both
		/// inside and outside the region, so callers can mark which ones are selected.
		/// </summary>
		public static System.Data.DataTable ListUnselectedAndSelectedRegionUsers(int id_Region)
		{
			// Obtain a database specific connection object
			using (SqlConnection myConnection = Connections.Portal)
			{

				// Create data adapter for select command
				SqlDataAdapter myCommand = new SqlDataAdapter("proc_REGION_GetUnselectedAndSelectedRegionUsers", myConnection);

				// Mark the Command as a SPROC
				myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;

				// Add Parameters to SPROC
				SqlParameter parameterID = new SqlParameter("@RegionID", SqlDbType.Int);
				parameterID.Value = id_Region;
				myCommand.SelectCommand.Parameters.Add(parameterID);

				Trace.Write("Processing the ListUnselectedAndSelectedRegionUsers() data service.");

				// Execute the command
				DataSet myDataSet = new	DataSet();
				// Fill opens a closed connection itself and closes it again afterwards, which is
				// why these list methods never call Open.
				myCommand.Fill(myDataSet);

				// Return the datatable
				return myDataSet.Tables[0];
			}

		}


		/// <summary>
		/// Same pattern as the user list, but for districts; only the first result set is returned.
		/// </summary>
		public static DataTable ListUnselectedAndSelectedRegionDistricts(int id_Region)
		{
			// Obtain a database specific connection object
			using (SqlConnection myConnection = Connections.Portal)
			{

				// Create data adapter for select command
				SqlDataAdapter myCommand = new SqlDataAdapter("proc_REGION_GetUnselectedAndSelectedRegionDistricts", myConnection);

				// Mark the Command as a SPROC
				myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;

				// Add Parameters to SPROC
				SqlParameter parameterID = new SqlParameter("@RegionID", SqlDbType.Int);
				parameterID.Value = id_Region;
				myCommand.SelectCommand.Parameters.Add(parameterID);

				Trace.Write("Processing the ListUnselectedAndSelectedRegionDistricts() data service.");

				// Execute the command
				DataSet myDataSet = new	DataSet();
				myCommand.Fill(myDataSet);

				// Return the datatable
				return myDataSet.Tables[0];
			}

		}


		public static DataTable ListRegionUsers(int id_Region)
		{
			// Obtain a database specific connection object
			using (SqlConnection myConnection = Connections.Portal)
			{

				// Create data adapter for select command
				SqlDataAdapter myCommand = new SqlDataAdapter("proc_REGION_GetRegionUsers", myConnection);

				// Mark the Command as a SPROC
				myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;

				// Add Parameters to SPROC
				SqlParameter parameterID = new SqlParameter("@RegionID", SqlDbType.Int);
				parameterID.Value = id_Region;
				myCommand.SelectCommand.Parameters.Add(parameterID);

				Trace.Write("Processing the ListRegionUsers() data service.");

				// Execute the command
				DataSet myDataSet = new	DataSet();
				myCommand.Fill(myDataSet);

				// Return the datatable
				return myDataSet.Tables[0];
			}

		}


		public static DataTable ListRegionDistricts(int id_Region)
		{
			// Obtain a database specific connection object
			using (SqlConnection myConnection = Connections.Portal)
			{

				// Create data adapter for select command
				SqlDataAdapter myCommand = new SqlDataAdapter("proc_REGION_GetRegionDistricts", myConnection);

				// Mark the Command as a SPROC
				myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;

				// Add Parameters to SPROC
				SqlParameter parameterID = new SqlParameter("@RegionID", SqlDbType.Int);
				parameterID.Value = id_Region;
				myCommand.SelectCommand.Parameters.Add(parameterID);

				Trace.Write("Processing the ListRegionDistricts() data service.");

				// Execute the command
				DataSet myDataSet = new	DataSet();
				myCommand.Fill(myDataSet);

				// Return the datatable
				return myDataSet.Tables[0];
			}

		}


		/// <summary>
		/// Takes no parameters and returns the first table of the result.
		/// </summary>
		public static DataTable ListAllRegions()
		{
			// Obtain a database specific connection object
			using (SqlConnection myConnection = Connections.Portal)
			{

				// Create data adapter for select command
				SqlDataAdapter myCommand = new SqlDataAdapter("proc_REGION_GetAllRegions", myConnection);

				// Mark the Command as a SPROC
				myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;

				Trace.Write("Processing the ListAllRegions() data service.");

				// Execute the command
				DataSet myDataSet = new	DataSet();

				myCommand.Fill(myDataSet);

				// Return the datatable
				return myDataSet.Tables[0];
			}

		}


		public static DataTable ListAllDistricts()
		{
			// Obtain a database specific connection object
			using (SqlConnection myConnection = Connections.Portal)
			{

				// Create data adapter for select command
				SqlDataAdapter myCommand = new SqlDataAdapter("proc_REGION_GetAllDistricts", myConnection);

				// Mark the Command as a SPROC
				myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;

				Trace.Write("Processing the ListAllDistricts() data service.");

				// Execute the command
				DataSet myDataSet = new	DataSet();

				myCommand.Fill(myDataSet);

				// Return the datatable
				return myDataSet.Tables[0];
			}

		}


		/// <summary>
		/// Creates the region and its assignments inside one transaction. If any call throws,
		/// Commit is never reached, and disposing the connection rolls back everything, including
		/// the new region row.
		/// </summary>
		public static void StoreRegion(string regionName, string[] districts, string[] users)
		{
			// Obtain a database specific connection object
			using (SqlConnection myConnection = Connections.Portal)
			{
				if (myConnection.State == ConnectionState.Closed) myConnection.Open();

				// Create SQL params
				SqlParameter paramRegionNameReturn = new SqlParameter();
				SqlParameter paramDistrictName = new SqlParameter();
				SqlParameter paramUserName = new SqlParameter();
				// Every command below must be given this transaction; SqlClient rejects a command
				// on a connection with a pending local transaction unless the command is enlisted
				// in it.
				SqlTransaction trans = myConnection.BeginTransaction();

				// Create Command
				SqlCommand myCommand = new SqlCommand("proc_REGION_CreateRegion", myConnection, trans);
				myCommand.CommandType = CommandType.StoredProcedure;
				myCommand.Parameters.Add("@RegionName", SqlDbType.NVarChar).Value = regionName;

				// Execute the command
				paramRegionNameReturn.Value = myCommand.ExecuteScalar();
				foreach (string name in districts)
				{
					// Empty names are skipped, so arrays padded with blank entries are accepted. A
					// null element is not equal to String.Empty, so it would still be sent.
					if (name != String.Empty)
					{
						// The district is detached from whatever region holds it before it is
						// assigned here, so a district ends up in at most one region through this
						// path.
						myCommand = new SqlCommand("proc_REGION_DeleteRegionFromRegionDistrictsByDistrictID", myConnection, trans);
						myCommand.CommandType = CommandType.StoredProcedure;
						myCommand.Parameters.Add("@DistrictName", SqlDbType.NVarChar).Value = name;
						myCommand.ExecuteNonQuery();
						
						myCommand = new SqlCommand("proc_REGION_AssignDistricts2Region", myConnection, trans);
						myCommand.CommandType = CommandType.StoredProcedure;
						myCommand.Parameters.Add("@RegionID", SqlDbType.Int).Value = paramRegionNameReturn.Value;
						myCommand.Parameters.Add("@DistrictName", SqlDbType.NVarChar).Value = name;
						myCommand.ExecuteNonQuery();
					}
				}
				// Users are only added, not removed from other regions first, so a user can belong
				// to several regions.
				foreach (string name in users)
				{
					if (name != String.Empty)
					{
						myCommand = new SqlCommand("proc_REGION_AssignUsers2Region", myConnection, trans);
						myCommand.CommandType = CommandType.StoredProcedure;
						myCommand.Parameters.Add("@RegionID", SqlDbType.Int).Value = paramRegionNameReturn.Value;
						myCommand.Parameters.Add("@UserName", SqlDbType.NVarChar).Value = name;
						myCommand.ExecuteNonQuery();
					}
				}
				trans.Commit();
			} // automatic disposing by means of "using"

		}
		/// <summary>
		/// Replaces the name and the full set of districts and users in one transaction: all old
		/// links are deleted first, then the given lists are assigned. An empty array therefore
		/// leaves the region with no districts or users.
		/// </summary>
		public static void UpdateRegion(int id_Region, string newName, string[] districts, string[] users)
		{
			// Obtain a database specific connection object
			using (SqlConnection myConnection = Connections.Portal)
			{
				if (myConnection.State == ConnectionState.Closed) myConnection.Open();

				// Create Command
				SqlTransaction trans = myConnection.BeginTransaction();
				SqlCommand myCommand = new SqlCommand("proc_REGION_RenameRegion", myConnection, trans);
				myCommand.CommandType = CommandType.StoredProcedure;
				myCommand.Parameters.Add("@RegionID", SqlDbType.Int).Value = id_Region;
				myCommand.Parameters.Add("@NewName", SqlDbType.NVarChar).Value = newName;
				// Execute the command
				int hrReturn = myCommand.ExecuteNonQuery();

				// Create Command for deleting relationships to districts on region
				myCommand = new SqlCommand("proc_REGION_DeleteRegionFromRegionDistricts", myConnection, trans);
				myCommand.CommandType = CommandType.StoredProcedure;
				myCommand.Parameters.Add("@RegionID", SqlDbType.Int).Value = id_Region;
				// Execute the command
				hrReturn = myCommand.ExecuteNonQuery();

				// Create Command for deleting relationships to users on region
				myCommand = new SqlCommand("proc_REGION_DeleteRegionFromRegionUsers", myConnection, trans);
				myCommand.CommandType = CommandType.StoredProcedure;
				myCommand.Parameters.Add("@RegionID", SqlDbType.Int).Value = id_Region;
				// Execute the command
				hrReturn = myCommand.ExecuteNonQuery();

				// The district is removed from any region before it is assigned, so a district
				// taken from another region moves here instead of belonging to both.
				foreach (string name in districts)
				{
					if (name != String.Empty)
					{
						myCommand = new SqlCommand("proc_REGION_DeleteRegionFromRegionDistrictsByDistrictID", myConnection, trans);
						myCommand.CommandType = CommandType.StoredProcedure;
						myCommand.Parameters.Add("@DistrictName", SqlDbType.NVarChar).Value = name;
						myCommand.ExecuteNonQuery();

						myCommand = new SqlCommand("proc_REGION_AssignDistricts2Region", myConnection, trans);
						myCommand.CommandType = CommandType.StoredProcedure;
						myCommand.Parameters.Add("@RegionID", SqlDbType.Int).Value = id_Region;
						myCommand.Parameters.Add("@DistrictName", SqlDbType.NVarChar).Value = name;
						myCommand.ExecuteNonQuery();

					}
				}
				foreach (string name in users)
				{
					if (name != String.Empty)
					{
						myCommand = new SqlCommand("proc_REGION_AssignUsers2Region", myConnection, trans);
						myCommand.CommandType = CommandType.StoredProcedure;
						myCommand.Parameters.Add("@RegionID", SqlDbType.Int).Value = id_Region;
						myCommand.Parameters.Add("@UserName", SqlDbType.NVarChar).Value = name;
						myCommand.ExecuteNonQuery();

					}
				}

				trans.Commit();
			}
		}
		/// <summary>
		/// Link rows are removed before the region row itself, so any references from those tables
		/// are gone before the delete.
		/// </summary>
		public static void DeleteRegion(int id_Region)
		{
			// Obtain a database specific connection object
			using (SqlConnection myConnection = Connections.Portal)
			{
				if (myConnection.State == ConnectionState.Closed) myConnection.Open();

				SqlTransaction trans = myConnection.BeginTransaction();

				// Create Command for deleting relationships to districts on region
				SqlCommand myCommand = new SqlCommand("proc_REGION_DeleteRegionFromRegionDistricts", myConnection, trans);
				myCommand.CommandType = CommandType.StoredProcedure;
				myCommand.Parameters.Add("@RegionID", SqlDbType.Int).Value = id_Region;
				myCommand.ExecuteNonQuery();

				// Create Command for deleting relationships to users on region
				myCommand = new SqlCommand("proc_REGION_DeleteRegionFromRegionUsers", myConnection, trans);
				myCommand.CommandType = CommandType.StoredProcedure;
				myCommand.Parameters.Add("@RegionID", SqlDbType.Int).Value = id_Region;
				myCommand.ExecuteNonQuery();

				
				// Create Command for deleting Region
				myCommand = new SqlCommand("proc_REGION_DeleteRegionFromRegion", myConnection, trans);
				myCommand.CommandType = CommandType.StoredProcedure;
				myCommand.Parameters.Add("@RegionID", SqlDbType.Int).Value = id_Region;
				myCommand.ExecuteNonQuery();

				// Without this commit, disposing the connection rolls back all three deletes.
				trans.Commit();

			} // automatic disposing by means of "using"

		}

	}
}

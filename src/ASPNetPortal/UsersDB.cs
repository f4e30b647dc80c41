/*
 * Wraps the portal's user stored procedures: adding, updating and deleting users, logging in, and
 * reading roles and users by role. Each method builds a command on Connections.Portal with typed
 * parameters and reads results from output parameters, a reader or a filled table. Methods that
 * return a SqlDataReader leave the connection open with CommandBehavior.CloseConnection, so the
 * caller must close the reader to release it. GetUsersByRole keeps one DataTable per role in
 * PortalSettings.Current.Items, and FlushUsersByRoleCache removes that entry, so callers that
 * change role membership need to flush it to see fresh data.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Web.Security;

namespace ASPNetPortal
{
	/// <summary>
	/// UsersDB:  Encapsulates all the data-access functionality for ASP.NET Forums Portal Users
	/// </summary>
	public class UsersDB
	{
		public bool IsSuperior(int idUser, int idSuperior)
		{
			return false;
		}
		public int AddUser(string fullName, string email, string password, bool isActive) 
		{

			SqlConnection myConnection = Connections.Portal;
			SqlCommand myCommand = new SqlCommand("AddUser", myConnection);
			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterfullName = new SqlParameter("@Name", SqlDbType.NVarChar, 50);
			parameterfullName.Value = fullName;
			myCommand.Parameters.Add(parameterfullName);

			SqlParameter parameterEmail = new SqlParameter("@Email", SqlDbType.NVarChar, 100);
			parameterEmail.Value = email;
			myCommand.Parameters.Add(parameterEmail);

			SqlParameter parameterPassword = new SqlParameter("@Password", SqlDbType.NVarChar, 20);
			parameterPassword.Value = password;
			myCommand.Parameters.Add(parameterPassword);

			SqlParameter parameterUserID = new SqlParameter("@UserID", SqlDbType.Int);
			parameterUserID.Direction = ParameterDirection.Output;
			myCommand.Parameters.Add(parameterUserID);

			SqlParameter parameterIsActive = new SqlParameter("@isActive", SqlDbType.Bit);
			parameterIsActive.Value = isActive;
			myCommand.Parameters.Add(parameterIsActive);

			// Execute the command

			try 
			{
				myConnection.Open();
				myCommand.ExecuteNonQuery();
			}
			catch 
			{
				// The finally block still runs after this return, so the connection is closed on
				// failure too.
				return -1;
			}
			finally 
			{
				if (myConnection.State == ConnectionState.Open)
					myConnection.Close();
			}

			// Return the output value back to the caller

			return (int) parameterUserID.Value;


		}

		public int AddUser(string fullName) 
		{
			SqlConnection myConnection = Connections.Portal;
			SqlCommand myCommand = new SqlCommand("AddActiveDirectoryUser", myConnection);
			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterfullName = new SqlParameter("@Name", SqlDbType.NVarChar, 50);
			parameterfullName.Value = fullName;
			myCommand.Parameters.Add(parameterfullName);

			SqlParameter parameterUserID = new SqlParameter("@UserID", SqlDbType.Int);
			parameterUserID.Direction = ParameterDirection.Output;
			myCommand.Parameters.Add(parameterUserID);

			// Execute the command

			try 
			{
				myConnection.Open();
				myCommand.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				Coral.Components.Functions.SendErrorMail(ex);
				return -1;
			}
			finally 
			{
				if (myConnection.State == ConnectionState.Open)
					myConnection.Close();
			}

			// Return the output value back to the caller

			return (int) parameterUserID.Value;
		}
		
		/// <summary>
		/// Opens and closes the connection around a single call, with no handler, so any database
		/// exception reaches the caller.
		/// </summary>
		public void DeleteUser(int userId) 
		{

			SqlConnection myConnection = Connections.Portal;
			SqlCommand myCommand = new SqlCommand("DeleteUser", myConnection);
			myCommand.CommandType = CommandType.StoredProcedure;
			
			SqlParameter parameterUserId = new SqlParameter("@UserID", SqlDbType.Int);
			parameterUserId.Value = userId;
			myCommand.Parameters.Add(parameterUserId);

			myConnection.Open();
			myCommand.ExecuteNonQuery();
			myConnection.Close();

		}

		public int UpdateUser(int userId, string email, string password, string friendlyName, bool isActive) 
		{

			SqlConnection myConnection = Connections.Portal;
			SqlCommand myCommand = new SqlCommand("UpdateUser", myConnection);
			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterUserId = new SqlParameter("@UserID", SqlDbType.Int);
			parameterUserId.Value = userId;
			parameterUserId.Direction = ParameterDirection.InputOutput;
			myCommand.Parameters.Add(parameterUserId);

			SqlParameter parameterEmail = new SqlParameter("@Email", SqlDbType.NVarChar, 100);
			parameterEmail.Value = email;
			myCommand.Parameters.Add(parameterEmail);

			SqlParameter parameterPassword = new SqlParameter("@Password", SqlDbType.NVarChar, 20);
			parameterPassword.Value = password;
			myCommand.Parameters.Add(parameterPassword);

			SqlParameter parameterFriendlyName = new SqlParameter("@FriendlyName", SqlDbType.NVarChar, 100);
			parameterFriendlyName.Value = friendlyName;
			myCommand.Parameters.Add(parameterFriendlyName);

			SqlParameter parameterIsActive = new SqlParameter("@isActive", SqlDbType.Bit);
			parameterIsActive.Value = isActive;
			myCommand.Parameters.Add(parameterIsActive);

			myConnection.Open();
			myCommand.ExecuteNonQuery();
			myConnection.Close();

			userId = (int) parameterUserId.Value;

			return userId;

		}

		public int UpdateUser(int userId, string email, string friendlyName, bool isActive) 
		{

			SqlConnection myConnection = Connections.Portal;
			SqlCommand myCommand = new SqlCommand("UpdateUser", myConnection);
			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterUserId = new SqlParameter("@UserID", SqlDbType.Int);
			parameterUserId.Value = userId;
			parameterUserId.Direction = ParameterDirection.InputOutput;
			myCommand.Parameters.Add(parameterUserId);

			SqlParameter parameterEmail = new SqlParameter("@Email", SqlDbType.NVarChar, 100);
			parameterEmail.Value = email;
			myCommand.Parameters.Add(parameterEmail);

			SqlParameter parameterFriendlyName = new SqlParameter("@FriendlyName", SqlDbType.NVarChar, 100);
			parameterFriendlyName.Value = friendlyName;
			myCommand.Parameters.Add(parameterFriendlyName);

			SqlParameter parameterIsActive = new SqlParameter("@isActive", SqlDbType.Bit);
			parameterIsActive.Value = isActive;
			myCommand.Parameters.Add(parameterIsActive);

			myConnection.Open();
			myCommand.ExecuteNonQuery();
			myConnection.Close();

			userId = (int) parameterUserId.Value;

			return userId;

		}


		/// <summary>
		/// The caller owns the returned reader; closing it also closes the connection because of
		/// CommandBehavior.CloseConnection.
		/// </summary>
		public SqlDataReader GetRolesByUserId(int userId) 
		{

			// Get the list of roles that the user belongs to
			SqlConnection myConnection = Connections.Portal;
			SqlCommand myCommand = new SqlCommand("GetRolesByUser", myConnection);
			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterUserId = new SqlParameter("@UserId", SqlDbType.Int, 100);
			parameterUserId.Value = userId;
			myCommand.Parameters.Add(parameterUserId);

			myConnection.Open();
			SqlDataReader dr = myCommand.ExecuteReader(CommandBehavior.CloseConnection);

			return dr;

		}

		/// <summary>
		/// Locks the shared PortalSettings object while removing the cached table. For example,
		/// FlushUsersByRoleCache("Admins") removes the "GetUsersByRoleAdmins" entry, so the next
		/// GetUsersByRole("Admins") queries the database again.
		/// </summary>
		public static void FlushUsersByRoleCache(string role)
		{
			PortalSettings Settings = PortalSettings.Current;
			lock(Settings)
			{
				DataTable dt =  Settings.Items["GetUsersByRole"+role] as DataTable;
				if (dt!=null) Settings.Items.Remove("GetUsersByRole"+role);
			}
		
		}
		public DataTable GetAllUsers() 
		{
			// Shares the cache entry "GetUsersByRoleAll users", so only FlushUsersByRoleCache("All
			// users") clears it.
			return GetUsersByRole("All users");
		}
		
		/// <summary>
		/// Returns the cached table for the role if present; otherwise it fills a DataSet through
		/// the adapter, which opens and closes the connection itself, and stores the first table.
		/// Every later caller gets the same DataTable instance, so changes to its rows are seen by
		/// all of them until the entry is flushed.
		/// </summary>
		public DataTable GetUsersByRole(string Role) 
		{

			PortalSettings Settings = PortalSettings.Current;
			DataTable dt =  Settings.Items["GetUsersByRole"+Role] as DataTable;
			if (dt==null)
			{
				SqlConnection myConnection = Connections.Portal;
				SqlCommand myCommand = new SqlCommand("GetUsersByRole", myConnection);
				SqlDataAdapter da = new SqlDataAdapter();
				da.SelectCommand = myCommand;
				myCommand.CommandType = CommandType.StoredProcedure;

				SqlParameter parameterRole = new SqlParameter("@Role", SqlDbType.NVarChar, 100);
				parameterRole.Value = Role;
				myCommand.Parameters.Add(parameterRole);

				DataSet ds = new DataSet();
				da.Fill(ds);
				dt = ds.Tables[0];

				Settings.Items["GetUsersByRole"+Role]=dt;
			}
			return dt;
		}

		/// <summary>
		/// Reads the whole result only to count rows.
		/// </summary>
		public int GetUsersInRole(string Role)
		{
			SqlConnection myConnection = Connections.Portal;
			SqlCommand myCommand = new SqlCommand("GetUsersByRole", myConnection);
			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterRole = new SqlParameter("@Role", SqlDbType.NVarChar, 100);
			parameterRole.Value = Role;
			myCommand.Parameters.Add(parameterRole);

			myConnection.Open();
			SqlDataReader dr = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
			int count = 0;
			while (dr.Read()) count++;
			dr.Close();
			// The count is clamped, so the result is 0 when the role has no rows and 1 otherwise;
			// for example, 5 rows give 1.
			if (count > 0) count = 1;
			return count;
		}
		
		/// <summary>
		/// Returns an open reader over the procedure's result; the caller must close it to close
		/// the connection.
		/// </summary>
		public SqlDataReader GetSingleUser(string email) 
		{

			SqlConnection myConnection = Connections.Portal;
			SqlCommand myCommand = new SqlCommand("GetSingleUser", myConnection);
			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterEmail = new SqlParameter("@Email", SqlDbType.NVarChar, 100);
			parameterEmail.Value = email;
			myCommand.Parameters.Add(parameterEmail);

			myConnection.Open();

			// Execute the command
			return myCommand.ExecuteReader(CommandBehavior.CloseConnection);
		}

		/// <summary>
		/// Collects every RoleName value returned for the given login into a string array, or an
		/// empty array when there are none. UserRolesCache.GetRoles calls this with the identity
		/// name and joins the result with '|' before caching it.
		/// </summary>
		public string[] GetRoles(string email)
		{
			SqlConnection myConnection = Connections.Portal;
			SqlCommand myCommand = new SqlCommand("GetRolesByUser", myConnection);
			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterEmail = new SqlParameter("@Email", SqlDbType.NVarChar, 100);
			parameterEmail.Value = email;
			myCommand.Parameters.Add(parameterEmail);
			myConnection.Open();
			SqlDataReader dr = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
			System.Collections.ArrayList Roles = new System.Collections.ArrayList();
			while (dr.Read()) Roles.Add(dr["RoleName"]);
			dr.Close();
			if (Roles.Count==0) return new string[0];
			return (string[])Roles.ToArray(typeof(System.String));
		}
		
		public string Login(string email, string password) 
		{

			SqlConnection myConnection = Connections.Portal;
			SqlCommand myCommand = new SqlCommand("UserLogin", myConnection);
			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterEmail = new SqlParameter("@Email", SqlDbType.NVarChar, 100);
			parameterEmail.Value = email;
			myCommand.Parameters.Add(parameterEmail);

			SqlParameter parameterPassword = new SqlParameter("@Password", SqlDbType.NVarChar, 20);
			parameterPassword.Value = password;
			myCommand.Parameters.Add(parameterPassword);

			// @UserName is an output parameter
			SqlParameter parameterUserName = new SqlParameter("@UserName", SqlDbType.NVarChar, 100);
			parameterUserName.Direction = ParameterDirection.Output;
			myCommand.Parameters.Add(parameterUserName);

			// Execute the command
			myConnection.Open();
			myCommand.ExecuteNonQuery();
			myConnection.Close();

			// An empty string is returned when the procedure leaves @UserName null or DBNull;
			// otherwise the name comes back trimmed.
			if (parameterUserName.Value != null && parameterUserName.Value != System.DBNull.Value)
				return ((string) parameterUserName.Value).Trim();
			else
				return string.Empty;
				
		}




		/// <summary>
		/// True when the procedure returns at least one row for the login name; only the first row
		/// is read.
		/// </summary>
		public bool IsUserInserted(string loginname)
		{
			SqlConnection myConnection = Connections.Portal;
			SqlCommand myCommand = new SqlCommand("IsUserInserted", myConnection);
			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterEmail = new SqlParameter("@Email", SqlDbType.NVarChar, 100);
			parameterEmail.Value = loginname;
			myCommand.Parameters.Add(parameterEmail);
			
			// Execute the command
			myConnection.Open();
			SqlDataReader dr = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
			bool found = dr.Read();
			dr.Close();
			return found;
		}

		/// <summary>
		/// As with the other reader-returning methods, closing the returned reader closes its
		/// connection.
		/// </summary>
		public SqlDataReader GetFirstAuthorizedTabForUser(string email)
		{
			SqlConnection myConnection = Connections.Portal;
			SqlCommand myCommand = new SqlCommand("GetFirstAuthorizedTabForUser", myConnection);
			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameter = new SqlParameter("@Email", SqlDbType.NVarChar, 100);
			parameter.Value = email;
			myCommand.Parameters.Add(parameter);

			myConnection.Open();
			return myCommand.ExecuteReader(CommandBehavior.CloseConnection);
		}


	}
}

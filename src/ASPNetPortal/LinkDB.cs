using System;
using System.Data;
using System.Data.SqlClient;

using Ixleria.Torlafen.Contacts.Support;

namespace ASPNetPortal
{
	/// <summary>
	/// Summary description for LinkDB.
	/// </summary>
	public class LinkDB
	{
        /// <summary>
        /// Get All Links under every module under the site
        /// </summary>
        public static DataTable GetChangedLinks(NullableDateTime from, NullableDateTime since) 
        {
            // Both dates are optional, and each parameter is sent only when its value is neither
            // null nor NullableDateTime.Null, so the procedure's own default applies when one is
            // left out.
            SqlCommand cmd = new SqlCommand("GetLinksChanges", Connections.Portal);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlDataAdapter sda = new SqlDataAdapter(cmd);
            if ((from != null) && (from != NullableDateTime.Null))
            {
                SqlParameter param = new SqlParameter("@From", SqlDbType.DateTime);
                // Only the date part is passed, so a time of 14:30 on a given day filters the same
                // as midnight on that day.
                param.Value = from.GetDateTime.Date;
                cmd.Parameters.Add(param);
            }
            if ((since != null) && (since != NullableDateTime.Null))
            {
                SqlParameter param = new SqlParameter("@Since", SqlDbType.DateTime);
                param.Value = since.GetDateTime.Date;
                cmd.Parameters.Add(param);
            }

            SqlParameter paramCulture = new SqlParameter("@Culture", SqlDbType.NVarChar, 10);
            // The culture comes from the session, not from a parameter, so results follow the
            // current user's language.
            paramCulture.Value = CulturesDB.SetCultureInfoFromSession().Name;
            cmd.Parameters.Add(paramCulture);

            DataTable dt = new DataTable();
            sda.Fill(dt);

            // Rows the current user may not see are removed here, after the procedure has returned
            // every changed link.
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    string moduleAuthorizedRolesForView = Convert.ToString(dr["ModuleAuthorizedRoles"]);
                    string moduleAuthorizedRolesForEdit = Convert.ToString(dr["ModuleDefAccessRoles"]);
                    string moduleAccesRoles = Convert.ToString(dr["ModuleAccessRoles"]);

                    string tabAccessRoles = Convert.ToString(dr["TabAccessRoles"]);

                    // A row is kept when the user is in any one of the role lists tested below,
                    // and is dropped only when all three checks fail.
                    bool tabRoles = PortalSecurity.IsInRoles(tabAccessRoles);
                    bool moduleEditRoles = PortalSecurity.IsInRoles(moduleAccesRoles);
                    bool moduleViewRoles = PortalSecurity.IsInRoles(moduleAuthorizedRolesForView);

                    if (!tabRoles && !moduleViewRoles && !moduleEditRoles)
                    {
                        // Delete only marks a row that Fill loaded as deleted and does not take it
                        // out of Rows, so the foreach can keep going; AcceptChanges below then
                        // removes the marked rows.
                        dr.Delete();
                    }
                }
                dt.AcceptChanges();
 
            }
            return dt;
        }

		/// <summary>
		/// The GetLinks method returns a DataTable
		/// that contains "Module Links" details specific to 
		/// the passed in module Id
		/// </summary>
		/// <param name="moduleId"></param>
		public DataTable GetLinks(int moduleId, string cultureName) 
		{
			return GetLinks(moduleId, cultureName, false);
		}

		public DataTable GetLinks(int moduleId, string cultureName, bool toSiteMap) 
		{
			// Obtain a database specific connection object
			SqlConnection conn = Connections.Portal;

			// Create Instance of Connection and Command Object
			SqlDataAdapter sda = new SqlDataAdapter();

			SqlCommand cmd = new SqlCommand("GetLinks", conn);

			// The site map uses its own procedure with the same parameters and the same URL
			// handling.
			if (toSiteMap)
				cmd = new SqlCommand("GetSiteMapLinks", conn);

			sda.SelectCommand = cmd;
			// Mark the Command as a SPROC
			cmd.CommandType = CommandType.StoredProcedure;

			// Add Parameters to SPROC
			SqlParameter parameterModuleId = new SqlParameter("@ModuleId", SqlDbType.Int, 4);
			parameterModuleId.Value = moduleId;
			cmd.Parameters.Add(parameterModuleId);

			// Add Parameters to SPROC
			if (cultureName.Length > 0) 
			{
				SqlParameter parameterCulture = new SqlParameter("@Culture", SqlDbType.NVarChar, 10);
				parameterCulture.Value = cultureName;
				cmd.Parameters.Add(parameterCulture);
			}

			DataSet ds = new DataSet();
			sda.Fill(ds);

			DataTable dt = ds.Tables[0];

			// ComposedUrl is added in memory only and is never written back; it holds the address
			// with the stored sign-in details put in.
			dt.Columns.Add("ComposedUrl", typeof(string));

			DataRowCollection dc = ds.Tables[0].Rows;
			foreach(DataRow d in dc)
			{
				// Concatenating with "" turns a DBNull column into an empty string, so the length
				// checks below need no null test.
				string url = "" + d["Url"];

				string userName = "" + d["UserName"];
				string userPassword = "" + d["UserPassword"];

				// With no user name and no password, ComposedUrl stays the stored Url as it is.
				d["ComposedUrl"] = url;
				
				// Either value alone is enough, so a user with no password still gives "u:@" in
				// the address.
				if (userName.Length != 0 ||  userPassword.Length != 0)
				{
					// An address with no "://" is taken as http, so that the details can be put
					// after the scheme.
					if (url.IndexOf(Uri.SchemeDelimiter) < 0)
						url = Uri.UriSchemeHttp + Uri.SchemeDelimiter + url;

					int schemeEnd = url.IndexOf(Uri.SchemeDelimiter);

					d["ComposedUrl"] = url.Substring(0, schemeEnd) + Uri.SchemeDelimiter + userName + ":" + userPassword + "@" + url.Substring(schemeEnd + Uri.SchemeDelimiter.Length);

				}

			}
			return dt;
		}

        /// <summary>
        /// The GetLinks method returns a DataTable
        /// that contains "Module Links" details specific to 
        /// the passed in module Id
        /// but which are private
        /// </summary>
        /// <param name="moduleId"></param>
        public DataTable GetLinksPrivate(int moduleId, string cultureName)
        {
            // Obtain a database specific connection object
            SqlConnection conn = Connections.Portal;

            // Create Instance of Connection and Command Object
            SqlDataAdapter sda = new SqlDataAdapter();

            

            SqlCommand cmd = new SqlCommand("GetLinksPrivate", conn);
            sda.SelectCommand = cmd;
            
            // Mark the Command as a SPROC
            cmd.CommandType = CommandType.StoredProcedure;

            // Add Parameters to SPROC
            SqlParameter parameterModuleId = new SqlParameter("@ModuleId", SqlDbType.Int, 4);
            parameterModuleId.Value = moduleId;
            cmd.Parameters.Add(parameterModuleId);

            // Add Parameters to SPROC
            if (cultureName.Length > 0)
            {
                SqlParameter parameterCulture = new SqlParameter("@Culture", SqlDbType.NVarChar, 10);
                parameterCulture.Value = cultureName;
                cmd.Parameters.Add(parameterCulture);
            }


           
            DataSet ds = new DataSet();
            sda.Fill(ds);

           
            DataTable dt = ds.Tables[0];

            dt.Columns.Add("ComposedUrl", typeof(string));

            DataRowCollection dc = ds.Tables[0].Rows;
            foreach (DataRow d in dc)
            {
                string url = "" + d["Url"];

                string userName = "" + d["UserName"];
                string userPassword = "" + d["UserPassword"];

                // See GetLinks: empty sign-in details leave the address unchanged; otherwise http
                // is added when the address has no scheme, and the details go after the scheme.
                d["ComposedUrl"] = url;

                if (userName.Length != 0 || userPassword.Length != 0)
                {
                    if (url.IndexOf(Uri.SchemeDelimiter) < 0)
                        url = Uri.UriSchemeHttp + Uri.SchemeDelimiter + url;

                    int schemeEnd = url.IndexOf(Uri.SchemeDelimiter);

                    d["ComposedUrl"] = url.Substring(0, schemeEnd) + Uri.SchemeDelimiter + userName + ":" + userPassword + "@" + url.Substring(schemeEnd + Uri.SchemeDelimiter.Length);

                }

            }


            return dt;
        }

		/// <summary>
		/// The GetSiteMap method returns a DataTable
		/// that contains the Links to be displayed
		/// in the SiteMap portion of the portal.
		/// </summary>
		public DataTable GetSiteMapLinks(int moduleId, string cultureName) 
		{
			// Wrapper that picks the GetSiteMapLinks procedure.
			return GetLinks(moduleId, cultureName, true);
		}

		/// <summary>
		/// Returns true when the procedure gives back at least one row for this module, view order,
		/// item and culture.
		/// </summary>
		public bool GetLinksViewOrder (int moduleId, int viewOrder, int itemId, string culture)
		{
			SqlConnection myConnection = Connections.Portal;
			SqlCommand myCommand = new SqlCommand ("GetLinksViewOrder", myConnection);
			myCommand.CommandType = CommandType.StoredProcedure;
			SqlParameter paramModuleId  = new SqlParameter ("@ModuleId", SqlDbType.Int,4);
			paramModuleId.Value = moduleId;
			myCommand.Parameters.Add (paramModuleId);
			SqlParameter paramViewOrder  = new SqlParameter ("@ViewOrder", SqlDbType.Int,4);
			paramViewOrder.Value = viewOrder;
			myCommand.Parameters.Add (paramViewOrder);
			SqlParameter paramItemId = new SqlParameter ("@ItemId", SqlDbType.Int,4);
			paramItemId.Value = itemId;
			myCommand.Parameters.Add (paramItemId);
			SqlParameter paramCulture = new SqlParameter ("@culture", SqlDbType.NVarChar,10);
			paramCulture.Value = culture;
			myCommand.Parameters.Add (paramCulture); 
			myConnection.Open();
			// With CloseConnection, the connection closes only when the reader is closed.
			SqlDataReader dr = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
			bool found = dr.Read ();
			dr.Close ();
			return found;
	}

	/// <summary>
	/// The GetLastViewOrder method returns a SqlDataReader containing the LastViewOrder 
	/// of the link based on :
	/// 1) Module Id
	/// 2) Culture code
	/// </summary>
	public SqlDataReader GetLastViewOrder(int moduleId, string cultureName)
	{
		// The caller owns the returned reader and must close it; that also closes the connection,
		// because of CloseConnection.
		SqlConnection myConnection = Connections.Portal;
		SqlCommand myCommand = new SqlCommand ("GetLastViewOrder", myConnection);
		myCommand.CommandType = CommandType.StoredProcedure;
		SqlParameter paramModuleId  = new SqlParameter ("@ModuleId", SqlDbType.Int,4);
		paramModuleId.Value = moduleId;
		myCommand.Parameters.Add (paramModuleId);
		// Unlike the other methods, the culture here is always sent, even when empty.
		SqlParameter cultureCode = new SqlParameter ("@Culture", SqlDbType.NChar, 10);
		cultureCode.Value = cultureName;
		myCommand.Parameters.Add(cultureCode);
		myConnection.Open();
		return myCommand.ExecuteReader(CommandBehavior.CloseConnection);
	}
	/// <summary>
	/// The GetSingleLink method returns a SqlDataReader containing 
	/// all of the details about a particular item in the Links table.
	/// </summary>
	public SqlDataReader GetSingleLink(int itemId) 
	{
		// Obtain a database specific connection object
		SqlConnection conn = Connections.Portal;

		// Create Instance of Connection and Command Object
		SqlCommand cmd = new SqlCommand("GetSingleLink", conn);

		// Mark the Command as a SPROC
		cmd.CommandType = CommandType.StoredProcedure;

		// Add Parameters to SPROC
		SqlParameter parameterItemId = new SqlParameter("@ItemId", SqlDbType.Int, 4);
		parameterItemId.Value = itemId;
		cmd.Parameters.Add(parameterItemId);

		// The connection stays open after return until the caller closes the reader.
		conn.Open();

		// Execute the command and get back a SQL  Data Reader
		SqlDataReader result = cmd.ExecuteReader(CommandBehavior.CloseConnection);

		return result;
	}

	/// <summary>
	/// The DeleteLink method removes a particular item out of
	/// the Links table.
	/// </summary>
	public void DeleteLink(int itemID) 
	{
		// Obtain a database specific connection object
		SqlConnection conn = Connections.Portal;

		// Create Instance of Connection and Command Object
		SqlCommand cmd = new SqlCommand("DeleteLink", conn);

		// Mark the Command as a SPROC
		cmd.CommandType = CommandType.StoredProcedure;

		// Add Parameters to SPROC
		SqlParameter parameterItemID = new SqlParameter("@ItemID", SqlDbType.Int, 4);
		parameterItemID.Value = itemID;
		cmd.Parameters.Add(parameterItemID);


		conn.Open();

		// Execute the command
		cmd.ExecuteNonQuery();

		conn.Close();
	}

	/// <summary>
	/// The AddLink method adds a new entry to 
	/// the Links database table, and returns the newly
	/// created "itemID" from the table.
	/// </summary>
	public int AddLink(int moduleId, string createdBy, string title, string url, 
		string mobileUrl, int viewOrder, string description, string FavoriteModuleID, 
		string target, string username, string userpassword, string cultureName)
	{
		// If no "CreatedByUser" is specified use "unknown"
		if (createdBy.Length < 1) 
			createdBy = "unknown";

		// Obtain a database specific connection object
		SqlConnection conn = Connections.Portal;

		// Create Instance of Connection and Command Object
		SqlCommand cmd = new SqlCommand("AddLink", conn);

		// Mark the Command as a SPROC
		cmd.CommandType = CommandType.StoredProcedure;

		// Add Parameters to SPROC
		SqlParameter parameterItemID = new SqlParameter("@ItemID", SqlDbType.Int, 4);
		// @ItemID is an output; the procedure fills it with the new row's key, which is read after
		// the call.
		parameterItemID.Direction = ParameterDirection.Output;
		cmd.Parameters.Add(parameterItemID);

		SqlParameter parameterModuleId = new SqlParameter("@ModuleID", SqlDbType.Int, 4);
		parameterModuleId.Value = moduleId;
		cmd.Parameters.Add(parameterModuleId);

		
		SqlParameter parameterTitle = new SqlParameter("@Title", SqlDbType.NVarChar, 100);
		parameterTitle.Value = title;
		cmd.Parameters.Add(parameterTitle);

		SqlParameter parameterLinkDesc = new SqlParameter("@Description", SqlDbType.NVarChar, 2000);
		parameterLinkDesc.Value = description;
		cmd.Parameters.Add(parameterLinkDesc);

		SqlParameter parameterUrl = new SqlParameter("@Url", SqlDbType.NVarChar, 1000);
		parameterUrl.Value = url;
		cmd.Parameters.Add(parameterUrl);

		SqlParameter parameterMobileUrl = new SqlParameter("@MobileUrl", SqlDbType.NVarChar, 100);
		parameterMobileUrl.Value = mobileUrl;
		cmd.Parameters.Add(parameterMobileUrl);

		SqlParameter parameterViewOrder = new SqlParameter("@ViewOrder", SqlDbType.Int, 4);
		parameterViewOrder.Value = viewOrder;
		cmd.Parameters.Add(parameterViewOrder);



		// FavoriteModuleID is sent as text of at most 4 characters, not as an int.
		SqlParameter parameterFavoriteModuleID = new SqlParameter("@FavoriteModuleID", SqlDbType.NVarChar, 4);
		parameterFavoriteModuleID.Value = FavoriteModuleID;
		cmd.Parameters.Add(parameterFavoriteModuleID);

		SqlParameter parameterTarget = new SqlParameter("@Target", SqlDbType.NVarChar, 50);
		parameterTarget.Value = target;
		cmd.Parameters.Add(parameterTarget);

		SqlParameter parameterUserName = new SqlParameter("@UserName", SqlDbType.NVarChar, 50);
		parameterUserName.Value = username;
		cmd.Parameters.Add(parameterUserName);

		SqlParameter parameterUserPassword = new SqlParameter("@UserPassword", SqlDbType.NVarChar, 50);
		parameterUserPassword.Value = userpassword;
		cmd.Parameters.Add(parameterUserPassword);


		// Add Parameters to SPROC
		if (cultureName.Length > 0) 
		{
			SqlParameter parameterCulture = new SqlParameter("@Culture", SqlDbType.NVarChar, 10);
			parameterCulture.Value = cultureName;
			cmd.Parameters.Add(parameterCulture);
		}

		// Execute the command
		conn.Open();
		// The (int) cast below requires the procedure to have set @ItemID; a DBNull value would
		// make it throw.
		cmd.ExecuteNonQuery();
		conn.Close();
		
		// Return the newly created ID
		return (int) parameterItemID.Value;
	}

	/// <summary>
	/// The GetTopOrder method returns
	/// the TopOrder from Links based on :
	/// 1) ModuleId
	/// 2) Culture code
	/// </summary>
	public int GetTopOrder(int moduleId, string cultureName)
	{
		SqlConnection conn = Connections.Portal;
		conn.Open();

		SqlCommand cmd = new SqlCommand("GetTopOrderLinks", conn);
		cmd.CommandType = CommandType.StoredProcedure;

		// A moduleId of -1 or less leaves @ModuleID out, and an empty culture leaves @Culture out,
		// so the procedure's defaults decide the scope.
		if (moduleId > -1 ) 
		{ 
			SqlParameter moduleIdParameter = new SqlParameter("@ModuleID", SqlDbType.Int);
			moduleIdParameter.Value = moduleId;
			cmd.Parameters.Add(moduleIdParameter);
		}
		if (cultureName.Length > 0 ) 
		{ 
			SqlParameter cultureCodeParameter = new SqlParameter("@Culture", SqlDbType.NVarChar);
			cultureCodeParameter.Value = cultureName;
			cmd.Parameters.Add(cultureCodeParameter);
		}

		SqlParameter topOrderParameter = new SqlParameter("@TopOrder", SqlDbType.Int);
		topOrderParameter.Direction = ParameterDirection.Output;
		cmd.Parameters.Add(topOrderParameter);
		cmd.ExecuteNonQuery();

		try
		{
            // A null output becomes DBNull, whose ToString is "", so int.Parse throws and 0 is
            // returned; finally closes the connection on both paths.
            return int.Parse(topOrderParameter.Value.ToString());
		}
		catch
		{
			return 0;
		}
		finally
		{
			conn.Close();
		}	

	}

	/// <summary>
	/// The UpdateLink method updates "item details"
	/// in the Links database table.
	/// </summary>
	public void UpdateLink(int moduleId, int itemId, string createdBy, string title, string url, 
		string mobileUrl, int viewOrder, string description, string FavoriteModuleID, 
		string target, string username, string userpassword, string cultureName)
	{

		// If no "CreatedByUser" is specified use "unknown"
		if (createdBy.Length < 1) 
			createdBy = "unknown";

		// Obtain a database specific connection object
		SqlConnection conn = Connections.Portal;

		// Create Instance of Connection and Command Object
		SqlCommand cmd = new SqlCommand("UpdateLink", conn);

		// Mark the Command as a SPROC
		cmd.CommandType = CommandType.StoredProcedure;

		// Add Parameters to SPROC
		SqlParameter parameterItemId = new SqlParameter("@ItemID", SqlDbType.Int, 4);
		parameterItemId.Value = itemId;
		cmd.Parameters.Add(parameterItemId);

		
		SqlParameter parameterTitle = new SqlParameter("@Title", SqlDbType.NVarChar, 100);
		parameterTitle.Value = title;
		cmd.Parameters.Add(parameterTitle);

		SqlParameter parameterLinkDesc = new SqlParameter("@Description", SqlDbType.NVarChar, 2000);
		parameterLinkDesc.Value = description;
		cmd.Parameters.Add(parameterLinkDesc);

		SqlParameter parameterUrl = new SqlParameter("@Url", SqlDbType.NVarChar, 1000);
		parameterUrl.Value = url;
		cmd.Parameters.Add(parameterUrl);

		SqlParameter parameterMobileUrl = new SqlParameter("@MobileUrl", SqlDbType.NVarChar, 100);
		parameterMobileUrl.Value = mobileUrl;
		cmd.Parameters.Add(parameterMobileUrl);

		SqlParameter parameterViewOrder = new SqlParameter("@ViewOrder", SqlDbType.Int, 4);
		parameterViewOrder.Value = viewOrder;
		cmd.Parameters.Add(parameterViewOrder);


		SqlParameter parameterFavoriteModuleID = new SqlParameter("@FavoriteModuleID", SqlDbType.NVarChar, 4);
		parameterFavoriteModuleID.Value = FavoriteModuleID;
		cmd.Parameters.Add(parameterFavoriteModuleID);

		SqlParameter parameterTarget = new SqlParameter("@Target", SqlDbType.NVarChar, 50);
		parameterTarget.Value = target;
		cmd.Parameters.Add(parameterTarget);

		SqlParameter parameterUserName = new SqlParameter("@UserName", SqlDbType.NVarChar, 50);
		parameterUserName.Value = username;
		cmd.Parameters.Add(parameterUserName);

		SqlParameter parameterUserPassword = new SqlParameter("@UserPassword", SqlDbType.NVarChar, 50);
		parameterUserPassword.Value = userpassword;
		cmd.Parameters.Add(parameterUserPassword);

		// Add Parameters to SPROC
		if (cultureName.Length > 0) 
		{
			SqlParameter parameterCulture = new SqlParameter("@Culture", SqlDbType.NVarChar, 10);
			parameterCulture.Value = cultureName;
			cmd.Parameters.Add(parameterCulture);
		}

		// Execute the command
		conn.Open();
		cmd.ExecuteNonQuery();
		conn.Close();
	}


	/// <summary>
	/// The GetTargets method returns a SqlDataReader.
	/// </summary>
	public SqlDataReader GetTargets()
	{
		// Obtain a database specific connection object
		SqlConnection conn = Connections.Portal;

		// Create Instance of Connection and Command Object
		SqlCommand cmd = new SqlCommand("GetTargets", conn);

		// Mark the Command as a SPROC
		cmd.CommandType = CommandType.StoredProcedure;

		conn.Open();

		// Execute the command and get back a SQL  Data Reader
		SqlDataReader result = cmd.ExecuteReader(CommandBehavior.CloseConnection);
		// The caller must close the reader, which also closes the connection.
		return result;
	}

	/// <summary>
	/// The GetSingleTargetDescription method returns a SqlDataReader containing 
	/// a single target type description.
	/// </summary>
	public SqlDataReader GetSingleTargetDescription(int itemId)
	{
		// Obtain a database specific connection object
		SqlConnection conn = Connections.Portal;

		// Create Instance of Connection and Command Object
		SqlCommand cmd = new SqlCommand("GetSingleTargetDescription", conn);

		// Mark the Command as a SPROC
		cmd.CommandType = CommandType.StoredProcedure;

		// Add Parameters to SPROC
		SqlParameter parameterItemId = new SqlParameter("@ItemId", SqlDbType.Int, 4);
		parameterItemId.Value = itemId;
		cmd.Parameters.Add(parameterItemId);

		conn.Open();

		// Execute the command and get back a SQL  Data Reader
		return cmd.ExecuteReader(CommandBehavior.CloseConnection);
	}
    }
}

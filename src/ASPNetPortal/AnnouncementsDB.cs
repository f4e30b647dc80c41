/*
 * Reads and writes announcements through stored procedures, and holds no state of its own. Each
 * method builds a command on the connection from Connections.Portal, binds its arguments as typed
 * SqlParameters, and then fills a DataSet, returns an open SqlDataReader, or runs a non-query.
 * Read methods that fill a DataSet leave opening and closing the connection to
 * SqlDataAdapter.Fill. Write methods open the connection themselves and close it in a finally
 * block. Several read methods add @ModuleID and @Culture only when those arguments are set, so one
 * procedure name is called with a varying set of parameters. Overloads differ mainly in whether an
 * @AuthStatus or @AuthRequest bit is also sent.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace ASPNetPortal
{
/// <summary>
/// No fields are kept, and every method creates its own command and parameters, so one instance can
/// serve any number of calls in any order.
/// </summary>
public class AnnouncementsDB
	{
		/// <summary>
		/// Both GetAnnouncements overloads throw a plain Exception before touching the database,
		/// whatever the arguments. Reads go through GetAllAnnouncements or
		/// GetAllAnnouncementsByDate below.
		/// </summary>
		public DataSet GetAnnouncements(int moduleId)
		{
			throw new Exception("Calling this method is not allowed because it " 
				+ "is not currently used anywhere.");
		}

		public DataSet GetAnnouncements(int moduleId, bool bitValue)
		{
			throw new Exception("Calling this method is not allowed because it "
				+ "is not currently used anywhere.");
		}
		
		/// <summary>
		/// Calls proc_PORTAL_GetAllAnnouncementsByDate and returns every result set it produces in
		/// one DataSet. Fill names the tables Table, Table1 and so on.
		/// </summary>
		public DataSet GetAllAnnouncementsByDate(int moduleId, string cultureName, bool checkNumberOfDisplayedAnnouncements)
		{
			SqlConnection myConnection = Connections.Portal;
			// The adapter wraps a SqlCommand as its SelectCommand, so every parameter below goes
			// onto that command rather than onto the adapter.
			SqlDataAdapter myCommand = new SqlDataAdapter("proc_PORTAL_GetAllAnnouncementsByDate", myConnection);
			myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;

			// A moduleId of -1 or lower leaves @ModuleID out of the call entirely, while 0 and
			// above are sent. For example, moduleId -1 with cultureName "en-US" sends only
			// @Culture and @CheckNumberOfDisplayedAnnouncements.
			if(moduleId > -1)
			{
				SqlParameter parameterModuleId = new SqlParameter("@ModuleID", SqlDbType.Int);
				parameterModuleId.Value = moduleId;
				myCommand.SelectCommand.Parameters.Add(parameterModuleId);
			}
			
			// A null cultureName throws NullReferenceException on Length, and an empty one omits
			// @Culture. No Size is given here, so SqlClient infers the length from the value
			// itself.
			if(cultureName.Length > 0)
			{
				SqlParameter parameterCulture = new SqlParameter("@Culture", SqlDbType.NVarChar);
				parameterCulture.Value = cultureName;
				myCommand.SelectCommand.Parameters.Add(parameterCulture);
			}

			// This bit is always sent, unlike the two conditional filters above, so the procedure
			// receives it on every call.
			SqlParameter param1 = new SqlParameter("@CheckNumberOfDisplayedAnnouncements",SqlDbType.Bit);
			param1.Value = checkNumberOfDisplayedAnnouncements;
			myCommand.SelectCommand.Parameters.Add(param1);

			DataSet ds = new DataSet(); 
			// Fill opens the connection if it is closed and returns it to that state afterwards,
			// which is why this method has no explicit Open or Close.
			myCommand.Fill(ds);
			return ds;
		}

		public DataSet GetAllAnnouncementsByDate(int moduleId, string cultureName, bool checkNumberOfDisplayedAnnouncements, bool announcementsState)
		{
			SqlConnection myConnection = Connections.Portal;
			SqlDataAdapter myCommand = new SqlDataAdapter("proc_PORTAL_GetAllAnnouncementsByDate", myConnection);
			myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;

			if(moduleId > -1)
			{
				SqlParameter parameterModuleId = new SqlParameter("@ModuleID", SqlDbType.Int);
				parameterModuleId.Value = moduleId;
				myCommand.SelectCommand.Parameters.Add(parameterModuleId);
			}
			
			if(cultureName.Length > 0)
			{
				SqlParameter parameterCulture = new SqlParameter("@Culture", SqlDbType.NVarChar);
				parameterCulture.Value = cultureName;
				myCommand.SelectCommand.Parameters.Add(parameterCulture);
			}

			SqlParameter param1 = new SqlParameter("@CheckNumberOfDisplayedAnnouncements",SqlDbType.Bit);
			param1.Value = checkNumberOfDisplayedAnnouncements;
			myCommand.SelectCommand.Parameters.Add(param1);

			SqlParameter param2 = new SqlParameter("@AuthStatus",SqlDbType.Bit);
			param2.Value = announcementsState;
			myCommand.SelectCommand.Parameters.Add(param2);

			DataSet ds = new DataSet(); 
			myCommand.Fill(ds);
			return ds;
		}

		/// <summary>
		/// Calls proc_PORTAL_GetAllAnnouncements with only the two optional filters. With a
		/// moduleId below 0 and an empty cultureName, the procedure is called with no parameters at
		/// all.
		/// </summary>
		public DataSet GetAllAnnouncements(int moduleId, string cultureName)
		{
			SqlConnection myConnection = Connections.Portal;
			SqlDataAdapter myCommand = new SqlDataAdapter("proc_PORTAL_GetAllAnnouncements", myConnection);
			myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;

			if(moduleId > -1)
			{
				SqlParameter parameterModuleId = new SqlParameter("@ModuleID", SqlDbType.Int);
				parameterModuleId.Value = moduleId;
				myCommand.SelectCommand.Parameters.Add(parameterModuleId);
			}
			
			if(cultureName.Length > 0)
			{
				SqlParameter parameterCulture = new SqlParameter("@Culture", SqlDbType.NVarChar);
				parameterCulture.Value = cultureName;
				myCommand.SelectCommand.Parameters.Add(parameterCulture);
			}
			
			DataSet ds = new DataSet(); 
			myCommand.Fill(ds);
			return ds;
		}

		/// <summary>
		/// Returns an open reader rather than a DataSet, so the connection stays open while the
		/// caller reads. CloseConnection makes closing the reader also close the connection, so the
		/// caller must close or dispose the reader.
		/// </summary>
		public SqlDataReader GetSingleAnnouncement(int itemId)
		{	
			// Connect to the database			
			SqlConnection myConnection = Connections.Portal;
			SqlCommand myCommand = new SqlCommand("GetSingleAnnouncement", myConnection);
			myCommand.CommandType = CommandType.StoredProcedure;

			// Add Parameters to SPROC
			SqlParameter parameterItemId = new SqlParameter("@ItemId", SqlDbType.Int, 4);
			parameterItemId.Value = itemId;
			myCommand.Parameters.Add(parameterItemId);

			SqlParameter parameterCulture = new SqlParameter("@Culture", SqlDbType.NVarChar, 10);
			// The culture is not an argument of this method. It is the Name of whatever
			// CulturesDB.SetCultureInfoFromSession() returns for the current session, limited to
			// 10 characters by the parameter size.
			parameterCulture.Value = CulturesDB.SetCultureInfoFromSession().Name;
			myCommand.Parameters.Add(parameterCulture);
			
			myConnection.Open();
			// The connection must be open before ExecuteReader, which is why Open comes first. The
			// connection's lifetime is handed over to the returned reader.
			SqlDataReader result = myCommand.ExecuteReader(CommandBehavior.CloseConnection);

			return result;
		}
		
		/// <summary>
		/// Deletes by item id only. The finally block closes the connection opened here whether or
		/// not ExecuteNonQuery throws, and any exception is rethrown to the caller.
		/// </summary>
		public void DeleteAnnouncement(int itemID)
		{
		    // Connect to the database
		    SqlConnection myConnection = Connections.Portal;
		    SqlCommand myCommand = new SqlCommand("DeleteAnnouncement", myConnection);
		    myCommand.CommandType = CommandType.StoredProcedure;

		    // Add Parameters to SPROC
		    SqlParameter parameterItemId = new SqlParameter("@ItemID", SqlDbType.Int, 4);
		    parameterItemId.Value = itemID;
		    myCommand.Parameters.Add(parameterItemId);

		    // Execute the command
		    myConnection.Open();
			try {
				myCommand.ExecuteNonQuery();
			}
			catch(Exception e) {
				throw e;
			}
			finally {
				myConnection.Close();
			}
		}

       [Obsolete("Method is no longer supported, use AddAnnouncement(int, int, string, string, DateTime, string, string, string, string, bool, string, DateTime) instead.")]
		public int AddAnnouncement(int moduleId, int itemId, string userName, string title, DateTime expireDate, 
								   string description, string culture, string moreLink, string mobileMoreLink,
                                   string category, DateTime visibleFrom)
		{
			if(userName.Length < 1)
				userName = "unknown";

		    //Connect to the database
		    SqlConnection myConnection = Connections.Portal;
		    SqlCommand myCommand = new SqlCommand("AddAnnouncement", myConnection);
		    myCommand.CommandType = CommandType.StoredProcedure;

		    //Add Parameters to SPROC
		    SqlParameter parameterItemID = new SqlParameter("@ItemID", SqlDbType.Int, 4);
		    // @ItemID is output-only and gets no Value here. The procedure fills it, and its value
		    // is read once the command has run.
		    parameterItemID.Direction = ParameterDirection.Output;
		    myCommand.Parameters.Add(parameterItemID);

			SqlParameter parameterModuleId = new SqlParameter("@ModuleID", SqlDbType.Int, 4);
			parameterModuleId.Value = moduleId;
			myCommand.Parameters.Add(parameterModuleId);

		    // The declared sizes cap what is sent. A 200-character title reaches the procedure as
		    // its first 150 characters, and the description is limited to 2000.
		    SqlParameter parameterTitle = new SqlParameter("@Title", SqlDbType.NVarChar, 150);
		    parameterTitle.Value = title;
		    myCommand.Parameters.Add(parameterTitle);

			SqlParameter parameterMoreLink = new SqlParameter("@MoreLink", SqlDbType.NVarChar, 150);
			parameterMoreLink.Value = moreLink;
			myCommand.Parameters.Add(parameterMoreLink);

			SqlParameter parameterMobileMoreLink = new SqlParameter("@MobileMoreLink", SqlDbType.NVarChar, 150);
			parameterMobileMoreLink.Value = mobileMoreLink;
			myCommand.Parameters.Add(parameterMobileMoreLink);

		    // SQL datetime cannot hold dates before 1753, so passing DateTime.MinValue here or for
		    // visibleFrom makes SqlClient throw SqlTypeException when the command runs.
		    SqlParameter parameterExpireDate = new SqlParameter("@ExpireDate", SqlDbType.DateTime, 8);
		    parameterExpireDate.Value = expireDate;
		    myCommand.Parameters.Add(parameterExpireDate);

		    SqlParameter parameterDescription = new SqlParameter("@Description", SqlDbType.NVarChar, 2000);
		    parameterDescription.Value = description;
		    myCommand.Parameters.Add(parameterDescription);

            SqlParameter parameterCulture = new SqlParameter("@Culture", SqlDbType.NVarChar, 10);
            parameterCulture.Value = culture;
            myCommand.Parameters.Add(parameterCulture);

            SqlParameter parameterCategory = new SqlParameter("@Category", SqlDbType.NVarChar, 50);
            parameterCategory.Value = category;
            myCommand.Parameters.Add(parameterCategory);

            SqlParameter parameterVisibleFrom = new SqlParameter("@VisibleFrom", SqlDbType.DateTime, 8);
            parameterVisibleFrom.Value = visibleFrom;
            myCommand.Parameters.Add(parameterVisibleFrom);


		    // Execute the command
		    myConnection.Open();
			// The command runs only after Open succeeds. The finally block then closes the
			// connection on both success and failure.
			try {
				myCommand.ExecuteNonQuery();
			}
			catch(Exception e) {
				throw e;
			}
			finally {
				myConnection.Close();
			}

			// Output values stay on the parameter object after the connection closes, so reading
			// here is valid. If the procedure leaves @ItemID NULL, Value is DBNull and this cast
			// throws InvalidCastException.
			return (int) parameterItemID.Value;
		}

		public int AddAnnouncement(int moduleId, int itemId, string userName, string title, DateTime expireDate, 
								   string description, string culture, string moreLink, string mobileMoreLink,
                                   bool bitValue, string category, DateTime visibleFrom)
        {
            if (userName.Length < 1)
                userName = "unknown";

            //Connect to the database
            SqlConnection myConnection = Connections.Portal;
            SqlCommand myCommand = new SqlCommand("AddAnnouncement", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;

            //Add Parameters to SPROC
            SqlParameter parameterItemID = new SqlParameter("@ItemID", SqlDbType.Int, 4);
            parameterItemID.Direction = ParameterDirection.Output;
            myCommand.Parameters.Add(parameterItemID);

            SqlParameter parameterModuleId = new SqlParameter("@ModuleID", SqlDbType.Int, 4);
            parameterModuleId.Value = moduleId;
            myCommand.Parameters.Add(parameterModuleId);

            SqlParameter parameterTitle = new SqlParameter("@Title", SqlDbType.NVarChar, 150);
            parameterTitle.Value = title;
            myCommand.Parameters.Add(parameterTitle);

            SqlParameter parameterMoreLink = new SqlParameter("@MoreLink", SqlDbType.NVarChar, 150);
            parameterMoreLink.Value = moreLink;
            myCommand.Parameters.Add(parameterMoreLink);

            SqlParameter parameterMobileMoreLink = new SqlParameter("@MobileMoreLink", SqlDbType.NVarChar, 150);
            parameterMobileMoreLink.Value = mobileMoreLink;
            myCommand.Parameters.Add(parameterMobileMoreLink);

            SqlParameter parameterExpireDate = new SqlParameter("@ExpireDate", SqlDbType.DateTime, 8);
            parameterExpireDate.Value = expireDate;
            myCommand.Parameters.Add(parameterExpireDate);

            SqlParameter parameterDescription = new SqlParameter("@Description", SqlDbType.NVarChar, 2000);
            parameterDescription.Value = description;
            myCommand.Parameters.Add(parameterDescription);

            SqlParameter parameterCulture = new SqlParameter("@Culture", SqlDbType.NVarChar, 10);
            parameterCulture.Value = culture;
            myCommand.Parameters.Add(parameterCulture);

            // The Bit type turns bitValue into 1 or 0 on the server side.
            SqlParameter parameterAuthStatus = new SqlParameter("@AuthStatus", SqlDbType.Bit);
            parameterAuthStatus.Value = bitValue;
            myCommand.Parameters.Add(parameterAuthStatus);

            SqlParameter parameterCategory = new SqlParameter("@Category", SqlDbType.NVarChar, 50);
            parameterCategory.Value = category;
            myCommand.Parameters.Add(parameterCategory);

            SqlParameter parameterVisibleFrom = new SqlParameter("@VisibleFrom", SqlDbType.DateTime, 8);
            parameterVisibleFrom.Value = visibleFrom;
            myCommand.Parameters.Add(parameterVisibleFrom);

            // Execute the command
            myConnection.Open();
            try
            {
                myCommand.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                myConnection.Close();
            }

            // The same output-parameter rule applies as in the obsolete overload: a NULL @ItemID
            // makes this cast throw.
            return (int)parameterItemID.Value;
		}

		public void UpdateAnnouncement(int moduleId, int itemId, string userName, string title,
									   DateTime expireDate, string description, string culture, 
									   string moreLink, string mobileMoreLink, 
                                       string category, DateTime visibleFrom)
		{
			if(userName.Length < 1)
				userName = "unknown";

			// Connect to the database
			SqlConnection myConnection = Connections.Portal;
			SqlCommand myCommand = new SqlCommand("UpdateAnnouncement", myConnection);
			myCommand.CommandType = CommandType.StoredProcedure;

			// Add Parameters to SPROC
			SqlParameter parameterItemId = new SqlParameter("@ItemID", SqlDbType.Int, 4);
			parameterItemId.Value = itemId;
			myCommand.Parameters.Add(parameterItemId);

			SqlParameter parameterTitle = new SqlParameter("@Title", SqlDbType.NVarChar, 150);
			parameterTitle.Value = title;
			myCommand.Parameters.Add(parameterTitle);

			SqlParameter parameterMoreLink = new SqlParameter("@MoreLink", SqlDbType.NVarChar, 150);
			parameterMoreLink.Value = moreLink;
			myCommand.Parameters.Add(parameterMoreLink);

			SqlParameter parameterMobileMoreLink = new SqlParameter("@MobileMoreLink", SqlDbType.NVarChar, 150);
			parameterMobileMoreLink.Value = mobileMoreLink;
			myCommand.Parameters.Add(parameterMobileMoreLink);

			SqlParameter parameterExpireDate = new SqlParameter("@ExpireDate", SqlDbType.DateTime, 8);
			parameterExpireDate.Value = expireDate;
			myCommand.Parameters.Add(parameterExpireDate);

			SqlParameter parameterDescription = new SqlParameter("@Description", SqlDbType.NVarChar, 2000);
			parameterDescription.Value = description;
			myCommand.Parameters.Add(parameterDescription);

            SqlParameter parameterCulture = new SqlParameter("@Culture", SqlDbType.NVarChar, 10);
            parameterCulture.Value = culture;
            myCommand.Parameters.Add(parameterCulture);

            SqlParameter parameterCategory = new SqlParameter("@Category", SqlDbType.NVarChar, 50);
            parameterCategory.Value = category;
            myCommand.Parameters.Add(parameterCategory);

            SqlParameter parameterVisibleFrom = new SqlParameter("@VisibleFrom", SqlDbType.DateTime, 8);
            parameterVisibleFrom.Value = visibleFrom;
            myCommand.Parameters.Add(parameterVisibleFrom);

			// Execute the command
			myConnection.Open();
			try {
				myCommand.ExecuteNonQuery();
			}
			catch(Exception e) {
				throw e;
			}
			finally {
				myConnection.Close();
			}
		}

       [Obsolete("Method is no longer supported, use UpdateAnnouncement(int, int, string, string, DateTime, string, string, string, string, string, DateTime) instead.")]
		public void UpdateAnnouncement(int moduleId, int itemId, string userName, string title,
									   DateTime expireDate, string description, string culture,
									   string moreLink, string mobileMoreLink, 
									   bool bitValue, string category, DateTime visibleFrom)
		{
			if(userName.Length < 1)
				userName = "unknown";

			// Connect to the database
			SqlConnection myConnection = Connections.Portal;
			SqlCommand myCommand = new SqlCommand("UpdateAnnouncement", myConnection);
			myCommand.CommandType = CommandType.StoredProcedure;

			// Add Parameters to SPROC
			SqlParameter parameterItemId = new SqlParameter("@ItemID", SqlDbType.Int, 4);
			parameterItemId.Value = itemId;
			myCommand.Parameters.Add(parameterItemId);

			SqlParameter parameterTitle = new SqlParameter("@Title", SqlDbType.NVarChar, 150);
			parameterTitle.Value = title;
			myCommand.Parameters.Add(parameterTitle);

			SqlParameter parameterMoreLink = new SqlParameter("@MoreLink", SqlDbType.NVarChar, 150);
			parameterMoreLink.Value = moreLink;
			myCommand.Parameters.Add(parameterMoreLink);

			SqlParameter parameterMobileMoreLink = new SqlParameter("@MobileMoreLink", SqlDbType.NVarChar, 150);
			parameterMobileMoreLink.Value = mobileMoreLink;
			myCommand.Parameters.Add(parameterMobileMoreLink);

			SqlParameter parameterExpireDate = new SqlParameter("@ExpireDate", SqlDbType.DateTime, 8);
			parameterExpireDate.Value = expireDate;
			myCommand.Parameters.Add(parameterExpireDate);

			SqlParameter parameterDescription = new SqlParameter("@Description", SqlDbType.NVarChar, 2000);
			parameterDescription.Value = description;
			myCommand.Parameters.Add(parameterDescription);

            SqlParameter parameterAuthStatus = new SqlParameter("@AuthStatus", SqlDbType.Bit);
            parameterAuthStatus.Value = bitValue;
            myCommand.Parameters.Add(parameterAuthStatus);
            
			SqlParameter parameterCulture = new SqlParameter("@Culture", SqlDbType.NVarChar, 10);
			parameterCulture.Value = culture;
			myCommand.Parameters.Add(parameterCulture);

            SqlParameter parameterCategory = new SqlParameter("@Category", SqlDbType.NVarChar, 50);
            parameterCategory.Value = category;
            myCommand.Parameters.Add(parameterCategory);

            SqlParameter parameterVisibleFrom = new SqlParameter("@VisibleFrom", SqlDbType.DateTime, 8);
            parameterVisibleFrom.Value = visibleFrom;
            myCommand.Parameters.Add(parameterVisibleFrom);

			// Execute the command
			myConnection.Open();
			try {
				myCommand.ExecuteNonQuery();
			}
			catch(Exception e) {
				throw e;
			}
			finally {
				myConnection.Close();
			}
		}

		public void UpdateAnnouncement(int moduleId, int itemId, bool bitValue)
		{
		    // Connect to the database
		    SqlConnection myConnection = Connections.Portal;
		    SqlCommand myCommand = new SqlCommand("QuickUpdateAnnouncement", myConnection);
		    myCommand.CommandType = CommandType.StoredProcedure;

		    // Add Parameters to SPROC
		    SqlParameter parameterItemId = new SqlParameter("@ItemID", SqlDbType.Int, 4);
		    parameterItemId.Value = itemId;
		    myCommand.Parameters.Add(parameterItemId);

		    SqlParameter parameterAuthStatus = new SqlParameter("@AuthStatus", SqlDbType.Bit);
		    parameterAuthStatus.Value = bitValue;
		    myCommand.Parameters.Add(parameterAuthStatus);

		    // Execute the command
		    myConnection.Open();
		    try {
		    	myCommand.ExecuteNonQuery();
		    }
		    catch(Exception e) {
		    	throw e;
		    }
		    finally {
		    	myConnection.Close();
		    }
		}
		
		/// <summary>
		/// Passes searchText unchanged to the procedure, without escaping or splitting. Text longer
		/// than 1000 characters is cut to 1000 by the parameter size.
		/// </summary>
		public DataSet GetAnnouncementsByFulltext(int moduleId, string searchText)
		{
		    SqlConnection myConnection = Connections.Portal;
		    SqlDataAdapter myCommand = new SqlDataAdapter("GetAnnouncementsByFulltext", myConnection);
		    myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;

		    SqlParameter parameterModuleId = new SqlParameter("@ModuleID", SqlDbType.Int, 4);
		    parameterModuleId.Value = moduleId;
		    myCommand.SelectCommand.Parameters.Add(parameterModuleId);

		    SqlParameter parameterSearchText = new SqlParameter("@SearchText", SqlDbType.NVarChar, 1000);
		    parameterSearchText.Value = searchText;
		    myCommand.SelectCommand.Parameters.Add(parameterSearchText);

		    DataSet ds = new DataSet(); 
		    myCommand.Fill(ds);
		    return ds;
		}
		
		/// <summary>
		/// Takes the same parameters as GetAnnouncementsByFulltext but calls the _MSDE procedure
		/// instead. Choosing between the two is left to the caller.
		/// </summary>
		public DataSet GetAnnouncementsByFulltext_MSDE(int moduleId, string searchText)
		{
		   	SqlConnection myConnection = Connections.Portal;
		   	SqlDataAdapter myCommand = new SqlDataAdapter("GetAnnouncementsByFulltext_MSDE", myConnection);
		   	myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;

		   	SqlParameter parameterModuleId = new SqlParameter("@ModuleID", SqlDbType.Int, 4);
		   	parameterModuleId.Value = moduleId;
		   	myCommand.SelectCommand.Parameters.Add(parameterModuleId);

		   	SqlParameter parameterSearchText = new SqlParameter("@SearchText", SqlDbType.NVarChar, 1000);
		   	parameterSearchText.Value = searchText;
		   	myCommand.SelectCommand.Parameters.Add(parameterSearchText);

		   DataSet ds = new DataSet(); 
		   myCommand.Fill(ds);
		   return ds;
		}
		
		public DataSet GetAnnouncementsByFulltext(int moduleId, string searchText, bool authorizedRequests)
		{
		   SqlConnection myConnection = Connections.Portal;
		   SqlDataAdapter myCommand = new SqlDataAdapter("GetAnnouncementsByFulltext", myConnection);
		   myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;

		   SqlParameter parameterModuleId = new SqlParameter("@ModuleID", SqlDbType.Int, 4);
		   parameterModuleId.Value = moduleId;
		   myCommand.SelectCommand.Parameters.Add(parameterModuleId);

		   SqlParameter parameterSearchText = new SqlParameter("@SearchText", SqlDbType.NVarChar, 1000);
		   parameterSearchText.Value = searchText;
		   myCommand.SelectCommand.Parameters.Add(parameterSearchText);

		   SqlParameter parameterAuthRequest = new SqlParameter("@AuthRequest", SqlDbType.Bit);
		   parameterAuthRequest.Value = authorizedRequests;
		   myCommand.SelectCommand.Parameters.Add(parameterAuthRequest);

		   DataSet ds = new DataSet(); 
		   myCommand.Fill(ds);
		   return ds;
		}
		
		/// <summary>
		/// The _MSDE counterpart of the three-argument search, sending the same three parameters to
		/// GetAnnouncementsByFulltext_MSDE.
		/// </summary>
		public DataSet GetAnnouncementsByFulltext_MSDE(int moduleId, string searchText, bool authorizedRequests)
		{
		   SqlConnection myConnection = Connections.Portal;
		   SqlDataAdapter myCommand = new SqlDataAdapter("GetAnnouncementsByFulltext_MSDE", myConnection);
		   myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;

		   SqlParameter parameterModuleId = new SqlParameter("@ModuleID", SqlDbType.Int, 4);
		   parameterModuleId.Value = moduleId;
		   myCommand.SelectCommand.Parameters.Add(parameterModuleId);

		   SqlParameter parameterSearchText = new SqlParameter("@SearchText", SqlDbType.NVarChar, 1000);
		   parameterSearchText.Value = searchText;
		   myCommand.SelectCommand.Parameters.Add(parameterSearchText);

		   SqlParameter parameterAuthRequest = new SqlParameter("@AuthRequest", SqlDbType.Bit);
		   parameterAuthRequest.Value = authorizedRequests;
		   myCommand.SelectCommand.Parameters.Add(parameterAuthRequest);

		   DataSet ds = new DataSet(); 
		   myCommand.Fill(ds);
		   return ds;
		}
	}
}

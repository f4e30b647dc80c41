/*
 * Wraps the events module's stored procedures in ADO.NET calls against the connection returned by
 * Connections.Portal. Each method builds a SqlCommand or SqlDataAdapter, marks it as a stored
 * procedure and adds typed parameters. It then fills a DataSet or DataTable, returns a reader, or
 * executes the procedure and reads back output parameters. Adapter-based reads let Fill open and
 * close the connection, and the insert and full-update methods open it and close it in a finally.
 * The overloads that take a SqlConnection leave opening and closing to the caller.
 * GetChangedEvents also drops rows the current user's roles do not allow before returning them.
 */
namespace ASPNetPortal
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using Ixleria.Torlafen.Contacts.Support;

	/// <summary>
	/// The EventsDB object is used by the Events module.
	/// It exposes methods used to query and update event data.
	/// </summary>
	public class EventsDB
	{
        public DataSet GetEvents(int moduleId, string cultureName)
        {
            throw new Exception("This method is not assumed to be called because it is not currently used.");
        }

		public int GetTopOrder(int moduleId, string cultureName) {
			SqlConnection myConnection = Connections.Portal;

            // ExecuteNonQuery needs an open connection, unlike the adapter-based readers below,
            // whose Fill opens and closes it itself.
            myConnection.Open();

            // Create Instance of Connection and Command Object
            SqlCommand myCommand = new SqlCommand("GetTopOrderEvents", myConnection);

            // Mark the Command as a SPROC
            myCommand.CommandType = CommandType.StoredProcedure;

            // Any negative moduleId, such as -1, leaves @ModuleID off the call entirely instead of
            // sending a value.
            if (moduleId > -1)
            {
                // Add Parameters to SPROC
                SqlParameter paramModuleId = new SqlParameter("@ModuleID", SqlDbType.Int);
                paramModuleId.Value = moduleId;
                myCommand.Parameters.Add(paramModuleId);
            }

            // An empty cultureName leaves @Culture off the call; a null one throws
            // NullReferenceException on Length before any query runs.
            if (cultureName.Length > 0) {
                SqlParameter paramCultureName = new SqlParameter("@Culture", SqlDbType.NVarChar);
                paramCultureName.Value = cultureName;
                myCommand.Parameters.Add(paramCultureName);
            }

			SqlParameter paramTopOrder = new SqlParameter("@TopOrder", SqlDbType.Int);
			// Output-only, so nothing is sent for it; the procedure's value can be read from the
			// parameter only after ExecuteNonQuery returns.
			paramTopOrder.Direction = ParameterDirection.Output;
			myCommand.Parameters.Add(paramTopOrder);
			myCommand.ExecuteNonQuery();
			try {
				// If the procedure leaves @TopOrder unset, Value is DBNull, ToString gives an
				// empty string, int.Parse throws FormatException and the catch returns 0; a
				// returned 7 comes back as 7. The finally closes the connection on both paths.
				return int.Parse(paramTopOrder.Value.ToString());
			}
			catch { return 0;}
			finally { myConnection.Close();	}
		}

		/// <summary>
		/// Returns the GetAllEvents rows for a module and culture, using the same omit-when-absent
		/// rules for both as GetTopOrder.
		/// </summary>
		public DataSet GetAllEvents(int moduleId, string cultureName)
		{
			// Create Instance of Connection and Command Object
			SqlConnection myConnection = Connections.Portal;
			// The adapter's SelectCommand carries the procedure name; Fill opens the closed
			// connection and closes it again when done, so no explicit Open or Close is needed
			// here.
			SqlDataAdapter myCommand = new SqlDataAdapter("GetAllEvents", myConnection);

			// Mark the Command as a SPROC
			myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;

			if (moduleId > -1)
			{
				// Add Parameters to SPROC
				SqlParameter paramModuleId = new SqlParameter("@ModuleID", SqlDbType.Int);
				paramModuleId.Value = moduleId;
				myCommand.SelectCommand.Parameters.Add(paramModuleId);
			}

            if (cultureName.Length > 0) {
                SqlParameter paramCultureName = new SqlParameter("@Culture", SqlDbType.NVarChar);
                paramCultureName.Value = cultureName;
                myCommand.SelectCommand.Parameters.Add(paramCultureName);
            }

			DataSet myDataSet = new DataSet();
			// Fill adds one table per result set, named Table, Table1 and so on in the order the
			// procedure returns them.
			myCommand.Fill(myDataSet);
			return myDataSet;
		}

		public DataSet GetAllEventsByDate( int moduleId, string cultureName, bool checkNumberOfDisplayedEvents) {

			SqlConnection myConnection = Connections.Portal;
			SqlDataAdapter myCommand = new SqlDataAdapter("GetAllEventsByDate", myConnection);

			myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;

			if (moduleId > -1)
			{
				SqlParameter paramModuleId = new SqlParameter("@ModuleID", SqlDbType.Int);
				paramModuleId.Value = moduleId;
				myCommand.SelectCommand.Parameters.Add(paramModuleId);
			}

            if (cultureName.Length > 0) {
                SqlParameter paramCultureName = new SqlParameter("@Culture", SqlDbType.NVarChar);
                paramCultureName.Value = cultureName;
                myCommand.SelectCommand.Parameters.Add(paramCultureName);
            }

			// Unlike the module and culture, this bit is sent on every call, true as 1 and false
			// as 0.
			SqlParameter paramCheckDisplayed = new SqlParameter("@CheckNumberOfDisplayedEvents", SqlDbType.Bit);
			paramCheckDisplayed.Value = checkNumberOfDisplayedEvents;
			myCommand.SelectCommand.Parameters.Add(paramCheckDisplayed);

			DataSet myDataSet = new DataSet();
			myCommand.Fill(myDataSet);

			return myDataSet;	
		}

		public DataSet GetAllEventsByDate(int moduleId, string cultureName, bool checkNumberOfDisplayedEvents, bool eventsState) {

			SqlConnection myConnection = Connections.Portal;
			SqlDataAdapter myCommand = new SqlDataAdapter("GetAllEventsByDate", myConnection);

			myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;

			if (moduleId > -1)
			{
				SqlParameter paramModuleId = new SqlParameter("@ModuleID", SqlDbType.Int);
				paramModuleId.Value = moduleId;
				myCommand.SelectCommand.Parameters.Add(paramModuleId);
			}

            if (cultureName.Length > 0) {
                SqlParameter paramCultureName = new SqlParameter("@Culture", SqlDbType.NVarChar);
                paramCultureName.Value = cultureName;
                myCommand.SelectCommand.Parameters.Add(paramCultureName);
            }

			SqlParameter paramCheckDisplayed = new SqlParameter("@CheckNumberOfDisplayedEvents", SqlDbType.Bit);
			paramCheckDisplayed.Value = checkNumberOfDisplayedEvents;
			myCommand.SelectCommand.Parameters.Add(paramCheckDisplayed);

			// Only this overload sends @AuthStatus; the three-argument one leaves it off.
			SqlParameter paramEventsStatus = new SqlParameter("@AuthStatus", SqlDbType.Bit);
			paramEventsStatus.Value = eventsState;
			myCommand.SelectCommand.Parameters.Add(paramEventsStatus);

			DataSet myDataSet = new DataSet();
			myCommand.Fill(myDataSet);

			return myDataSet;	
		}

		/// <summary>
		/// Returns the GetAllTabEvents rows for one tab id; no module or culture filter is sent.
		/// </summary>
		public DataSet GetAllTabEvents(int tabid) {

			SqlConnection myConnection = Connections.Portal;
			SqlDataAdapter myCommand = new SqlDataAdapter("GetAllTabEvents", myConnection);

			myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;
			SqlParameter paramTabId = new SqlParameter("@TabId", SqlDbType.Int, 4);
			paramTabId.Value = tabid;
			myCommand.SelectCommand.Parameters.Add(paramTabId);

			DataSet myDataSet = new DataSet();
			myCommand.Fill(myDataSet);

			return myDataSet;	
		}
        
        public DataSet GetEvents(int moduleId, bool bitValue, string cultureName)
        {
            throw new Exception("This method is not assumed to be called because it is not currently used.");
        }

        /// <summary>
        /// Returns an open reader over the GetSingleEvent result. Both parameters are sent on every
        /// call, so an empty cultureName reaches the procedure as an empty value instead of being
        /// left off.
        /// </summary>
        public SqlDataReader GetSingleEvent(int itemId, string cultureName)
		{
			// Create Instance of Connection and Command Object
			SqlConnection myConnection = Connections.Portal;
            SqlCommand myCommand = new SqlCommand("GetSingleEvent", myConnection);

            // Mark the Command as a SPROC
            myCommand.CommandType = CommandType.StoredProcedure;

            // Add Parameters to SPROC
            SqlParameter paramItemId = new SqlParameter("@ItemId", SqlDbType.Int, 4);
            paramItemId.Value = itemId;
            myCommand.Parameters.Add(paramItemId);

            SqlParameter paramCultureName = new SqlParameter("@Culture", SqlDbType.NVarChar, 10);
            paramCultureName.Value = cultureName;
            myCommand.Parameters.Add(paramCultureName);
 
            // Execute the command
            myConnection.Open();
            // CloseConnection ties the connection to the reader: the caller must close or dispose
            // the reader, which then closes the connection, and the connection stays open until
            // that happens.
            SqlDataReader result = myCommand.ExecuteReader(CommandBehavior.CloseConnection);

			// Return the datareader 
			return result;
		}

		/// <summary>
		/// Variant for callers that already hold a connection, for instance to run several commands
		/// on it. The connection must already be open, because ExecuteReader does not open it.
		/// </summary>
		public SqlDataReader GetSingleEvent(SqlConnection myConnection, int itemId, string cultureName)
		{
			SqlCommand myCommand = new SqlCommand("GetSingleEvent", myConnection);

			// Mark the Command as a SPROC
			myCommand.CommandType = CommandType.StoredProcedure;

            // Add Parameters to SPROC
            SqlParameter paramItemId = new SqlParameter("@ItemId", SqlDbType.Int, 4);
            paramItemId.Value = itemId;
            myCommand.Parameters.Add(paramItemId);

            SqlParameter paramCultureName = new SqlParameter("@Culture", SqlDbType.NVarChar, 10);
            paramCultureName.Value = cultureName;
            myCommand.Parameters.Add(paramCultureName);

			// With the default behaviour, closing the reader leaves myConnection open, so the
			// caller still owns and closes it. While this reader is open, other commands on the
			// same connection fail unless multiple active result sets are enabled.
			return myCommand.ExecuteReader();
		}

		/// <summary>
		/// Deletes one event by id through DeleteEvent, opening the connection just before the call
		/// and closing it right after.
		/// </summary>
		public void DeleteEvent(int itemID)
		{
			SqlConnection myConnection = Connections.Portal;
			SqlCommand myCommand = new SqlCommand("DeleteEvent", myConnection);
			myCommand.CommandType = CommandType.StoredProcedure;
            
			SqlParameter paramItemID = new SqlParameter("@ItemID", SqlDbType.Int, 4);
			paramItemID.Value = itemID;
			myCommand.Parameters.Add(paramItemID);

			myConnection.Open();
			myCommand.ExecuteNonQuery();
			myConnection.Close();

		}

	
		public int AddEvent(int moduleId, int itemId, string userName, string title, Ixleria.Torlafen.Contacts.Support.NullableDateTime expireDate, 
			string description, string wherewhen, string category, string cultureName, NullableDateTime visibleFrom)
		{
			// Create Instance of Connection and Command Object
			if (userName.Length < 1) userName = "unknown";
			SqlConnection myConnection = Connections.Portal;
            SqlCommand myCommand = new SqlCommand("AddEvent", myConnection);

            // Mark the Command as a SPROC
            myCommand.CommandType = CommandType.StoredProcedure;

            // Add Parameters to SPROC
            SqlParameter paramItemId = new SqlParameter("@ItemID", SqlDbType.Int, 4);
            // Output-only: nothing is sent for @ItemID, and the procedure fills it during
            // ExecuteNonQuery.
            paramItemId.Direction = ParameterDirection.Output;
            myCommand.Parameters.Add(paramItemId);

			SqlParameter paramModuleId = new SqlParameter("@ModuleID", SqlDbType.Int, 4);
			paramModuleId.Value = moduleId;
			myCommand.Parameters.Add(paramModuleId);

			SqlParameter paramTitle = new SqlParameter("@Title", SqlDbType.NVarChar, 100);
			paramTitle.Value = title;
			myCommand.Parameters.Add(paramTitle);

			SqlParameter paramWhereWhen = new SqlParameter("@WhereWhen", SqlDbType.NVarChar, 100);
			paramWhereWhen.Value = wherewhen;
			myCommand.Parameters.Add(paramWhereWhen);
            
			// A null expireDate leaves @ExpireDate off the call instead of sending a database
			// null.
			if (!expireDate.IsNull)
			{
				SqlParameter paramExpireDate = new SqlParameter("@ExpireDate", SqlDbType.DateTime, 8);
				paramExpireDate.Value = expireDate.GetDateTime;
				myCommand.Parameters.Add(paramExpireDate);
			}

			// NText carries the description with no size set here, unlike the sized NVarChar
			// fields around it.
			SqlParameter paramDescription = new SqlParameter("@Description", SqlDbType.NText);
			paramDescription.Value = description;
			myCommand.Parameters.Add(paramDescription);

			SqlParameter paramCategory = new SqlParameter("@Category", SqlDbType.NVarChar, 50);
			paramCategory.Value = category;
			myCommand.Parameters.Add(paramCategory);
			
			SqlParameter paramCultureName = new SqlParameter("@Culture", SqlDbType.NVarChar, 10);
			paramCultureName.Value = cultureName;
			myCommand.Parameters.Add(paramCultureName);
						
            // Same rule as the expiry date: a null visibleFrom omits @VisibleFrom.
            if (!visibleFrom.IsNull) {
				SqlParameter paramVisibleFrom = new SqlParameter("@VisibleFrom", SqlDbType.DateTime, 8);
				paramVisibleFrom.Value = visibleFrom.GetDateTime;
				myCommand.Parameters.Add(paramVisibleFrom);
               }
			// Execute the command
			myConnection.Open();
			// The finally closes the connection whether ExecuteNonQuery succeeds or throws, and
			// any exception still reaches the caller.
			try
			{			
				myCommand.ExecuteNonQuery();			
			}
			catch(Exception e) 
			{
				throw(e);
			}
			finally {
				// The id is read after this block, once the connection is closed; output values
				// stay on the parameter object, so closing first does not lose them. If the
				// procedure leaves @ItemID unset, Value is DBNull and the cast to int throws
				// InvalidCastException.
				myConnection.Close();
			}

			// Return the value generated by the sproc
			return (int)paramItemId.Value;
			

		}

		public int AddEvent(int moduleId, int itemId, string userName, string title, Ixleria.Torlafen.Contacts.Support.NullableDateTime expireDate, 
			string description, string wherewhen, bool bitValue, string category, string cultureName, NullableDateTime visibleFrom)
		{
			// Create Instance of Connection and Command Object
			if (userName.Length < 1) userName = "unknown";
			SqlConnection myConnection = Connections.Portal;
			SqlCommand myCommand = new SqlCommand("AddEvent", myConnection);

			// Mark the Command as a SPROC
			myCommand.CommandType = CommandType.StoredProcedure;

			// Add Parameters to SPROC
			SqlParameter paramItemId = new SqlParameter("@ItemID", SqlDbType.Int, 4);
			paramItemId.Direction = ParameterDirection.Output;
			myCommand.Parameters.Add(paramItemId);
			
			SqlParameter paramModuleId = new SqlParameter("@ModuleID", SqlDbType.Int, 4);
			paramModuleId.Value = moduleId;
			myCommand.Parameters.Add(paramModuleId);

			SqlParameter paramTitle = new SqlParameter("@Title", SqlDbType.NVarChar, 100);
			paramTitle.Value = title;
			myCommand.Parameters.Add(paramTitle);

			SqlParameter paramWhereWhen = new SqlParameter("@WhereWhen", SqlDbType.NVarChar, 100);
			paramWhereWhen.Value = wherewhen;
			myCommand.Parameters.Add(paramWhereWhen);
            
			if (!expireDate.IsNull)
			{
				SqlParameter paramExpireDate = new SqlParameter("@ExpireDate", SqlDbType.DateTime, 8);
				paramExpireDate.Value = expireDate.GetDateTime;
				myCommand.Parameters.Add(paramExpireDate);
			}

			SqlParameter paramDescription = new SqlParameter("@Description", SqlDbType.NText);
			paramDescription.Value = description;
			myCommand.Parameters.Add(paramDescription);

			// This is the only parameter the overload adds; the other AddEvent never sends
			// @AuthStatus.
			SqlParameter paramAuthStatus = new SqlParameter("@AuthStatus", SqlDbType.Bit);
			paramAuthStatus.Value = bitValue;
			myCommand.Parameters.Add(paramAuthStatus);

			SqlParameter paramCategory = new SqlParameter("@Category", SqlDbType.NVarChar, 50);
			paramCategory.Value = category;
			myCommand.Parameters.Add(paramCategory);
			
			SqlParameter paramCultureName = new SqlParameter("@Culture", SqlDbType.NVarChar, 10);
			paramCultureName.Value = cultureName;
			myCommand.Parameters.Add(paramCultureName);
			
            if (!visibleFrom.IsNull) {
				SqlParameter paramVisibleFrom = new SqlParameter("@VisibleFrom", SqlDbType.DateTime, 8);
				paramVisibleFrom.Value = visibleFrom.GetDateTime;
				myCommand.Parameters.Add(paramVisibleFrom);
				}
			// Execute the command
			myConnection.Open();
			try
			{			
				myCommand.ExecuteNonQuery();			
			}
			catch(Exception e) 
			{
				throw(e);
			}
			finally {
				// As in the first AddEvent, the @ItemID output is read after this close and is
				// cast straight to int.
				myConnection.Close();
			}
		
			// Return the value generated by the sproc
			return (int)paramItemId.Value;
		}
		
		public int UpdateEvent(int moduleId, int itemId, string userName, string title, Ixleria.Torlafen.Contacts.Support.NullableDateTime expireDate, 
			string description, string wherewhen, string category, string cultureName, 
			NullableDateTime visibleFrom, string Icon, short LinkType, string LinkString, int order)
		{
			// Create Instance of Connection and Command Object
			if (userName.Length < 1) userName = "unknown";
			SqlConnection myConnection = Connections.Portal;
			SqlCommand myCommand = new SqlCommand("UpdateEvent", myConnection);

			// Mark the Command as a SPROC
			myCommand.CommandType = CommandType.StoredProcedure;

			// Add Parameters to SPROC
			SqlParameter paramItemId = new SqlParameter("@ItemID", SqlDbType.Int, 4);
			// InputOutput: itemId goes in to select the row, and whatever value the parameter
			// holds afterwards is what the method returns.
			paramItemId.Direction = ParameterDirection.InputOutput;
			paramItemId.Value = itemId;
			myCommand.Parameters.Add(paramItemId);
			
			SqlParameter paramModuleId = new SqlParameter("@ModuleID", SqlDbType.Int, 4);
			paramModuleId.Value = moduleId;
			myCommand.Parameters.Add(paramModuleId);

			// @OrderInList is sent on every call, so the caller must always pass an order value,
			// even when only other fields change.
			SqlParameter paramOrder = new SqlParameter("@OrderInList", SqlDbType.Int, 4);
			paramOrder.Value = order;
			myCommand.Parameters.Add(paramOrder);


			SqlParameter paramTitle = new SqlParameter("@Title", SqlDbType.NVarChar, 100);
			paramTitle.Value = title;
			myCommand.Parameters.Add(paramTitle);

			SqlParameter paramWhereWhen = new SqlParameter("@WhereWhen", SqlDbType.NVarChar, 100);
			paramWhereWhen.Value = wherewhen;
			myCommand.Parameters.Add(paramWhereWhen);
            
			if (!expireDate.IsNull)
			{
				SqlParameter paramExpireDate = new SqlParameter("@ExpireDate", SqlDbType.DateTime, 8);
				paramExpireDate.Value = expireDate.GetDateTime;
				myCommand.Parameters.Add(paramExpireDate);
			}

			SqlParameter paramDescription = new SqlParameter("@Description", SqlDbType.NText);
			paramDescription.Value = description;
			myCommand.Parameters.Add(paramDescription);

			SqlParameter paramCategory = new SqlParameter("@Category", SqlDbType.NVarChar, 50);
			paramCategory.Value = category;
			myCommand.Parameters.Add(paramCategory);
			
			SqlParameter paramCultureName = new SqlParameter("@Culture", SqlDbType.NVarChar, 10);
			paramCultureName.Value = cultureName;
			myCommand.Parameters.Add(paramCultureName);

			// Icon and LinkString go as VarChar, not NVarChar like the other text fields; LinkType
			// goes as SmallInt, matching its short argument.
			SqlParameter paramIcon = new SqlParameter("@icon", SqlDbType.VarChar, 100);
			paramIcon.Value = Icon;
			myCommand.Parameters.Add(paramIcon);

			SqlParameter paramType = new SqlParameter("@linkType", SqlDbType.SmallInt);
			paramType.Value = LinkType;
			myCommand.Parameters.Add(paramType);

			SqlParameter paramString = new SqlParameter("@linkString", SqlDbType.VarChar, 2048);
			paramString.Value = LinkString;
			myCommand.Parameters.Add(paramString);

			// A null visibleFrom omits @VisibleFrom, as in AddEvent.
			if (!visibleFrom.IsNull) {
				SqlParameter paramVisibleFrom = new SqlParameter("@VisibleFrom", SqlDbType.DateTime, 8);
				paramVisibleFrom.Value = visibleFrom.GetDateTime;
				myCommand.Parameters.Add(paramVisibleFrom);
				}			
			// Execute the command
			myConnection.Open();
			try
			{			
				myCommand.ExecuteNonQuery();			
			}
			catch(Exception e) 
			{
				throw(e);
			}
			finally {
				// The connection is closed whether or not the update throws, and the returned id
				// is read only after this.
				myConnection.Close();
			}

			// Return the value generated by the sproc
			return (int)paramItemId.Value;
		}

		public int UpdateEvent(int moduleId, int itemId, string userName, string title, Ixleria.Torlafen.Contacts.Support.NullableDateTime expireDate, 
			string description, string wherewhen, bool bitValue, string category, string cultureName, 
			NullableDateTime visibleFrom, string Icon, short LinkType, string LinkString, int order)
		{
			// Create Instance of Connection and Command Object
			if (userName.Length < 1) userName = "unknown";
			SqlConnection myConnection = Connections.Portal;
			SqlCommand myCommand = new SqlCommand("UpdateEvent", myConnection);

			// Mark the Command as a SPROC
			myCommand.CommandType = CommandType.StoredProcedure;

			// Add Parameters to SPROC
			SqlParameter paramItemId = new SqlParameter("@ItemID", SqlDbType.Int, 4);
			paramItemId.Direction = ParameterDirection.InputOutput;
			paramItemId.Value = itemId;
			myCommand.Parameters.Add(paramItemId);
			
			SqlParameter paramModuleId = new SqlParameter("@ModuleID", SqlDbType.Int, 4);
			paramModuleId.Value = moduleId;
			myCommand.Parameters.Add(paramModuleId);

			SqlParameter paramOrder = new SqlParameter("@OrderInList", SqlDbType.Int, 4);
			paramOrder.Value = order;
			myCommand.Parameters.Add(paramOrder);


			SqlParameter paramTitle = new SqlParameter("@Title", SqlDbType.NVarChar, 100);
			paramTitle.Value = title;
			myCommand.Parameters.Add(paramTitle);

			SqlParameter paramWhereWhen = new SqlParameter("@WhereWhen", SqlDbType.NVarChar, 100);
			paramWhereWhen.Value = wherewhen;
			myCommand.Parameters.Add(paramWhereWhen);
            
			if (!expireDate.IsNull)
			{
				SqlParameter paramExpireDate = new SqlParameter("@ExpireDate", SqlDbType.DateTime, 8);
				paramExpireDate.Value = expireDate.GetDateTime;
				myCommand.Parameters.Add(paramExpireDate);
			}

			SqlParameter paramDescription = new SqlParameter("@Description", SqlDbType.NText);
			paramDescription.Value = description;
			myCommand.Parameters.Add(paramDescription);

			// The only parameter this overload adds over the other full UpdateEvent.
			SqlParameter paramAuthStatus = new SqlParameter("@AuthStatus", SqlDbType.Bit);
			paramAuthStatus.Value = bitValue;
			myCommand.Parameters.Add(paramAuthStatus);

			SqlParameter paramCategory = new SqlParameter("@Category", SqlDbType.NVarChar, 50);
			paramCategory.Value = category;
			myCommand.Parameters.Add(paramCategory);
			
			SqlParameter paramCultureName = new SqlParameter("@Culture", SqlDbType.NVarChar, 10);
			paramCultureName.Value = cultureName;
			myCommand.Parameters.Add(paramCultureName);

			SqlParameter paramIcon = new SqlParameter("@icon", SqlDbType.VarChar, 100);
			paramIcon.Value = Icon;
			myCommand.Parameters.Add(paramIcon);

			SqlParameter paramType = new SqlParameter("@linkType", SqlDbType.SmallInt);
			paramType.Value = LinkType;
			myCommand.Parameters.Add(paramType);

			SqlParameter paramString = new SqlParameter("@linkString",SqlDbType.VarChar,2048);
			paramString.Value = LinkString;
			myCommand.Parameters.Add(paramString);

			if (!visibleFrom.IsNull) {
				SqlParameter paramVisibleFrom = new SqlParameter("@VisibleFrom", SqlDbType.DateTime, 8);
				paramVisibleFrom.Value = visibleFrom.GetDateTime;
				myCommand.Parameters.Add(paramVisibleFrom);
				}
			// Execute the command
			myConnection.Open();
			try
			{			
				myCommand.ExecuteNonQuery();			
			}
			catch(Exception e) 
			{
				throw(e);
			}
			finally {
				myConnection.Close();
			}
		
			// Return the value generated by the sproc
			return (int)paramItemId.Value;
		}

		public void UpdateEvent(int moduleId, int itemId, bool bitValue)
		{
			// Create Instance of Connection and Command Object
			SqlConnection myConnection = Connections.Portal;
			SqlCommand myCommand = new SqlCommand("QuickUpdateEvent", myConnection);

			// Mark the Command as a SPROC
			myCommand.CommandType = CommandType.StoredProcedure;

			// Add Parameters to SPROC
			SqlParameter paramItemId = new SqlParameter("@ItemID", SqlDbType.Int, 4);
			paramItemId.Value = itemId;
			myCommand.Parameters.Add(paramItemId);

			SqlParameter paramAuthStatus = new SqlParameter("@AuthStatus", SqlDbType.Bit);
			paramAuthStatus.Value = bitValue;
			myCommand.Parameters.Add(paramAuthStatus);

			// Execute the command
			myConnection.Open();
			myCommand.ExecuteNonQuery();
			myConnection.Close();
		}



        
		/// <summary>
		/// Updates only the description through UpdateEventDesc, on a connection the caller has
		/// already opened and will close. It is told apart from the title overload below only by
		/// argument order: int before string here.
		/// </summary>
		public void UpdateEvent(SqlConnection myConnection, int itemId, string desc)
		{
			SqlCommand myCommand = new SqlCommand("UpdateEventDesc", myConnection);

			myCommand.CommandType = CommandType.StoredProcedure;
			SqlParameter paramItemId = new SqlParameter("@ItemID", SqlDbType.Int, 4);
			paramItemId.Value = itemId;
			myCommand.Parameters.Add(paramItemId);

			SqlParameter paramDesc = new SqlParameter("@Desc", SqlDbType.NText);
			paramDesc.Value = desc;
			myCommand.Parameters.Add(paramDesc);

			// Exceptions pass straight to the caller, who still owns the connection.
			myCommand.ExecuteNonQuery();
		}

		public void UpdateEvent(SqlConnection myConnection, string Title, int itemId)
		{
			SqlCommand myCommand = new SqlCommand("UpdateEventTitle", myConnection);

			myCommand.CommandType = CommandType.StoredProcedure;
			SqlParameter paramItemId = new SqlParameter("@ItemID", SqlDbType.Int, 4);
			paramItemId.Value = itemId;
			myCommand.Parameters.Add(paramItemId);

			SqlParameter paramTitle = new SqlParameter("@Title", SqlDbType.NVarChar, 150);
			paramTitle.Value = Title;
			myCommand.Parameters.Add(paramTitle);

			myCommand.ExecuteNonQuery();
		}

        ////		Fulltext Search Integration
		public DataSet GetEventsByFulltext(int moduleId, string searchText, string cultureName)
		{
			// Runs the GetEventsByFulltext search for one module. Module id, search text and
			// culture are all sent on every call, so a -1 module or an empty culture reaches the
			// procedure as a value rather than being left off.
			SqlConnection myConnection = Connections.Portal;
			SqlDataAdapter myCommand = new SqlDataAdapter("GetEventsByFulltext", myConnection);
			myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;
	
			SqlParameter paramModuleId = new SqlParameter("@ModuleID", SqlDbType.Int, 4);
			paramModuleId.Value = moduleId;
			myCommand.SelectCommand.Parameters.Add(paramModuleId);
			
			SqlParameter paramSearch = new SqlParameter("@SearchText", SqlDbType.NVarChar, 1000);
			paramSearch.Value = searchText;
			myCommand.SelectCommand.Parameters.Add(paramSearch);

			SqlParameter paramCultureName = new SqlParameter("@Culture", SqlDbType.NVarChar, 10);
			paramCultureName.Value = cultureName;
			myCommand.SelectCommand.Parameters.Add(paramCultureName);
			
			DataSet myDataSet = new DataSet();
			myCommand.Fill(myDataSet);
				
			return myDataSet;
		
		}

        /// <summary>
        /// Static: lists changed events from GetEventsChanges for the session's culture, then
        /// removes the rows the current user's roles do not allow.
        /// </summary>
        public static DataTable GetChangedEvents(NullableDateTime from, NullableDateTime since)
        {
            SqlCommand myCommand = new SqlCommand("GetEventsChanges", Connections.Portal);
            myCommand.CommandType = CommandType.StoredProcedure;
            // The adapter wraps myCommand itself, so parameters added to myCommand after this line
            // still reach Fill.
            SqlDataAdapter myAdapter = new SqlDataAdapter(myCommand);
            // Each date bound is optional and is sent only when it is neither null nor
            // NullableDateTime.Null.
            if (from != null && from != NullableDateTime.Null)
            {
                SqlParameter paramFrom = new SqlParameter("@From", SqlDbType.DateTime);
                // .Date drops the time of day, so a from value of 14:30 on some day is sent as
                // 00:00 on that day.
                paramFrom.Value = from.GetDateTime.Date;
                myCommand.Parameters.Add(paramFrom);

            }
            if (since != null && since != NullableDateTime.Null)
            {
                SqlParameter paramSince = new SqlParameter("@Since", SqlDbType.DateTime);
                paramSince.Value = since.GetDateTime.Date;
                myCommand.Parameters.Add(paramSince);
            }
            SqlParameter paramCultureChanges = new SqlParameter("@Culture", SqlDbType.NVarChar, 10);
            // The culture comes from CulturesDB.SetCultureInfoFromSession rather than from an
            // argument, which ties this static method to the current session.
            paramCultureChanges.Value = CulturesDB.SetCultureInfoFromSession().Name;
            myCommand.Parameters.Add(paramCultureChanges);
            DataTable resultTable = new DataTable();
            // Fill accepts changes as it loads, so the rows start Unchanged; the Delete calls
            // below rely on that state.
            myAdapter.Fill(resultTable);
			
			//Check authentication
            if(resultTable.Rows.Count > 0)
            {
                // Column values are read per row: Convert.ToString turns a DBNull role column into
                // an empty string, while a DBNull AuthorizedRequest makes Convert.ToBoolean throw
                // InvalidCastException.
                foreach(DataRow resultRow in resultTable.Rows)
                {
                    string ModuleAuthorizedRoles = Convert.ToString(resultRow["ModuleAuthorizedRoles"]);
                    string ModuleDefAccessRoles = Convert.ToString(resultRow["ModuleDefAccessRoles"]);
                    string ModuleAccessRoles = Convert.ToString(resultRow["ModuleAccessRoles"]);
                    string TabAccessRoles = Convert.ToString(resultRow["TabAccessRoles"]);
                    bool authorizedRequest = Convert.ToBoolean(resultRow["AuthorizedRequest"]);
                    
					// Each role string is checked against the current user through
					// PortalSecurity.IsInRoles.
					bool tabRoles = PortalSecurity.IsInRoles(TabAccessRoles);
                    bool moduleRoles = PortalSecurity.IsInRoles(ModuleAccessRoles);
                    bool adminRoles = PortalSecurity.IsInRoles(ModuleDefAccessRoles);
                    bool authorizedRoles = PortalSecurity.IsInRoles(ModuleAuthorizedRoles);
					
					// A row is kept outright if the user passes the tab, module-definition or
					// authorized-roles check. Inside this branch authorizedRoles is false, so the
					// row survives only if AuthorizedRequest and module access are both true. For
					// example, with tab, admin and authorized all false and module true,
					// AuthorizedRequest true keeps the row and false deletes it.
					if ((!tabRoles) && (!adminRoles) && (!authorizedRoles))
					{
						if(( authorizedRoles || authorizedRequest) && moduleRoles)
						{}
						else
						{
							// Delete on an Unchanged row only marks it Deleted and leaves it in
							// Rows, so the foreach is not disturbed.
							resultRow.Delete();
						}
					}
				}
				// AcceptChanges removes the rows marked Deleted, so the returned table holds only
				// the visible rows and no pending changes.
				resultTable.AcceptChanges();
			}
            return resultTable;
        }

        public DataSet GetEventsByFulltext(int moduleId, string searchText, bool authorizedRequests, string cultureName)
        {
            SqlConnection myConnection = Connections.Portal;
            SqlDataAdapter myCommand = new SqlDataAdapter("GetEventsByFulltext", myConnection);
            myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;
	
            SqlParameter paramModuleId = new SqlParameter("@ModuleID", SqlDbType.Int, 4);
            paramModuleId.Value = moduleId;
            myCommand.SelectCommand.Parameters.Add(paramModuleId);
			
            SqlParameter paramSearch = new SqlParameter("@SearchText", SqlDbType.NVarChar, 1000);
            paramSearch.Value = searchText;
            myCommand.SelectCommand.Parameters.Add(paramSearch);

			SqlParameter paramAuthorizedRequests = new SqlParameter("@AuthRequest", SqlDbType.Bit);
			paramAuthorizedRequests.Value = authorizedRequests;
			myCommand.SelectCommand.Parameters.Add(paramAuthorizedRequests);

            SqlParameter paramCultureName = new SqlParameter("@Culture", SqlDbType.NVarChar, 10);
            paramCultureName.Value = cultureName;
            myCommand.SelectCommand.Parameters.Add(paramCultureName);

            DataSet myDataSet = new DataSet();
			myCommand.Fill(myDataSet);
			return myDataSet;
        }
        
        /// <summary>
        /// Takes the same parameters as the three-argument GetEventsByFulltext but calls
        /// GetEventsByFulltext_MSDE, so callers choose the procedure by method name.
        /// </summary>
        public DataSet GetEventsByFulltext_MSDE(int moduleId, string searchText, string cultureName) {
			SqlConnection myConnection = Connections.Portal;
			SqlDataAdapter myCommand = new SqlDataAdapter("GetEventsByFulltext_MSDE", myConnection);
			myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;
	
			SqlParameter paramModuleId = new SqlParameter("@ModuleID", SqlDbType.Int, 4);
			paramModuleId.Value = moduleId;
			myCommand.SelectCommand.Parameters.Add(paramModuleId);
			
			SqlParameter paramSearch = new SqlParameter("@SearchText", SqlDbType.NVarChar, 1000);
			paramSearch.Value = searchText;
			myCommand.SelectCommand.Parameters.Add(paramSearch);

			SqlParameter paramCultureName = new SqlParameter("@Culture", SqlDbType.NVarChar, 10);
			paramCultureName.Value = cultureName;
			myCommand.SelectCommand.Parameters.Add(paramCultureName);
			
			DataSet myDataSet = new DataSet();
			myCommand.Fill(myDataSet);
				
			return myDataSet;		
		}

		public DataSet GetEventsByFulltext_MSDE(int moduleId, string searchText, bool authorizedRequests, string cultureName) {
			SqlConnection myConnection = Connections.Portal;
			SqlDataAdapter myCommand = new SqlDataAdapter("GetEventsByFulltext_MSDE", myConnection);
			myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;
	
			SqlParameter paramModuleId = new SqlParameter("@ModuleID", SqlDbType.Int, 4);
			paramModuleId.Value = moduleId;
			myCommand.SelectCommand.Parameters.Add(paramModuleId);
			
			SqlParameter paramSearch = new SqlParameter("@SearchText", SqlDbType.NVarChar, 1000);
			paramSearch.Value = searchText;
			myCommand.SelectCommand.Parameters.Add(paramSearch);

			SqlParameter paramAuthorizedRequests = new SqlParameter("@AuthRequest", SqlDbType.Bit);
			paramAuthorizedRequests.Value = authorizedRequests;
			myCommand.SelectCommand.Parameters.Add(paramAuthorizedRequests);

			SqlParameter paramCultureName = new SqlParameter("@Culture", SqlDbType.NVarChar, 10);
			paramCultureName.Value = cultureName;
			myCommand.SelectCommand.Parameters.Add(paramCultureName);
			
			DataSet myDataSet = new DataSet();
			myCommand.Fill(myDataSet);
				
			return myDataSet;		
		}
    }
}

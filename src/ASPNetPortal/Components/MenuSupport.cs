/*
 * Wraps the portal's menu stored procedures. Each public method reads the connectionString
 * setting, builds its own SqlConnection and a StoredProcedure command, binds typed parameters and
 * runs it, so the methods share no state and can be called in any order. Reads return one of three
 * things: a filled DataSet, an open SqlDataReader whose connection closes with the reader, or
 * output parameters. A NULL output becomes -1 or an empty string. Methods with many optional
 * fields leave a parameter out entirely when the caller passes -1 or an empty string, so the
 * procedure receives no value for it.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace ASPNetPortal.Components {
	// This class provides all the support for the menu

	public class MenuSupport {

		/// <summary>
		/// Returns every result set GetVirtualRootNodes produces for the menu, one DataTable each.
		/// Fill opens and closes the connection itself, so this method never calls Open or Close.
		/// </summary>
		public DataSet GetVirtualRootNodes(int menuId) {
			string connectionString = Core.ExtendedConfigurationSettings.AppSettings["connectionString"];
			// A new connection is made on every call and is never shared with the other methods.
			SqlConnection myConnection = new SqlConnection(connectionString);
			SqlDataAdapter myCommand = new SqlDataAdapter("GetVirtualRootNodes", myConnection);

			// Without StoredProcedure the name would run as plain SQL text and the @MenuID value
			// would not be passed as the procedure's argument.
			myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;
			
			// Size 4 is the byte width of a SQL int. The same size is used for every int parameter
			// in this class.
			SqlParameter parameterMenuID = new SqlParameter("@MenuID", SqlDbType.Int, 4);
			parameterMenuID.Value = menuId;
			myCommand.SelectCommand.Parameters.Add(parameterMenuID);

			DataSet result = new DataSet();
			myCommand.Fill(result);
			
			return (result);		
		}

		public int GetSelectedRootNodeForSingleMenuInstance(int menuId, int moduleId) {
			string connectionString = Core.ExtendedConfigurationSettings.AppSettings["connectionString"];
			SqlConnection myConnection = new SqlConnection(connectionString);
			SqlCommand myCommand = new SqlCommand("GetSelectedRootNodeForSingleMenuInstance", myConnection);

			myCommand.CommandType = CommandType.StoredProcedure;
			
			SqlParameter parameterMenuID = new SqlParameter("@MenuID", SqlDbType.Int, 4);
			parameterMenuID.Value = menuId;
			myCommand.Parameters.Add(parameterMenuID);
			
			SqlParameter parameterModuleID = new SqlParameter("@ModuleID", SqlDbType.Int, 4);
			parameterModuleID.Value = moduleId;
			myCommand.Parameters.Add(parameterModuleID);

			// Output-only: nothing is sent, and after execution Value holds what the procedure
			// assigned.
			SqlParameter parameterRootNodeID = new SqlParameter("@RootNodeID", SqlDbType.Int, 4);
			parameterRootNodeID.Direction = ParameterDirection.Output;
			myCommand.Parameters.Add(parameterRootNodeID);

			// Output values are only filled in once ExecuteNonQuery has completed, so the DBNull
			// check below has to come after it.
			myConnection.Open();
			myCommand.ExecuteNonQuery();
			myConnection.Close();
			
			// A SQL NULL output arrives as DBNull, not null. The int cast below would throw on
			// DBNull, which is why this check comes first.
			if (parameterRootNodeID.Value is DBNull)
				return -1;
			else
				return (int)parameterRootNodeID.Value;		
		}

		public bool SaveMenuSettings(int menuId, int moduleId, string culture) {
			string connectionString = Core.ExtendedConfigurationSettings.AppSettings["connectionString"];
			SqlConnection myConnection = new SqlConnection(connectionString);
			SqlCommand myCommand = new SqlCommand("SaveMenuSettings", myConnection);

			myCommand.CommandType = CommandType.StoredProcedure;
			
			SqlParameter parameterMenuID = new SqlParameter("@MenuID", SqlDbType.Int, 4);
			parameterMenuID.Value = menuId;
			myCommand.Parameters.Add(parameterMenuID);
			
			SqlParameter parameterModuleID = new SqlParameter("@ModuleID", SqlDbType.Int, 4);
			parameterModuleID.Value = moduleId;
			myCommand.Parameters.Add(parameterModuleID);

			// Culture is declared as NVarChar(10), enough for names such as en-US.
			SqlParameter parameterCulture = new SqlParameter("@Culture", SqlDbType.NVarChar, 10);
			parameterCulture.Value = culture;
			myCommand.Parameters.Add(parameterCulture);

			SqlParameter parameterMenuAssignmentFounded = new SqlParameter("@MenuAssignmentFounded", SqlDbType.Bit);
			parameterMenuAssignmentFounded.Direction = ParameterDirection.Output;
			myCommand.Parameters.Add(parameterMenuAssignmentFounded);
			
			myConnection.Open();
			myCommand.ExecuteNonQuery();
			myConnection.Close();
			
			// There is no DBNull check here, so the procedure must assign the bit.
			// Convert.ToBoolean turns 1 into true and 0 into false.
			return Convert.ToBoolean(parameterMenuAssignmentFounded.Value);
		}
		
		/// <summary>
		/// Stores rootNodeId for the menu and module pair. The argument order is moduleId then
		/// menuId, the reverse of GetSelectedRootNodeForSingleMenuInstance. Parameters are bound by
		/// name, so only the caller's argument order matters.
		/// </summary>
		public void SaveMenuSettingsWithRootNode(int moduleId, int menuId, int rootNodeId) {
			string connectionString = Core.ExtendedConfigurationSettings.AppSettings["connectionString"];
			SqlConnection myConnection = new SqlConnection(connectionString);
			SqlCommand myCommand = new SqlCommand("SaveMenuSettingsWithRootNode", myConnection);

			myCommand.CommandType = CommandType.StoredProcedure;
			
			SqlParameter parameterPageID = new SqlParameter("@MenuID", SqlDbType.Int, 4);
			parameterPageID.Value = menuId;
			myCommand.Parameters.Add(parameterPageID);
			
			SqlParameter parameterModuleID = new SqlParameter("@ModuleID", SqlDbType.Int, 4);
			parameterModuleID.Value = moduleId;
			myCommand.Parameters.Add(parameterModuleID);

			SqlParameter parameterRootNodeID = new SqlParameter("@RootNodeID", SqlDbType.Int, 4);
			parameterRootNodeID.Value = rootNodeId;
			myCommand.Parameters.Add(parameterRootNodeID);

			myConnection.Open();
			myCommand.ExecuteNonQuery();
			myConnection.Close();
		}
		
		/// <summary>
		/// Passes the module and menu pair to DeleteMenuSettings. Nothing is returned, so callers
		/// cannot tell from here whether any row matched.
		/// </summary>
		public void DeleteMenuSettings(int moduleId, int menuId) {
			string connectionString = Core.ExtendedConfigurationSettings.AppSettings["connectionString"];
			SqlConnection myConnection = new SqlConnection(connectionString);
			SqlCommand myCommand = new SqlCommand("DeleteMenuSettings", myConnection);

			myCommand.CommandType = CommandType.StoredProcedure;
			
			SqlParameter parameterModuleID = new SqlParameter("@ModuleID", SqlDbType.Int, 4);
			parameterModuleID.Value = moduleId;
			myCommand.Parameters.Add(parameterModuleID);

			SqlParameter parameterMenuID = new SqlParameter("@MenuID", SqlDbType.Int, 4);
			parameterMenuID.Value = menuId;
			myCommand.Parameters.Add(parameterMenuID);

			myConnection.Open();
			myCommand.ExecuteNonQuery();
			myConnection.Close();
		}
		
		/// <summary>
		/// Takes moduleId then menuId, like DeleteMenuSettings, but calls
		/// DeleteRootNodeForMenuInstance. Which rows are removed is decided by that procedure.
		/// </summary>
		public void DeleteRootNodeForMenuInstance(int moduleId, int menuId) {
			string connectionString = Core.ExtendedConfigurationSettings.AppSettings["connectionString"];
			SqlConnection myConnection = new SqlConnection(connectionString);
			SqlCommand myCommand = new SqlCommand("DeleteRootNodeForMenuInstance", myConnection);

			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterModuleID = new SqlParameter("@ModuleID", SqlDbType.Int, 4);
			parameterModuleID.Value = moduleId;
			myCommand.Parameters.Add(parameterModuleID);

			SqlParameter parameterMenuID = new SqlParameter("@MenuID", SqlDbType.Int, 4);
			parameterMenuID.Value = menuId;
			myCommand.Parameters.Add(parameterMenuID);

			myConnection.Open();
			myCommand.ExecuteNonQuery();
			myConnection.Close();
		}
		
		/// <summary>
		/// Parameterless query. The DataSet holds whatever result sets GetMenuNames returns, and
		/// Fill manages the connection.
		/// </summary>
		public DataSet GetMenuNames() {
			string connectionString = Core.ExtendedConfigurationSettings.AppSettings["connectionString"];
			SqlConnection myConnection = new SqlConnection(connectionString);
			SqlDataAdapter myCommand = new SqlDataAdapter("GetMenuNames", myConnection);

			myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;
			
			DataSet result = new DataSet();
			myCommand.Fill(result);
			
			return (result);		
		}

		public int GetMenuIdForSingleMenuInstance(int moduleId, string culture) {
			string connectionString = Core.ExtendedConfigurationSettings.AppSettings["connectionString"];
			SqlConnection myConnection = new SqlConnection(connectionString);
			SqlCommand myCommand = new SqlCommand("GetMenuIdForSingleMenuInstance", myConnection);

			myCommand.CommandType = CommandType.StoredProcedure;
			
			SqlParameter parameterModuleID = new SqlParameter("@ModuleID", SqlDbType.Int, 4);
			parameterModuleID.Value = moduleId;
			myCommand.Parameters.Add(parameterModuleID);

			SqlParameter parameterCulture = new SqlParameter("@Culture", SqlDbType.NVarChar, 10);
			parameterCulture.Value = culture;
			myCommand.Parameters.Add(parameterCulture);

			SqlParameter parameterMenuID = new SqlParameter("@MenuID", SqlDbType.Int, 4);
			parameterMenuID.Direction = ParameterDirection.Output;
			myCommand.Parameters.Add(parameterMenuID);

			myConnection.Open();
			myCommand.ExecuteNonQuery();
			myConnection.Close();
			
			if (parameterMenuID.Value is DBNull)
				return -1;
			else
				return (int)parameterMenuID.Value;		
		}

		/// <summary>
		/// menuId, name and culture are sent on every call. The three remaining fields are optional
		/// and are added only when they carry a value; otherwise the procedure gets no argument for
		/// them.
		/// </summary>
		public void AddMenu(string name, int menuId, string culture, int trimLength, string rootNodeStyle, string childNodesStyle) {
			string connectionString = Core.ExtendedConfigurationSettings.AppSettings["connectionString"];
			SqlConnection myConnection = new SqlConnection(connectionString);
			SqlCommand myCommand = new SqlCommand("AddMenu", myConnection);

			myCommand.CommandType = CommandType.StoredProcedure;
			
			// Menu ID
			SqlParameter parameterMenuID = new SqlParameter("@MenuID", SqlDbType.Int, 4);
			parameterMenuID.Value = menuId;
			myCommand.Parameters.Add(parameterMenuID);

			// Name
			SqlParameter parameterName = new SqlParameter("@Name", SqlDbType.NVarChar, 100);
			parameterName.Value = name;
			myCommand.Parameters.Add(parameterName);

			// Culture
			SqlParameter parameterCulture = new SqlParameter("@Culture", SqlDbType.NVarChar, 10);
			parameterCulture.Value = culture;
			myCommand.Parameters.Add(parameterCulture);

			// NodesTrimLength
			if (trimLength > -1) {
				SqlParameter parameterTrimLength = new SqlParameter("@NodesTrimLength", SqlDbType.Int, 4);
				parameterTrimLength.Value = trimLength;
				myCommand.Parameters.Add(parameterTrimLength);
			}
				
			// RootNodeStyle
			if (rootNodeStyle.Length > 0) {
				SqlParameter paramterRootNodeStyle = new SqlParameter("@RootNodeStyle", SqlDbType.NVarChar, 1000);
				paramterRootNodeStyle.Value = rootNodeStyle;
				myCommand.Parameters.Add(paramterRootNodeStyle);
			}

			// ChildNodesStyle
			if (childNodesStyle.Length > 0) {
				SqlParameter parameterChildNodesStyle = new SqlParameter("@ChildNodesStyle", SqlDbType.NVarChar, 1000);
				parameterChildNodesStyle.Value = childNodesStyle;
				myCommand.Parameters.Add(parameterChildNodesStyle);
			}

			myConnection.Open();
			myCommand.ExecuteNonQuery();
			myConnection.Close();
		}

		/// <summary>
		/// Returns the rows that GetMenuAssignmentsForMenuModuleInstance yields for one module
		/// instance. As with the other DataSet methods, Fill opens and closes the connection.
		/// </summary>
		public DataSet GetMenuAssignmentsForMenuModuleInstance(int moduleId) {
			string connectionString = Core.ExtendedConfigurationSettings.AppSettings["connectionString"];
			SqlConnection myConnection = new SqlConnection(connectionString);
			SqlDataAdapter myCommand = new SqlDataAdapter("GetMenuAssignmentsForMenuModuleInstance", myConnection);

			myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;
			
			// ModuleID
			SqlParameter parameterModuleID = new SqlParameter("@ModuleID", SqlDbType.Int, 4);
			parameterModuleID.Value = moduleId;
			myCommand.SelectCommand.Parameters.Add(parameterModuleID);
			
			DataSet result = new DataSet();
			myCommand.Fill(result);
			
			return (result);		
		}

		/// <summary>
		/// Same DataSet pattern, keyed by tab id rather than by menu or module id.
		/// </summary>
		public DataSet GetMenuForTab(int tabId) {
			string connectionString = Core.ExtendedConfigurationSettings.AppSettings["connectionString"];
			SqlConnection myConnection = new SqlConnection(connectionString);
			SqlDataAdapter myCommand = new SqlDataAdapter("GetMenuForTab", myConnection);

			myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;
			
			// TabID
			SqlParameter parameterTabID = new SqlParameter("@TabID", SqlDbType.Int, 4);
			parameterTabID.Value = tabId;
			myCommand.SelectCommand.Parameters.Add(parameterTabID);
			
			DataSet result = new DataSet();
			myCommand.Fill(result);
			
			return (result);		
		}
		
		public string GetMenuNameByMenuId(int menuId) {
			string connectionString = Core.ExtendedConfigurationSettings.AppSettings["connectionString"];
			SqlConnection myConnection = new SqlConnection(connectionString);
			SqlCommand myCommand = new SqlCommand("GetMenuNameByMenuId", myConnection);

			myCommand.CommandType = CommandType.StoredProcedure;
			
			// MenuID
			SqlParameter parameterMenuID = new SqlParameter("@MenuID", SqlDbType.Int, 4);
			parameterMenuID.Value = menuId;
			myCommand.Parameters.Add(parameterMenuID);
			
			// Name
			SqlParameter paramaterName = new SqlParameter("@Name", SqlDbType.NVarChar, 50);
			paramaterName.Direction = ParameterDirection.Output;
			myCommand.Parameters.Add(paramaterName);
			
			myConnection.Open();
			myCommand.ExecuteNonQuery();
			myConnection.Close();
			
			if (paramaterName.Value is DBNull)
				return "";
			else
				return (paramaterName.Value.ToString());
		}	

		public string GetCultureByMenuId(int menuId) {
			string connectionString = Core.ExtendedConfigurationSettings.AppSettings["connectionString"];
			SqlConnection myConnection = new SqlConnection(connectionString);
			SqlCommand myCommand = new SqlCommand("GetCultureByMenuId", myConnection);

			myCommand.CommandType = CommandType.StoredProcedure;
			
			// MenuID
			SqlParameter parameterMenuID = new SqlParameter("@MenuID", SqlDbType.Int, 4);
			parameterMenuID.Value = menuId;
			myCommand.Parameters.Add(parameterMenuID);
			
			// Culture
			SqlParameter parameterCulture = new SqlParameter("@Culture", SqlDbType.NVarChar, 10);
			parameterCulture.Direction = ParameterDirection.Output;
			myCommand.Parameters.Add(parameterCulture);
			
			myConnection.Open();
			myCommand.ExecuteNonQuery();
			myConnection.Close();
			
			if (parameterCulture.Value is DBNull)
				return "";
			else
				return (parameterCulture.Value.ToString());
		}	

		/// <summary>
		/// Returns an open reader. CloseConnection makes closing the reader also close its
		/// connection, so the caller owns the reader and must close or dispose it, or the
		/// connection stays open.
		/// </summary>
		public SqlDataReader GetMenuAttributes(int menuId) {
			string connectionString = Core.ExtendedConfigurationSettings.AppSettings["connectionString"];
			SqlConnection myConnection = new SqlConnection(connectionString);
			SqlCommand myCommand = new SqlCommand("GetMenuAttributes", myConnection);

			myCommand.CommandType = CommandType.StoredProcedure;

			// MenuID
			SqlParameter parameterMenuID = new SqlParameter("@MenuID", SqlDbType.Int, 4);
			parameterMenuID.Value = menuId;
			myCommand.Parameters.Add(parameterMenuID);

			myConnection.Open();
			SqlDataReader result = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
			
			return (result);		
		}

		/// <summary>
		/// Reader over GetMenuNodeDeleteProperties for one node. The same ownership rule applies as
		/// for GetMenuAttributes.
		/// </summary>
		public SqlDataReader GetMenuNodeDeleteProperties(int nodeId) {
			string connectionString = Core.ExtendedConfigurationSettings.AppSettings["connectionString"];
			SqlConnection myConnection = new SqlConnection(connectionString);
			SqlCommand myCommand = new SqlCommand("GetMenuNodeDeleteProperties", myConnection);

			myCommand.CommandType = CommandType.StoredProcedure;

			// NodeId
			SqlParameter parameterNodeId = new SqlParameter("@NodeId", SqlDbType.Int, 4);
			parameterNodeId.Value = nodeId;
			myCommand.Parameters.Add(parameterNodeId);
			
			myConnection.Open();
			SqlDataReader result = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
			
			return (result);		
		}

		public void MoveNodeUp(int nodeId) {
			string connectionString = Core.ExtendedConfigurationSettings.AppSettings["connectionString"];
			SqlConnection myConnection = new SqlConnection(connectionString);
			SqlCommand myCommand = new SqlCommand("SwapMenuNodesUp", myConnection);

			myCommand.CommandType = CommandType.StoredProcedure;

			// NodeId
			SqlParameter parameterNodeId = new SqlParameter("@ClickedNodeID", SqlDbType.Int, 4);
			parameterNodeId.Value = nodeId;
			myCommand.Parameters.Add(parameterNodeId);

			myConnection.Open();

			// The finally block closes the connection even when the procedure raises an error, and
			// that exception still reaches the caller.
			try {
				myCommand.ExecuteNonQuery();
			}
			finally {
				myConnection.Close();
			}
		}

		public void MoveNodeDown(int nodeId) {
			string connectionString = Core.ExtendedConfigurationSettings.AppSettings["connectionString"];
			SqlConnection myConnection = new SqlConnection(connectionString);
			SqlCommand myCommand = new SqlCommand("SwapMenuNodesDown", myConnection);

			myCommand.CommandType = CommandType.StoredProcedure;

			// NodeId
			SqlParameter parameterNodeId = new SqlParameter("@ClickedNodeID", SqlDbType.Int, 4);
			parameterNodeId.Value = nodeId;
			myCommand.Parameters.Add(parameterNodeId);

			myConnection.Open();

			try {
				myCommand.ExecuteNonQuery();
			}
			finally {
				myConnection.Close();
			}
		}

		public void DeleteMenuNode(int nodeId) {
			string connectionString = Core.ExtendedConfigurationSettings.AppSettings["connectionString"];
			SqlConnection myConnection = new SqlConnection(connectionString);
			SqlCommand myCommand = new SqlCommand("DeleteMenuNode", myConnection);

			myCommand.CommandType = CommandType.StoredProcedure;

			// NodeId
			SqlParameter parameterNodeId = new SqlParameter("@NodeID", SqlDbType.Int, 4);
			parameterNodeId.Value = nodeId;
			myCommand.Parameters.Add(parameterNodeId);

			myConnection.Open();

			try {
				myCommand.ExecuteNonQuery();
			}
			finally {
				myConnection.Close();
			}
		}
		
		/// <summary>
		/// Inserts a node and returns the first column of the first row the procedure selects,
		/// converted to int. If the procedure selects no row, ExecuteScalar returns null and
		/// Convert.ToInt32 turns that into 0.
		/// </summary>
		public int AddMenuNode(int menuId, string name, int tabId, bool container, string url, int parentId, string desktopSource,
							   string authRoles, string mngRoles, string target, int moduleId, int subMenuId, int urlTargetID) {
			// Reads the connection string through System.Configuration.ConfigurationSettings, not
			// Core.ExtendedConfigurationSettings as most methods here do, so the connectionString
			// key must be present in that source too.
			string connectionString = System.Configuration.ConfigurationSettings.AppSettings["connectionString"];

			SqlConnection myConnection = new SqlConnection(connectionString);
			SqlCommand myCommand = new SqlCommand("AddMenuNode", myConnection);

			myCommand.CommandType = CommandType.StoredProcedure;
			
			// MenuID param
			SqlParameter parameterMenuID = new SqlParameter("@MenuID", SqlDbType.Int, 4);					
			parameterMenuID.Value = menuId;
			myCommand.Parameters.Add(parameterMenuID);

			// Name param
			SqlParameter parameterName = new SqlParameter("@Name", SqlDbType.NVarChar, 50);
			parameterName.Value = name;
			myCommand.Parameters.Add(parameterName);

			// TabID param
			if (tabId > -1) {
				SqlParameter parameterTabID = new SqlParameter("@TabID", SqlDbType.Int, 4);
				parameterTabID.Value = tabId;
				myCommand.Parameters.Add(parameterTabID);
			}

			// Container param
			SqlParameter parameterContainer = new SqlParameter("@Container", SqlDbType.Bit);
			parameterContainer.Value = container;
			myCommand.Parameters.Add(parameterContainer);

			// Url param
			if (url.Length > 0) {
				SqlParameter parameterUrl = new SqlParameter("@Url", SqlDbType.NVarChar, 100);
				parameterUrl.Value = url;
				myCommand.Parameters.Add(parameterUrl);
			}

			// ParentID param
			if (parentId > -1) {
				SqlParameter parameterParentID = new SqlParameter("@ParentID", SqlDbType.Int, 4);
				parameterParentID.Value = parentId;						
				myCommand.Parameters.Add(parameterParentID);
			}

			// DesktopSource param
			if (desktopSource.Length > 0) {
				SqlParameter parameterDesktopSource = new SqlParameter("@DesktopSource", SqlDbType.NVarChar, 256);
				parameterDesktopSource.Value = desktopSource;
				myCommand.Parameters.Add(parameterDesktopSource);
			}

			// AuthorizedRoleNames param
			if (authRoles.Length > 0) { 
				SqlParameter parameterAuthorizedRoles = new SqlParameter("@AuthRoles", SqlDbType.NVarChar, 256);
				parameterAuthorizedRoles.Value = authRoles;
				myCommand.Parameters.Add(parameterAuthorizedRoles);
			}

			// ManageRoles param
			if (mngRoles.Length > 0) { 
				SqlParameter parameterManageRoles = new SqlParameter("@MngRoles", SqlDbType.NVarChar, 256);
				parameterManageRoles.Value = mngRoles;
				myCommand.Parameters.Add(parameterManageRoles);
			}

			// Target param
			if (target.Length > 0) { 
				SqlParameter parameterTarget = new SqlParameter("@Target", SqlDbType.NVarChar, 10);
				parameterTarget.Value = target;
				myCommand.Parameters.Add(parameterTarget);
			}

			// ModuleID
			if (moduleId > -1) { 
				SqlParameter parameterModuleID = new SqlParameter("@ModuleID", SqlDbType.Int, 4);
				parameterModuleID.Value = moduleId;
				myCommand.Parameters.Add(parameterModuleID);
			}


			// SubMenuID
			if (subMenuId > -1) { 
				SqlParameter parameterSubMenuID = new SqlParameter("@SubMenuID", SqlDbType.Int, 4);
				parameterSubMenuID.Value = subMenuId;
				myCommand.Parameters.Add(parameterSubMenuID);
			}

			// URLTargetID param
			SqlParameter parameterURLTargetID = new SqlParameter("@URLTargetID", SqlDbType.Int, 4);
			parameterURLTargetID.Value = urlTargetID;
			myCommand.Parameters.Add(parameterURLTargetID);

			myConnection.Open();

			try {
				return (Convert.ToInt32(myCommand.ExecuteScalar()));
			}
			catch (Exception ex) {
				throw (ex);
			}

			finally {
				// Runs after the scalar has been converted, so the connection is closed whether
				// the call succeeds or fails.
				myConnection.Close();
			}
		}

		/// <summary>
		/// Updates the node identified by nodeId under the same optional-parameter rules as
		/// AddMenuNode. No parentId is sent, and the method returns nothing.
		/// </summary>
		public void EditMenuNode(int nodeId, string name, int tabId, bool container, string url, string desktopSource,
							     string authRoles, string mngRoles, string target, int moduleId, int subMenuId, int urlTargetID) {
			// Uses the same System.Configuration source as AddMenuNode, not
			// Core.ExtendedConfigurationSettings.
			string connectionString = System.Configuration.ConfigurationSettings.AppSettings["connectionString"];

			SqlConnection myConnection = new SqlConnection(connectionString);
			SqlCommand myCommand = new SqlCommand("UpdateMenuNode", myConnection);

			myCommand.CommandType = CommandType.StoredProcedure;
			
			// NodeID param
			SqlParameter parameterNodeID = new SqlParameter("@NodeID", SqlDbType.Int, 4);					
			parameterNodeID.Value = nodeId;
			myCommand.Parameters.Add(parameterNodeID);

			// Name param
			SqlParameter parameterName = new SqlParameter("@Name", SqlDbType.NVarChar, 50);
			parameterName.Value = name;
			myCommand.Parameters.Add(parameterName);

			// TabID param
			if (tabId > -1) {
				SqlParameter parameterTabID = new SqlParameter("@TabID", SqlDbType.Int, 4);
				parameterTabID.Value = tabId;
				myCommand.Parameters.Add(parameterTabID);
			}

			// Container param
			SqlParameter parameterContainer = new SqlParameter("@Container", SqlDbType.Bit);
			parameterContainer.Value = container;
			myCommand.Parameters.Add(parameterContainer);

			// Url param
			if (url.Length > 0) {
				SqlParameter parameterUrl = new SqlParameter("@Url", SqlDbType.NVarChar, 100);
				parameterUrl.Value = url;
				myCommand.Parameters.Add(parameterUrl);
			}

			// DesktopSource param
			if (desktopSource.Length > 0) {
				SqlParameter parameterDesktopSource = new SqlParameter("@DesktopSource", SqlDbType.NVarChar, 256);
				parameterDesktopSource.Value = desktopSource;
				myCommand.Parameters.Add(parameterDesktopSource);
			}

			// AuthorizedRoleNames param
			if (authRoles.Length > 0) { 
				SqlParameter parameterAuthorizedRoles = new SqlParameter("@AuthRoles", SqlDbType.NVarChar, 256);
				parameterAuthorizedRoles.Value = authRoles;
				myCommand.Parameters.Add(parameterAuthorizedRoles);
			}

			// ManageRoles param
			if (mngRoles.Length > 0) { 
				SqlParameter parameterManageRoles = new SqlParameter("@MngRoles", SqlDbType.NVarChar, 256);
				parameterManageRoles.Value = mngRoles;
				myCommand.Parameters.Add(parameterManageRoles);
			}

			// Target param
			if (target.Length > 0) { 
				SqlParameter parameterTarget = new SqlParameter("@Target", SqlDbType.NVarChar, 10);
				parameterTarget.Value = target;
				myCommand.Parameters.Add(parameterTarget);
			}

			// ModuleID
			if (moduleId > -1) { 
				SqlParameter parameterModuleID = new SqlParameter("@ModuleID", SqlDbType.Int, 4);
				parameterModuleID.Value = moduleId;
				myCommand.Parameters.Add(parameterModuleID);
			}


			// SubMenuID
			if (subMenuId > -1) { 
				SqlParameter parameterSubMenuID = new SqlParameter("@SubMenuID", SqlDbType.Int, 4);
				parameterSubMenuID.Value = subMenuId;
				myCommand.Parameters.Add(parameterSubMenuID);
			}
			
			// URLTargetID param
			SqlParameter parameterURLTargetID = new SqlParameter("@URLTargetID", SqlDbType.Int, 4);
			parameterURLTargetID.Value = urlTargetID;
			myCommand.Parameters.Add(parameterURLTargetID);

			myConnection.Open();

			try {
				myCommand.ExecuteNonQuery();
			}
			finally {
				myConnection.Close();
			}
		}
		
		/// <summary>
		/// Returns a reader over one node. The caller must close it to release the connection
		/// opened here.
		/// </summary>
		public SqlDataReader GetMenuNode(int nodeId) {
			string connectionString = Core.ExtendedConfigurationSettings.AppSettings["connectionString"];
			SqlConnection myConnection = new SqlConnection(connectionString);
			SqlCommand myCommand = new SqlCommand("GetMenuNode", myConnection);

			myCommand.CommandType = CommandType.StoredProcedure;
			
			SqlParameter parameterNodeID = new SqlParameter("@NodeID", SqlDbType.Int, 4);
			parameterNodeID.Value = nodeId;
			myCommand.Parameters.Add(parameterNodeID);
			
			myConnection.Open();

			SqlDataReader result = myCommand.ExecuteReader(CommandBehavior.CloseConnection);		

			return (result);
		}
		

	} // end MenuSupport
		
} // end ASPNetPortal.Components

/*
 * Reads and edits the portal's menu rows. The read methods run a stored procedure through a
 * SqlDataAdapter and return the filled DataSet. The write methods load the whole Menu table with a
 * plain select and let a SqlCommandBuilder derive insert, update and delete commands from it. They
 * then change rows in memory and send them back with a single Update call. Every method takes its
 * connection from Connections.Portal, and the adapter opens and closes a closed connection around
 * each Fill or Update by itself.
 */
using System;
using System.Data;
using System.Data.SqlClient;


namespace ASPNetPortal
{
	/// <summary>
	/// Summary description for MenuDB.
	/// </summary>
	public class MenuDB
	{
		/// <summary>
		/// The DataSet holds one table per result set that GetMenu returns for the given menu id.
		/// </summary>
		public DataSet GetMenu(int menuId) 
		{
			SqlConnection conn = Connections.Portal;
			
			SqlDataAdapter da = new SqlDataAdapter("GetMenu", conn);
			da.SelectCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterMenuID = new SqlParameter("@MenuID", SqlDbType.Int, 4);
			parameterMenuID.Value = menuId;
			da.SelectCommand.Parameters.Add(parameterMenuID);

			DataSet ds = new DataSet();
			da.Fill(ds);
			return ds;
		}

		public DataSet GetMenuForRootNode(int menuId, int moduleId) 
		{
			SqlConnection conn = Connections.Portal;
			
			// Both ids go to the procedure, which selects the items to return.
			SqlDataAdapter da = new SqlDataAdapter("GetMenuItemsTreeForSelectedRootNode", conn);
			da.SelectCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterMenuID = new SqlParameter("@MenuID", SqlDbType.Int, 4);
			parameterMenuID.Value = menuId;
			da.SelectCommand.Parameters.Add(parameterMenuID);

			SqlParameter parameterModuleID = new SqlParameter("@ModuleID", SqlDbType.Int, 4);
			parameterModuleID.Value = moduleId;
			da.SelectCommand.Parameters.Add(parameterModuleID);

			DataSet ds = new DataSet();
			da.Fill(ds);
			return ds;

		}


		public DataSet GetSubMenuNodes(int menuId, int nodeId) 
		{
			SqlConnection conn = Connections.Portal;
			
			// The menu id and the node id are both passed, so the procedure sees which node's
			// children to return.
			SqlDataAdapter da = new SqlDataAdapter("GetSubMenuNodes", conn);
			da.SelectCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterMenuID = new SqlParameter("@MenuID", SqlDbType.Int, 4);
			parameterMenuID.Value = menuId;
			da.SelectCommand.Parameters.Add(parameterMenuID);

			SqlParameter parameterNodeID = new SqlParameter("@NodeID", SqlDbType.Int, 4);
			parameterNodeID.Value = nodeId;
			da.SelectCommand.Parameters.Add(parameterNodeID);

			DataSet ds = new DataSet();
			da.Fill(ds);
			return ds;
		}

		public DataSet GetModulesForMenu() 
		{
			SqlConnection conn = Connections.Portal;
			// Because the connection is already open before Fill, the adapter leaves it open, so
			// the finally block must close it, including when Fill throws.
			conn.Open();
			SqlDataAdapter da = new SqlDataAdapter ("GetModulesForMenu", conn);
			da.SelectCommand.CommandType = CommandType.StoredProcedure;
			DataSet ds = new DataSet();
			try {
				da.Fill(ds);
			} finally {
				conn.Close();
			}
			return ds;
		}

		public void UpdateMenuItem (int ItemID, string Title, string Url, bool AsContainer) {
			SqlConnection conn = Connections.Portal;
			SqlDataAdapter da = new SqlDataAdapter("Select * From Menu", conn);
			// The builder generates the update, insert and delete commands from the select, which
			// only works if that select returns a key column of Menu.
			SqlCommandBuilder cmd = new SqlCommandBuilder(da);
			DataSet ds = new DataSet();
			da.Fill(ds);
			DataTable dt = ds.Tables[0];
			// The filter becomes text such as "ItemID=7"; if no row matches, indexing [0] throws.
			DataRow dataRow = dt.Select ("ItemID=" + ItemID + "")[0];
			dataRow["DisplayName"] = Title;
			dataRow["Url"] = Url;
			dataRow["AsContainer"] = AsContainer;
			// Update sends only rows whose state changed, here the one modified row.
			da.Update(dt);
		}

		public void AddMenuItem(string Title, string ParentID, string Url) {
			SqlConnection conn = Connections.Portal;
			SqlDataAdapter da = new SqlDataAdapter("Select * From Menu", conn);
			SqlCommandBuilder cmd = new SqlCommandBuilder(da);
			DataSet ds = new DataSet();
			da.Fill(ds);
			DataTable dt = ds.Tables[0];
			DataRow dataRow = dt.NewRow();
			dataRow["DisplayName"] = Title;
			// A null ParentID is written as a database null; any other string is stored as given.
			if (ParentID == null)
				dataRow["ParentID"] = DBNull.Value;
			else
				dataRow["ParentID"] = ParentID;
			dataRow["Url"] = Url;
			dt.Rows.Add (dataRow);
			da.Update (dt);
		}

		public void AddTabMenuItem(string Title, string ParentID, int TabID, bool AsContainter, int MenuId) {
			SqlConnection conn = Connections.Portal;
			SqlDataAdapter da = new SqlDataAdapter("Select * From Menu", conn);
			SqlCommandBuilder cmd = new SqlCommandBuilder(da);
			DataSet ds = new DataSet();
			da.Fill(ds);
			DataTable dt = ds.Tables[0];
			DataRow dataRow = dt.NewRow();
			dataRow["DisplayName"] = Title;
			if (ParentID == null)
				dataRow["ParentID"] = DBNull.Value;
			else
				dataRow["ParentID"] = ParentID;

			dataRow["TabID"] = TabID;
			dataRow["AsContainer"] = AsContainter;
			// The link is built from the tab id, so TabID 12 gives "ShowPage.aspx?TabId=12".
			dataRow["Url"] = "ShowPage.aspx?TabId=" + TabID;
			dataRow["MenuID"] = MenuId; 
			dt.Rows.Add (dataRow);
			da.Update (dt);
		}

		public void AddModuleMenuItem(string Title, string ParentID, int ModuleID, bool AsContainter, int MenuID) {
			SqlConnection conn = Connections.Portal;
			SqlDataAdapter da = new SqlDataAdapter("Select * From Menu", conn);
			SqlCommandBuilder cmd = new SqlCommandBuilder(da);
			DataSet ds = new DataSet();
			da.Fill(ds);
			DataTable dt = ds.Tables[0];
			DataRow dataRow = dt.NewRow();
			dataRow["DisplayName"] = Title;
			
			if (ParentID == null)
				dataRow["ParentID"] = DBNull.Value;
			else
				dataRow["ParentID"] = ParentID;

			dataRow["ModuleID"] = ModuleID;
			dataRow["AsContainer"] = AsContainter; 
			// The link is built from the module id, so ModuleID 5 gives
			// "ShowPage.aspx?ModuleId=5".
			dataRow["Url"] = "ShowPage.aspx?ModuleId=" + ModuleID; 
			dataRow["MenuID"] = MenuID;   
			dt.Rows.Add (dataRow);
			da.Update (dt);
		}

		public void DeleteMenuItem(int ItemID) {
			SqlConnection conn = Connections.Portal;
			SqlDataAdapter da = new SqlDataAdapter("Select * From Menu", conn);
			SqlCommandBuilder cmd = new SqlCommandBuilder(da);
			DataSet ds = new DataSet();
			da.Fill(ds);
			DataTable dt = ds.Tables[0];
			DataRow dataRow = dt.Select("ItemID=" + ItemID + "")[0];
			// Delete only marks the row as deleted, and the following Update issues the DELETE
			// against the table.
			dataRow.Delete();
			da.Update (dt);
		}
	}
}

/*
 * Builds a portal navigation tree and renders it as nested HTML tables. OnPreRender calls
 * createSiteMap, which fills the TreeView in three layers: a first-level node per tab from the
 * module list, an optional node per module, and, for main-menu modules when ShowSiteMapModules is
 * set, the menu items loaded from the database and filtered by role through rightsList. Expand
 * state kept in ViewState under node text is then reapplied. The TreeView itself is hidden and
 * RenderMenu writes its expanded nodes into menuTable. In PortalChooser mode node links call a
 * registered client function that returns the choice to the opener window, and in Menu mode
 * editors get postback links that RaisePostBackEvent handles.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
// System.Web.UI.WebControls (ASP.NET 2.0) has its own TreeView and TreeNode: the IE ones are meant
using TreeView = Microsoft.Web.UI.WebControls.TreeView;
using TreeNode = Microsoft.Web.UI.WebControls.TreeNode;
using TreeNodeCollection = Microsoft.Web.UI.WebControls.TreeNodeCollection;
using System.Configuration;
using Coral.Components;
using ASPNetPortal;
using ASPNetPortal.Components;

namespace ASPNetPortal.DesktopModules
{
	/// <summary>
	///		Summary description for MenuRENDABEX.
	/// </summary>
	public abstract class MenuRENDABEX : PortalModuleControl , IPostBackEventHandler
	{
		/// <summary>
		/// Built again on every request as a model only; OnPreRender hides it and RenderMenu turns
		/// its expanded nodes into table rows.
		/// </summary>
		protected TreeView TreeView;
    protected HtmlTable Warning;
    /// <summary>
    /// Dotted index path, split into segments, of the parent of the last node that
    /// ExpandCollapseTreeView found with a ViewState entry. For a top-level node it holds that
    /// node's own index. SetNodeStateByParentNodeIndex reads it to expand the path down to that
    /// node.
    /// </summary>
    string [] parentNodesIndex = null;
    /// <summary>
    /// ItemID of the selected root node of the menu, or -1 for the whole menu. Rows whose ParentID
    /// equals it are treated as top level and are marked [ROOT] by SetNodeRights.
    /// </summary>
    int rootNodeIndex = -1;
    /// <summary>
    /// Holds one "ItemID=allowed=ParentID" string per menu row, or "ItemID=allowed=[ROOT]" for a
    /// top-level row. Entries are appended in row order, and CheckParentRights walks them.
    /// </summary>
    System.Collections.ArrayList rightsList = new System.Collections.ArrayList();
   
    /// <summary>
    /// Read from the request on every access. bool.Parse throws on a missing or non-boolean value,
    /// and the catch turns that into false.
    /// </summary>
    protected bool ShowSiteMapModules
    {
      get
      {
          bool showSiteMapModules;
			    try
			    {
			      showSiteMapModules = bool.Parse(Request["ShowSiteMapModules"]); 
			    }
			    catch
			    {
			      showSiteMapModules = false; 
			    }
          return showSiteMapModules;
      }
    }

    /// <summary>
    /// Backing field for the sitemap property. The first access fills it from Sitemap.Get and later
    /// accesses reuse it for the rest of this control instance.
    /// </summary>
    TabItemWithModuleItems[] sitemap_ = null;
    protected TabItemWithModuleItems[] sitemap
    {
      get 
      {
        if (sitemap_ == null) sitemap_ = Sitemap.Get; 
        return sitemap_;
      }
    }
    
    /// <summary>
    /// Culture name taken from the session. GetMenuIdForSingleMenuInstance uses it so that each
    /// culture can have its own menu instance.
    /// </summary>
    string ActualCulture = null;

    /// <summary>
    /// The module id comes from the MainMenuModuleID app setting, not from the hosting module.
    /// Convert.ToInt32 of a missing (null) setting gives 0.
    /// </summary>
    public override int ModuleId
    {
      get { return Convert.ToInt32(ConfigurationSettings.AppSettings["MainMenuModuleID"]); }
    }

		protected HyperLink NewMenu;
		/// <summary>
		/// Filled by SetGUIValues from the menu's attribute row. A NULL NodesTrimLength becomes 0.
		/// </summary>
		int trimLength;
		string rootNodeStyle;
		string childNodesStyle;

		/// <summary>
		/// Chooses what the second argument of the client AcceptChoose call carries: the title when
		/// true, the absolute page URL when false. With no ViewState entry, ToString on null throws
		/// and the catch returns the default true.
		/// </summary>
		public bool ReturnPageName
		{
			get
			{
				try
				{
					return bool.Parse(ViewState["returnPageName"].ToString());
				}
        catch(Exception )
				{
					return true;
				}
			}
			set
			{
				ViewState["returnPageName"] = value;
			}
		}

		/// <summary>
		/// Used in PortalChooser mode. When false, tab rows get a "javascript:void(0)" link and the
		/// non-clickable style instead of an AcceptChoose call. Defaults to true when unset.
		/// </summary>
		public bool EnableTabNodes
		{
			get
			{
				try
				{
					return bool.Parse(ViewState["enableTabNodes"].ToString());
				}
				catch
				{
					return true;
				}
			}
			set
			{
				ViewState["enableTabNodes"] = value;
			}
		}

		/// <summary>
		/// When true, each module gets its own node under its tab node, and menu items hang below
		/// it. When false, menu items attach straight to the tab node. Defaults to true.
		/// </summary>
		public bool EnableModuleNodes
		{
			get
			{
				try
				{
					return bool.Parse(ViewState["enableModuleNodes"].ToString());
				}
				catch
				{
					return true;
				}
			}
			set
			{
				ViewState["enableModuleNodes"] = value;
			}
		}


		/// <summary>
		/// When true, createSiteMap groups every portal module by TabId so modules can be listed
		/// below menu items that point to a tab. Defaults to false.
		/// </summary>
		public bool ShowModules
		{
			get
			{
				try
				{
					return bool.Parse(ViewState["showModules"].ToString());
				}
				catch (Exception )
				{
					return false;
				}
			}
			set
			{
				ViewState["showModules"] = value;
			}
		}

    /// <summary>
    /// Example: itemId 7 and tabId 3 give "~/ShowTabs.aspx?tabId=3&amp;chosenMenuItem=7". An itemId
    /// of -1 leaves out chosenMenuItem, so no menu item is expanded on arrival.
    /// </summary>
    protected string GetNavigateUrlForNode(int itemId, int tabId)
    {
      string navigateUrl = "~/ShowTabs.aspx?tabId=" + tabId;

     if (itemId != -1)
          navigateUrl += "&chosenMenuItem=" + itemId;
     
      return navigateUrl;
    }

    /// <summary>
    /// Follows LinkToSubMenuId references through nodeRows (keyed by ItemID) until it reaches a row
    /// with a TabId or falls back to the row's Url. Example: node 5 links to 9, and row 9 has tabId
    /// 2, giving "~/ShowTabs.aspx?tabId=2&amp;chosenMenuItem=9". The id of the row that ends the
    /// chain is used, not the first one. An id that is not in the table gives an empty string.
    /// </summary>
    protected string GetNavigateUrlForLink(int nodeId, Hashtable nodeRows)
    {
      MenuSupport productsDB = new MenuSupport();

      DataRow nodeRow = (DataRow)nodeRows[nodeId];

      if (nodeRow != null)
      {
        if(!(nodeRow["TabId"] is DBNull))
          return GetNavigateUrlForNode(nodeId, int.Parse(nodeRow["tabID"].ToString()));
        else
          if(!(nodeRow["LinkToSubMenuId"] is DBNull))
          return GetNavigateUrlForLink(int.Parse(nodeRow["LinkToSubMenuId"].ToString()), nodeRows);
        else
          return (string)nodeRow["Url"];
      }
      return string.Empty;
    }

		/// <summary>
		/// Sets the text of the node, then its link and style according to menuType. The same node
		/// instance is returned. Menu mode also sets the target, NodeData and the edit controls.
		/// PortalChooser links tab rows to the client choose function. The other modes link rows
		/// that have a tab to ShowTabs, or resolve a sub-menu link.
		/// </summary>
		protected TreeNode SetNodeAttributes(TreeNode node, DataRow row, int menuId, Hashtable nodeRows)
		{
			TreeNode retNode = node;                             
			retNode.Text = (string) row["DisplayName"];
					
			// NodeData holds the item id as text, and FindNodeById later parses it back. Module
			// rows get the sequential itemId that createSiteMap assigned to them.
			if (this.menuType == EnumMenuType.Menu)
			{
        if (row.Table.Columns.Contains("Pane"))
        {
          if (!row.IsNull("Pane"))
          {
            ComparePaneValues(row, retNode);
          }
        }
        retNode.NodeData = row["itemID"].ToString();

        // Rows with no tab, or tab -1, use their own url. The LinkToSubMenuId branch further down
        // can still overwrite it.
        if(row.IsNull("tabID") || int.Parse(row["tabID"].ToString()) == -1)
					if(!row.IsNull("url"))
            retNode.NavigateUrl = row["url"].ToString();

        // Only menu nodes (rows of the menu, with ItemOrder) get the edit controls, not the tab and module rows.
        if (row.Table.Columns.Contains("ItemOrder") && PortalSecurity.IsInRoles(ModuleConfiguration.AuthorizedEditRoles))		
          CreateNodeControls(retNode, row, menuId);
      }

      // Tab rows become calls to {ClientID}_AcceptChoose, which RegisterAcceptFunction emits. Its
      // three arguments are the tab id, a title or absolute URL, and the app-relative URL.
      if(menuType == EnumMenuType.PortalChooser)
      {
			  if (row.Table.Columns.Contains("tabID"))
          if (!row.IsNull("tabID"))
					  if (EnableTabNodes)
					  {  
                int itemId;
                // Rows from the module list carry the SelectMenuItem column that createSiteMap
                // adds, so they get itemId -1 and their URL has no chosenMenuItem.
                if(row.Table.Columns.Contains("SelectMenuItem"))
								  itemId = -1;
							  else
								  itemId = int.Parse(row["itemId"].ToString());

					  string navigateUrl = GetNavigateUrlForNode(itemId, int.Parse(row["tabId"].ToString()));
                  string pageUrl;
					  if (ReturnPageName)
					  {  
						  retNode.NavigateUrl = string.Format(
							  "javascript:{0}_AcceptChoose('" + 
							  row["tabID"] +
							  "','" +
							  Coral.Components.Functions.
                                   GetTabTitle(int.Parse(row["tabId"].ToString())) + 
							  "','" + 
							  navigateUrl +
							  "')", ClientID);
					  }
					  else
					  {
						  // Replaces "~" with the site's full URL to form an absolute address.
						  // Example: "~/ShowTabs.aspx?tabId=3" becomes the current base URL
						  // followed by "/ShowTabs.aspx?tabId=3".
						  pageUrl = navigateUrl.Replace("~", Functions.GetCurrentFullURL);
						  retNode.NavigateUrl = string.Format(
										 "javascript:{0}_AcceptChoose('" + 
										 row["tabID"] + 
										 "','" +
										 pageUrl +
										 "','" +
										 navigateUrl +
										 "')", ClientID);
					  }
					  retNode.DefaultStyle.Merge(this.CssClicable, true);
					  retNode.SelectedStyle.Merge(this.CssClicable, true);
				  }
					else
					{                  
						retNode.NavigateUrl = "javascript:void(0)";
						retNode.DefaultStyle.Merge(this.CssNoClicable, true);
					}
      }
      else
      {
        // A tab id above -1 wins over a sub-menu link. createSiteMap clears tabID on menu rows, so
        // menu items reach the LinkToSubMenuId branch or keep the url set above.
        if(row.Table.Columns.Contains("tabID") && !row.IsNull("tabID") && int.Parse(row["tabID"].ToString()) > -1)
        {
          retNode.NavigateUrl = GetNavigateUrlForNode(
            int.Parse(row["itemId"].ToString()), int.Parse(row["tabID"].ToString()));
          retNode.DefaultStyle.Merge(this.CssClicable, true); 
          retNode.SelectedStyle.Merge(this.CssClicable, true); 
        }
        else if(!row.IsNull("LinkToSubMenuId") && int.Parse(row["LinkToSubMenuId"].ToString()) > -1)
        {
          // The direct (int) cast needs LinkToSubMenuId to be stored as an int column. A boxed
          // value of any other type would throw here.
          retNode.NavigateUrl = (string)  GetNavigateUrlForLink((int)row["LinkToSubMenuId"], nodeRows);
          retNode.DefaultStyle.Merge(this.CssClicable, true); 
          retNode.SelectedStyle.Merge(this.CssClicable, true); 
        }
      }

			return retNode;
		}

    
    /// <summary>
    /// SelectedNodeIndex is the TreeView's dotted index path, for example "1.0.2", and
    /// GetNodeFromIndex resolves it.
    /// </summary>
    public TreeNode GetSelectedNode()
    {
      return TreeView.GetNodeFromIndex(SelectedNodeIndex);
    }

    /// <summary>
    /// Works out whether the node is first or last among its siblings. Siblings are rows with the
    /// same ParentID, with NULL mapped to -1. The edit links are then appended as raw HTML to the
    /// node's text, and RenderMenuNode writes that text out through InnerHtml.
    /// </summary>
    private void CreateNodeControls(TreeNode node, DataRow row, int menuId)
    {
      // Create raw html control
      bool disableMoveUpArrow = CheckMoveUpArrowEnabled(ConvertDBNullValueToInt(row["ParentID"]), Convert.ToInt32(row["ItemOrder"]));
      bool disableMoveDownArrow = CheckMoveDownArrowEnabled(ConvertDBNullValueToInt(row["ParentID"]), Convert.ToInt32(row["ItemOrder"]));
      
      node.Text += ReturnEditNodeControlsHtmlOutput(row, disableMoveUpArrow, disableMoveDownArrow, menuId);
    }

    public string SelectedNodeIndex
    {
      get { return TreeView.SelectedNodeIndex; }
    }

    // Create edit node controls
    private string ReturnEditNodeControlsHtmlOutput(DataRow row, bool disableMoveUpArrow, bool disableMoveDownArrow, int menuId)
    {
      string htmlOutput="";
      if (!disableMoveUpArrow)
        htmlOutput = htmlOutput + "<a href=\"javascript:" + this.Page.GetPostBackEventReference(this, row["ItemID"].ToString() + "|top" + "|"+ menuId.ToString()) + ";\" style=\"text-decoration:none; z-index: 30;\" onclick=\"event.cancelBubble = true\"> <img alt=\"Posunout nahoru\" src=\"" + 
          Functions.GetCurrentFullURL + "/images/upM.gif" + "\" border=0></a>";
      if (!disableMoveDownArrow)
        htmlOutput = htmlOutput + "<a href=\"javascript:" + this.Page.GetPostBackEventReference(this, row["ItemID"].ToString() + "|down" + "|"+ menuId.ToString()) + ";\" style=\"text-decoration:none; z-index: 30;\" onclick=\"event.cancelBubble = true\"><img alt=\"Posunout dolů\" src=\"" + 
          Functions.GetCurrentFullURL+ "/images/downM.gif" + "\" border=0></a>";
      htmlOutput = htmlOutput + "<a href=\"javascript:" + this.Page.GetPostBackEventReference(this, row["ItemID"].ToString() + "|add"  + "|"+ menuId.ToString()) + ";\" style=\"text-decoration:none; z-index: 30;\" onclick=\"event.cancelBubble = true\"><img alt=\"Přidat\" src=\"" + 
        Functions.GetCurrentFullURL + "/images/newM.gif" + "\" border=0></a>";
      htmlOutput = ReturnEditImageHtmlOutput(row, menuId, htmlOutput);

      return htmlOutput;
    }

    /// <summary>
    /// Appends the edit link to the HTML passed in and returns the result, using the same
    /// "ItemID|edit|menuId" argument format.
    /// </summary>
    private string ReturnEditImageHtmlOutput(DataRow row, int menuId, string htmlOutput)
    {
      htmlOutput = htmlOutput + 
        "<a href=\"javascript:" + 
        this.Page.GetPostBackEventReference(this, row["ItemID"].ToString() + "|edit"  + "|"+ menuId.ToString()) + 
        ";\" style=\"text-decoration:none; z-index: 30;\" onclick=\"event.cancelBubble = true\">" + 
        "<img alt=\"Editovat\" src=\"" + 
        Functions.GetCurrentFullURL + 
        "/images/editM.gif" + 
        "\" border=0></a>";
      return htmlOutput;
    }

    // Check if MoveUp arrow is enabled for current node
    private bool CheckMoveUpArrowEnabled(int parentNodeId, int nodeOrder)
    {
      bool status=true;
      if (rows != null)
      foreach (DataRow row in rows)
        if (ConvertDBNullValueToInt(row["ParentID"]) == parentNodeId)
          if (Convert.ToInt32(row["ItemOrder"]) < nodeOrder)
          {
            status=false;
            break;
          }

      return status;
    }

    // Check if MoveDown arrow is enabled for current node
    private bool CheckMoveDownArrowEnabled(int parentNodeId, int nodeOrder)
    {
      bool status=true;
      if (rows != null)
      foreach (DataRow row in rows)
        if (ConvertDBNullValueToInt(row["ParentID"]) == parentNodeId)
          if (Convert.ToInt32(row["ItemOrder"]) > nodeOrder)
          {
            status=false;
            break;
          }

      return status;
    } 

    /// <summary>
    /// DBNull maps to -1, so all parentless rows compare as siblings of one another. Any other
    /// value goes through Convert.ToInt32.
    /// </summary>
    private int ConvertDBNullValueToInt(System.Object columnValue)
    {
      if (columnValue is System.DBNull)
        return -1;
      else
        return Convert.ToInt32(columnValue);
    }

    // Set values for menu GUI
    protected void SetGUIValues(int menuId)
    {      
      MenuSupport productsDB = new MenuSupport();
      SqlDataReader attributes = productsDB.GetMenuAttributes(menuId);
      try
      {
      while (attributes.Read())
      {                        
				if (attributes["NodesTrimLength"] != System.DBNull.Value)
					this.trimLength = Convert.ToInt32(attributes["NodesTrimLength"]);
				else
					this.trimLength = 0;
				this.rootNodeStyle = attributes["RootNodeStyle"].ToString();
				this.childNodesStyle = attributes["ChildNodesStyle"].ToString();
      }
      }
      finally
      {
        attributes.Close();
      }
    }

		/// <summary>
		/// Compares the Pane value case-insensitively. "self" and "new" are aliases for "_self" and
		/// "_blank", the other listed names pass through lowercased, and anything else becomes
		/// "_self". Example: "NEW" gives "_blank".
		/// </summary>
		protected void ComparePaneValues(DataRow row, TreeNode node)
		{
			switch(row["Pane"].ToString().ToLower())
			{
				case "_self":
				case "self":
				{
					node.Target = "_self";
					break;
				}
				case "_blank":
				case "new":           
				{
					node.Target = "_blank";
					break;
				}
				case "_media":
				case "_parent":
				case "_search":
				case "_top":
				{
					node.Target = row["Pane"].ToString().ToLower();
					break;
				}
			default:
				node.Target = "_self";
				break;
			}
		}

		/// <summary>
		/// A row with no role list is visible to everyone. A DBNull value turns into "" through
		/// ToString, so it also counts as unrestricted. Otherwise the current user must be in one
		/// of the listed roles.
		/// </summary>
		protected bool CheckNodeRights(DataRow row)
    {
      if (PortalSecurity.IsInRoles(row["AuthorizedRoles"].ToString())
				|| row["AuthorizedRoles"] == null || row["AuthorizedRoles"].ToString() == "")
        return true;
      else
        return false;
    }

		/// <summary>
		/// Example: ItemID 8 with parent 3 that is allowed gives "8=True=3". A row without a
		/// parent, or whose parent is the selected root, gives "8=True=[ROOT]".
		/// </summary>
		protected void SetNodeRights(DataRow row, bool rights)
    {
      
			string right="";
			if(row.IsNull("ParentID") || rootNodeIndex == Convert.ToInt32(row["ParentID"])) 
        right = row["ItemID"].ToString() + "=" + rights.ToString() + "=[ROOT]";
			else
				right = row["ItemID"].ToString() + "=" + rights.ToString() + "=" + row["ParentID"].ToString();
      
      rightsList.Add(right);
      return;
    }

    /// <summary>
    /// Finds the entry for parentId in rightsList. A denied entry gives false. An allowed root
    /// entry gives true. An allowed entry with a parent recurses to that parent, so every ancestor
    /// must be allowed. Example: "8=True=3" and "3=True=[ROOT]" make CheckParentRights(8) true.
    /// Only rows already processed have entries, so a parent that comes later in row order gives
    /// false.
    /// </summary>
    protected bool CheckParentRights(int parentId)
    {
      bool status=false;
      foreach (string itempar in rightsList)
      {
        String[] sp = itempar.Split('=');
        if(Convert.ToInt32(sp[0]) == parentId)
        {
          status= Convert.ToBoolean(sp[1]);
          if(status)
			if (sp[2].IndexOf("[ROOT]") == -1)
						status = CheckParentRights(Convert.ToInt32(sp[2]));
					else
					{
						break;
					}
					else
					{
            break;
          }
        }
      }
      return status;
    }

    #region Tree view methods, properties and style


    /// <summary>
    /// Rebuilds the TreeView from nothing on each call. The module list supplies the tab and module
    /// levels. For each main-menu module, the menu rows are then added in row order, so a parent
    /// must come before its children for them to attach.
    /// </summary>
    private void createSiteMap()
    {
      TreeView.ShowPlus = false;
      TreeView.ShowLines = false;
      // Turns off the AutoPostBack that OnInit set, because the tree is rendered as links in plain
      // tables.
      TreeView.AutoPostBack = false;

      TreeView.Nodes.Clear();

      // The first top-level node gets the top-margin style. It is marked withPicture so that
      // AddStyles leaves its style and image alone.
      TreeNode rootnode = new TreeNode();
      rootnode.DefaultStyle = this.CssTopMargin;
      rootnode.NodeData = nodeDataType.withPicture.ToString();

      TreeView.Nodes.Add(rootnode);

      MenuDB menu = new MenuDB();

      MenuSupport MenuSupport = new MenuSupport();
      
			ActualCulture = CulturesDB.SetCultureInfoFromSession().Name;

      int menuId = 0;

      Hashtable tabs = new Hashtable();

      DataTable dataTable = menu.GetModulesForMenu().Tables[0];
      // Adds two columns the module rows lack. itemId gets a running index (0, 1, 2 …) that also
      // keys moduleTable, and the mere presence of SelectMenuItem tells SetNodeAttributes these
      // are module rows.
      dataTable.Columns.Add("itemId");
      dataTable.Columns.Add("SelectMenuItem");
      dataTable.AcceptChanges();

      modulesRows = dataTable.Rows;

      int i = 0;

      Hashtable moduleTable = new Hashtable(); 

      foreach(DataRow dataRow in modulesRows)
      {
        // AcceptChanges right after the write commits the new itemId and ends the edit that
        // BeginEdit started.
        dataRow.BeginEdit();
				dataRow["itemId"]= i;
				dataRow.AcceptChanges();
				moduleTable.Add(i, dataRow);
        ++i;
			}

      AdminDB adminDB = new AdminDB();
      DataTable ModulesTable = adminDB.GetModules().Tables[0];

      Hashtable tabModulesHashtable = new Hashtable();
      Hashtable nodes =  new Hashtable();

      // Groups modules into an ArrayList of ModuleSiteMapItem per TabId. A blank title is replaced
      // by the module's friendly name in parentheses, for example "(Text)".
      if(ShowModules)
        foreach(DataRow dataRow in ModulesTable.Rows)
      {
        int moduleId = int.Parse(dataRow["ModuleId"].ToString());
        int tabId = int.Parse(dataRow["TabId"].ToString());
        string title = dataRow["ModuleTitle"].ToString();
        if(title.Trim().Length == 0)
          title = "(" + dataRow["friendlyName"].ToString() + ")";

        ModuleSiteMapItem item = new ModuleSiteMapItem();
        item.ModuleId = moduleId;
        item.name = title;
        item.TabId = tabId;
        
        if(tabModulesHashtable.ContainsKey(tabId))
        {
          ArrayList moduleRows = (ArrayList)tabModulesHashtable[tabId];
          moduleRows.Add(item);
        }
        else
        {
          ArrayList moduleRows = new ArrayList();
          moduleRows.Add(item);
          tabModulesHashtable.Add(tabId, moduleRows);
        }
      }

      string navigateUrl = "";
			string openWindowScript = "";

      TreeNode topNode = new TreeNode();
        
      TreeNode firstLevelNode = new TreeNode();
      TreeNode secondLevelNode;

      bool moduleConfigurationLoaded = false;

      ArrayList listOfAddedModuleNodes = new ArrayList();

      // The tabs table records each tabID the first time it appears, so the first-level node is
      // created once per tab. Module ids already added are skipped after that point.
      foreach (DataRow moduleRow in modulesRows)
      {
				if (!tabs.Contains(moduleRow["tabID"]))
				{                        
					firstLevelNode = new TreeNode();
          
          firstLevelNode.Expandable = ExpandableValue.Auto;
          firstLevelNode.Checked = false;

					firstLevelNode = SetNodeAttributes(firstLevelNode, moduleRow, 0, null);
					// Replaces the DisplayName text that SetNodeAttributes put on the node with
					// the tab's name.
					firstLevelNode.Text = (string) moduleRow["TabName"];
                
          if(this.menuType == EnumMenuType.Menu)
          firstLevelNode.Expanded = false;
          else
          firstLevelNode.Expanded = true;

					TreeView.Nodes.Add(firstLevelNode);
					tabs.Add(moduleRow["tabID"], moduleRow["tabID"]);
          // With module nodes disabled, topNode points at the tab node, and menu items attach
          // there directly.
          if (!EnableModuleNodes) topNode = firstLevelNode;
				}                      

        int moduleDefId = int.Parse(moduleRow["ModuleDefID"].ToString());
        int currentModuleId = int.Parse(moduleRow["ModuleID"].ToString());
        string currentModuleIdString = currentModuleId.ToString();

        if(listOfAddedModuleNodes.Contains(currentModuleIdString))
          continue;
        
        if(EnableModuleNodes)
        {
          // Module nodes use the module rows' itemId, and moduleTable serves as their link lookup
          // table. The image and the moduleWithPicture marker set below keep AddStyles from
          // changing them.
          topNode = new TreeNode();                               
          topNode = SetNodeAttributes(topNode, moduleRow, menuId, moduleTable);
          
          topNode.Expandable = ExpandableValue.Auto;
          if(this.menuType == EnumMenuType.Menu)
          topNode.Expanded = false;
          else
          topNode.Expanded = true;
          
					
          navigateUrl = "~/DesktopModules/ShowRawModule.aspx?ModuleId=" + currentModuleId.ToString();
          openWindowScript = "";
          if(this.EnableModuleNodes && this.ShowSiteMapModules)
					{
						// "&&" stands in for the single quotes of the window.open call, because
						// the whole script travels inside a quoted AcceptChoose argument. The
						// client function turns each "&&" back into a single quote before using
						// it.
						openWindowScript = "javascript:var x = window.open(&&" + 
															 navigateUrl + 
															 "&&," + 
															 "&&moduleDetail&&," +
															 "&&channelmode=0,directories=0,"                +
															 "fullscreen=0,height=300" +
               						 ",width=650"  +
															 ",location=0,menubar=0,"                        +
															 "resizable=0,scrollbars=1,status=0,"            + 
															 "titlebar=0,toolbar=0,"                         +
															 "top=20" +
															 ",left=20" +
															 "&&)";

					
						// When ReturnPageName is true, the caller receives the module id, the node
						// text and the popup script. Otherwise it receives the module id, the
						// absolute URL and the app-relative URL.
						if (ReturnPageName)
						{                        
							topNode.NavigateUrl =
								string.Format("javascript:{0}_AcceptChoose('" + 
								currentModuleId.ToString() + 
								"','" +
								topNode.Text +
								"','" + 
								openWindowScript +
								"')", ClientID);
						}
						else
						{
							string pageUrl = navigateUrl.Replace("~", Functions.GetCurrentFullURL);
							topNode.NavigateUrl = 
								string.Format("javascript:{0}_AcceptChoose('" +                              
								currentModuleId.ToString() +
								"','" +
								pageUrl +
								"','" +
								navigateUrl + 
								"')", ClientID);
						}
					}


					topNode.ImageUrl = Functions.GetCurrentImagesFolder + "/SiteMapModule.gif";
          topNode.NodeData = nodeDataType.moduleWithPicture.ToString();
				  topNode.DefaultStyle = this.CssSecond;
          firstLevelNode.Nodes.Add(topNode);

          listOfAddedModuleNodes.Add(currentModuleIdString);

        }
        else
          topNode = firstLevelNode;
        
					// Only modules whose definition matches the MainMenuModuleDefID setting load a
					// menu, and only when ShowSiteMapModules is set. A missing setting gives -1.
					int inWhichMenuModuleIsTab = (ConfigurationSettings.AppSettings["MainMenuModuleDefID"] != null ? int.Parse(ConfigurationSettings.AppSettings["MainMenuModuleDefID"]) : -1);
					if (moduleDefId == inWhichMenuModuleIsTab &&
                (ShowSiteMapModules))
					{
						// The menu instance is looked up by module and culture.
						// ModuleConfiguration comes from the fixed ModuleId and is loaded once per
						// call. SetGUIValues runs even when no menu was found.
						menuId = MenuSupport.GetMenuIdForSingleMenuInstance(currentModuleId, ActualCulture);
						if (!moduleConfigurationLoaded)
            {
              ModuleConfiguration = PortalSettings.GetModuleById(ModuleId);
              moduleConfigurationLoaded = true;
            }
            
            SetGUIValues(menuId);

						// The warning is hidden only when a menu instance exists. Otherwise no
						// menu rows are added for this module.
						if (menuId > -1)
						{
							Warning.Visible = false;
							int selectedRootNodeId = MenuSupport.GetSelectedRootNodeForSingleMenuInstance(menuId, ModuleId);

              rootNodeIndex = selectedRootNodeId;
              
							// With a root node chosen, only its subtree is loaded. Otherwise the
							// full menu is loaded. The rows kept here are also what the move-arrow
							// checks scan for siblings.
							if(rootNodeIndex  > -1)
								rows = menu.GetMenuForRootNode(menuId, this.ModuleId).Tables[0].Rows;
              else
								rows = menu.GetMenu(menuId).Tables[0].Rows;
            
              Hashtable nodeRows = new Hashtable(rows.Count);

              foreach(DataRow dataRow in rows)
              {
                // Clearing tabID on every menu row makes SetNodeAttributes link menu items through
                // LinkToSubMenuId or url, not through ShowTabs.
                dataRow["tabID"] = System.DBNull.Value;

                nodeRows.Add(Convert.ToInt32(dataRow["ItemID"]), dataRow);
              }

				      // Only users in the module's edit roles see the add button, and only they
				      // get the per-node edit links in SetNodeAttributes.
				      if (!PortalSecurity.IsInRoles(ModuleConfiguration.AuthorizedEditRoles))		
								AddNodeToTreeViewButton.Visible = false;
				      else
								AddNodeToTreeViewButton.Visible = true;
            
							bool status;
              foreach(DataRow row in rows)
              {
                // Rights are recorded for every row, even denied ones, so CheckParentRights can
                // refuse the descendants of a hidden item.
                status=CheckNodeRights(row);
                SetNodeRights(row, status);
                if (status)
                {
                  #region API TreeView

                  // Rows that have no parent, whose parent is the selected root, or that are the
                  // root themselves go under topNode. That is the module node, or the tab node
                  // when module nodes are off.
                  if(row.IsNull("ParentID") || 
                    Convert.ToInt32(row["ParentID"]) == rootNodeIndex || Convert.ToInt32(row["ItemID"]) == rootNodeIndex)                                        
                  {
                
                    TreeNode node = new TreeNode();
                  
                    node = SetNodeAttributes(node, row, menuId, nodeRows);

                    node.Expandable = ExpandableValue.Auto;
                    node.Checked = false;

                    if(this.menuType == EnumMenuType.Menu)
                    node.Expanded = false;
                    else
                    node.Expanded = true;


				            // The nodes table maps ItemID to TreeNode. Child rows find their
				            // parent node here, so a parent must be added before its children.
				            if (!nodes.Contains(Convert.ToInt32(row["ItemID"])))
					            nodes.Add(Convert.ToInt32(row["ItemID"]), node);
                    topNode.Nodes.Add(node);

                    if(this.menuType != EnumMenuType.Menu)
                    {
                      // Outside Menu mode an empty spacer node, styled as a gap, is added at the
                      // top level after each top-level menu item. Its NodeData "invisible" is not
                      // numeric, so FindNodeById passes over it.
                      TreeNode hole = new TreeNode();
                      hole.DefaultStyle = this.CssFirstHole;
                      hole.NodeData = "invisible";
                      TreeView.Nodes.Add(hole);
                    }
                  }
                  else
                  {
                    // Reached only for rows with a ParentID. The cast needs an int column. The
                    // nodes lookup below expects the parent's node to exist already, which the
                    // rights check makes likely because both depend on earlier rows.
                    int parentIndex = (int) row["ParentID"];
                    if (CheckParentRights(parentIndex))
                    {
                    
                      TreeNode subNode = new TreeNode();
                      subNode = SetNodeAttributes(subNode, row, menuId, nodeRows);
                    
                    
                    
                      if(this.menuType == EnumMenuType.Menu)
                      subNode.Expanded = false;
                      else
                      subNode.Expanded = true;

                      TreeNode srcNode = ((TreeNode) nodes[parentIndex]);
                      srcNode.Nodes.Add(subNode);
                      if (!nodes.Contains(Convert.ToInt32(row["ItemID"])))                    
	                    nodes.Add(Convert.ToInt32(row["ItemID"]), subNode);
	                }
                  }
                  #endregion

                  #region API TreeView pro Moduly
                  if(!row.IsNull("TabID"))
                  {
                    // For a row that points to a tab, each module grouped under that tab becomes a
                    // leaf below the row's node, linked to the client choose function in the same
                    // way as module nodes.
                    if (ShowModules)
                    {
                      int mtabID = (int)row["TabID"];
                      ArrayList modules = (ArrayList)tabModulesHashtable[mtabID];
                      if(modules == null)
                        continue;
                      foreach(Object module in modules)
                      {
                        ModuleSiteMapItem item = (ModuleSiteMapItem) module;


                        TreeNode node2 = new TreeNode();
                        node2.Text = item.name;

                        navigateUrl = "~/DesktopModules/ShowRawModule.aspx?ModuleId=" + item.ModuleId;
                        openWindowScript = "javascript:var x = window.open(&&" + 
                          navigateUrl + 
                          "&&," + 
                          "&&moduleDetail&&," +
                          "&&channelmode=0,directories=0,"                +
                          "fullscreen=0,height=300" +
                          ",width=650"  +
                          ",location=0,menubar=0,"                        +
                          "resizable=0,scrollbars=1,status=0,"            + 
                          "titlebar=0,toolbar=0,"                         +
                          "top=20" +
                          ",left=20" +
                          "&&)";


                        if (ReturnPageName)
                        {                        
                          node2.NavigateUrl =
                            string.Format("javascript:{0}_AcceptChoose('" + 
                            item.ModuleId.ToString() + 
                            "','" +
                            node2.Text +
                            "','" + 
                            openWindowScript +
                            "')", ClientID);
                        }
                        else
                        {
                          string pageUrl = navigateUrl.Replace("~", Functions.GetCurrentFullURL);
                          node2.NavigateUrl = 
                            string.Format("javascript:{0}_AcceptChoose('" +                              
                            item.ModuleId.ToString() +
                            "','" +
                            pageUrl +
                            "','" +
                            navigateUrl + 
                            "')", ClientID);
                        }


                        node2.ImageUrl = Functions.GetCurrentImagesFolder + "/SiteMapModule2.gif";
                        TreeNode srcNode = (TreeNode) nodes[Convert.ToInt32(row["ItemID"])];
                        srcNode.Nodes.Add(node2);
                        node2.NodeData = nodeDataType.withPicture.ToString();
                      }


                      
                    }
                  }
                  #endregion
                }
              }
              
              // In Menu mode a chosenMenuItem query value, as written by GetNavigateUrlForNode,
              // expands the path down to that item and highlights it.
              if(menuType==EnumMenuType.Menu)
              {
                int itemId;

                itemId = -1;
                if(Request["chosenMenuItem"]!=null)
                  itemId = int.Parse(Request["chosenMenuItem"]); 

                if (itemId != -1)
                  this.expandMenuItem(itemId);
              }
						}
					}
      }
	
      // Styles are applied last, once the tree is complete, because the images depend on whether a
      // node has children.
      foreach (TreeNode node in TreeView.Nodes)
        AddStyles(node, 1);
    }

    /// <summary>
    /// Walks the whole tree depth-first, starting at level 1. Nodes marked withPicture or
    /// moduleWithPicture keep their own image and style, but their children are still processed.
    /// Level 1 gets the first-level style and every deeper level the second-level style.
    /// </summary>
    void AddStyles(TreeNode node, int index)
    {
      if (node.NodeData != nodeDataType.withPicture.ToString() && node.NodeData != nodeDataType.moduleWithPicture.ToString())
      {
        node.ImageUrl = GetNodePicture(index, false, node.Nodes.Count == 0);
        node.ExpandedImageUrl = GetNodePicture(index, true, node.Nodes.Count == 0);

        switch(index)
        {
          case 1:
            node.DefaultStyle.Merge(this.CssFirst, false);
            node.HoverStyle.Merge(this.CssFirst, false);
            break;
          default:
            node.HoverStyle.Merge(this.CssSecond, false);
            node.DefaultStyle.Merge(this.CssSecond, false);
            break;
        }
      }
			foreach (TreeNode next in node.Nodes)
        AddStyles(next, index + 1);
    }

    /// <summary>
    /// Order matters. The tree is built first, then the remembered expand state is reapplied in two
    /// passes, then the module from the query is expanded, and finally the tree is rendered into
    /// menuTable. Every step before RenderMenu changes the nodes it reads.
    /// </summary>
    protected override void OnPreRender(EventArgs e)
    {
      base.OnPreRender(e);

      createSiteMap();
      
      if(menuType != EnumMenuType.Menu)
      {
        AddNodeToTreeViewButton.Visible = false;
        leftSpacer.Attributes["style"] = "";
      }

      if (this.menuType == EnumMenuType.PortalChooser)
      {
        this.RegisterAcceptFunction();
      }
      
      TreeNodeCollection nodes =  this.TreeView.Nodes;
      foreach (TreeNode node in nodes)
      {
        // The first pass gives nodes with a ViewState entry their stored state and records the
        // path of the last such node in parentNodesIndex.
        ExpandCollapseTreeView(node);
      }
      // The second pass uses parentNodesIndex to expand every node on the path to the remembered
      // node.
      foreach (TreeNode node in nodes) SetNodeStateByParentNodeIndex(node);
      
      // On the first GET only, a ModuleId query value selects the first node whose link contains
      // "ModuleId=<id>". Its text is stored in ViewState and both passes are run again so that
      // node opens.
      if (this.Request.QueryString["ModuleId"] != null && this.Request.QueryString["ModuleId"] != "" && !this.Page.IsPostBack)
      {
        string moduleId = this.Request.QueryString["ModuleId"].ToString();

        foreach(TreeNode node in nodes)
        {
          ExpandSelectedModuleNode(moduleId, node);
          if(selNode != null)
          {
            foreach (TreeNode node2 in nodes)
            {
              ExpandCollapseTreeView(node2);
            }
            foreach (TreeNode node2 in nodes) SetNodeStateByParentNodeIndex(node2);

            break;
          }
        }
      }

      // Anonymous users see nothing when the tree ended up empty.
      if (!Request.IsAuthenticated)
        if(TreeView.Nodes.Count <= 0)
          this.Visible = false;

      // The TreeView is only a model. Turning off its view state and visibility means only the
      // tables written by RenderMenu reach the page.
      TreeView.EnableViewState = false;
      TreeView.Visible = false;

      RenderMenu(TreeView, menuTable);
    }
    #endregion

    #region GDI+ TreeView

    /// <summary>
    /// Menu is the default. It adds the edit controls, collapses nodes and uses the blue and red
    /// bullets. PortalChooser links nodes to the client choose function, and SiteMap only links
    /// nodes.
    /// </summary>
    public enum EnumMenuType
    {
      SiteMap,
      PortalChooser,
      Menu
    }

    /// <summary>
    /// Stored in NodeData as the enum name string. AddStyles compares against these names to skip
    /// nodes that already have their own image.
    /// </summary>
    public enum nodeDataType
    {
      withPicture,
      moduleWithPicture,
      normal
    }

    private EnumMenuType menuType = EnumMenuType.Menu;
    public EnumMenuType MenuType
    {
      get { return this.menuType; }
      set { this.menuType = value; }
    }

    public Unit Height
    {
      get { return this.TreeView.Height; }
      set { this.TreeView.Height = value; }
    }

    public Unit Width
    {
      get { return this.TreeView.Width; }
      set { this.TreeView.Width = value; }
    }

    #region Expand TreeView, Node Images and Expand/collapse to previouse state
    
    /// <summary>
    /// Expands the found node and every ancestor. The loop ends only through the catch: when Parent
    /// can no longer be cast to TreeNode, the current node is treated as the top level. Example for
    /// a second-level item: the item gets the second-level expanded style and image, and its
    /// top-level parent gets the level-1 expanded image. When the item is itself top level, it also
    /// gets the first-level expanded style.
    /// </summary>
    private void expandMenuItem(int itemID)
    {
      bool expand = true;
      bool fullExpanding = true;

      TreeNode foundNode = FindNodeById(itemID);
      
      if (foundNode != null)
      {
        TreeNode trueNode = foundNode;
        while (expand == true)
        {
          try
          {
            foundNode.Expanded = true;
            trueNode = foundNode;
            foundNode = (TreeNode) foundNode.Parent;
            if (fullExpanding) trueNode.DefaultStyle.Merge(this.CssSecondExp, true);            
            trueNode.ImageUrl = GetNodePicture(2, true, trueNode.Nodes.Count == 0);
            fullExpanding = false;
          }
          catch (Exception)
          {
            trueNode.ImageUrl = GetNodePicture(1, true, trueNode.Nodes.Count == 0);
            if (fullExpanding) trueNode.DefaultStyle.Merge(this.CssFirstExp, true);
            expand = false;
          }
        }
      }
      
      return;
    }

    /////////////////////////////////////////////////////////////////
    
    /// <summary>
    /// Find node by ItemID (nodeData property)
    /// </summary>
    /// <param name="itemID">NodeData property of treeview node</param>
    /// <returns>Node</returns>
    private TreeNode FindNodeById(int itemID)
    {
      TreeNode foundNode = null;
      foreach (TreeNode node in this.TreeView.Nodes)
      {
        foundNode = findNodeByIdInNodes(node, itemID);
        if (foundNode != null) //If we found desired node
          return foundNode;
      }
      return null;
    }
   
    /// <summary>
    /// Resursive method - find node with desired ID
    /// </summary>
    /// <param name="node">node where we are searching, if we dont find, resursion go to the child</param>
    /// <param name="itemID">desired ID</param>
    /// <returns>Node</returns>
    private TreeNode findNodeByIdInNodes(TreeNode node, int itemID)
    {
      TreeNode foundNode = null;

      //try/catch because when attribut nodeData is set, but is not integer - exception.
      //1. if node's nodedData is integer, parse integer from node and compare with desired ID
      //2. if node's nodedData == desired ID, return this node
      //3. fo 'if' - if node has childs, go to childs end find desired node
      //4. parse ID exception - node data is not empty but it isnt ID number.
      try
      {
        // Nodes whose NodeData is not numeric, such as "withPicture" or "invisible", throw here
        // and are passed over, but their children are still searched.
        int id = int.Parse(node.NodeData);
        if (id == itemID)
          return node;
      }
      catch (Exception) {}

      //recursion
      foreach (TreeNode subProj in node.Nodes)
      {
        foundNode = findNodeByIdInNodes(subProj, itemID);
        if (foundNode != null)
          return foundNode;
      }

      //if nothing found
      return null;
    }

    /// <summary>
    /// Get URL for node picture and selected state (expanded/not expanded)
    /// </summary>
    /// <param name="level">Level (1=Main node, 2=child ...)</param>
    /// <param name="expanded">Colapse node = image for closed directory; Expanded node = image for opened directory</param>
    /// <returns>String - URL address of picture</returns>
    private String GetNodePicture(int level, bool expanded, bool isLeaf)
    {
      string result = Functions.GetCurrentImagesFolder + "/";

      if (menuType == EnumMenuType.Menu)
      {
        switch (level)
        {                    
          case 1: 
            {
              if (!expanded) result += "li_1st_blue.gif";
              else result += "li_1st_red.gif"; 
              break;
            }
          default: 
            {
              if (!expanded) result += "li_2nd_blue.gif"; //modrej siptej azurova 
              else result += "li_2nd_red.gif"; //cervinka
              break;
            }                      
        }
      }
      else
      {
        switch (level)
        {                    
          case 1: 
            {
              result += "SiteMapModule.gif";
              break;
            }
          default: 
            {
              if (isLeaf) result += "SiteMapModule2.gif";
              else result += "bullet3.gif";
              break;
            }                      
        }
      }

      return result;
    }

    #endregion

    #region TreeView Styles

    /// <summary>
    /// These collections are built in InitializeStyles from the Style of the hidden label controls,
    /// so styles are configured in the markup rather than here.
    /// </summary>
    private CssCollection CssFirst;//Reference ASP.NET Styles
    private CssCollection CssFirstExp;
    private CssCollection CssSecond;
    private CssCollection CssSecondExp;
    private CssCollection CssClicable;
    private CssCollection CssFirstHole;
    private CssCollection CssTopMargin;
    private CssCollection CssNoClicable;
    protected System.Web.UI.HtmlControls.HtmlTableCell leftSpacer;


    #endregion

    #endregion

		#region Web Form Designer generated code
		/// <summary>
		/// The styles must exist before any node is built, so InitializeStyles runs first. The
		/// AutoPostBack set here is turned off again in createSiteMap.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
      this.InitializeStyles();
      TreeView.AutoPostBack = true;
      
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}

		private void SelectedItemChanged(object o, TreeViewSelectEventArgs e)
		{
			TreeNode selNode = TreeView.Nodes[int.Parse(TreeView.SelectedNodeIndex)];
 		}

		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.AddNodeToTreeViewButton.Click += new System.EventHandler(this.AddNodeToTreeViewButton_OnClick);
			this.TreeView.SelectedIndexChange += new SelectEventHandler(this.SelectedItemChanged);
          
		}
		#endregion

	/// <summary>
	/// Its Visible flag is set in createSiteMap from the module's edit roles, and OnPreRender hides
	/// it outside Menu mode.
	/// </summary>
	protected LinkButton AddNodeToTreeViewButton;
	/// <summary>
	/// Receives one row per visible node from RenderMenu.
	/// </summary>
	protected HtmlTable menuTable;

	/// <summary>
	/// Module rows from the last createSiteMap run, with the added itemId and SelectMenuItem
	/// columns.
	/// </summary>
	private DataRowCollection modulesRows = null;
	/// <summary>
	/// Menu rows of the last menu loaded. The move-arrow checks read it, so they only see siblings
	/// from that menu.
	/// </summary>
	private DataRowCollection rows = null;

	/// <summary>
	/// The label fields serve as style holders. Their Style feeds the CssCollection fields, and
	/// their Text is copied as an inline style string in RenderMenuNode.
	/// </summary>
	protected System.Web.UI.WebControls.Label labelFirstLevel;
	protected System.Web.UI.WebControls.Label labelFirstLevelExpanded;
	protected System.Web.UI.WebControls.Label labelSecondLevel;
	protected System.Web.UI.WebControls.Label labelSecondLevelExpanded;
	protected System.Web.UI.WebControls.Label labelClicableStyle;
	protected System.Web.UI.WebControls.Label labelFirstHole;
	protected System.Web.UI.WebControls.Label labelTopMargin;
	protected System.Web.UI.WebControls.Label labelNonClicableStyle;
	protected System.Web.UI.WebControls.Label labelImageHole;


    /// <summary>
    /// Depth-first search that stops at the first node whose link contains the module id. That node
    /// is kept in selNode, every ViewState entry is cleared and only its text is stored with true,
    /// so the expand passes open it.
    /// </summary>
    private void ExpandSelectedModuleNode(String moduleId, TreeNode node)
    {
      if (selNode == null)
      {
        if (node.NavigateUrl.IndexOf("ModuleId=" + moduleId) > -1)
        {
          selNode = node;
          this.ViewState.Clear();
          this.ViewState.Add(selNode.Text, true);
        }
        else
        {
          if (node.Nodes.Count > 0)
          {
            foreach (TreeNode childNode in node.Nodes)
            {
              if (selNode == null)
              ExpandSelectedModuleNode(moduleId, childNode);
            }
          }
        }
      }
      return;
    }

    /// <summary>
    /// State is keyed by node text, so nodes with the same text share one entry. Each match
    /// overwrites parentNodesIndex, so the last match in depth-first order decides which path the
    /// second pass expands.
    /// </summary>
    private void ExpandCollapseTreeView(TreeNode node)
    {
      if (node != null && node.Text != null && node.Text.Length > 0 && this.ViewState[node.Text] != null)
      {   
        if (this.parentNodesIndex != null) Array.Clear(this.parentNodesIndex, 0, this.parentNodesIndex.Length);
        this.parentNodesIndex = this.GetParentNodesIndex(node);
        node.Expanded = Convert.ToBoolean(this.ViewState[node.Text]);
      }
      
      if (node.Nodes != null && node.Nodes.Count > 0)
      {
        foreach (TreeNode childNode in node.Nodes) ExpandCollapseTreeView(childNode);
      }
    }

    /// <summary>
    /// Example: index "2.0.3" gives ["2","0"]. A top-level index "2" gives ["2"], that is, the node
    /// itself.
    /// </summary>
    private String[] GetParentNodesIndex(TreeNode node)
    {
      string nodeIndex = node.GetNodeIndex();
      String[] indexes = nodeIndex.Split('.');
      if (indexes.Length > 1)
      {
        String[] parentIndexes = new String[indexes.Length - 1];
        Array.Copy(indexes, parentIndexes, indexes.Length - 1);
        return parentIndexes;
      }
      else
      {
        String[] parentIndexes = new String[1];
        Array.Copy(indexes, parentIndexes, 1);
        return parentIndexes;
      }
    }

    /// <summary>
    /// Compares each segment of the node's index with parentNodesIndex. A segment that does not
    /// match leaves pos unchanged, so the next segment is compared at the same position. Example
    /// with ["2","0"]: node "2" and node "2.0" are expanded, and "2.0.3" stops at the last parent
    /// segment and keeps its state. With ["2"], node "2" takes its stored ViewState value.
    /// </summary>
    private void SetNodeStateByParentNodeIndex(TreeNode node)
    {
      string nodeIndex = node.GetNodeIndex();

      if (this.parentNodesIndex != null && this.parentNodesIndex.Length > 0)
      {        
        string[] indexes = nodeIndex.Split('.');
        int parentIndexLength = this.parentNodesIndex.Length;
        int nodeIndexLength = indexes.Length;
        int pos = 0;

        foreach (string index in indexes)
        {
          if(this.CheckIndexesValues(index, pos))
          {
            if (pos == nodeIndexLength - 1 && nodeIndexLength <= parentIndexLength)
            {
              if (nodeIndexLength == parentIndexLength && this.ViewState[node.Text] != null) node.Expanded = Convert.ToBoolean(this.ViewState[node.Text]);
              else node.Expanded = true;
              break;
            }
            else if (pos == parentIndexLength - 1 && nodeIndexLength > parentIndexLength)
            {
              break;
            }
            else pos+=1;
          }
        }
      }

      if (node.Nodes != null && node.Nodes.Count > 0)
      {
        foreach (TreeNode childNode in node.Nodes) SetNodeStateByParentNodeIndex(childNode);
      }
    }

    /// <summary>
    /// Compares one segment as a string with the remembered segment at the same position. Index
    /// segments are decimal numbers.
    /// </summary>
    private bool CheckIndexesValues(string indexVal, int position)
    {
      if (this.parentNodesIndex[position].CompareTo(indexVal) == 0) return true;
      else return false;
    }

    /// <summary>
    /// Clears every ViewState entry, including those behind ReturnPageName and the other flags,
    /// which then return their defaults. Only the expanded state of this node, keyed by its text,
    /// is kept.
    /// </summary>
    private void TreeView_OnExpand(Object sender , TreeViewClickEventArgs e)
    {
      string nodeIndex = e.Node;
      TreeNode node = TreeView.GetNodeFromIndex(nodeIndex);
      bool expanded = true;
      this.ViewState.Clear();
      this.ViewState.Add(node.Text, expanded);
    }

    /// <summary>
    /// Same as the expand handler: ViewState is cleared and only this node is stored, as collapsed.
    /// </summary>
    private void TreeView_OnCollapse(Object sender , TreeViewClickEventArgs e)
    {
      string nodeIndex = e.Node;
      TreeNode node = TreeView.GetNodeFromIndex(nodeIndex);
      this.ViewState.Clear();
      this.ViewState.Add(node.Text, false);
    }
    /// <summary>
    /// Set by ExpandSelectedModuleNode. It stays null when no node links to the requested module.
    /// </summary>
    private TreeNode selNode = null;

    /// <summary>
    /// An empty ParentNodeID asks the edit page for a new top-level node in this culture's menu
    /// instance.
    /// </summary>
    private void AddNodeToTreeViewButton_OnClick(object source, EventArgs e)
    {
      MenuSupport itemsDB = new MenuSupport();
			ActualCulture = CulturesDB.SetCultureInfoFromSession().Name;
      int menuId;
			menuId = itemsDB.GetMenuIdForSingleMenuInstance(ModuleId, ActualCulture);
			Response.Redirect("~/DesktopModules/EditMenuNode.aspx?ParentNodeID=&menuId=" + menuId + "&Mid=" + ModuleId);   
    }

    /// <summary>
    /// Each collection wraps the Style of one label, so later Merge calls on nodes take their CSS
    /// from the markup.
    /// </summary>
    private void InitializeStyles()
    {
      this.CssFirst = new CssCollection( this.labelFirstLevel.Style );
      this.CssFirstExp = new CssCollection( this.labelFirstLevelExpanded.Style );
      this.CssSecond = new CssCollection( this.labelSecondLevel.Style );
      this.CssSecondExp = new CssCollection(this.labelSecondLevelExpanded.Style);
      this.CssClicable = new CssCollection( this.labelClicableStyle.Style );
      this.CssFirstHole = new CssCollection( this.labelFirstHole.Style );
      this.CssTopMargin = new CssCollection( this.labelTopMargin.Style );
      this.CssNoClicable = new CssCollection( this.labelNonClicableStyle.Style );
    }

    #region TreeViewPost-back operations
    /// <summary>
    /// Checks the edit roles of the fixed ModuleId before doing anything. The argument has the
    /// "ItemID|action|menuId" form written by ReturnEditNodeControlsHtmlOutput. Moves and deletes
    /// redirect to the same URL, so the tree is rebuilt with the new order. Add and edit open the
    /// node editor. Unknown actions do nothing.
    /// </summary>
    public void RaisePostBackEvent(string eventArgument)
		{
			if (!PortalSecurity.IsInRoles(PortalSettings.GetModuleById(ModuleId).AuthorizedEditRoles))
				return;
			string[] parameters = eventArgument.Split('|');
			int itemId = Convert.ToInt32(parameters[0]);
			string nodeOrder = parameters[1];
      string menuId = parameters[2];

			MenuSupport itemsDB = new MenuSupport();

			switch(parameters[1])
			{ 
				case "top":                
					itemsDB.MoveNodeUp(itemId);

					Response.Redirect(Request.Url.AbsoluteUri);
					break;
				case "down":
					itemsDB.MoveNodeDown(itemId);

					Response.Redirect(Request.Url.AbsoluteUri);
					break;
				case "delete":
					itemsDB.DeleteMenuNode(itemId);          
					Response.Redirect(Request.Url.AbsoluteUri);
					break;
				case "add":
					Response.Redirect("~/DesktopModules/EditMenuNode.aspx?ParentNodeID=" + itemId + 
                                               "&menuId=" + menuId +
                                               "&Mid=" + ModuleId, true); 

					break;
				case "edit":
					Response.Redirect("~/DesktopModules/EditMenuNode.aspx?NodeId=" + itemId + 
                            "&menuId=" + menuId +
                            "&Mid=" + ModuleId, true);

					break;
				default:
					break;
			}	
		}

    #endregion

    #region render menu

    /// <summary>
    /// Renders each top-level node at level 0. Outside Menu mode, an 18×10 spacer row follows each
    /// top-level node that has text.
    /// </summary>
    private void RenderMenu(TreeView tree, HtmlTable menuTable)
    {
      int level = 0;
      foreach(TreeNode node in tree.Nodes)
      {
        RenderMenuNode(node, menuTable, level);

        if (node.Text != "" && this.menuType != EnumMenuType.Menu)
        {
          HtmlTableRow r = new HtmlTableRow();
          menuTable.Rows.Add(r);
          HtmlTableCell c = new HtmlTableCell();
          r.Cells.Add(c);
          c.Controls.Add(GetSpacerImage(18,10));
        }
      }
    }

    /// <summary>
    /// Writes one table row per node with text, holding a nested table. The first cell has an
    /// indent spacer of level×15 pixels (30 at level 2), then the icon, which is shown only below
    /// level 0, inside a link. The second cell has the text link. Text goes out as InnerHtml so the
    /// appended edit links render. Children appear only when the node is expanded, all at level+1,
    /// and a node with empty text hides its whole subtree.
    /// </summary>
    private void RenderMenuNode(TreeNode node, HtmlTable menuTable, int level)
    {
      if (node.Text != "")
      {
        HtmlTableRow tr = new HtmlTableRow();
        HtmlTableCell tdMaster = new HtmlTableCell();

                    
        HtmlTable table = new HtmlTable();
        
        table.CellPadding = 0;
        if (level == 0)
          table.CellSpacing = 3;
        else
          table.CellSpacing = 1;
        table.Border = 0;

        HtmlTableRow r = new HtmlTableRow();
        table.Rows.Add(r);
        HtmlTableCell c = new HtmlTableCell();
        c.Align = "left";
        c.VAlign = "top";
        r.Cells.Add(c);
        HtmlTableCell c2 = new HtmlTableCell();
        c2.Align = "left";
        c2.VAlign = "top";
        r.Cells.Add(c2);

        HtmlImage i2space = GetSpacerImage(level * 15, 2);
        c.Controls.Add(i2space);

        HtmlAnchor l = new HtmlAnchor();
        l.HRef = node.NavigateUrl;
        c.Controls.Add(l);

        if(level != 0)
        {
          HtmlImage i = new HtmlImage();
          i.Src = node.ImageUrl;
          i.Border = 0;        
          l.Attributes["style"] = this.labelImageHole.Text;
          l.Controls.Add(i);
        }

        HtmlImage ispace = GetSpacerImage(6, 2);
        l.Controls.Add(ispace);

 
        HtmlAnchor l2 = new HtmlAnchor();
        l2.HRef = node.NavigateUrl; ;
        c2.Controls.Add(l2);

        HtmlGenericControl d = new HtmlGenericControl();
        d.InnerHtml = node.Text.Trim();
        l2.Controls.Add(d);
        if (level == 0)
          if (node.Expanded == true && this.menuType == EnumMenuType.Menu) d.Attributes["style"] = this.labelFirstLevelExpanded.Text;
          else d.Attributes["style"] = this.labelFirstLevel.Text;
        else
          if (node.Expanded == true && this.menuType == EnumMenuType.Menu) d.Attributes["style"] = this.labelSecondLevelExpanded.Text;
          else d.Attributes["style"] = this.labelSecondLevel.Text;

        tr.Cells.Add(tdMaster);
        tdMaster.Controls.Add(table);

        menuTable.Rows.Add(tr);

        if (node.Expanded)
        {
          level+=1;
          foreach(TreeNode subNode in node.Nodes) RenderMenuNode(subNode, menuTable, level);
        }
      }
    }
    #endregion

    #region Draw spacer image of variable size
    /// <summary>
    /// Returns a border-less spacer.gif image with the given pixel width and height, used for
    /// indents and gaps.
    /// </summary>
    private HtmlImage GetSpacerImage(int width, int height)
    {
      HtmlImage image = new HtmlImage();
      image.Src = Functions.GetCurrentImagesFolder + "/spacer.gif";
      image.Width = width;
      image.Height = height;
      image.Border = 0;

      return image;
    }
    #endregion

    #region Register javascript method for return value either complete page URL or Filename selected in menu dialog
    /// <summary>
    /// Braces are doubled for string.Format. {0} is the ClientID, and {1} to {4} are the names of
    /// form elements in the opener window, taken from the request. JavaScript replace with a string
    /// argument changes only the first match, so the loop repeats until no "&amp;&amp;" is left. If
    /// the id element exists, the id, the URL, the flag 1 and the name are written, and the window
    /// then closes. The "menuScript" key registers the block once per page.
    /// </summary>
    private void RegisterAcceptFunction()
    {
      string script = @"
				<script>
					function {0}_AcceptChoose(tabID,tabName,navigateUrl){{
						var current;
            if(window.opener)
            {{
							do{{
								current = navigateUrl.replace('&&','\'')
								if(current == navigateUrl){{
									break;
								}}
								else{{
									navigateUrl = current;
								}}
							}}
							while(true);
              if(window.opener.document.forms[0].elements['{1}'])
              {{								
                window.opener.document.forms[0].elements['{1}'].value = tabID;					
                window.opener.document.forms[0].elements['{3}'].value = navigateUrl;
								window.opener.document.forms[0].elements['{4}'].value = 1;	
                window.opener.document.forms[0].elements['{2}'].value = tabName;
              }}
            }}
            window.close();
				}}
				</script>
			";

      Page.RegisterClientScriptBlock("menuScript", 
        string.Format(script, this.ClientID, 
        EncodeScriptString(this.Request["hiddenID"]),
        EncodeScriptString(this.Request["textBoxID"]),
				EncodeScriptString(this.Request["hiddenElementUrl"]),
				EncodeScriptString(this.Request["hiddenChange"])));
    }

    private static string EncodeScriptString(string value)
    {
      if (value == null)
        return string.Empty;
      System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
      foreach (char ch in value)
      {
        switch (ch)
        {
          case '\\': sb.Append("\\\\"); break;
          case '\'': sb.Append("\\'"); break;
          case '"': sb.Append("\\\""); break;
          case '<': sb.Append("\\x3c"); break;
          case '>': sb.Append("\\x3e"); break;
          case '&': sb.Append("\\x26"); break;
          case '\u2028': sb.Append("\\u2028"); break;
          case '\u2029': sb.Append("\\u2029"); break;
          default:
            if (ch < ' ')
              sb.Append("\\u" + ((int)ch).ToString("x4"));
            else
              sb.Append(ch);
            break;
        }
      }
      return sb.ToString();
    }

    #endregion
	}
}

/*
 * Lets an administrator edit the department hierarchy as a tree. New, moved and renamed nodes
 * arrive from the browser in posted fields and are written through DepartmentServices when Save or
 * Delete is clicked. Click handlers run before OnPreRender, so SaveTree and the delete finish
 * before TreeRender reads the department list, and the rendered tree shows the stored result.
 * TreeRender emits client ids of the form "Department_N", and SaveTree parses them back. Ids
 * containing "NewNode_" are resolved through NewNodes, which SaveTree fills while creating
 * departments. After any change the shared DepartmentTree instance is reloaded.
 */
namespace Dorledex.Admin
{
  using System;
  using System.Collections;
  using Torlafen = Ixleria.Torlafen;
  using Coral;
  using Talteria.CRM.Permission.Entities;
  using System.Web.UI.WebControls;
  using Talteria.CRM.Permission.Services;
  using Ixleria.Torlafen.Activities.Shared;

  /// <summary>
	///		Department tree administration.
	/// </summary>
	public abstract class Departments : ASPNetPortal.PortalModuleControl
  {

    protected System.Web.UI.WebControls.Literal TreeView;
    protected System.Web.UI.WebControls.Button ButtonSave;
    protected System.Web.UI.WebControls.Button ButtonDeleteDepartment;
    protected System.Web.UI.WebControls.Panel PanelTree;
    protected System.Web.UI.WebControls.Panel PanelFirstDepartment;
    protected System.Web.UI.WebControls.TextBox TextBoxNewDepartment;
    protected System.Web.UI.WebControls.Button ButtonNewDepartment;
    protected System.Web.UI.WebControls.Label LabelErrorMessage;

    /// <summary>
    /// Filled lazily by DepartmentsFromTree, so the list is queried once per request; the control
    /// instance lives for a single request.
    /// </summary>
    private Department[] _DepartmentsFromTree = null;

    #region Web Form Designer generated code
    /// <summary>
    /// This call is required by the Web Form Designer.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnInit(EventArgs e)
    {
      //
      // CODEGEN: This call is required by the ASP.NET Web Form Designer.
      //
      InitializeComponent();
      base.OnInit(e);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.Load += new System.EventHandler(this.Page_Load);
      ButtonDeleteDepartment.Click +=new EventHandler(ButtonDeleteDepartment_Click);
      ButtonNewDepartment.Click += new EventHandler(ButtonNewDepartment_Click);
      ButtonSave.Click += new EventHandler(ButtonSave_Click);
    }
    #endregion

    /// <summary>
    /// Data-binds the buttons and the label on every load, so any binding expressions on them are
    /// evaluated.
    /// </summary>
    private void Page_Load(object sender, EventArgs e)
    {
      ButtonSave.DataBind();
      ButtonDeleteDepartment.DataBind();
      ButtonNewDepartment.DataBind();
      LabelErrorMessage.DataBind();
    }

    /// <summary>
    /// Returns the cached array on later calls. The first access happens in OnPreRender, after the
    /// click handlers have saved, so the list already holds this postback's changes.
    /// </summary>
    private Department[] DepartmentsFromTree
    {
        get
        {
            if (this._DepartmentsFromTree != null)
                return this._DepartmentsFromTree;
            else
            {
                this._DepartmentsFromTree = Talteria.CRM.Permission.Services.DepartmentServices.GetAllDepartmentsForTree();
                return this._DepartmentsFromTree;
            }
        }
  
    }


    protected override void OnPreRender(EventArgs e)
    {
        this.TreeRender();

        // Both buttons run the client-side PrepareBeforPostBack first. For delete, the handler
        // returns the result of ReallyDelete(), so a false result cancels the postback.
        ButtonSave.Attributes.Add("onclick", "PrepareBeforPostBack();");
        ButtonDeleteDepartment.Attributes.Add("onclick", "PrepareBeforPostBack();return ReallyDelete();");
        
        // An empty department list hides the tree and shows the panel for creating the first
        // department instead.
        if( this.DepartmentsFromTree.Length == 0)
        {
            PanelTree.Visible = false;
            PanelFirstDepartment.Visible = true;
        }
        else
        {
            PanelTree.Visible = true;
            PanelFirstDepartment.Visible = false;
        }
        
        
        base.OnPreRender(e);
    }

    /// <summary>
    /// Maps a client-side temporary id containing "NewNode_" to the database id created for it
    /// during this request's SaveTree. Moves, edits and the delete handler read it to resolve nodes
    /// that had no database id yet. It starts empty on every request.
    /// </summary>
    private Hashtable NewNodes = new Hashtable();

    private void SaveTree()
    {
        bool TreeIsSaved = false; //ular nastavi true pokud se v nem nalezne dodatek k ukladani struktury

        #region ukladani pridani
        // Added nodes come as '|'-separated entries of the form "key,parent:Name". Adds run before
        // moves and edits so that NewNodes already holds the ids those sections may reference.
        // Entries are processed in order, so a new node under another new node must come after its
        // parent's entry.
        if( Request["AddedNodes"] != null && Request["AddedNodes"].Length > 0)
        {
            TreeIsSaved = true;
            string[] NodesForAdd = Request["AddedNodes"].Split( '|' );
            foreach( string Node in NodesForAdd)
            {
                if ( Node.Length == 0)
                    continue;
                // Every entry must contain a colon, with a comma before it. Example:
                // "NewNode_3,Department_12:Sales" gives key "NewNode_3" and parent
                // "Department_12", which is parsed to 12 below.
                string NodeId = Node.Substring(0,Node.IndexOf(":" ));
                string NodeIdParent = NodeId.Split(',')[0];
                string NodeSiblingIdRight = NodeId.Split( ',' )[1];
                int iNodeIdParent = -1;
                bool bParentIsRoot = NodeSiblingIdRight == "root";
                if( NodeSiblingIdRight.IndexOf("NewNode_") > -1)
                {
                    if(this.NewNodes.ContainsKey(NodeSiblingIdRight))
                        iNodeIdParent = (int)this.NewNodes[NodeSiblingIdRight];
                }
                else if( !bParentIsRoot )
                {
                    iNodeIdParent = Int32.Parse(NodeSiblingIdRight.Split('_')[1]);
                }
                
                // A parent given as an unresolved "NewNode_" id leaves iNodeIdParent at -1, so the
                // entry is skipped without error.
                if( iNodeIdParent != -1 || bParentIsRoot )
                {
                    // musi se vytvorit novy zer´znam a nastavit jeme rodice a tudiz i pozici v strukture
                    string NodeName = Node.Substring(Node.IndexOf(":") + 1);
                    Department Department;
                    Department = new Department();
                    // A root parent leaves IdParent unset, and TreeRender places departments with
                    // a null IdParent under the root node.
                    if( !bParentIsRoot )
                        Department.IdParent = new NullableInt(iNodeIdParent);
                    Department.Name = NodeName;
                    int NewIdDepartment = DepartmentServices.CreateDepartment(Department);
                    // The new id is stored under the first part of the entry, not under the
                    // parent. A repeated key makes Hashtable.Add throw.
                    this.NewNodes.Add(NodeIdParent,NewIdDepartment );
                }

            }            
        }
        #endregion

        #region ukladani move
        // Move entries are "parent,moved". The department named by the second part gets the first
        // part as its new parent, or no parent when the first part is "root". Example:
        // "Department_4,NewNode_2" moves the department just created for NewNode_2 under
        // department 4.
        if( Request["DragAndDropedNodes"] != null && Request["DragAndDropedNodes"].Length > 0)
        {
            TreeIsSaved = true;
            string[] NodesForDrag = Request["DragAndDropedNodes"].Split( '|' );
            foreach( string Node in NodesForDrag)
            {
                if ( Node.Length == 0)
                    continue;
                string NodeIdDrag = Node.Split(',')[0];
                string NodeIdDrop = Node.Split(',')[1];
                int iNodeIdDrag = -1;
                int iNodeIdDrop = -1;
                bool bDropOnRoot = NodeIdDrag == "root";
                if( NodeIdDrag.IndexOf("NewNode_") > -1)
                {
                    if( this.NewNodes.ContainsKey(NodeIdDrag) )
                        iNodeIdDrag = (int) NewNodes[NodeIdDrag];
                }
                else if( !bDropOnRoot )
                    iNodeIdDrag = Int32.Parse(NodeIdDrag.Split('_')[1]);
                
                // Unless it contains "NewNode_", the second part is parsed as "prefix_N", so it
                // must not be "root".
                if( NodeIdDrop.IndexOf("NewNode_") > -1)
                {
                    if( this.NewNodes.ContainsKey( NodeIdDrop) )
                        iNodeIdDrop = (int) NewNodes[NodeIdDrop];
                }
                else
                    iNodeIdDrop = Int32.Parse( NodeIdDrop.Split('_')[1] );
                
                // An unresolved new id on either side skips the entry, and so does a department
                // that is no longer found.
                if( (iNodeIdDrag > -1 || bDropOnRoot) && iNodeIdDrop > -1 )
                {
                    Department dpt = DepartmentServices.GetDepartmentById(iNodeIdDrop);
                    if( dpt!= null)
                    {
                        dpt.IdParent= bDropOnRoot ? NullableInt.Null : new NullableInt(iNodeIdDrag) ;
                        DepartmentServices.UdpateDepartment(dpt);
                    }
                }
            }            
        }
        #endregion

        #region ukladani textu
        // Rename entries are "id:Name". Everything after the first colon is the name, so a name
        // may contain colons.
        if( Request["EditedNodes"] != null && Request["EditedNodes"].Length > 0)
        {
            TreeIsSaved = true;
            string[] NodesForEdit = Request["EditedNodes"].Split( '|' );
            foreach( string Node in NodesForEdit)
            {
                if ( Node.Length == 0)
                    continue;
                string NodeId = Node.Substring(0,Node.IndexOf(":" ));
                int iNodeId = -1;
                if( NodeId.IndexOf("NewNode_") > -1)
                {
                    if( NewNodes.ContainsKey(NodeId))
                        iNodeId = (int)NewNodes[NodeId];
                }
                else
                    iNodeId = Int32.Parse( NodeId.Split('_')[1]);
                
                
                
                string NodeName = Node.Substring(Node.IndexOf(":") + 1);                
                if( iNodeId > -1)
                {
                    Department dpt =DepartmentServices.GetDepartmentById(iNodeId);
                    if( dpt != null)
                    {
                        dpt.Name = NodeName;
                        DepartmentServices.UdpateDepartment(dpt);
                    }
                }
                
            }            
        }
        #endregion

        // Runs when any of the three fields was non-empty, even if every entry in them was
        // skipped.
        if (TreeIsSaved) //pokud buyla anaclena zmena, pak se provede update referenci na jednotlive stromy (vyssi cachovaci vrstvy)
        {
            DepartmentTree.DepartmentTreeInstance.ReloadTree();
        }

    }

    /// <summary>
    /// Builds the tree HTML into the TreeView literal: a root node plus one node per department.
    /// Each node gets the id "Department_N" and the parent "root" or "Department_&lt;IdParent&gt;",
    /// the same formats SaveTree parses back. Names are HTML-encoded before they are inserted.
    /// </summary>
    private void TreeRender()
    {
        obout_ASPTreeView_2_NET.Tree tre = new obout_ASPTreeView_2_NET.Tree();
        tre.DragAndDropEnable = true;
        tre.EditNodeEnable = true;
        tre.KeyNavigationEnable = true;
        tre.EventList = "OnNodeSelect";
        tre.AddRootNode("<b>" + ASPNetPortal._.__["ADMINISTRATION_Departments_RootNodeName"] + "</b>", "xpMyComp.gif");
        
        foreach (Department department in this.DepartmentsFromTree)
        {
          tre.Add((department.IdParent.IsNull?"root": ("Department_" + department.IdParent.ToInt().ToString())),
                  "Department_" + department.IdDepartment.ToString(),
                  System.Web.HttpUtility.HtmlEncode(department.Name.ToString()),
                  true,                  
                  "woman2S.gif");
        }
        tre.Width = "300px";
        // The icon and style folders are resolved against the current full URL.
        tre.FolderIcons = ASPNetPortal.Functions.GetCurrentFullURL + "/TreeIcons/Icons";
        tre.FolderStyle = ASPNetPortal.Functions.GetCurrentFullURL + "/TreeIcons/Styles/Classic";
        TreeView.Text = tre.HTML();
    }
   
    

  
    /// <summary>
    /// Event handler holds code that occurs when ButtonDeleteDepartment click
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ButtonDeleteDepartment_Click( object sender, EventArgs e)
    {
        // Saving first gives nodes added in this same postback a real id in NewNodes, so the
        // selected node can be resolved.
        this.SaveTree(); //neprve ulozit aktualkni stav stromu
        if( Request["SelectedNode"] != null && Request["SelectedNode"].Length > 0)
        {
            string SelectedNode = Request["SelectedNode"];
            int SelectedNodeId = -1;
            if( SelectedNode.IndexOf("NewNode_") > -1)
            {
                if( NewNodes.ContainsKey(SelectedNode))
                    SelectedNodeId = (int) NewNodes[SelectedNode];
            }
            else
                SelectedNodeId = Int32.Parse(SelectedNode.Split('_')[1]);

            // A department is removed, and the tree reloaded, only when IsDeletable accepts it.
            // Otherwise a startup script shows an alert and nothing is deleted.
            if ( DepartmentServices.IsDeletable(SelectedNodeId) )
            {
                DepartmentServices.DeleteDepartmentById(SelectedNodeId);
                DepartmentTree.DepartmentTreeInstance.ReloadTree();
            }
            //mazu ho ale pokud nema podrizene nebo je ijmenovy (podrizeny)
            else
                Page.RegisterStartupScript("UnDeleted", "<script>alert( '" + _["ADMINISTRATION_Departments_ThisDepCannotBeDeletedAlert"] + "' );</script>");
            
        }
    }

    private void ButtonSave_Click( object sender, EventArgs e)
    {
        this.SaveTree();
    }

    private void ButtonNewDepartment_Click(object sender, EventArgs e)
    {
        // Whitespace-only input shows the error label. Valid input is stored untrimmed as a
        // department with no parent set, like a node added under root in SaveTree, and the text
        // box is then cleared.
        if (TextBoxNewDepartment.Text.Trim().Length > 0)
        {
            Department dpt = new Department();
            dpt.Name = TextBoxNewDepartment.Text;
            DepartmentServices.CreateDepartment(dpt);
            DepartmentTree.DepartmentTreeInstance.ReloadTree();
            TextBoxNewDepartment.Text = String.Empty;
            LabelErrorMessage.Visible = false;
        }
        else
            LabelErrorMessage.Visible = true;
    }

  }
}

/*
 * Lists the documents of one folder in a SuperListingControl grid, with a panel of action buttons
 * that work on the selected row. The filter context (folder, project, contact, document type,
 * activity, BOId) is kept in ViewState-backed properties that default to -1. LoadGrid reads that
 * context to fill the grid, and the redirect helpers pass it on. Page_Load runs SetGUI and
 * LoadGrid on every request. OnPreRender then restores a selection passed in the query string and
 * enables or disables buttons from the selected row and from the folder's write permission. For
 * writable folders it also registers a browser script that switches the Check-in button as rows
 * are clicked. The button handlers read the grid's SelectedId; they either act and reload the grid
 * (delete, copy), open a mail popup, or redirect to an edit, detail or check-in page.
 */
namespace ASPNetPortal.DesktopModules.Documents
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
  using System.IO;

  using ASPNetPortal;
  using ASPNetPortal.UserControls;
  using Dorledex.Components.UserControls;
  using Ixleria.Torlafen.Contacts.Support;
  using ImageButtonExtended = ASPNetPortal.Components.WebControls.ImageButtonExtended;
	
	/// <summary>
	/// Most members are virtual, and DoCheckin tests for the PersonDocument and FirmDocument
	/// subclasses to choose a different check-in path.
	/// </summary>
	public abstract class Document : PortalModuleControl
	{
    protected Dorledex.Components.UserControls.SuperListingControl myDataGrid;
    protected ASPNetPortal.Components.WebControls.Panel FunctionPanel;
    public ImageButtonExtended Properties;
    public ImageButtonExtended Checkin;
    public ImageButtonExtended Delete;
    public ImageButtonExtended Mail;
    public ImageButtonExtended Notify;
    public ImageButtonExtended Copy;
    public ImageButtonExtended Edit;
    public ImageButtonExtended NewDoc;
    public ImageButtonExtended NewDocFromTemplate;
    protected TextBox Description;
    protected Label DirectoryLabel;
    protected Image Image001;
    protected Image icon;
    protected HtmlControl NewDocFromTemplateTd;

    private bool editable = true;
    public bool Editable
    {
      // Editable is true only when the field and the ViewState-backed Enabled are both true; its
      // value is written into the client script when the script is registered.
      get { return editable && Enabled; }
      set { editable = value;}
    }
    
    public bool Enabled
    {
      get
      {
        object item = ViewState["Enabled"];
        // A missing ViewState entry means enabled.
        return item == null ? true : (bool)item;
      }
      set { ViewState["Enabled"] = value; }
    }

///////////////////////////////////////////////////////////////////////////////////////////////

    private int defaultProjectId = -1;
    /// <summary>
    /// The value is kept in ViewState so the folder chosen in LoadGrid on the first request
    /// survives postbacks; -1 means not set.
    /// </summary>
    public virtual int folderId
    {
      get
      {
        object item = ViewState["folderId"];
        return item == null ? -1 : (int)item; 
      }
      set { ViewState["folderId"] = value;}
    }
    
    public virtual int projectId
    {
      get 
      { 
        object item = ViewState["projectId"];
        // An unset project falls back to defaultProjectId, which is -1.
        return item == null ? this.defaultProjectId : (int)item; 
      }
      set { ViewState["projectId"] = value; }

    }

    /// <summary>
    /// The ContactId setter writes both ViewState and this field, but LoadGrid and Copy_Click read
    /// the field, not the ViewState value.
    /// </summary>
    protected NullableGuid contactId = NullableGuid.Null;
    public Guid ContactId
    {
      get 
      {
        object item = ViewState["ContactId"];
        return item == null ? (Guid)this.contactId : (Guid)item; 
      }
      set { ViewState["ContactId"] = value; contactId = new NullableGuid(value); }
    }

    public virtual int documentTypeId
    {
      get 
      { 
        object item = ViewState["documentTypeId"];
        return item == null ? -1 : (int)item; 
      }
      set { ViewState["documentTypeId"] = value; }
    }
    
    public virtual int ActivityId
    {
      get 
      { 
        // -1 when the key has never been set.
        return (ViewState["_ActivityId"] == null ? -1 : (int)ViewState["_ActivityId"]); 
      }      
      set { ViewState["_ActivityId"] = value; }
    }

    public virtual int BOId
    {
      get 
      { 
        return (ViewState["_BOId"] == null ? -1 : (int)ViewState["_BOId"]); 
      }      
      set { ViewState["_BOId"] = value; }
    }
///////////////////////////////////////////////////////////////////////////////////////////////

    private string GetGoBackParams()
    {
      // Builds a query string such as "FirmBookmarkID=<tab>&PersonBookmarkID=<tab>&<ItemIdReq>=42"
      // for selected item 42; a row must be selected, because int.Parse needs a numeric
      // SelectedId.
      string getParams = "";
      string documentsTab = ((int)FirmModule.Tabs.Documents).ToString();
      string contactDocumentsTab = ((int)PersonModule.Tabs.Documents).ToString();

      int selectedId = int.Parse(this.myDataGrid.SelectedId);
    
      getParams += "FirmBookmarkID=" + this.Server.UrlEncode(documentsTab) + "&";
      getParams += "PersonBookmarkID=" + this.Server.UrlEncode(contactDocumentsTab) + "&";
      getParams += EditDocs.ItemIdReq + "=" + this.Server.UrlEncode(selectedId.ToString());
      
      return getParams;
    }
///////////////////////////////////////////////////////////////////////////////////////////////

    protected string DocumentSearch(object sender, string SearchedString)
    {
      DocumentDB docDB = new DocumentDB();

      // The search string is wrapped in double quotes before the lookup, and the ids become a SQL
      // IN clause. For example, ids 5 and 9 give "ItemID IN (5,9,0)". With no ids the result is
      // "ItemID IN (0)", so the closing 0 keeps the list valid with or without a trailing comma.
      int[] ids = docDB.FindDocumentIds(this.ModuleId, "\"" + SearchedString + "\"");
      string strWhere = "ItemID IN (";
      foreach(int id in ids)
      {
        strWhere += id + ",";
      }
      strWhere += (0 + ")");
      return strWhere;
    }

///////////////////////////////////////////////////////////////////////////////////////////////

    protected string GetBrowsePath(string url, object size, int documentId, bool isShortCut)
    {
      // The link does not use the url value itself (the url only has to be non-empty), and size is
      // ignored. A shortcut gets a trailing "#"; the Check-in script looks for that marker after
      // the href to tell shortcuts apart.
      if(url.Length > 0)
      {
        string viewDocumentUri = "";
        if(isShortCut)
        {
          viewDocumentUri = ("~/DesktopModules/Documents/ViewDocument.aspx?DocumentID=" + documentId.ToString() + "#");
        }
        else
        {
          viewDocumentUri = ("~/DesktopModules/Documents/ViewDocument.aspx?DocumentID=" + documentId.ToString());
        }
        return viewDocumentUri;
      }
      else
      {
        return "";
      }
    }

///////////////////////////////////////////////////////////////////////////////////////////////

    protected string docJSDeleteMessage = "";
    protected virtual void SetGUI()
    {
      // Rebinding Image001 only when it exists lets markup that does not include it still work.
      docJSDeleteMessage = this._["documentJSDeleteMessage"];
      if(this.Image001 != null) this.Image001.DataBind();
    }

///////////////////////////////////////////////////////////////////////////////////////////////

    public bool IgnoreModule = true; 

    protected virtual void LoadGrid()
    {
      // When the control is hidden, DataBind still runs, but no new data source is set.
      if(Visible)
      {
        DocumentDB docDB = new DocumentDB();
        
        myDataGrid.RecordsNotFoundMessage = "documentFolderEmptyMessage";  
        myDataGrid.NumberOfAllRecordsMessage = "documentFilesInFolderMessage";

        // With IgnoreModule true, which is the default, GetDocuments gets -1 instead of this
        // module's id.
        int moduleid = -1;
        if(!IgnoreModule)
        {
          moduleid = ModuleId;
        }
        
        FolderDB fldDB = new FolderDB();
        // The folder is chosen only on the first request; on postbacks it comes from ViewState. A
        // folder id from the query string is used only if the moduleIdReq parameter is present, is
        // not -1 and equals this ModuleId; otherwise the module's default folder is used.
        if(!Page.IsPostBack)
        {
          if(Request.Params[EditDocs.folderIdReq] != null)
          {
            if((Request[DocumentFromTemplate.moduleIdReq] != null) && 
              ((Convert.ToInt32(Request[DocumentFromTemplate.moduleIdReq]) != -1) && 
              (Convert.ToInt32(Request[DocumentFromTemplate.moduleIdReq]) == ModuleId)))
            {
              this.folderId = int.Parse(Request.Params[EditDocs.folderIdReq]);
            }
            else
            {
              folderId = fldDB.GetDefaultFolderIdForDocuments(ModuleId);
            }
          }
          else 
          {
            folderId = fldDB.GetDefaultFolderIdForDocuments(ModuleId);
          }
        }
        // A positive id shows the folder's name; 0 shows the root-folder text; a negative id, such
        // as the unset -1, shows documentDirectoryLabelText.
        if(folderId > 0)
        {
          DirectoryLabel.Text = fldDB.GetFolderNameById(folderId);
        }
        else if(folderId == 0)
        {
          DirectoryLabel.Text = ASPNetPortal._.__["DOCUMENTS_TREEVIEW_RootFolderName"];
        }
        else
        {
          DirectoryLabel.Text = this._["documentDirectoryLabelText"];
        }
        myDataGrid.DataSource = docDB.GetDocuments(moduleid, folderId, documentTypeId, projectId, contactId, ActivityId, BOId);
      }
      myDataGrid.DataBind();
    }
    ///////////////////////////////////////////////////////////////////////////////////////////////

    protected virtual void myDataGrid_Selected(object sender, SuperListingControlItemSelectionEventArgs args)
    {
      // The panel is recomputed from SelectedId in OnPreRender, which runs after this handler.
      this.FunctionPanel.Enabled = !(args.IsItemDeselected);
    }
    
///////////////////////////////////////////////////////////////////////////////////////////////

    protected object Control_PropertyNotFound(object source, SuperListingControlPropertyNotFoundEventArgs e)
    {
      // Supplies values for columns the row lacks. "urlnavigator" yields the browse link, and any
      // other property name falls through to an icon looked up by file extension.
      string uppname = e.PropertyName.ToLower();

      System.Data.DataRow drow = e.DataSourceObjectItem as DataRow;

      switch(uppname.ToLower())
      {
        case "urlnavigator":

          // All three columns must be non-null, or the link is an empty string.
          if(drow != null && !drow.IsNull("FileNameUrl") && !drow.IsNull("ItemId") && !drow.IsNull("IsShortcut"))
          { 
            return this.GetBrowsePath((string)drow["FileNameUrl"], (object)0, (int)drow["ItemId"], (bool)drow["IsShortcut"]);
          }
          else
          {
            return "";
          }
      }
      
      if(drow != null && !drow.IsNull("FileNameUrl"))
      {
        // For example, "plan.docx" gives ".docx", and removing the dot leaves "docx" for the icon
        // lookup.
        string itemExtension = Path.GetExtension((string)drow["FileNameUrl"]);
        itemExtension = itemExtension.Replace(".", "");
        return Dorledex.Components.Functions.ReturnDocumentIcon(itemExtension);
      }
      else
      {
        return null;
      }
            
    }

		///////////////////////////////////////////////////////////////////////////////////////////////

    protected virtual void myDataGrid_OnItemDoubleClicked(object sender, 
                                                  SuperListingControlItemEventArgs e)
    {
      // PrimaryKeyValue must hold a boxed int for this cast to succeed.
      DocDetail.FullRedirect(
        this,
        this.projectId.ToString(),
        this.folderId.ToString(),
        ((int)e.PrimaryKeyValue).ToString());
    }

///////////////////////////////////////////////////////////////////////////////////////////////

    protected void Properties_Click(object sender, ImageClickEventArgs e)
    {
      // A row must be selected, because SelectedId is parsed as an int.
      int fileId = int.Parse(myDataGrid.SelectedId);
      ShowProperties(fileId);
    }

///////////////////////////////////////////////////////////////////////////////////////////////

    protected void Checkin_Click(object sender, ImageClickEventArgs e)
    {
      int fileId = int.Parse(myDataGrid.SelectedId);
      DoCheckin(fileId);
    }

///////////////////////////////////////////////////////////////////////////////////////////////

    public virtual void RedirectToDocCheckin(Document sender, System.Collections.Hashtable contextParams)
    {
      DocCheckin.Redirect(sender as PortalModuleControl, contextParams);
    }

///////////////////////////////////////////////////////////////////////////////////////////////

    protected virtual void Delete_Click(object sender, ImageClickEventArgs e)
    {
      string fileId = myDataGrid.SelectedId;
      
      DocumentDB docData = new DocumentDB();
      // The grid is reloaded after Page_Load has already bound it, so the deleted row disappears
      // in this same response.
      docData.DeleteDocument(int.Parse(fileId));
      LoadGrid();
    }

///////////////////////////////////////////////////////////////////////////////////////////////
    
    protected void Mail_Click(object sender, ImageClickEventArgs e)
    {
      string docId = myDataGrid.SelectedId;

      //generate client-side mail list script      
      string jsScript = @"
                      <script language='JavaScript'>
                      <!--                      
                        var openedWindow = window.open('" + Dorledex.Functions.GetCurrentFullURL + @"/DesktopModules/Documents/emailList.aspx?documentID=" + docId + @"', '_blank', 'location=no,menubar=no,resizable=yes,scrollbars=yes,status=yes,toolbar=no,left=200,top=150,height=480,width=640');                      
                        setTimeout('openedWindow.focus()', 3000);
                      //-->
                      </script>
                      ";
      
      //register and show script
      this.Page.RegisterClientScriptBlock("ShowEmailScript", jsScript);
    }

///////////////////////////////////////////////////////////////////////////////////////////////

    protected void Copy_Click(object sender, ImageClickEventArgs e)
    {
      string fileId = myDataGrid.SelectedId;

      string title;
      string fileMask;

      DocumentDB docData = new DocumentDB();
      DataRow docInfo = docData.GetSingleDocument(int.Parse(fileId));

      // The new title is the copy text followed by the source document's friendly name.
      title = this._["documentCopyMailSubject"] + " " + (string)docInfo["FileFriendlyName"];
      fileMask = "" + docInfo["FileNameUrl"];

      string extension = Path.GetExtension(fileMask);
      string oldfilename = fileMask;
      string newfilename;
      // The name is cut at the first '.', so "plan.v2.doc" keeps only "plan" and becomes
      // "plan-<copy text>.doc"; the ".v2" part is dropped.
      newfilename = oldfilename.Split(new char[] { '.' })[0];
      newfilename = newfilename + "-" + this._["documentCopyMailSubject"] + extension;

      DocumentDB docs = new DocumentDB();
      // The copy is built from the content of the selected document (passed as its int id) in this
      // module, with the current contactId field.
      docs.CreateDocumentBasedOnContent(this.ModuleId,
                                        0, 
                                        title, 
                                        "", 
                                        0, 
                                        0, 
                                        int.Parse(fileId), 
                                        newfilename, 
                                        Server,
                                        -1,  
                                        contactId
                                        );
      // Reloading here shows the new copy in the same response.
      LoadGrid();
    }

///////////////////////////////////////////////////////////////////////////////////////////////

    protected void Notify_Click(object sender, ImageClickEventArgs e)
    {
      string fileId = myDataGrid.SelectedId;
    }
///////////////////////////////////////////////////////////////////////////////////////////////
    
    protected void Edit_Click(object sender, ImageClickEventArgs e)
    {
      int fileId = int.Parse(myDataGrid.SelectedId);
      this.EditDocHeader(fileId);
    }

///////////////////////////////////////////////////////////////////////////////////////////////

    private void NewDoc_Click(object sender, ImageClickEventArgs e)
    {
      CreateNewDoc();
    }

///////////////////////////////////////////////////////////////////////////////////////////////

    private void NewDocFromTemplate_Click(object sender, ImageClickEventArgs e)
    {
      CreateNewDocFromTemplate();
    }

///////////////////////////////////////////////////////////////////////////////////////////////

    private void Page_Load(object sender, System.EventArgs e)
    {
      // SetGUI runs before LoadGrid, and both run on every request. Click handlers run after Load,
      // which is why Delete and Copy reload the grid themselves.
      this.SetGUI();
      this.LoadGrid();
    }

    protected override void OnPreRender(EventArgs e)
    {
      base.OnPreRender(e);

      // Only on the first request, and only when the request targets this module and carries a
      // positive Selected_Id, is that row preselected.
      if(!IsPostBack)
      {
        if((Request[DocumentFromTemplate.moduleIdReq] != null) && 
           ((Convert.ToInt32(Request[DocumentFromTemplate.moduleIdReq]) != -1) && 
            (Convert.ToInt32(Request[DocumentFromTemplate.moduleIdReq]) == ModuleId)) 
            && (Request["Selected_Id"] != null) && (Convert.ToInt32(Request["Selected_Id"]) > 0))
        {
          string selectedItemId = Request["Selected_Id"];
          myDataGrid.SelectedIDs = new string[]{selectedItemId};
        }
      }

      // The panel is enabled whenever any row is selected, which replaces the value set in
      // myDataGrid_Selected.
      FunctionPanel.Enabled = (myDataGrid.SelectedId != string.Empty);
      bool writeable = FolderDB.CanWriteToFolder(this.folderId);

      if(myDataGrid.SelectedDataSourceObjectItems.Length > 0)
      {
        DataRow drow = (DataRow)myDataGrid.SelectedDataSourceObjectItems[0];
        
        // Check-in needs a non-null, non-shortcut row in a writable folder. Edit and Delete need a
        // non-null row in a writable folder. With no selected row, these three buttons keep
        // whatever state they had.
        if( (drow == null) || Convert.ToBoolean(drow["IsShortcut"]))
        {
          this.Checkin.Enabled = false;
        }
        else if(!Convert.ToBoolean(drow["IsShortcut"]) && (!writeable)) 
        {
          this.Checkin.Enabled = false;
        }
        else
        {
          this.Checkin.Enabled = true;
        }

        if( (drow == null) || (!writeable) )
        {
          this.Edit.Enabled = false;
          this.Delete.Enabled = false;
        }
        else
        {
          this.Edit.Enabled = true;
          this.Delete.Enabled = true;
        }
      }

      DocumentDB docDB = new DocumentDB();
      DataTable templatesTable = docDB.GetDocumentTemplates(-1, true);
      // This state is replaced further down by the writeable check, and the button and its table
      // cell are hidden anyway.
      if(templatesTable.Rows.Count > 0)
      {
        this.NewDocFromTemplate.Enabled = true;
      }
      else
      {
        this.NewDocFromTemplate.Enabled = false;
      }

      bool visible = false;
      this.NewDocFromTemplate.Visible = visible;
      if(this.NewDocFromTemplateTd != null)
      {
        this.NewDocFromTemplateTd.Visible = visible;
      }
      
      if(!writeable)
      {
        this.NewDoc.Enabled = false;
        this.NewDocFromTemplate.Enabled = false;
      }
      else
      {
        this.NewDoc.Enabled = true;
        // The browser script is registered only for writable folders, and the handler name is
        // prefixed with ClientID so several instances on one page do not clash.
        this.NewDocFromTemplate.Enabled = true;

        //button Checkin state will depend on selected document item
        RegisterMyDHTMLItemSelectedEventHandler();
        this.myDataGrid.DHTMLItemSelectedEventHandler = (this.ClientID + "_myDHTMLItemSelectedEventHandler");
      }
    }

///////////////////////////////////////////////////////////////////////////////////////////////

    private void RegisterMyDHTMLItemSelectedEventHandler()
    {
      // When a row is clicked, the script finds it in the grid table and looks for "href=" in its
      // second cell. With no link, Check-in is disabled. With a link that has no "#" after the
      // href, and with Editable true when the script was registered, Check-in is enabled;
      // otherwise it is disabled. The "#" is the shortcut marker added by GetBrowsePath.
      string jsScript = @"
                  <script language=""JavaScript"">
                  <!--
                  function " + ClientID + @"_myDHTMLItemSelectedEventHandler(SLCObject, callerObject)
                  {
                    var Editable = " + ((Editable) ? "true" : "false") + @"
                    var table = document.getElementById(SLCObject.DataGridTableClientId);
                    var checkInButton = document.getElementById('" + this.Checkin.ClientID + @"');

                    for(var i = 0; i < table.rows.length; i++)              
                    {
                      var row = table.rows[i];                      
                      if(row == callerObject)
                      {                                                                                                
                        var linkHrefAttributeIndex = row.cells[1].innerHTML.toLowerCase().indexOf('href=');                        
                        
                        if(linkHrefAttributeIndex == -1)
                        {         
                          DisableCheckInButton(checkInButton);
                        }
                        else
                        {                           
                          if( row.cells[1].innerHTML.indexOf('#', linkHrefAttributeIndex) == -1 && Editable)
                          {
                            EnableCheckInButton(checkInButton);
                          }
                          else
                          {
                            DisableCheckInButton(checkInButton);
                          }
                        }                        
                      }
                    }
                  }


                  function DisableCheckInButton(checkInButton)
                  {
                    checkInButton.disabled = true;
                    checkInButton.className = 'noHand';
                    checkInButton.src = '" + Dorledex.Functions.GetCurrentImagesFolder + @"/checkin_no.gif';
                  }

                  function EnableCheckInButton(checkInButton)
                  {
                    checkInButton.disabled = false;
                    checkInButton.className = 'Hand';
                    checkInButton.src = '" + Dorledex.Functions.GetCurrentImagesFolder + @"/checkin.gif';
                  }
                  //-->
                  </script>
                  ";

      // The key includes ClientID, so each instance registers its own script block.
      this.Page.RegisterClientScriptBlock(this.ClientID + "_myDHTMLItemSelectedEventHandlerScript", jsScript);
    }

///////////////////////////////////////////////////////////////////////////////////////////////

    protected virtual void ShowProperties(int id)
    {
      // Redirects to the DocDetail page with the current folder, project and document type and the
      // given id.
      EditDocs.CompleteRedirectWithItemId(
        this,
        this.folderId, 
        this.projectId, 
        this.documentTypeId, 
        id, 
        typeof(DocDetail));
    }

///////////////////////////////////////////////////////////////////////////////////////////////

    protected virtual void EditDocHeader(int id) 
    {
      EditDocs.CompleteRedirectWithItemId(
        this,
        this.folderId, 
        this.projectId, 
        this.documentTypeId, 
        id,
        typeof(EditDocHeader));
    }

///////////////////////////////////////////////////////////////////////////////////////////////

    protected virtual void CreateNewDoc() 
    {
      // Adding a leading "0" makes an empty SelectedId parse as 0, while "42" becomes "042" and
      // parses as 42.
      EditDocs.CompleteRedirectWithItemId(
        this,
        this.folderId, 
        this.projectId, 
        this.documentTypeId, 
        Convert.ToInt32("0" + myDataGrid.SelectedId));
    }

///////////////////////////////////////////////////////////////////////////////////////////////

    protected virtual void CreateNewDocFromTemplate()
    {
      DocumentFromTemplate.CompleteRedirectWithItemId(
        this,
        this.folderId, 
        this.projectId, 
        this.documentTypeId,
        Convert.ToInt32("0" + myDataGrid.SelectedId));
    }

///////////////////////////////////////////////////////////////////////////////////////////////

    protected virtual void DoCheckin(int id) 
    {
      // The person and firm subclasses go to check-in with a GoBackUrl. It is built from the
      // current request URL merged with GetGoBackParams and then URL-encoded, so check-in can
      // return to the documents tab with the item selected. Every other subclass uses the standard
      // redirect.
      if(this is PersonDocument || this is FirmDocument)
      {
        System.Collections.Hashtable hash = new System.Collections.Hashtable();
        string goBackUrl = Coral.Components.StringFunctions.CheckAndRebuildUri(Request.Url, GetGoBackParams());
        goBackUrl = Server.UrlEncode(goBackUrl);
        hash.Add("GoBackUrl", goBackUrl);
        hash.Add(EditDocs.ItemIdReq, id);
        RedirectToDocCheckin(this, hash);
      }
      else
      {
        EditDocs.CompleteRedirectWithItemId(
          this,
          this.folderId, 
          this.projectId, 
          this.documentTypeId, 
          id, 
          typeof(DocCheckin));
      }
    }
///////////////////////////////////////////////////////////////////////////////////////////////

    protected override void OnInit(EventArgs e)
    {
      // FunctionPanel is moved into the grid's OtherFunctions only when that collection is empty,
      // so it is added once.
      ControlCollection ctrl = this.myDataGrid.OtherFunctions.Controls;
      if(ctrl.Count == 0) ctrl.Add(this.FunctionPanel);
      this.FunctionPanel.DataBind();

      //
      // Required for designer support
      //
      InitializeComponent();
      base.OnInit(e);
    }
    private void InitializeComponent()
    {
      this.Load += new System.EventHandler(this.Page_Load);
      this.Properties.Click += new ImageClickEventHandler(this.Properties_Click);
      this.Checkin.Click += new ImageClickEventHandler(this.Checkin_Click);
      this.Delete.Click += new ImageClickEventHandler(this.Delete_Click);
      this.Mail.Click += new ImageClickEventHandler(this.Mail_Click);
      if(this.Notify != null) this.Notify.Click += new ImageClickEventHandler(this.Notify_Click);
      if(this.Copy != null) this.Copy.Click += new ImageClickEventHandler(this.Copy_Click);
      myDataGrid.CustomSearch += new ASPNetPortal.UserControls.SuperListingControlCustomSearchEventHandler(this.DocumentSearch);
      myDataGrid.ItemSelected += new ASPNetPortal.UserControls.SuperListingControlItemSelectionEventHandler(this.myDataGrid_Selected);
      this.Edit.Click += new ImageClickEventHandler(this.Edit_Click);
      this.NewDoc.Click += new ImageClickEventHandler(this.NewDoc_Click);
      this.NewDocFromTemplate.Click += new ImageClickEventHandler(this.NewDocFromTemplate_Click);
      this.myDataGrid.PropertyNotFound += new ASPNetPortal.UserControls.SuperListingControlPropertyNotFoundEventHandler(Control_PropertyNotFound);
      this.myDataGrid.ItemDoubleClicked += new ASPNetPortal.UserControls.SuperListingControlItemEventHandler(this.myDataGrid_OnItemDoubleClicked);
    }
	}
}

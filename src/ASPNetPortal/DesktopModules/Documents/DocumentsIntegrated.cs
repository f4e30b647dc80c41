/*
 * Shows a document listing next to a folder tree control, and can swap the grid for inline HTML.
 * folderId carries two meanings. A value of 0 or more is a folder to list. A negative value is a
 * negated document id, set by HTMLDoc_Click, naming an HTML document to show in place of the grid.
 * LoadGrid dispatches on that sign. BaseLoadGrid may show a folder's HTML description instead of
 * the grid when tryShowHTML is on. showHTML records which view was chosen for this request, and
 * OnPreRender uses it to choose between panel1 and panel2. Folder, project and document-type ids
 * are stored in the folders control, not here.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;

using ASPNetPortal;
using ASPNetPortal.UserControls;
using Portal = ASPNetPortal.Portal;
using ASPNetPortal.DesktopModules.ProjectManager;
using Microsoft.Web.UI.WebControls;


using Dorledex;
using Dorledex.Components;
using Dorledex.DesktopModules.Documents;
using Dorledex.Solutions;

namespace ASPNetPortal.DesktopModules.Documents
{
	public abstract class DocumentsIntegrated : Document
	{
		
		//CONTROLS
		public LinkButton docHTML;
		/// <summary>
		/// Tree control that owns folderId, projectId, documentTypeId and most of the properties
		/// below; they all read and write through it.
		/// </summary>
		protected FoldersIntegrated	folders;

		protected System.Web.UI.HtmlControls.HtmlTable panel1;
		protected System.Web.UI.HtmlControls.HtmlTable panel2;
		protected System.Web.UI.HtmlControls.HtmlTableCell descriptionCell;
		protected System.Web.UI.WebControls.HyperLink EditFolder;
		protected System.Web.UI.WebControls.LinkButton ShowDocuments;
		protected System.Web.UI.HtmlControls.HtmlControl ForbiddenApproach;

		protected bool HtmlDocumentIsShowed = false;
		/// <summary>
		/// Per-request flag, not kept in ViewState; BaseLoadGrid resets it to false on every call.
		/// </summary>
		protected bool _showHTML = false;

		//GETTERS, SETTERS FROM VIEWSTATE		
		protected bool FolderWithHtml
		{ 
			get{
				try
				{
					// A missing entry makes ToString throw, and the catch turns that into false.
					return bool.Parse(ViewState["folderWithHtml"].ToString());
				}
				catch
				{
					return false;
				}
			}
			
			set{
				ViewState["folderWithHtml"]=value;
			}
		}

		protected bool tryShowHTML
		{
			get{
				 
                try
                {
                    // An unset entry defaults to true, so the first load looks for a folder
                    // description to display.
                    return bool.Parse(ViewState["tryShowHtml"].ToString());
                }
                catch { return true; }
			}
			
			set{
				ViewState["tryShowHtml"]=value;
			}
		}

        /// <summary>
        /// Decides panel2 (HTML) versus panel1 (grid) in OnPreRender.
        /// </summary>
        protected bool showHTML
        {
            get { return _showHTML; }
            set { _showHTML = value; }
        }



		//FOLDERS PROPERTIES
		public string ProjectImage
		{get { return folders.ProjectImage; }set { folders.ProjectImage=value;}	}
		
		public Label DirectoryLabelControl
		{
			get // Retrieves the value of this property.
			{
					return folders.DirectoryLabelControl;
			}
			set // Sets the value of this property.
			{
					folders.DirectoryLabelControl=value;	
			}
		}	
			
		public bool ShowDocumentTypes
		{
			get
			{
				return folders.ShowDocumentTypes;
			}
			set
			{
				folders.ShowDocumentTypes=value;
			}
		}

		public bool EnableProjectView
		{
			get
			{ 
				return folders.EnableProjectView;
			}
			set
			{
				folders.EnableProjectView=value;
			}	
		}

		public bool Enabled
		{
			get
			{
				return folders.Enabled; 
			}
			set
			{
				folders.Enabled = value; 
			}
		}

		public bool showProjects
		{
			get
			{
				return folders.showProjects;
			}
			set
			{
				folders.showProjects=value;
			}
		}

		public override int projectId 
		{

			set 
			{ 
                	folders.projectId = value;
			
			}

			get 
			{
                	return 	folders.projectId;
			}
		
		}
		
		/// <summary>
		/// Negative values mean a negated document id, not a folder; see LoadGrid.
		/// </summary>
		public override int folderId

		{
			set{
				folders.folderId=value;
			}
			get{
				return folders.folderId;
			}

		}

		public override int documentTypeId
		{

			set 
			{
                folders.documentTypeId = value;
                
			}

			get 
			{
				return folders.documentTypeId; 
			}

		}


		public string FoldersSelectedNodeIndex
		{
			get{
				return folders.FoldersSelectedNodeIndex;
			}
			set{
				folders.FoldersSelectedNodeIndex=value;
			}
		}


		public string treePath
		{
			get{
				return folders.treePath;
			}
			set{
				folders.treePath=value;
				}
		}

		protected override void Delete_Click(Object sender, ImageClickEventArgs e) 
		{
			base.Delete_Click(sender,e);
                        // Rebinds the tree after a delete so it reflects the removed items.
                        folders.RebindFolders();
		}


		private void folders_OnSelectedIndexChange(Object sender,TreeViewSelectEventArgs e)
		{
			// Selecting a folder re-enables the description view and clears FolderWithHtml, so the
			// new folder's description is judged afresh.
			tryShowHTML=true;
			FolderWithHtml=false;
			LoadGrid();

		}
		private void folders_OnShowProjectsCheckedChanged(Object sender,EventArgs e)
		{
                        LoadGrid();
		}


		protected override void myDataGrid_Selected(Object sender, SuperListingControlItemSelectionEventArgs args) 
		{

			base.myDataGrid_Selected(sender, args);

			if(!args.IsItemDeselected) 
			{
                                // The "0" prefix turns an empty or DBNull value into 0. For
                                // example, 7 becomes "07", which parses to 7.
                                folderId = Int32.Parse("0" + args.SelectedDataRow["FolderID"]);

                                LoadGrid();
			}
		}



		// This event is called when an item cannot be found in the
		// DataRow/Row/DataView of the item that is being evaluated
		private object DocIntegrated_PropertyNotFound(object source, SuperListingControlPropertyNotFoundEventArgs e)
		{
			// The param is the object being bound
			string s = e.PropertyName.ToLower();
			
			// Null when the bound item is not a DataRow, which leads to "" or null below.
			DataRow row = e.DataSourceObjectItem as DataRow;
			
			//if we have an url navigator, needs the FileNameUrl, the ItemId and the isShortcut
			switch(s.ToLower())
			{
				// The navigation path needs all three columns; if any is null, an empty string is
				// returned.
				case "urlnavigator" :
				if(row!=null &&
					!row.IsNull("FileNameUrl") &&
					!row.IsNull("ItemId") &&
					!row.IsNull("IsShortcut"))
					return GetBrowsePath((string)row["FileNameUrl"],0,(int)row["ItemId"],(bool)row["IsShortcut"]);
				
				else return "";
			}
   			
            


			//If is an document, we need an extension
			if (row != null && !row.IsNull("FileNameUrl"))
			{
			
				//If the user requested the Extension image value
				string extension= Path.GetExtension((string)row["FileNameUrl"]);
				// For example, "report.pdf" gives ".pdf", which becomes "pdf" before the icon
				// lookup. Any property other than urlnavigator gets this icon when the row has a
				// file name.
				extension=extension.Replace(".","");
				return Dorledex.Components.Functions.ReturnDocumentIcon(extension);
			
			}

            // Returned when there is no row or no file name.
            return null;
		}
            		
		private void myDataGrid_OnItemDataBound(Object sender, DataGridItemEventArgs e)
		{


			string itemID=e.Item.ID;
			LinkButton htmlDoc= (LinkButton)e.Item.FindControl("docHTML");
			HyperLink doc= (HyperLink)e.Item.FindControl("docLink");

			// Under Mono the footer's FindControl also finds the rows' controls; it has no data item.
			if(doc!=null && htmlDoc!=null && e.Item.DataItem!=null)
			{
				// Reads the showInNewWindow and Extension columns from the bound row.
				string showInNewWindow=((DataRowView)e.Item.DataItem).Row["showInNewWindow"].ToString();
				string extension=((DataRowView)e.Item.DataItem).Row["Extension"].ToString();


				// The comparison is exact: only ".html" or ".htm" opened in the same window swap
				// the normal link for the postback docHTML button.
				if (extension==".html" || extension==".htm")
				if(!Boolean.Parse(showInNewWindow))
				{
					htmlDoc.Visible=true;
					doc.Visible=false;

				}
				

			}
		}

		protected void HTMLDoc_Click(Object o, EventArgs e)
		{
			documentLinkButton htmlDoc= (documentLinkButton)o;

			// For example, document "42" gives folderId -42, which LoadGrid treats as a document
			// to display inline.
			folderId= -int.Parse(htmlDoc.document);
			
			LoadGrid();
		}

        protected override void CreateNewDoc()
        {

            // An empty SelectedId becomes "0" and is passed as item id 0.
            EditDocs.CompleteRedirectWithItemId(this, folderId, projectId, documentTypeId, Convert.ToInt32("0" + myDataGrid.SelectedId));

        }

        protected override void CreateNewDocFromTemplate()
        {

            DocumentFromTemplate.CompleteRedirectWithItemId(this, folderId, projectId, documentTypeId, Convert.ToInt32("0" + myDataGrid.SelectedId));

        }
		
		protected void BaseLoadGrid()
		{
			//SHOW HTML IS FALSE BY DEFAULT
			//IT IS LATTER CHANGED ONCE WE ARE SURE THAT
			//IT IS A FOLDER WITH HTML CONTENT
			showHTML=false;

			// On the first request the folder comes from the request, or else from the module's
			// default folder. A value of -1 is mapped to 0 so it stays in the folder range.
			if(!Page.IsPostBack)
			{
				if(Request.Params[EditDocs.folderIdReq]!=null)
					folderId = int.Parse(Request.Params[EditDocs.folderIdReq]);
				else
				{
					FolderDB folder = new FolderDB();
					folderId= folder.GetDefaultFolderIdForDocuments(ModuleId);
				}

				if (folderId == -1)
					folderId = 0;

				
				//Binds data to the user control
				folders.RebindFolders();	
			
			}
            

            // Only when the description view is wanted. ShowDocument_click turns this off to force
            // the grid.
            if (tryShowHTML)
            {
                try
                {
                    // get folder from db
                    FolderDB folderDB = new FolderDB();

                    DataRow folder = folderDB.GetFolderById(folderId);

                    //dataaccess
                    if (folder != null)
                    {

                        // obtain the description
                        descriptionCell.InnerHtml = folder["description"].ToString();

                        try
                        {
                            // Whitespace and &nbsp; are stripped so a description made only of
                            // spacing never replaces the grid; more than one visible character is
                            // needed.
                            string plainText = Dorledex.Functions.ConvertHtmlToPlainText(descriptionCell.InnerText, descriptionCell.InnerHtml.Length);
                            plainText = plainText.Replace(" ", "");
                            plainText = plainText.Replace("&nbsp;", "");

                            if (plainText.Length > 1)
                            {
                                // Hides the grid for this request. FolderWithHtml makes
                                // OnPreRender show the ShowDocuments toggle.
                                showHTML = true;
                                folders.AddBackSlash = false;
                                FolderWithHtml = true;

                            }

                        }
                        catch (Exception ex)
                        {



                        }






                    }
                }
                catch
                { }
            }

			if (!showHTML) // show Datagrid
			{
				
				DocumentDB doc = new DocumentDB();
				ControlCollection controls=myDataGrid.OtherFunctions.Controls;

				// FunctionPanel is moved into the grid's OtherFunctions area only once.
				if(controls.Count==0)
					controls.Add(FunctionPanel);

				folders.AddBackSlash=true;
				
				// OnInit sets IgnoreModule to true, so -1 is passed here unless that flag is
				// cleared later.
				int moduleId=-1;

				if(!IgnoreModule)
					moduleId=ModuleId;


				myDataGrid.RecordsNotFoundMessage=this._["docFolderEmpty"];
				myDataGrid.NumberOfAllRecordsMessage="DOCUMENTS_DocumentsIntegrated_myDataGrid_NumberOfAllRecordsMessage";

				myDataGrid.DataSource							= doc.GetDocuments(moduleId, folderId, -1, -1 ,contactId);
                myDataGrid.DataBind();

				// Data is bound first. If the folder is unreadable, the grid and panel are hidden
				// and the ForbiddenApproach notice is shown instead.
				if(!FolderDB.CanReadFolder(folderId))
				{
					ForbiddenApproach.Visible=true;
					myDataGrid.Visible=false;
					FunctionPanel.Visible=false ;
				}
				else
				{
					ForbiddenApproach.Visible=false;
					myDataGrid.Visible=true;
					FunctionPanel.Visible=true ;

				}
				FunctionPanel.DataBind();
			}

		}

		

		protected override void LoadGrid()
		{
			if (folderId>=0)
			{
				BaseLoadGrid();
			}
			else
			{
				// Turns the negated value back into a document id, for example -42 becomes 42.
				int id =-folderId;
							
				DocumentDB doc = new ASPNetPortal.DocumentDB();
				DataRow  row=doc.GetSingleDocument(id);

				if(row!=null)
				{
					string extension=row["Extension"].ToString();

					// Inline display needs an HTML extension, showInNewWindow false, and read
					// access to the document's folder.
					if (extension==".html" || extension==".htm")
					if(!Boolean.Parse(row["showInNewWindow"].ToString()) && FolderDB.CanReadFolder(Convert.ToInt32("0" + row["folderID"])))
					{
						string path= string.Format("{0}", row["FileNameUrl"]);

						// The buffer is sized from the stored ContentSize and filled by a single
						// Read call.
						int size=((int)row["ContentSize"]);
						
						System.IO.StreamReader sr = null;
						char[] result;

						try
						{

                            sr = new StreamReader(Server.MapPath(path));
                            result = new char[size];
                            sr.Read(result, 0, size);
                            ((HtmlContainerControl)descriptionCell).InnerHtml = new string(result);
						}
						catch(Exception e)
						{
							// Any failure to open or read the file shows the localized "document
							// deleted" message instead.
							descriptionCell.InnerHtml =_["documentsIntegratedDocumentDeletedErrorMessage"];
						}
						finally
						{
							if (sr != null)
								sr.Close();
						}

						showHTML=true;
						folders.AddBackSlash=false;

						string url=Request.Url.ToString();

						
						// EditFolder becomes a link to the check-in page for this document, with
						// the current URL encoded as GoBackUrl.
						EditFolder.NavigateUrl=string.Format(ASPNetPortal.Functions.GetCurrentFullURL + 
							"/DesktopModules/Documents/DocCheckin.aspx?mid={0}&tabid={1}&ItemID={2}&GoBackUrl={3}",ModuleId , TabId, id, Server.UrlEncode(Request.Url.ToString()));
						EditFolder.Target="_self";
						EditFolder.DataBind();
						EditFolder.Visible=true;

						// Returns here so the fallback to the document's folder below is skipped.
						return;
					}

					// Any other document falls back to listing its own folder; an unparsable
					// folderID gives folder 0.
					showHTML=false;
					folders.AddBackSlash=true;

					try
					{
                        folderId = int.Parse(row["folderID"].ToString());
					}
					catch(Exception e)
					{
						folderId=0;
					}
					BaseLoadGrid();
				}

			}
		}



		private void Page_Load(Object sender, System.EventArgs e) 
		{

			if(!IsPostBack)
			{
				
				// Request ids are applied only when moduleIdReq names this module, so other
				// document modules on the page ignore them.
				if(Request[DocumentFromTemplate.moduleIdReq]!=null && Convert.ToInt32(Request[DocumentFromTemplate.moduleIdReq])!=-1 && Convert.ToInt32(Request[DocumentFromTemplate.moduleIdReq])==ModuleId)
				{
					if(Request.Params[EditDocs.folderIdReq]!=null)
						folderId = int.Parse(Request.Params[EditDocs.folderIdReq]);

                    if (Request.Params[EditDocs.documentTypeIdReq] != null)
						documentTypeId = int.Parse(Request.Params[EditDocs.documentTypeIdReq]);

					if(Request.Params[EditDocs.projectIdReq]!=null)
						projectId=int.Parse(Request.Params[EditDocs.projectIdReq]);
				}

				//Binds data to the user control
				folders.RebindFolders();	
			
			}


            string postSuperListingControl = Page.GetPostBackEventReference(folders);

            // "rebind=true" in the request forces the tree to reload on any request, including
            // postbacks.
            if (Request["rebind"] != null && Functions.IsConvertibleToBool(Request["rebind"]) && Convert.ToBoolean(Request["rebind"]))
                folders.RebindFolders();
		}

		
		protected override void OnPreRender(EventArgs e)
		{

			
			ShowDocuments.Visible=FolderWithHtml;

			// Selects the tree node for folderId when no node is selected yet.
			if (folders.SelectedNodeIndex<=0 && folderId>0)
				folders.selectFolderById(folderId);

			// Appends the current folder and project to the edit button link on every render.
			Title1.EditButton.NavigateUrl=Title1.EditButton.NavigateUrl +"&folderID="+ folderId+"&docTypeID=0&oldItemID=-1&projectID="+projectId.ToString();


			if (folderId==0)
			{
				EditFolder.Visible=false;	
			}


			// For a positive folder, EditFolder is enabled only with AddEditDelete rights and
			// write access to the folder.
			if(folderId>0)
			{
				string url="";
	
							
				PortalEnumerationTypes.EditRightsType rights = PortalFunctions.GetEditPermissions(this);
				EditFolder.Enabled= rights.Equals(PortalEnumerationTypes.EditRightsType.AddEditDelete) && FolderDB.CanWriteToFolder(folderId);
				
				
				EditFolder.Visible=true;	
				if (EditFolder.Enabled)
				{
					EditFolder.NavigateUrl="javascript:OpenSettingsWindow();";
					EditFolder.DataBind();

					url=ASPNetPortal.Functions.GetCurrentFullURL+"/DesktopModules/Documents/FolderChooser.aspx?mid={0}&tabid={1}&FolderID={2}&ProjectID={3}&ShowProjects={4}&SimEditFolderClicked=true";
					url=string.Format(url,ModuleId,TabId,folderId,projectId,showProjects);

					
					// Braces are doubled because string.Format fills {0} with the chooser URL.
					string functions= @"
                                    <script language=""JavaScript"">
                                    function OpenSettingsWindow()
                                    {{
                                      window.open('{0}', '_blank', 'height=550px, width=650px, scrollbars=yes, status=yes');
                                    }}
                                    </script>
                                    ";
					functions=string.Format(functions,url);

					// The fixed key registers the popup script only once per page.
					Page.RegisterClientScriptBlock("WindowOpenScript",functions);
				}
				else
				{
					EditFolder.NavigateUrl="javascript:void(0);";
					EditFolder.DataBind();
				}
			}


			base.OnPreRender(e);
			

			// Runs after base.OnPreRender and picks the panel from showHTML as set by the last
			// LoadGrid.
			if(showHTML)
			{
				panel1.Visible=false;
				panel2.Visible=true;
				
			}
			else
			{
				panel1.Visible=true;
				panel2.Visible=false;

			}
				

		}

		private void ShowDocument_click(Object o, EventArgs e)
		{
			// Flips between the description view and the grid, then reloads.
			tryShowHTML= ! tryShowHTML;
			LoadGrid();
		}

        /// <summary>
        /// IgnoreModule is set before the base init. Here the handlers are wired after base.OnInit,
        /// the reverse of the order in the other document modules.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //

            IgnoreModule = true;

            // The folders control may be absent, in which case the label hookup is skipped.
            if (null != folders)
			
                folders.DirectoryLabelControl = DirectoryLabel;
			
            base.OnInit(e); 
			
            InitializeComponent();
        }

		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			
			this.Load += new System.EventHandler(this.Page_Load);
			
			if(null!=folders)
				folders.SelectedIndexChange+=new Microsoft.Web.UI.WebControls.SelectEventHandler(this.folders_OnSelectedIndexChange);
			
			myDataGrid.ItemDataBound+=new DataGridItemEventHandler(myDataGrid_OnItemDataBound);
			
			myDataGrid.PropertyNotFound-=new ASPNetPortal.UserControls.SuperListingControlPropertyNotFoundEventHandler(Control_PropertyNotFound);
			myDataGrid.PropertyNotFound+=new ASPNetPortal.UserControls.SuperListingControlPropertyNotFoundEventHandler(DocIntegrated_PropertyNotFound);
			
			//Dubleclick on the datagrid
			myDataGrid.ItemDoubleClicked+=new ASPNetPortal.UserControls.SuperListingControlItemEventHandler(myDataGrid_OnItemDoubleClicked);


            ShowDocuments.Click += new System.EventHandler(ShowDocument_click);
			
		}
	}

	/// <summary>
	/// Link button that keeps the document id in ViewState across postbacks; HTMLDoc_Click reads it
	/// from here.
	/// </summary>
	public class documentLinkButton: LinkButton
	{
		
		public string document
		{
			get{ return ViewState["_doc"].ToString(); }
			set{ ViewState["_doc"]=value;}
		}
	}
}

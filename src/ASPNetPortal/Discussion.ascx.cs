/*
 * Lists a module's top-level discussion threads in a DataList and expands one selected row into
 * its thread messages. It offers expand, collapse, full-text and delete commands. The selected row
 * index serves as the topic id: it is written into reply links, carried through the details page
 * as parentId and returned as selectedTopic, which Page_Load turns back into SelectedIndex.
 * Commands rebind the list, and afterwards a startup script follows a bookmark link so the browser
 * scrolls back to the clicked message.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

using ASPNetPortal;
using ASPNetPortal.Components.WebControls;





namespace ASPNetPortal
{
	/// <summary>
	///		Summary description for Discussion.
	/// </summary>
	public abstract class Discussion : PortalModuleControl
	{
		protected System.Web.UI.WebControls.DataList TopLevelList;
		protected System.Web.UI.WebControls.DataList DetailList;
		protected System.Web.UI.WebControls.LinkButton AddNewThread;
		/// <summary>
		/// Prefix of the anchor name each message carries; createBookMarkUrl appends the message id
		/// to it.
		/// </summary>
		protected const string DiscussionLinkConst="DiscussionLink";

		DiscussionDB discussionDB = new DiscussionDB();
		/// <summary>
		/// Set by command handlers before BindList so that BodyMessage returns full text during
		/// that bind.
		/// </summary>
		protected bool IsShowAllTextClicked = false;
		/// <summary>
		/// Written by each BodyMessage call, so it reflects the message most recently bound.
		/// </summary>
		protected bool IsImgVisible = false;
		/// <summary>
		/// True when the user is in the module definition's managing roles; ItemDataBound uses it
		/// to show or hide the delete button.
		/// </summary>
		protected bool butDeleteVisible=false;
		protected string body;
		protected int highlightTabId;
		protected int TabID;
		protected System.Web.UI.WebControls.HyperLink HyperLinkForBookmark;


		private void Page_Load(object sender, System.EventArgs e)
		{
			
			PortalSettings portalSettings = (PortalSettings) HttpContext.Current.Items["PortalSettings"];
			string currentRole =  Dorledex.PortalSecurity.GetModuleDefinitionManagingPermissionRoles(Dorledex.PortalSecurity.GetModuleDefIdByInstanceId(ModuleId));

			this.butDeleteVisible= PortalSecurity.IsInRoles(currentRole);
			highlightTabId=portalSettings.ActiveTab.HighlightTabId;

			if (!Page.IsPostBack)
			{
				// selectedTopic is a row index of TopLevelList, not a message id, and a
				// non-numeric value throws.
				if(Request["selectedTopic"] != null)
					TopLevelList.SelectedIndex = int.Parse(Request["selectedTopic"].ToString());

				BindList();
			}
		}
		void RegisterBookMark(string url)
		{
			HyperLinkForBookmark.Visible=true;
			// {0} and {1} are filled in by String.Format below; the script points the hidden link
			// at the URL and clicks it.
			string scriptString = @"
				<script>
					var hyperLink = document.all['{0}'];
					hyperLink.href = '{1}';
					hyperLink.click();
				</script>
			";
			// Escapes the URL for a script string literal before it goes into the single-quoted
			// href assignment.
			url = Dorledex.Core.JScriptUtils.ConvertToJScriptString(url);
			scriptString = String.Format(scriptString,HyperLinkForBookmark.ClientID,url);
			
			// Because the key is fixed, only one bookmark script is registered per page.
			Page.RegisterStartupScript("RegisterBookMark", scriptString);
		}
		private void BindList()
		{
			SqlDataReader topLevelList = this.discussionDB.GetTopLevelMessages(this.ModuleId);
			this.TopLevelList.DataSource = topLevelList;
			this.TopLevelList.DataBind();
			// Closed only after DataBind, which consumes the reader while creating the items.
			topLevelList.Close();
		}

		protected SqlDataReader GetThreadMessages() 
		{
			// Valid only while SelectedIndex is not -1; ItemDataBound calls it only for the
			// selected row.
			return this.discussionDB.GetThreadMessages(this.TopLevelList.DataKeys[TopLevelList.SelectedIndex].ToString());
		}
		
		protected string FormatUrl(int item, int parentId) 
		{
			PortalSettings portalSettings = (PortalSettings) HttpContext.Current.Items["PortalSettings"];			
		    String  tabId = portalSettings.ActiveTab.TabId.ToString();
			// Setup url for detail page
			string chosenMenuItem="-1";
			
			if (Request.Params["chosenMenuItem"]!=null)chosenMenuItem=Request.Params["chosenMenuItem"];

			// chosenMenuItem defaults to -1 when the request does not carry it.
			return "~/DesktopModules/DiscussDetails.aspx"+ "?chosenMenuItem="+ chosenMenuItem+ "&parentId="+parentId.ToString() +"&ItemID="+ item + "&mid="+ ModuleId + "&tabid=" + tabId + "&highlightTabId=" + portalSettings.ActiveTab.HighlightTabId;
		}
		private string createBookMarkUrl(string itemId)
		{
		   string url = Request.Url.AbsoluteUri;
		   // Example: id 42 gives the request URL followed by #DiscussionLink42.
		   url = url+"#"+DiscussionLinkConst+itemId;
		   return url;
		}

		
		protected void showFullMessageText(Object o, ImageClickEventArgs e) 
		{
			try
			{
				string url = Request.Url.AbsoluteUri;

				ImageButtonExtended btn = (ImageButtonExtended) o;
				
				// Set before BindList so that messages render in full; any exception, including a
				// sender that is not an ImageButtonExtended, is swallowed and no bookmark is
				// registered.
				IsShowAllTextClicked = true;

				BindList();

				RegisterBookMark(createBookMarkUrl(btn.CommandArgument));
			}
			catch (Exception)
			{
			}
	
		}
		
		protected void addNewMessage(Object o, EventArgs e) 
		{
			LinkButton btn = (LinkButton) o;
			
			int item=0;
			int parentId=0;

			// Example: Hyperlink1 in row 2 has CommandName "2" from ItemDataBound, so parentId is
			// 2; an empty name or "top" falls back to the selected row.
			item=int.Parse(btn.CommandArgument);
			if (btn.CommandName.Length > 0 && btn.CommandName != "top")
				parentId=int.Parse(btn.CommandName);
			else
				parentId=this.TopLevelList.SelectedIndex;

			this.Response.Redirect(FormatUrl(item, parentId));

		}

		protected string NodeImage(int count) 
		{
			// A plus icon for rows with replies, a spacer otherwise.
			if(count > 0)
				return "~/images/plusD.gif";
			else
				return "~/images/spacer.gif";
		}

		protected string BodyMessage(int messageLength, string messageText) 
		{
			// Example: with a limit of 100, a 250-character text and no full-text request, the
			// text is trimmed and IsImgVisible is set; otherwise the whole text is HTML-encoded.
			if (IsShowAllTextClicked == false 
				&& messageText.Length > messageLength) 
			{
				IsImgVisible = true;
				return Dorledex.Core.StringFunctions.TrimStringToSpecifiedLength(messageText, messageLength);
			}
			else 
			{
				IsImgVisible = false;
				return HttpUtility.HtmlEncode(messageText);
			}
			
		}
		
		//Clicking the "AddNewThread" button adds new thread top level thread
		protected void AddNewThread_Click(Object sender, EventArgs e) 
		{
			DesktopModules.DiscussDetails.Redirect(this.ModuleId);
		}
		
		//Top Level Thread list is clicked
		private void TopLevelList_Select(Object Sender, DataListCommandEventArgs e) 
		{
			string commandName=((ImageButtonExtended)e.CommandSource).CommandName;
			// Stays 0 when the command argument is not an integer.
			int messageId = 0;
			try
			{
				messageId = Convert.ToInt32(((ImageButtonExtended)e.CommandSource).CommandArgument);
			}
			catch
			{
			}
			if (commandName == "collapse") 
			{
				// collapse clears the selection; any command name not matched below selects the
				// clicked row.
				TopLevelList.SelectedIndex = -1;
				RegisterBookMark(createBookMarkUrl(messageId.ToString()));
			}
			else if (commandName == "Delete") 
			{
				//Delete
				this.discussionDB.DeleteMessage(messageId);
			}
			else if (commandName == "ShowMessage") 
			{
				//Expand and ShowMessageText
				IsShowAllTextClicked = true;
				RegisterBookMark(createBookMarkUrl(messageId.ToString()));
			}
			else 
			{
				TopLevelList.SelectedIndex = e.Item.ItemIndex;
				RegisterBookMark(createBookMarkUrl(messageId.ToString()));
			}
			
			// Rebind to database
			BindList();
		}

		private void TopLevelList_ItemDataBound(object source, DataListItemEventArgs e) 
		{
			foreach (Control ctl in e.Item.Controls) 
			{
				// Only the first ImageButtonExtended other than btnSelect and btnCollapse gets the
				// delete visibility, because of the break.
				if (ctl is ImageButtonExtended 
					&& ((ImageButtonExtended)ctl).ID != "btnSelect"
					&& ((ImageButtonExtended)ctl).ID != "btnCollapse")
					{
						((ImageButtonExtended)ctl).Visible = butDeleteVisible;
						break;
					}
			}

			// Stores the row index as the command name that addNewMessage reads as the parent id.
			LinkButton ctrl = (LinkButton)e.Item.FindControl("Hyperlink1");
			if (ctrl != null) 
				ctrl.CommandName = e.Item.ItemIndex.ToString();

			// Only the selected row binds its first nested DataList to the thread messages, and
			// the reader is closed after that bind.
			if (TopLevelList.SelectedIndex != -1 
				&& e.Item.ItemIndex == TopLevelList.SelectedIndex) 
			{
				foreach (Control ctl in e.Item.Controls) 
				{
					if (ctl is DataList) 
					{
						SqlDataReader threadMessages = GetThreadMessages();
						((DataList)ctl).DataSource = threadMessages;
						((DataList)ctl).DataBind();
						threadMessages.Close();
						break;
					}
				}
			}
		}
		
		private void DetailList_Select(Object Sender, DataListCommandEventArgs e) {
			// Do nothing
		}
	
		#region Web Form Designer generated code
		/// <summary>
		/// Wires Init to Page_Init, which attaches the list, Load and AddNewThread handlers.
		/// </summary>
		public Discussion()
		{
			this.Init += new System.EventHandler(Page_Init);
		}

		private void Page_Init(object sender, System.EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.TopLevelList.ItemCommand += new DataListCommandEventHandler(TopLevelList_Select);
			this.TopLevelList.ItemDataBound +=  new DataListItemEventHandler (TopLevelList_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
			AddNewThread.Click +=new EventHandler(AddNewThread_Click);
		}
		#endregion
	}
}

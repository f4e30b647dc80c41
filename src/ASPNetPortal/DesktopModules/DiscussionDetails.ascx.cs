/*
 * Page for reading a discussion message and posting a reply or a new thread. The query parameters
 * Mid, tabId, highlightTabId, ItemId and parentId fix the module, the return tab, the message and
 * the topic to return to, and a missing ItemId means a new thread. On the first request BindData
 * fills in the message and its prev/next links. The parent author's login, kept in a label, lets
 * UpdateBtn_Click mail that author after the postback. Access checking is inherited from
 * DesktopWebPage.OnLoad.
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



	
namespace ASPNetPortal.DesktopModules
{
	/// <summary>
	///		Summary description for DiscussDetails.
	/// </summary>
	public class DiscussDetails : DesktopWebPage
	{
		
		protected System.Web.UI.WebControls.LinkButton ReplyBtn;
		protected System.Web.UI.WebControls.Panel ButtonPanel;
		protected ASPNetPortal.Components.UserControls.LabelEdit TitleField;
		protected System.Web.UI.WebControls.Label TitleFieldL;
		protected ASPNetPortal.Components.WebControls.TextAreaControl TextAreaControlBodyField;
		protected System.Web.UI.WebControls.LinkButton updateButton;
		protected System.Web.UI.WebControls.LinkButton cancelButton;
		protected System.Web.UI.WebControls.Panel EditPanel;
		protected System.Web.UI.WebControls.Label Title;
		protected System.Web.UI.WebControls.Label CreatedByUser;
		protected System.Web.UI.WebControls.Label CreatedDate;
		protected System.Web.UI.WebControls.Label Body;
		protected System.Web.UI.HtmlControls.HtmlAnchor prevItem;
		protected System.Web.UI.HtmlControls.HtmlAnchor nextItem;
		protected System.Web.UI.HtmlControls.HtmlTable TableAdditionalInfo;
		protected System.Web.UI.WebControls.CheckBox chbSendResponseInfo;
		/// <summary>
		/// Holds the parent message's SendResponseInfo value from BindData; when checked, posting a
		/// reply mails the parent author.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBox chbParentSendResponseInfo;
		protected System.Web.UI.WebControls.Label CreatedByUserLogin;
		
		private int moduleId = 0;
		/// <summary>
		/// -1 means a new thread; the value is also passed to AddMessage as the parent id.
		/// </summary>
		private int itemId = -1;
		private int tabId = 0;		
		private int highlightTabId=0;
		
		/// <summary>
		/// Set from parentId on the first request and carried in view state into the return URL and
		/// the prev/next links.
		/// </summary>
		private string selectedTopic
		{
			get
			{
			return ViewState["selectedTopic"].ToString();
			}
			set
			{
				ViewState["selectedTopic"] = value;
			}
		}
		public bool EnableSendingMail
		{
			get
			{
				// A missing entry converts to false, and a value that cannot convert also yields
				// false through the catch.
				try {return Convert.ToBoolean(ViewState["EnableSendingMail"]);}
				catch {return false;}
			}
			set {ViewState["EnableSendingMail"]= value;}
		}
		

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack)
			{
				// A missing parentId makes ToString throw on null, and the catch stores -1.
				try{selectedTopic = Request["parentId"].ToString();}
				catch (Exception)
				{
					selectedTopic = "-1";
				}
			}
			// Mid and tabId are required, and a missing or non-numeric value throws.
			moduleId = int.Parse(Request.Params["Mid"]);
			tabId = int.Parse(Request.Params["tabId"]);
			string m_tabId = "" + Request.Params["highlightTabId"];
			if (m_tabId.Length > 0)
				highlightTabId=Int32.Parse(m_tabId);
			else
				highlightTabId = tabId;
			// With ItemId the page replies to that message, so the title is fixed; without it a
			// new thread is started and the button panel is hidden.
			if (Request.Params["ItemId"] != null)
			{
				itemId = int.Parse (Request.Params["ItemId"]);
				EditPanel.Visible = true;
				TitleField.Enabled = false;
				TitleField.ReadOnly = true;
			}
			else
			{
				itemId = -1;
				EditPanel.Visible = true;
				ButtonPanel.Visible = false;
			}
			if (!Page.IsPostBack)
				BindData();		
		}
		override protected void OnPreRender (EventArgs e)
		{		
			chbSendResponseInfo.Visible= EnableSendingMail;
			base.OnPreRender(e);
			if (itemId == -1)
				this.TableAdditionalInfo.Visible = false;
			// The reply button is hidden on every render, whatever the mode.
			this.ReplyBtn.Visible=false;
		}

		private void ReplyBtn_Click(Object Sender, EventArgs e)
		{	
			EditPanel.Visible = true;
			ButtonPanel.Visible = false;

		}


		private void UpdateBtn_Click(Object sender, EventArgs e)
		{
			DiscussionDB message = new DiscussionDB();
			
			// AddMessage receives the current itemId as the parent (-1 for a new thread), and its
			// return value replaces itemId.
			itemId = message.AddMessage(moduleId, itemId, User.Identity.Name, TitleField.Text, TextAreaControlBodyField.Text, chbSendResponseInfo.Checked);
			if (chbParentSendResponseInfo.Checked)
			 SendResponseInfoMail();
			
			// Redirect back to the portal home page
			PortalFunctions.GoToInitialTab("selectedTopic="+ selectedTopic);
						
		}
		private void CancelBtn_Click(Object sender, EventArgs e)
		{
			PortalFunctions.GoToInitialTab("selectedTopic="+ selectedTopic);
		}

		#region Overrides of DesktopWebPage

		protected override int GetModuleInstanceId() 
		{
			// returns no id as this module is not dependent on any
			return -1;
		}

		#endregion

		#region Private Methods

		private void BindData() 
		{
			updateButton.DataBind();
			cancelButton.DataBind();
			this.chbSendResponseInfo.DataBind();
			if (itemId != -1) 
			{
				DiscussionDB message = new DiscussionDB();

				SqlDataReader dr = message.GetSingleMessage(itemId);

				dr.Read();

				// The original title goes to the Title label and a prefixed copy to the editable
				// reply title.
				Title.Text=(string)dr["Title"];
				Body.Text=(string)dr["Body"];
				CreatedByUser.Text=(string)dr["UserName"];
				CreatedDate.Text = string.Format("{0:d}", dr["CreatedDate"]);
				TitleField.Text = ReTitle(Title.Text);
				chbParentSendResponseInfo.Checked = (bool)dr["SendResponseInfo"];
				CreatedByUserLogin.Text = (string)dr["CreatedByUser"];
				
				int prevId=0;
				int nextId=0;

				// A DBNull neighbour leaves its id at 0 and its link is hidden below; both links
				// keep the topic, module and tab parameters so navigation stays in the same thread
				// list.
				object itemPrevId = dr["PrevMessageID"];
				if (itemPrevId != System.DBNull.Value) 
				{
					prevId = (int) itemPrevId;

					prevItem.HRef=Request.Path+"?parentId="+selectedTopic+"&ItemId="+prevId+"&mid="+moduleId+"&tabid="+tabId+"&highlightTabId="+highlightTabId;
				}

				object itemNextId = dr["NextMessageID"];
				if (itemNextId != System.DBNull.Value) 
				{
					nextId = (int) itemNextId;

					nextItem.HRef=Request.Path+"?parentId="+selectedTopic+"&ItemId="+nextId+"&mid="+moduleId+"&tabid="+tabId+"&highlightTabId="+highlightTabId;

				}
			
				dr.Close();

				if (prevId <= 0)
					prevItem.Visible = false;
				if (nextId <= 0)
					nextItem.Visible = false;

			}

		}
		
		/// <summary>
		/// Example: "Hello" becomes "RE : Hello"; a title that already contains "RE : " anywhere,
		/// or an empty one, is returned unchanged.
		/// </summary>
		private string ReTitle(string title)
		{
			if (title.Length > 0 & title.IndexOf("RE : ",0) == -1)
				title = "RE : " + title;
			return title;
		}
		
		private void SendResponseInfoMail()
		{
		
			string UserMail=PortalSecurity.UserEmail;
			// The recipient is the parent's CreatedByUser value, stored in the label by BindData
			// and restored from view state on the postback.
			string CreatedUserMail = this.CreatedByUserLogin.Text;
			string Title = this.TitleField.Text;
			string Message = this.TextAreaControlBodyField.Text;
			Response.Write(PortalSecurity.UserEmail);
			Coral.Components.Functions.SendMail(UserMail,CreatedUserMail,Title, Message);	
		}
		#endregion

		#region Web Form Designer generated code

		public DiscussDetails()
		{
			this.Page.Init += new System.EventHandler(Page_Init);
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
			ReplyBtn.Click +=new EventHandler(ReplyBtn_Click);
			updateButton.Click += new EventHandler(UpdateBtn_Click);
			cancelButton.Click += new EventHandler(CancelBtn_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			TitleField.AttachedLabel=TitleFieldL;
		}
		#endregion
		/// <summary>
		/// Passes this page's type to the inherited two-argument Redirect.
		/// </summary>
		public static void Redirect(int ModuleID)
		{
			Redirect(ModuleID, typeof(DiscussDetails));
		}
		
	}
}

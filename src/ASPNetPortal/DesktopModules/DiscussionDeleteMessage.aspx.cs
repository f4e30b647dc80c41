using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace ASPNetPortal.DesktopModules
{
	/// <summary>
	/// Summary description for DiscussionDelete.
	/// </summary>
	public class DiscussionDeleteMessage : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			
			int itemId = int.Parse("0"+Request.Params["itemID"]);
			int tabId =  int.Parse("0"+Request.Params["tabID"]);
			int highlightTabId =  int.Parse("0"+Request.Params["highlightTabId"]);	
			if ( itemId!= 0 ) 
			{
				DiscussionDB discussion = new DiscussionDB();
				System.Data.SqlClient.SqlDataReader message = discussion.GetSingleMessage(itemId);
				int moduleId = message.Read() ? Convert.ToInt32(message["ModuleID"]) : -1;
				message.Close();
				// the managers of the module's definition, to whom the discussion shows the delete link
				if (!PortalSecurity.IsInRoles(PortalSecurity.GetModuleDefinitionManagingPermissionRoles(PortalSecurity.GetModuleDefIdByInstanceId(moduleId))))
					Admin.EditAccessDenied.Redirect(PortalSecurity.RightsNotApplicableReason.ModuleTypeEditor, moduleId);
				discussion.DeleteMessage(itemId);
			}

			Response.Redirect("~/ShowPage.aspx"+ "?tabid="  + tabId +"&highlightTabId=" + highlightTabId);
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}

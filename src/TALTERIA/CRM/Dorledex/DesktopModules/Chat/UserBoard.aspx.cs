/*
 * Lists the users currently in chat. Each request records the caller's activity and removes
 * inactive users. It then writes the names into DivUsers, escaped with MessageBoard.EncodeName and
 * one per line, underlining the caller. Both the user array and the built HTML are cached in
 * fields for the rest of the request.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MagicAjax;
using Ixleria.Torlafen.Activities.Shared;
using ASPNetPortal;
using Talteria.CRM.Core.Entities;
using Chat.Services;

namespace TALTERIA.CRM.Dorledex.DesktopModules.Chat
{
	public class UserBoard : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlContainerControl DivUsers;

		private User[] _OnlineUsers = null;
		private string _FormattedOnlineUsers = null;

		#region Properties

		private User[] OnlineUsers
		{

			get
			{
				if (_OnlineUsers != null)
					return _OnlineUsers;
				_OnlineUsers = OnlineUserServices.GetUsersInChat();

				return _OnlineUsers;
			}
		}

		private string FormattedOnlineUsers
		{
			get
			{
				if (_FormattedOnlineUsers != null)
					return _FormattedOnlineUsers;
				_FormattedOnlineUsers = string.Empty;
				// An empty user array leaves DivUsers empty.
				foreach (User user in this.OnlineUsers)
				{
					if (user.UserID == PortalSecurity.UserId)
						_FormattedOnlineUsers += "<u>" + MessageBoard.EncodeName(user.Name) + "</u>";
					else
						_FormattedOnlineUsers += MessageBoard.EncodeName(user.Name);
					_FormattedOnlineUsers += "<br />";
				}
				return _FormattedOnlineUsers;
			}
		}
		#endregion

		#region Event handlers

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Activity is refreshed before the purge, so the caller's own entry is current when
			// inactive users are removed.
			OnlineUserServices.UpdateUserActivity(PortalSecurity.UserId);
			OnlineUserServices.DeleteUnactiveUsers();

			// The 10-second refresh timer is set only on the initial request.
			if (!Page.IsPostBack)
				AjaxCallHelper.SetAjaxCallTimerInterval(10000);

			this.DivUsers.InnerHtml = FormattedOnlineUsers;
		}

		#endregion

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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}

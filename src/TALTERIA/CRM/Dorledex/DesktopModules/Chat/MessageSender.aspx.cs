/*
 * Posts chat messages. The first request fills the recipient list. Each postback HTML-encodes the
 * typed text, optionally swaps a {CRM} placeholder for a link, and stores the message from the
 * current user. It then tells the client to refresh the message board.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ASPNetPortal;
using MagicAjax;
using Ixleria.Torlafen.Activities.Shared;
using Talteria.CRM.Core;
using Talteria.CRM.Core.Services;
using Chat.Entities;
using Chat.Services;

namespace TALTERIA.CRM.Dorledex.DesktopModules.Chat
{
	public class MessageSender : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList DropDownListToUser;
		protected System.Web.UI.WebControls.Button ButtonSend;
		protected System.Web.UI.WebControls.TextBox TextBoxMessage;

		#region Private properties

		private NullableInt ToUser
		{
			get
			{
				NullableInt toUser;
				// "0" is the everyone entry inserted by Bind. It maps to NullableInt.Null, which
				// MessageBoard shows as a public message.
				if (this.DropDownListToUser.SelectedValue != "0")
					toUser = new NullableInt(this.DropDownListToUser.SelectedValue);
				else
					toUser = NullableInt.Null;

				return toUser;
			}
		}

		private string MessageText
		{
			get
			{
				string messageText = this.TextBoxMessage.Text;
				// Encoding comes before the placeholder swap, so user text is escaped while the
				// inserted anchor stays markup; {CRM} has no characters the encoder changes. The
				// value is rebuilt on every access.
				messageText = Server.HtmlEncode(messageText);

				if (Request["LinkToCRM"] != null && Request["LinkToCRM"].Length > 0)
				{
					string linkUrl = this.CrmLinkUrl(Request["LinkToCRM"]);
					if (linkUrl != null)
						messageText = messageText.Replace("{CRM}", "<a href=\"" + Server.HtmlEncode(linkUrl) + "\" target=\"_blank\">CRM</a>");
				}


				return messageText;
			}
		}
		#endregion


		#region Event handlers

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
				this.Bind();
			else
				this.NewMessage();
		}

		#endregion

		#region Private methods

		private string CrmLinkUrl(string link)
		{
			try
			{
				// The link resolves relative to the current request URL. Only http and https
				// results are returned; any other scheme, or a malformed link, gives null and
				// leaves {CRM} as typed.
				Uri uri = new Uri(Request.Url, link);
				if (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
					return uri.AbsoluteUri;
			}
			catch (UriFormatException)
			{
			}
			return null;
		}

		private void Bind()
		{
			this.DropDownListToUser.DataSource = UserServices.GetAllActiveUsers();
			this.DropDownListToUser.DataBind();
			// Inserted after DataBind so the bind does not replace it.
			this.DropDownListToUser.Items.Insert(0, new ListItem(">>> všem <<<", "0"));
		}

		private void NewMessage()
		{
			// Only the encoded length is checked, so whitespace-only text is still sent.
			if (this.MessageText.Length > 0)
			{
				Message message = new Message();
				message.FromUser = PortalSecurity.UserId;
				message.ToUser = this.ToUser;
				message.MessageText = this.MessageText;
				MessageServices.CreateMessage(message);
				this.TextBoxMessage.Text = string.Empty;
				AjaxCallHelper.WriteLine("RefreshMessageBoard();");
			}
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

		private void ButtonSend_Click(object sender, System.EventArgs e)
		{
		
		}

	}
}

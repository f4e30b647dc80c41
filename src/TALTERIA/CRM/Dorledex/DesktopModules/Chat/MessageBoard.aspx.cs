using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ASPNetPortal;
using MagicAjax;
using Chat.Entities;
using Chat.Services;
using Ixleria.Torlafen.Activities.Shared;

namespace TALTERIA.CRM.Dorledex.DesktopModules.Chat
{
	public class MessageBoard : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlContainerControl DivMessages;
		#region Private members

		private Message[] _Messages = null;
		private string _FormattedMessages = null;

		#endregion

		#region Properties

		/// <summary>
		/// Loaded on first access and cached, so later reads in the same request reuse the same
		/// array.
		/// </summary>
		public Message[] Messages
		{
			get
			{
				if (_Messages != null)
					return _Messages;
				_Messages = MessageServices.GetMessagesForUser(PortalSecurity.UserId);

				return _Messages;
			}
		}

		/// <summary>
		/// Own messages and others' messages, public and private, each get their own CSS class.
		/// Private lines show sender -&gt; recipient. The result is built once per request.
		/// </summary>
		private string FormattedMessages
		{
			get
			{
				if (_FormattedMessages != null)
					return _FormattedMessages;
				_FormattedMessages = string.Empty;
				foreach (Message m in this.Messages)
				{
					// A null ToUser marks a message to everyone, which is what MessageSender
					// stores for the "0" entry.
					if (m.FromUser == PortalSecurity.UserId)
						if (m.ToUser == NullableInt.Null)
							_FormattedMessages += String.Format("<span class=\"{0}\"><b>{1}:</b>&nbsp;&nbsp;&nbsp;{2}</span>", "CHAT_MyPublicText", EncodeName(m.FromUserName), m.MessageText);
						else
							_FormattedMessages += String.Format("<span class=\"{0}\"><b>{1} -&gt; {2}:</b>&nbsp;&nbsp;&nbsp;{3}</span>", "CHAT_MyPrivateText", EncodeName(m.FromUserName), EncodeName(m.ToUserName), m.MessageText);
					else
						if (m.ToUser == NullableInt.Null)
							_FormattedMessages += String.Format("<span class=\"{0}\"><b>{1}:</b>&nbsp;&nbsp;&nbsp;{2}</span>", "CHAT_PublicText", EncodeName(m.FromUserName), m.MessageText);
						else
							_FormattedMessages += String.Format("<span class=\"{0}\"><b>{1} -&gt; {2}:</b>&nbsp;&nbsp;&nbsp;{3}</span>", "CHAT_PrivateText", EncodeName(m.FromUserName), EncodeName(m.ToUserName), m.MessageText);
					_FormattedMessages += "<br />";
				}
				return _FormattedMessages;
			}
		}

		// Escapes only the markup characters, so accented names stay as they are. The message
		// text is stored already encoded by MessageSender (with its CRM link), so it is written as is.
		internal static string EncodeName(string name)
		{
			// A null name passes through, and String.Format renders it as empty text.
			if (name == null)
				return null;
			// & is replaced first so that the entities added after it are not escaped a second
			// time.
			return name.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
		}
		#endregion

		#region Event handlers

		private void Page_Load(object sender, System.EventArgs e)
		{
			//nastaveni intervalu updatu - neudela se uplne hned
			if (!Page.IsPostBack)
				AjaxCallHelper.SetAjaxCallTimerInterval(10000);
			// Bind runs on every request, postbacks included, so the board is rebuilt each time.
			this.Bind();
		}
		#endregion

		#region Private methods

		private void Bind()
		{
			this.DivMessages.InnerHtml = FormattedMessages;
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

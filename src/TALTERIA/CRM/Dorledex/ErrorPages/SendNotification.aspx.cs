/*
 * Lets a user mail the error report kept in the session under ErrorMailContent to the
 * DeveloperMail address from app settings, with their own comment added on top if they wrote one.
 * The sender is the typed address, or AdministratorMail when the box is blank, and the SMTP server
 * also comes from app settings. The outcome, either a success note or the exception details, is
 * written into SpanResult, and the send button is then disabled.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Web;
using System.Web.Mail;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace TALTERIA.CRM.Dorledex.ErrorPages
{
	/// <summary>
	///		Summary description for SendNotification.
	/// </summary>
	public class SendNotification : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox TextBoxEmail;
		protected System.Web.UI.WebControls.TextBox TextBoxComent;
		protected System.Web.UI.WebControls.Button ButtonSend;
		protected System.Web.UI.HtmlControls.HtmlContainerControl SpanResult;

		private void Page_Load(object sender, System.EventArgs e)
		{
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
			this.ButtonSend.Click += new System.EventHandler(this.ButtonSend_Click);
			this.PreRender += new EventHandler(this.SendNotification_PreRender);
		}
		#endregion

		private void ButtonSend_Click(object sender, System.EventArgs e)
		{
			// The session entry must have been set before this page posts back; if it is missing,
			// ToString on null throws.
			string MailBody = Session["ErrorMailContent"].ToString();
			if(TextBoxComent.Text != string.Empty)
			{
				// CRLF and LFCR pairs are turned into <br /> first, so only lone LFs are left to
				// become <br /><hr />; for example "a\r\nb\nc" becomes "a<br />b<br /><hr />c".
				MailBody = string.Format("<table width='100%'><tr><td><b>" + ASPNetPortal._.__["ERRORPAGES_SendNotification_UsersCommentary"] + "</b></td></tr><tr><td>{0}</td></tr></table><br />", TextBoxComent.Text.Replace("\r\n", "<br />").Replace("\n\r", "<br />").Replace("\n", "<br /><hr />")) +
								MailBody;
			}

			string Sender = (TextBoxEmail.Text != string.Empty ? TextBoxEmail.Text : System.Configuration.ConfigurationSettings.AppSettings["AdministratorMail"]);
			MailMessage Message = new MailMessage();
			Message.From = Sender;
			Message.To = System.Configuration.ConfigurationSettings.AppSettings["DeveloperMail"];
			Message.BodyFormat = MailFormat.Html;
			Message.BodyEncoding = Encoding.GetEncoding("windows-1250");
			Message.Subject = ASPNetPortal._.__["ERRORPAGES_SendNotification_MailSubject"];
			Message.Body = MailBody;
			// SmtpServer is a static setting, so it is assigned again before each send.
			SmtpMail.SmtpServer = System.Configuration.ConfigurationSettings.AppSettings["MailSmtpServer"];

			try
			{
				SmtpMail.Send(Message);
				SpanResult.InnerHtml = "<b>" + ASPNetPortal._.__["ERRORPAGES_SendNotification_SendingInfo"] + "</b>";
			}
			catch(Exception ex)
			{
				// The localized format receives the exception's full type name as {0} and its
				// message as {1}.
				SpanResult.InnerHtml = string.Format(ASPNetPortal._.__["ERRORPAGES_SendNotification_SendingException"],
					ex.GetType().FullName, ex.Message);
			}
			finally
			{
				// The button is disabled after success and after failure alike.
				ButtonSend.Enabled = false;
			}
		}

		private void SendNotification_PreRender(object sender, EventArgs e)
		{
			this.ButtonSend.DataBind();
		}
	}
}

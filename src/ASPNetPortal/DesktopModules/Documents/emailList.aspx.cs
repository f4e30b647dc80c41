namespace ASPNetPortal.DesktopModules.Documents
{
	using System;
	using System.Data;
	using System.Web.UI.WebControls;

	/// <summary>
	/// Mails a link to a document (documentID) or to a contact's detail (contactid) to the portal
	/// users ticked in the list, with the user's own message.
	/// </summary>
	public class emailList : ASPNetPortal.Portal
	{
		protected CheckBoxList Recipients;
		protected TextBox Subject;
		protected TextBox Body;
		protected Button SendButton;
		protected Label Message;

		private void Page_Load(object sender, EventArgs e)
		{
			// The page is filled only on the first request, so a postback keeps the ticks and the
			// edited text.
			if (IsPostBack)
				return;
			Recipients.DataSource = new AdminDB().GetUsers(true);
			Recipients.DataBind();
			string link;
			if (Request["documentID"] != null)
			{
				DataRow document = new DocumentDB().GetSingleDocument(Convert.ToInt32(Request["documentID"]));
				Subject.Text = "" + document["FileFriendlyName"];
				link = "/DesktopModules/Documents/ViewDocument.aspx?DocumentID=" + document["ItemID"];
			}
			else
			{
				Subject.Text = _["DOCUMENTS_emailList_Contact"];
				link = "/DesktopModules/Contacts/ShowFirmDetail.aspx?Id_Contact=" + Request["contactid"] + "&tabid=" + Request["tabid"];
			}
			// The body is the subject, a line break, and then the full address of the link.
			Body.Text = Subject.Text + "\r\n" + Dorledex.Functions.GetCurrentFullURL + link;
		}

		private void SendButton_Click(object sender, EventArgs e)
		{
			string from = "";
			// The sender is the InternalEmail of the user whose Email matches the signed-in
			// user's, compared case-insensitively. If several match, the last one wins; if none
			// match, the sender stays empty.
			foreach (DataRow user in new AdminDB().GetUsers().Rows)
				if (string.Compare("" + user["Email"], PortalSecurity.UserEmail, true) == 0)
					from = "" + user["InternalEmail"];
			int sent = 0;
			foreach (ListItem item in Recipients.Items)
				if (item.Selected && item.Value.Length > 0)
				{
					Coral.Components.Functions.SendMail(from, item.Value, Subject.Text, Body.Text);
					sent++;
				}
			// The number sent fills the {0} of the localized message.
			Message.Text = string.Format(_["DOCUMENTS_emailList_Sent"], sent);
		}

		protected override void OnInit(EventArgs e)
		{
			this.Load += new EventHandler(this.Page_Load);
			SendButton.Click += new EventHandler(this.SendButton_Click);
			base.OnInit(e);
		}
	}
}

namespace ASPNetPortal.DesktopModules.Contacts
{
	using System;
	using System.Web.UI.WebControls;
	using Ixleria.Torlafen.Contacts.DataLayer;
	using Talteria.CRM.Core.Entities;

	/// <summary>
	/// The welcome window that the portal opens for an administrator until the session is welcomed: the
	/// persons whose birthday jubilee falls from today to the days ahead that the feature JubileeInterval
	/// gives (its parameter Days; a week without it), each linked to its detail. Shown, it welcomes the session.
	/// </summary>
	public class ShowJubilee : ASPNetPortal.Portal
	{
		protected Repeater Jubilees;
		protected Label LabelNone;

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			Session["UserWelcomed"] = "True";
			int days = 7;
			FeatureParameter interval = FeatureCollection.Instance[FeatureType.JubileeInterval]["Days"];
			if (interval != null)
				days = Convert.ToInt32(interval.Value);
			Jubilees.DataSource = ContactsDB.GetContactsJubilee(DateTime.Today, DateTime.Today.AddDays(days)).Tables[0];
			Jubilees.DataBind();
			LabelNone.Text = _["CONTACTS_ShowJubilee_None"];
			LabelNone.Visible = Jubilees.Items.Count == 0;
		}
	}
}

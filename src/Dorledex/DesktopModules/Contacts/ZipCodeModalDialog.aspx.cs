namespace Dorledex.DesktopModules.Contacts
{
	using System;
	using System.Web.UI.WebControls;
	using global::Contacts.PublicEntities;
	using global::Contacts.Services;

	/// <summary>
	/// The town picker of the address and city inputs (in the modal dialog frame): the towns whose ZIP code
	/// (GetCity=true: the ZIP was typed) or name starts with filter, or with the name searched here; choosing
	/// one returns [town, ZIP code, country id] to the input that opened it.
	/// </summary>
	public class ZipCodeModalDialog : ASPNetPortal.Portal
	{
		protected TextBox TextBoxFilter;
		protected Button ButtonFind;
		protected Repeater Towns;

		override protected void OnInit(EventArgs e)
		{
			ButtonFind.Click += new EventHandler(ButtonFind_Click);
			base.OnInit(e);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			ButtonFind.Text = _["CONTACTS_ZipCodeModalDialog_Find"];
			if (IsPostBack)
				return;
			string filter = Request.QueryString["filter"] == null ? "" : Request.QueryString["filter"];
			bool byZipCode = string.Compare(Request.QueryString["GetCity"], true.ToString(), true) == 0;
			TextBoxFilter.Text = byZipCode ? "" : filter;
			Bind(byZipCode ? LocationServices.ListLocationForZIPCode(filter) : LocationServices.ListLocationForCity(filter));
		}

		private void ButtonFind_Click(object sender, EventArgs e)
		{
			Bind(LocationServices.ListLocationForCity(TextBoxFilter.Text));
		}

		private void Bind(Location[] towns)
		{
			Towns.DataSource = towns;
			Towns.DataBind();
		}

		/// <summary>The script that returns the town to the input.</summary>
		protected static string ChooseScript(object town)
		{
			Location location = (Location)town;
			return "Choose('" + System.Web.HttpUtility.JavaScriptStringEncode(location.City) + "', '" + System.Web.HttpUtility.JavaScriptStringEncode(location.ZIPCode)
				+ "', '" + location.CountryId + "'); return false;";
		}
	}
}

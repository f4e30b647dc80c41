namespace ASPNetPortal.DesktopModules.Contacts
{
	using System;
	using System.Web.UI.WebControls;

	/// <summary>
	/// The contact search, the CRM's main window (Default.aspx opens it without a last contact; the
	/// Contacts tab button leads to it): the firms and persons found, each linked to its detail, and
	/// the firm and person wizards.
	/// </summary>
	public class AdvancedSearchContactsPage : Dorledex.Portal
	{
		protected AdvancedSearchContacts Search;
		protected Dorledex.Components.UserControls.SuperListingControl Contacts;
		protected Button ButtonNewFirm;
		protected Button ButtonNewPerson;

		override protected void OnInit(EventArgs e)
		{
			Search.Search += new EventHandler(Search_Search);
			ButtonNewFirm.Click += new EventHandler(ButtonNewFirm_Click);
			ButtonNewPerson.Click += new EventHandler(ButtonNewPerson_Click);
			ButtonNewFirm.Text = _["CONTACTS_AdvancedSearchContactsPage_NewFirm"];
			ButtonNewPerson.Text = _["CONTACTS_AdvancedSearchContactsPage_NewPerson"];
			// the name column is a template (its link leads to a firm's or a person's detail): its
			// header is not one of the listing columns that translate their own
			Contacts.Columns[0].HeaderText = _["CONTACTS_AdvancedSearchContactsPage_Name"];
			base.OnInit(e);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			Bind();
		}

		private void Bind()
		{
			Contacts.DataSource = Search.IsSearched ? Search.Find(null) : null;
			Contacts.DataBind();
		}

		private void Search_Search(object sender, EventArgs e)
		{
			Contacts.SelectedIDs = null;
			Bind();
		}

		private void ButtonNewFirm_Click(object sender, EventArgs e)
		{
			Redirect(typeof(EditFirmDetail), "ContactType", Talteria.CRM.Contacts.Business.ContactType.Firm.Value.ToString(), "Wizzard", true.ToString());
		}

		private void ButtonNewPerson_Click(object sender, EventArgs e)
		{
			Redirect(typeof(EditPersonDetail), "Wizzard", true.ToString());
		}

		/// <summary>The detail page of a found contact (a row of the search).</summary>
		protected string DetailUrl(object row)
		{
			System.Data.DataRowView contact = (System.Data.DataRowView)row;
			string page = Convert.ToInt32(contact["ContactType"]) == (int)Ixleria.Torlafen.Contacts.PublicEntities.Contact.ContactTypes.Person
				? "ShowPersonDetail.aspx" : "ShowFirmDetail.aspx";
			return page + "?Id_Contact=" + contact["id_Contact"];
		}
	}
}

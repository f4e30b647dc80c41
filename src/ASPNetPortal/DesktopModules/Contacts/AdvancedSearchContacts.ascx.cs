namespace ASPNetPortal.DesktopModules.Contacts
{
	using System;
	using System.Data;
	using System.Web.UI.WebControls;
	using Ixleria.Torlafen.Contacts.DataLayer;
	using NullableDateTime = Ixleria.Torlafen.Contacts.Support.NullableDateTime;

	/// <summary>
	/// The contact search form (name, or its sound; IČ; city; firms and/or persons; deleted too; the
	/// user fields, through the user-field loader in Search mode) over the advanced search of
	/// ContactsDB. ContentToolBar holds the host's own buttons beside Search.
	/// </summary>
	public class AdvancedSearchContacts : System.Web.UI.UserControl
	{
		protected TextBox TextBoxName;
		protected TextBox TextBoxIC;
		protected Dorledex.DesktopModules.Contacts.CityInputControl CityInput;
		protected CheckBox CheckBoxBySoundex;
		protected CheckBox CheckBoxFirms;
		protected CheckBox CheckBoxPersons;
		protected CheckBox CheckBoxWithDeleted;
		protected Button ButtonSearch;
		protected Dorledex.DesktopModules.Customization.UserFieldsLoaderControl UserFieldsLoader;
		public PlaceHolder ContentToolBar;

		/// <summary>Raised when Search is clicked.</summary>
		public event EventHandler Search;

		/// <summary>False for a list of firms: persons are not offered.</summary>
		public bool PersonsSearched
		{
			get { return CheckBoxPersons.Visible; }
			set { CheckBoxPersons.Visible = value; }
		}

		/// <summary>Whether Search was clicked on this page (the found contacts stand for the list).</summary>
		public bool IsSearched
		{
			get { return ViewState["IsSearched"] != null; }
		}

		/// <summary>The contacts found (the contact rows), less the excluded ones.</summary>
		public DataTable Find(Guid[] excludedIds)
		{
			return ContactsDB.GetContactsForAdvancedSearch(TextBoxName.Text, CheckBoxFirms.Checked, PersonsSearched && CheckBoxPersons.Checked,
				null, null, null, null, NullableDateTime.Null, null, CityInput.City.Text, null, null, excludedIds, CheckBoxWithDeleted.Checked,
				TextBoxIC.Text, CheckBoxBySoundex.Checked, null, null, null, null, null, null, null, null, null, null, null, false, 0,
				null, null, null, null, null, null, null, null, null, UserFieldsLoader.GetXMLFromUserFields(), NullableDateTime.Null, NullableDateTime.Null);
		}

		override protected void OnInit(EventArgs e)
		{
			ButtonSearch.Click += new EventHandler(ButtonSearch_Click);
			ButtonSearch.Text = ASPNetPortal._.__["CONTACTS_AdvancedSearchContacts_Search"];
			base.OnInit(e);
			UserFieldsLoader.DisplayMode = Dorledex.DesktopModules.Customization.DisplayMode.Search;
			UserFieldsLoader.GetUserFields(null, Ixleria.Core.ExternalTypes.NoExternalType);
		}

		private void ButtonSearch_Click(object sender, EventArgs e)
		{
			ViewState["IsSearched"] = true;
			if (Search != null)
				Search(this, EventArgs.Empty);
		}
	}
}

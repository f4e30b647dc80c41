namespace ASPNetPortal.DesktopModules.Contacts
{
	using System;
	using System.Web.UI.WebControls;
	using Ixleria.Torlafen.Contacts.PublicEntities;
	using Ixleria.Torlafen.Contacts.Support;
	using Talteria.CRM.Contacts.Business;
	using ContactServices = Ixleria.Torlafen.Contacts.Services.Contacts;

	/// <summary>
	/// Firm or centre create/edit form of the EditFirmDetail page: the contact IdContact, or a new one
	/// of the kind ContactType (a firm when not given) under IdPrimaryHQ. A new firm in the wizard
	/// (Wizzard) goes on to the choice of its primary firm (step 2 of 3); otherwise the form returns
	/// to GoBackUrl or to the detail. The office and residency addresses
	/// are address inputs (ZIP and town lookup).
	/// </summary>
	public class EditFirmDetailControl : System.Web.UI.UserControl
	{
		protected TextBox TextBoxName;
		protected TextBox TextBoxBusinessName;
		protected TextBox TextBoxICO;
		protected TextBox TextBoxDIC;
		protected TextBox TextBoxCategory;
		protected TextBox TextBoxPhone;
		protected TextBox TextBoxFax;
		protected TextBox TextBoxEmail;
		protected TextBox TextBoxWWW;
		protected TextBox TextBoxNote;
		protected DropDownList DropDownManagers;
		protected Dorledex.DesktopModules.Contacts.AddressImputControl OfficeAddress;
		protected Dorledex.DesktopModules.Contacts.AddressImputControl ResidencyAddress;
		protected Button ButtonSave;
		protected Button ButtonCancel;

		private IHeadQuarters editedFirm;

		/// <summary>The firm or centre edited; null for a new one.</summary>
		public IHeadQuarters EditedFirm
		{
			get
			{
				// Kept once per request. A contact that is not an IHeadQuarters gives null, and
				// the form then acts as for a new one.
				if (editedFirm == null && ASPNetPortal.Functions.IsConvertibleToGuid(Request["IdContact"]))
					editedFirm = ContactServices.GetContactById(new Guid(Request["IdContact"])) as IHeadQuarters;
				return editedFirm;
			}
		}

		private bool IsWizzard
		{
			// Matched without regard to case, so "true" and "True" both count.
			get { return string.Compare(Request["Wizzard"], true.ToString(), true) == 0; }
		}

		private bool IsNewCenter
		{
			// Any other or missing ContactType makes a new firm.
			get { return EditedFirm == null && Request["ContactType"] == ContactType.Center.Value.ToString(); }
		}

		override protected void OnInit(EventArgs e)
		{
			ButtonSave.Click += new EventHandler(ButtonSave_Click);
			ButtonCancel.Click += new EventHandler(ButtonCancel_Click);
			base.OnInit(e);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (IsPostBack)
				return;
			ButtonSave.Text = ASPNetPortal._.__["CONTACTS_EditFirmDetailControl_Save"];
			ButtonCancel.Text = ASPNetPortal._.__["CONTACTS_EditFirmDetailControl_Cancel"];
			DropDownManagers.DataSource = new ASPNetPortal.AdminDB().GetUsers();
			DropDownManagers.DataTextField = "Name";
			DropDownManagers.DataValueField = "Email";
			DropDownManagers.DataBind();
			// Inserted after DataBind, since binding replaces the items. The empty item stands for
			// no manager.
			DropDownManagers.Items.Insert(0, new ListItem("", ""));
			IHeadQuarters firm = EditedFirm;
			if (firm == null)
				return;
			TextBoxName.Text = firm.Name;
			TextBoxBusinessName.Text = firm.BusinessName;
			TextBoxICO.Text = firm.ICO;
			TextBoxDIC.Text = firm.DIC;
			TextBoxCategory.Text = firm.Category;
			TextBoxPhone.Text = firm.Phone == null ? "" : firm.Phone.Number;
			TextBoxFax.Text = firm.Fax == null ? "" : firm.Fax.Number;
			TextBoxEmail.Text = firm.Email == null ? "" : firm.Email.Address;
			// Empty when there is no WWW or it has no Url.
			TextBoxWWW.Text = firm.WWW == null || firm.WWW.Url == null ? "" : firm.WWW.Url.ToString();
			TextBoxNote.Text = firm.Note;
			if (firm.Id_Manager != null)
				Dorledex.Components.Functions.SelectItemInDropDownListByValue(DropDownManagers, firm.Id_Manager);
			Show(OfficeAddress, firm.OfficeAddress);
			Show(ResidencyAddress, firm.ResidencyAddress);
		}

		private static void Show(Dorledex.DesktopModules.Contacts.AddressImputControl input, IAddress address)
		{
			if (address == null)
				return;
			input.Street.Text = address.Street;
			input.ZipCode.Text = address.ZIPCode;
			input.City.Text = address.City;
			// With no country, the drop-down keeps its current selection.
			if (address.CountryId != null && !address.CountryId.IsNull)
				Dorledex.Components.Functions.SelectItemInDropDownListByValue(input.CountryDropDown, address.CountryId.ToString());
		}

		/// <summary>The address entered (the stored one changed, when there is one); null when left empty.</summary>
		private static IAddress Entered(Dorledex.DesktopModules.Contacts.AddressImputControl input, IAddress stored)
		{
			// All three empty means no address, even when a country is chosen.
			if (input.Street.Text.Length == 0 && input.ZipCode.Text.Length == 0 && input.City.Text.Length == 0)
				return null;
			NullableGuid countryId = ASPNetPortal.Functions.IsConvertibleToGuid(input.CountryDropDown.SelectedValue)
				? new NullableGuid(new Guid(input.CountryDropDown.SelectedValue)) : NullableGuid.Null;
			// A changed address keeps the stored id and note; a new one has neither.
			if (stored != null)
				return new Address(stored.Id_Address, input.ZipCode.Text, input.City.Text, null, countryId, stored.Note, input.Street.Text);
			return new NewAddress(input.ZipCode.Text, input.City.Text, null, countryId, null, input.Street.Text);
		}

		private void ButtonSave_Click(object sender, EventArgs e)
		{
			if (!Page.IsValid)
				return;
			IHeadQuarters firm = EditedFirm;
			if (firm != null)
			{
				firm.Name = TextBoxName.Text;
				firm.BusinessName = TextBoxBusinessName.Text;
				firm.ICO = TextBoxICO.Text;
				firm.DIC = TextBoxDIC.Text;
				firm.Category = TextBoxCategory.Text;
				firm.Phone = TextBoxPhone.Text.Length == 0 ? null : new Phone(TextBoxPhone.Text);
				firm.Fax = TextBoxFax.Text.Length == 0 ? null : new Phone(TextBoxFax.Text);
				firm.Email = TextBoxEmail.Text.Length == 0 ? null : new Email(TextBoxEmail.Text);
				firm.WWW = TextBoxWWW.Text.Length == 0 ? null : new WWW(TextBoxWWW.Text);
				firm.Note = TextBoxNote.Text;
				// No manager is stored as "", the value of the empty item.
				firm.Id_Manager = DropDownManagers.SelectedValue;
				ContactServices.UpdateContact(firm, Entered(OfficeAddress, firm.OfficeAddress), Entered(ResidencyAddress, firm.ResidencyAddress), Address.Type.Office, false);
				// An existing firm in the wizard goes to step 2 with its current primary firm.
				if (IsWizzard)
					ChoosePrimaryHQForContact.Redirect(firm.Id_Contact, true, firm.Id_PrimaryHQ);
				else
					GoBack(firm.Id_Contact);
				return;
			}
			// For a centre, newFirm stays null. For a firm, the same NewFirm is used as the
			// INewCenter, so BusinessName is the only firm-only field.
			INewFirm newFirm = IsNewCenter ? (INewFirm)null : new NewFirm();
			INewCenter newContact = IsNewCenter ? new NewCenter() : (INewCenter)newFirm;
			newContact.Name = TextBoxName.Text;
			if (newFirm != null)
				newFirm.BusinessName = TextBoxBusinessName.Text;
			newContact.ICO = TextBoxICO.Text;
			newContact.DIC = TextBoxDIC.Text;
			newContact.Category = TextBoxCategory.Text;
			if (TextBoxPhone.Text.Length > 0) newContact.Phone = new NewPhone(TextBoxPhone.Text);
			if (TextBoxFax.Text.Length > 0) newContact.Fax = new NewPhone(TextBoxFax.Text);
			if (TextBoxEmail.Text.Length > 0) newContact.Email = new NewEmail(TextBoxEmail.Text);
			if (TextBoxWWW.Text.Length > 0) newContact.WWW = new NewWWW(TextBoxWWW.Text);
			newContact.Note = TextBoxNote.Text;
			newContact.Id_Manager = DropDownManagers.SelectedValue;
			// A missing or non-Guid IdPrimaryHQ leaves the contact with no primary firm.
			NullableGuid primaryHQ = ASPNetPortal.Functions.IsConvertibleToGuid(Request["IdPrimaryHQ"])
				? new NullableGuid(new Guid(Request["IdPrimaryHQ"])) : NullableGuid.Null;
			newContact.Id_PrimaryHQ = primaryHQ;
			Guid id = ContactServices.CreateContact(newContact, Entered(OfficeAddress, null), Entered(ResidencyAddress, null), Address.Type.Office, -1, false);
			// A new centre never goes to wizard step 2; it returns instead.
			if (IsWizzard && !IsNewCenter)
				ChoosePrimaryHQForContact.Redirect(id, true, primaryHQ);
			else
				GoBack(id);
		}

		private void ButtonCancel_Click(object sender, EventArgs e)
		{
			// Cancelling a new contact goes to the initial tab, since there is no detail to show.
			if (EditedFirm != null)
				GoBack(EditedFirm.Id_Contact);
			else
				ASPNetPortal.PortalFunctions.GoToInitialTab();
		}

		private void GoBack(Guid idFirm)
		{
			// GoBackUrl arrives URL-encoded and is decoded once before redirecting.
			if (Request["GoBackUrl"] != null && Request["GoBackUrl"].Length > 0)
				Response.Redirect(Server.UrlDecode(Request["GoBackUrl"]));
			else
				ShowFirmDetail.Redirect(idFirm);
		}
	}
}

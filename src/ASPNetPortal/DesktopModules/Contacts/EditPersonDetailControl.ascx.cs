namespace ASPNetPortal.DesktopModules.Contacts
{
	using System;
	using System.Web.UI.WebControls;
	using Ixleria.Torlafen.Contacts.PublicEntities;
	using Ixleria.Torlafen.Contacts.Support;
	using ContactServices = Ixleria.Torlafen.Contacts.Services.Contacts;

	/// <summary>
	/// Person create/edit form of the EditPersonDetail page (query IdContact = the edited person;
	/// without it a new person, under IdPrimaryHQ when given). In the wizard (Wizzard=True) the
	/// saved person goes on to the choice of the primary firm (step 2, the firm given preselected);
	/// otherwise the form returns to GoBackUrl or to the person detail.
	/// </summary>
	public class EditPersonDetailControl : System.Web.UI.UserControl
	{
		protected TextBox TextBoxTitleBefore;
		protected TextBox TextBoxFirstName;
		protected TextBox TextBoxLastName;
		protected TextBox TextBoxTitleAfter;
		protected TextBox TextBoxPosition;
		protected TextBox TextBoxCategory;
		protected TextBox TextBoxNote;
		protected RadioButtonList RadioButtonListSex;
		protected Button ButtonSave;
		protected Button ButtonCancel;

		private IPerson editedPerson;

		public IPerson EditedPerson
		{
			get
			{
				if (editedPerson == null && ASPNetPortal.Functions.IsConvertibleToGuid(Request["IdContact"]))
					editedPerson = ContactServices.GetPersonById(new Guid(Request["IdContact"]));
				return editedPerson;
			}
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
			// This order sets the radio order. The text key is the prefix plus the enum name, e.g.
			// "CONTACTS_EditPersonDetailControl_SexMan"; the value is the enum's number.
			foreach (BasicPerson.SexTypes sex in new BasicPerson.SexTypes[] { BasicPerson.SexTypes.Unknown, BasicPerson.SexTypes.Man, BasicPerson.SexTypes.Woman })
				RadioButtonListSex.Items.Add(new ListItem(ASPNetPortal._.__["CONTACTS_EditPersonDetailControl_Sex" + sex], ((int)sex).ToString()));
			// Unknown is preselected; for an edited person the stored sex replaces it below.
			RadioButtonListSex.SelectedIndex = 0;
			ButtonSave.Text = ASPNetPortal._.__["CONTACTS_EditPersonDetailControl_Save"];
			ButtonCancel.Text = ASPNetPortal._.__["CONTACTS_EditPersonDetailControl_Cancel"];
			IPerson person = EditedPerson;
			if (person == null)
				return;
			TextBoxTitleBefore.Text = person.TitleBefore;
			TextBoxFirstName.Text = person.FirstName;
			TextBoxLastName.Text = person.LastName;
			TextBoxTitleAfter.Text = person.TitleAfter;
			TextBoxPosition.Text = person.Position;
			TextBoxCategory.Text = person.Category;
			TextBoxNote.Text = person.Note;
			RadioButtonListSex.SelectedValue = ((int)person.Sex).ToString();
		}

		private void ButtonSave_Click(object sender, EventArgs e)
		{
			if (!Page.IsValid)
				return;
			IPerson person = EditedPerson;
			if (person != null)
			{
				person.TitleBefore = TextBoxTitleBefore.Text;
				person.FirstName = TextBoxFirstName.Text;
				person.LastName = TextBoxLastName.Text;
				person.TitleAfter = TextBoxTitleAfter.Text;
				person.Position = TextBoxPosition.Text;
				person.Category = TextBoxCategory.Text;
				person.Note = TextBoxNote.Text;
				person.Sex = (BasicPerson.SexTypes)int.Parse(RadioButtonListSex.SelectedValue);
				// The stored addresses are passed back unchanged, since this form edits no
				// addresses.
				ContactServices.UpdateContact(person, person.OfficeAddress, person.HomeAddress, Address.Type.Office, false);
				// An exact match with "True" only.
				if (Request["Wizzard"] == true.ToString())
					ChoosePrimaryHQForContact.Redirect(person.Id_Contact, true, person.Id_PrimaryHQ);
				else
					GoBack(person.Id_Contact);
				return;
			}
			NewPerson newPerson = new NewPerson();
			newPerson.TitleBefore = TextBoxTitleBefore.Text;
			newPerson.FirstName = TextBoxFirstName.Text;
			newPerson.LastName = TextBoxLastName.Text;
			newPerson.TitleAfter = TextBoxTitleAfter.Text;
			newPerson.Position = TextBoxPosition.Text;
			newPerson.Category = TextBoxCategory.Text;
			newPerson.Note = TextBoxNote.Text;
			newPerson.Sex = (BasicPerson.SexTypes)int.Parse(RadioButtonListSex.SelectedValue);
			NullableGuid primaryHQ = NullableGuid.Null;
			if (ASPNetPortal.Functions.IsConvertibleToGuid(Request["IdPrimaryHQ"]))
				primaryHQ = new NullableGuid(new Guid(Request["IdPrimaryHQ"]));
			newPerson.Id_PrimaryHQ = primaryHQ;
			// A new person is created without addresses.
			Guid id = ContactServices.CreateContact(newPerson, null, null, Address.Type.Office, -1, false);
			if (Request["Wizzard"] == true.ToString())
				ChoosePrimaryHQForContact.Redirect(id, true, primaryHQ);
			else
				GoBack(id);
		}

		private void ButtonCancel_Click(object sender, EventArgs e)
		{
			if (EditedPerson != null)
				GoBack(EditedPerson.Id_Contact);
			else
				ASPNetPortal.PortalFunctions.GoToInitialTab();
		}

		private void GoBack(Guid idPerson)
		{
			// GoBackUrl arrives URL-encoded and is decoded once before redirecting.
			if (Request["GoBackUrl"] != null && Request["GoBackUrl"].Length > 0)
				Response.Redirect(Server.UrlDecode(Request["GoBackUrl"]));
			else
				ShowPersonDetail.Redirect(idPerson);
		}
	}
}

namespace ASPNetPortal.DesktopModules.Contacts
{
	using System;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using Ixleria.Torlafen.Contacts.PublicEntities;
	using Ixleria.Torlafen.Contacts.Support;
	using ContactServices = Ixleria.Torlafen.Contacts.Services.Contacts;

	/// <summary>
	/// The short person form that other forms embed (the phone message's new caller): first and
	/// last name, phone, e-mail. The host creates the person (CreatePerson); the host's script turns
	/// the form's validators on and off (ClientID_SetControlValidators, registered when
	/// RegisterValidatorSettingsScript is set) as the form is shown or hidden.
	/// </summary>
	public class EditPersonDetailSmallControl : System.Web.UI.UserControl
	{
		public TextBox TextBoxPersonFirstName;
		public TextBox TextBoxPersonLastName;
		protected TextBox TextBoxPersonPhone;
		protected TextBox TextBoxPersonEmail;
		protected RequiredFieldValidator RequiredPersonLastName;
		protected HtmlGenericControl Toolbar;

		private bool registerValidatorSettingsScript;

		public bool ToolbarVisible
		{
			get { return Toolbar.Visible; }
			set { Toolbar.Visible = value; }
		}

		public bool RegisterValidatorSettingsScript
		{
			get { return registerValidatorSettingsScript; }
			set { registerValidatorSettingsScript = value; }
		}

		/// <summary>
		/// Stores the person of the form (under the primary firm when given); returns the person's id.
		/// </summary>
		public Guid CreatePerson(NullableGuid idPrimaryHQ)
		{
			NewPerson person = new NewPerson();
			person.FirstName = TextBoxPersonFirstName.Text.Trim();
			person.LastName = TextBoxPersonLastName.Text.Trim();
			person.Id_PrimaryHQ = idPrimaryHQ;
			if (TextBoxPersonPhone.Text.Trim().Length > 0)
				person.OfficePhone = new NewPhone(TextBoxPersonPhone.Text.Trim());
			if (TextBoxPersonEmail.Text.Trim().Length > 0)
				person.OfficeEmail = new NewEmail(TextBoxPersonEmail.Text.Trim());
			return ContactServices.CreateContact(person, null, null, Address.Type.Office, -1, false);
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			if (registerValidatorSettingsScript)
				Page.RegisterClientScriptBlock(ClientID + "_SetControlValidators",
					"<script type=\"text/javascript\">function " + ClientID + "_SetControlValidators(enabled) { "
					+ "if (typeof(ValidatorEnable) == 'function') ValidatorEnable(document.getElementById('" + RequiredPersonLastName.ClientID + "'), enabled); }</script>");
		}
	}
}

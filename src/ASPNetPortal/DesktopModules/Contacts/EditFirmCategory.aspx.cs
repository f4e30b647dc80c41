namespace ASPNetPortal.DesktopModules.Contacts
{
	using System;
	using System.Web.UI.WebControls;
	using global::Contacts.publicentities;
	using global::Contacts.services;

	/// <summary>
	/// Edit page of a firm category (the firm category list's New and Edit): the category Code, or a
	/// new one; a code used by another category is refused.
	/// </summary>
	public class EditFirmCategory : Dorledex.Portal
	{
		protected ASPNetPortal.Components.UserControls.LabelEdit LabelEditCode;
		protected TextBox TextBoxDescription;
		protected TextBox TextBoxColor;
		protected CheckBox CheckBoxIsActive;
		protected CustomValidator CustomValidatorCode;
		protected Button btnSave;
		protected Button btnDelete;
		protected Button btnStorno;

		private FirmCategory firmCategory;

		private FirmCategory FirmCategory
		{
			get
			{
				// Looked up once per request and kept. A missing or empty Code means a new
				// category.
				if (firmCategory == null && Request.QueryString["Code"] != null && Request.QueryString["Code"].Length > 0)
					firmCategory = FirmCategoryServices.GetFirmCategoryByCode(Request.QueryString["Code"]);
				return firmCategory;
			}
		}

		override protected void OnInit(EventArgs e)
		{
			btnSave.Click += new EventHandler(btnSave_Click);
			btnDelete.Click += new EventHandler(btnDelete_Click);
			btnStorno.Click += new EventHandler(btnStorno_Click);
			CustomValidatorCode.ServerValidate += new ServerValidateEventHandler(CustomValidatorCode_ServerValidate);
			base.OnInit(e);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Fields are filled only on a first request, so posted edits survive the postback.
			if (IsPostBack)
				return;
			btnSave.Text = _["CONTACTS_EditFirmCategory_Save"];
			btnDelete.Text = _["CONTACTS_EditFirmCategory_Delete"];
			btnStorno.Text = _["CONTACTS_EditFirmCategory_Cancel"];
			CustomValidatorCode.ErrorMessage = _["CONTACTS_EditFirmCategory_CodeExists"];
			// Delete is offered only for an existing category.
			btnDelete.Enabled = FirmCategory != null;
			if (FirmCategory == null)
				return;
			LabelEditCode.Text = FirmCategory.Code;
			TextBoxDescription.Text = FirmCategory.Description;
			TextBoxColor.Text = FirmCategory.Color;
			CheckBoxIsActive.Checked = FirmCategory.IsActive;
		}

		private void CustomValidatorCode_ServerValidate(object source, ServerValidateEventArgs args)
		{
			// Valid when the edited category keeps its own code, or when no category has the
			// entered code. Editing "A" and keeping "A" passes even though "A" exists.
			args.IsValid = (FirmCategory != null && FirmCategory.Code == LabelEditCode.Text) || !FirmCategoryServices.FirmCategoryExists(LabelEditCode.Text);
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			if (!IsValid)
				return;
			FirmCategory category = FirmCategory == null ? new FirmCategory() : FirmCategory;
			// The old code is kept because the code itself can change; the update is given both.
			string oldCode = category.Code;
			category.Code = LabelEditCode.Text;
			category.Description = TextBoxDescription.Text;
			category.Color = TextBoxColor.Text;
			category.IsActive = CheckBoxIsActive.Checked;
			// Decided again from the query, not from the new object.
			if (FirmCategory == null)
				FirmCategoryServices.CreateFirmCategory(category);
			else
				FirmCategoryServices.UpdateFirmCategory(category, oldCode);
			GoBack();
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			FirmCategoryServices.DeleteFirmCategory(FirmCategory.Code);
			GoBack();
		}

		private void btnStorno_Click(object sender, EventArgs e)
		{
			GoBack();
		}
	}
}

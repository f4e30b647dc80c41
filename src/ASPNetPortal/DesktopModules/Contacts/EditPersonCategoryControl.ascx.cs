/*
 * Edits or creates a person category chosen by the "Code" query-string value. When that code loads
 * an existing category, the form is filled from it and saving updates it; otherwise delete is
 * disabled and saving creates a new category. The category is fetched lazily through the
 * PersonCategory property and cached in a field, so every handler in a request sees the same
 * instance. A server validator rejects a code another category already uses, and save, delete and
 * cancel all end by returning to the previous page.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Contacts.publicentities;
using Contacts.services;
using ASPNetPortal.Components.UserControls;

namespace ASPNetPortal.DesktopModules.Contacts
{
	/// <summary>
	///		Summary description for EditPersonCategoryControl.
	/// </summary>
	public class EditPersonCategoryControl : PortalModuleControl
	{
		
		protected System.Web.UI.WebControls.CustomValidator CustomValidatorCode;
		protected System.Web.UI.WebControls.CheckBox CheckBoxIsActive;
		protected LabelEdit LabelEditCode;
        protected System.Web.UI.WebControls.TextBox TextBoxDescription;
        protected HtmlContainerControl ColorLabel;
        protected HtmlInputHidden ColorHidden;
		protected System.Web.UI.WebControls.Button btnStorno;
		protected System.Web.UI.WebControls.Button btnDelete;
		protected System.Web.UI.WebControls.Button btnSaveClose;
		protected System.Web.UI.WebControls.Label LabelCode;
		protected System.Web.UI.HtmlControls.HtmlInputButton btColorDialog;


		#region properties
		/// <summary>
		/// PersonCategory to edit
		/// </summary>
		private PersonCategory _PersonCategory = null;
		
		/// <summary>
		/// Loads at most once per request; with no code or an empty one it stays null and the
		/// control acts as a new-category editor.
		/// </summary>
		private PersonCategory PersonCategory
		{
			get
			{
				if (_PersonCategory == null && Code != null && Code.Length > 0)
                    _PersonCategory = PersonCategoryServices.GetPersonCategoryByCode(Code);
				return _PersonCategory;
			}
		}

		/// <summary>
		/// Id of PersonCategory to edit (transfered via querystring)
		/// </summary>
		private string Code
		{
			get
			{
				// Null when the query string lacks "Code", which the PersonCategory getter treats
				// as the new-category case.
				string code = null;
				if (Request.QueryString["Code"] != null)
					code = Request.QueryString["Code"].ToString();
				return code;
			}
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// On first page visit, populate the list controls
			if (!Page.IsPostBack)
			{
				if (PersonCategory != null)
				{
					// Load PersonCategories contents into form
					FillForm();
				}
				else
				{
					// With no existing category there is nothing to delete, so the button is
					// disabled on first load.
					btnDelete.Enabled = false;
				}
			}
		}

		private void AttachLabelsToLabelEditControls()
		{
            LabelEditCode.AttachedLabel = LabelCode;
		}

		private void FillForm()
		{
			CheckBoxIsActive.Checked = PersonCategory.IsActive;
            LabelEditCode.Text = PersonCategory.Code;
			TextBoxDescription.Text = PersonCategory.Description;
            // Only a non-empty stored color is applied; otherwise the swatch style and hidden
            // field are left as they are.
            if (!Dorledex.Core.StringFunctions.IsEmptyString(PersonCategory.Color))
            {
                ColorLabel.Style.Add("background-color", PersonCategory.Color);
                ColorHidden.Value = PersonCategory.Color;
            }
		}

		private void FillLanguageTexts()
		{
            btnSaveClose.DataBind();
            btnDelete.DataBind();
            btnStorno.DataBind();
            CustomValidatorCode.DataBind();
            btColorDialog.DataBind();
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			// These run before InitializeComponent and base.OnInit, so the label link and bound
			// texts are in place before Load and the click handlers fire.
			AttachLabelsToLabelEditControls();
			FillLanguageTexts();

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
			this.btnStorno.Click += new System.EventHandler(this.btnStorno_Click);
			this.btnSaveClose.Click += new System.EventHandler(this.btnSaveClose_Click);
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.CustomValidatorCode.ServerValidate += new System.Web.UI.WebControls.ServerValidateEventHandler(this.CustomValidatorCode_ServerValidate);


		}
		#endregion


		private void btnStorno_Click(object sender, System.EventArgs e)
		{
			((Portal)Page).GoBack();
		}
		
		private void btnSaveClose_Click(object sender, System.EventArgs e)
		{
			// Check that form is valid
			if (Page.IsValid)
			{
				if (PersonCategory != null)
				{
                    // The code is captured first because after the next line the entity holds only
                    // the edited value, and the update call receives both.
                    string oldCode = PersonCategory.Code;

					PersonCategory.Code = LabelEditCode.Text;
					PersonCategory.Description = TextBoxDescription.Text;
					PersonCategory.IsActive = CheckBoxIsActive.Checked;
                    // The color comes from the hidden field, which holds what FillForm loaded
                    // unless the page changed it.
                    PersonCategory.Color = ColorHidden.Value;

					
					PersonCategoryServices.UpdatePersonCategory(PersonCategory, oldCode);
				}
				else
				{
					PersonCategory p = new PersonCategory();
					
					p.Code = LabelEditCode.Text;
					p.Description = TextBoxDescription.Text;
					p.IsActive = CheckBoxIsActive.Checked;
                    p.Color = ColorHidden.Value;
					
					PersonCategoryServices.CreatePersonCategory(p);
				}
				((Portal)Page).GoBack();
			}
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
 		    PersonCategoryServices.DeletePersonCategory(PersonCategory.Code);
			
			((Portal)Page).GoBack();
		}

		private void CustomValidatorCode_ServerValidate(object source, System.Web.UI.WebControls.ServerValidateEventArgs args)
		{
			// Example: editing "A" and entering "B" while "B" exists gives bExists true and a
			// differing code, so the result is invalid; keeping "A" is valid even though "A"
			// exists. For a new category any existing code is invalid.
			bool bExists = PersonCategoryServices.PersonCategoryExists(LabelEditCode.Text);
			
			if (PersonCategory != null)
				if (PersonCategory.Code == LabelEditCode.Text || !bExists)
				{
					args.IsValid = true;
					return;
				}
			if (PersonCategory == null && !bExists)
				args.IsValid = true;
			else
				args.IsValid = false;
		}
	}
}

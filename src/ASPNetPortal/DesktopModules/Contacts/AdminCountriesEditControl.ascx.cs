/*
 * Edits or creates one country record, depending on the IDCountry query-string value. On the first
 * request in edit mode, the form is filled from the stored country. Save copies the ISO code, name
 * and active flag into a Country, stores it through CountryServices and returns to the previous
 * page. OnInit wires the handlers and binds the button and validator texts before Load runs. The
 * ISO-code validator must pass before anything is stored.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using ASPNetPortal;
using Ixleria.Torlafen.Contacts.Services;
using Contacts.PublicEntities;
using Dorledex.Components;
using Dorledex.Components.UserControls;

namespace ASPNetPortal.DesktopModules.Contacts
{
	/// <summary>
	///	  New version of admin country edit control
	/// </summary>
	public class AdminCountriesEditControl : PortalModuleControl
	{
    #region -- VARIABLE(S)--
    protected System.Web.UI.WebControls.CustomValidator CustomValidatorCode;
    protected System.Web.UI.WebControls.CheckBox CheckBoxIsActive;
    protected ASPNetPortal.Components.UserControls.LabelEdit LabelEditCode;
    protected System.Web.UI.WebControls.TextBox TextBoxCountryName;
    protected System.Web.UI.WebControls.Button btnStorno;
    protected System.Web.UI.WebControls.Button btnSave;
    protected System.Web.UI.WebControls.Label LabelCode;

    /// <summary>
    /// Per-request cache behind SelectedCountry; it stays null until the first read.
    /// </summary>
    private Country _SelectedCountry = null;
    #endregion


    #region --- PROPERTIES ---

    /// <summary>
    /// Loads the country once per request, so the validator, FillForm and Save all work on the same
    /// object, and Save changes the instance it read.
    /// </summary>
    private Country SelectedCountry
    {
      get
      {
        if (this._SelectedCountry != null)
          return this._SelectedCountry;
        else
        {
          this._SelectedCountry = CountryServices.GetCountryById(SelectedIDCountry);
          return this._SelectedCountry;
        }
      }
    }

    //Returns the current selected country id
    private Guid SelectedIDCountry
    {
      get
      {
        // Stays Guid.Empty when IDCountry is absent, which IsEdit treats as create mode.
        Guid selectedId = Guid.Empty;
        if (this.Request.QueryString["IDCountry"]!= null)
          selectedId = new Guid(this.Request.QueryString["IDCountry"].ToString());
        
        return selectedId;
      }
    }

    private bool IsEdit
    {
      get
      {
        if (SelectedIDCountry != Guid.Empty)
          return true;
        
        return false;
      }
    }

    #endregion

    #region --- EVENTS & MEHTODS ---
    #region -- On Page & Button Events --
    private void Page_Load(object sender, EventArgs e){
      // Filled only on the first request; on postback the controls keep the posted values that
      // Save reads.
      if ((!Page.IsPostBack) && (IsEdit))
        FillForm();
    }

    private void btnStorno_Click(object sender, System.EventArgs e)
    {
      ((Portal)Page).GoBack();
    }

    private void btnSave_Click(object sender, System.EventArgs e)
    {
      if (Page.IsValid) { 
        if (IsEdit){
          // Edit mode changes the cached SelectedCountry in place and saves that same instance.
          SelectedCountry.ISOCODE3 = LabelEditCode.Text;
          SelectedCountry.CountryName = TextBoxCountryName.Text;
          SelectedCountry.IsActive = CheckBoxIsActive.Checked;
  
          CountryServices.SaveCountry(SelectedCountry);
        }
        else{
          // Create mode builds a new Country from the same three form fields.
          Country country = new Country();
          country.ISOCODE3 = LabelEditCode.Text;
          country.CountryName = TextBoxCountryName.Text;
          country.IsActive = CheckBoxIsActive.Checked;

          CountryServices.SaveCountry(country);
        }
        ((Portal)Page).GoBack();
      }
    }
    #endregion

    #region -- Page Init & Load --
    protected override void OnInit(EventArgs e){
      // InitializeComponent runs before base.OnInit so the Load and Click handlers are attached
      // before those events fire.
      InitializeComponent();
      base.OnInit(e);
      LabelEditCode.AttachedLabel = LabelCode;
      FillLanguageTexts();
    }

    private void InitializeComponent()
    {
      this.Load += new System.EventHandler(this.Page_Load);
      this.btnStorno.Click += new System.EventHandler(this.btnStorno_Click);
      this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			this.CustomValidatorCode.ServerValidate += new System.Web.UI.WebControls.ServerValidateEventHandler(this.CustomValidatorCode_ServerValidate);
		}
    #endregion

    #region -- Validation --
    private void CustomValidatorCode_ServerValidate(object source, ServerValidateEventArgs args)
		{
      // An empty code passes this validator.
      if (Functions.IsEmptyString(LabelEditCode.Text))
				args.IsValid = true;
			else
			{
				bool exists = CountryServices.ExistsCountryISOCODE(LabelEditCode.Text);
				
				// With a loaded country, the code passes if it is unchanged from the stored value
				// or if no country uses it. For example, resubmitting a stored "ABC" unchanged
				// passes even though that code exists.
				if (SelectedCountry != null)
					if ((SelectedCountry.ISOCODE3 == LabelEditCode.Text) || (!exists) ){
						args.IsValid = true;
						return;
					}

				// With no loaded country, only an unused code passes.
				if ((SelectedCountry == null) && (!exists))
					args.IsValid = true;
				else
					args.IsValid = false;
			}
		}
    #endregion
    #region -- Form Fillup --
    private void FillLanguageTexts(){
      this.btnSave.DataBind();
      this.btnStorno.DataBind();
      this.CustomValidatorCode.DataBind();
    }

    private void FillForm()
    {
      this.CheckBoxIsActive.Checked = SelectedCountry.IsActive;
      LabelEditCode.Text = SelectedCountry.ISOCODE3.ToString();
      TextBoxCountryName.Text = SelectedCountry.CountryName;
    }
    #endregion
    #endregion
  }
}

/*
 * Lists countries in the SLCCountries listing, with New, Edit and Delete image buttons that OnInit
 * places into the listing's OtherFunctions area. The listing pulls its rows through the RebindSLC
 * handler, which returns a country table cached per request. It asks PropertyNotFound for the
 * computed "activeimage" column. New and Edit redirect to AdminCountriesEdit, and Edit passes the
 * selected id as idCountry. Delete removes the selected country and clears the cache, or shows a
 * localized alert when the service returns false.
 */
using System;
using ASPNetPortal;
using System.Data;
using Ixleria.Torlafen.Contacts.Support;

using Ixleria.Torlafen.Contacts.Services;
using Dorledex.Components;
using Dorledex.Components.UserControls;
using Dorledex.Components.UserControls.SLC;

namespace ASPNetPortal.DesktopModules.Contacts
{
	/// <summary>
	///	 New version of admin Country List Control
	/// </summary>
	public class AdminCountriesListControl : PortalModuleControl
	{
    #region --- VARIABLE(S) ---
    protected Dorledex.Components.UserControls.SLCNewVersion SLCCountries;
    protected ASPNetPortal.Components.WebControls.ImageButtonExtended NewItem;
    protected ASPNetPortal.Components.WebControls.ImageButtonExtended EditItem;
    protected ASPNetPortal.Components.WebControls.ImageButtonExtended DeleteItem;

    protected ASPNetPortal.Components.WebControls.Panel FunctionPanel;

    /// <summary>
    /// Per-request cache of the country rows; it is null until first read and is reset after a
    /// successful delete.
    /// </summary>
    DataTable _DataSource = null;
    #endregion
    #region --- PROPERTIES ---
    /// <summary>
    /// While the control is hidden, returns a new empty table without calling the service;
    /// otherwise loads the rows once and reuses them for the rest of the request.
    /// </summary>
    private DataTable DataSource
    {
      get
      {
        if (this.Visible)
        {
          if (this._DataSource != null)
            return this._DataSource;
          else
          {
            this._DataSource = CountryServices.GetCountries(NullableBool.Null);
            return this._DataSource;
          }
        }
        else
          return new DataTable();
      }
    }
    #endregion
    #region --- EVENTS & METHODS ---
    private void Page_Load(object sender, System.EventArgs e)
		{ 
		}
    protected override void OnPreRender(EventArgs e)
    {
      // The function buttons are disabled while the listing reports zero items.
      this.FunctionPanel.Enabled = this.SLCCountries.NumberOfItems > 0;
      base.OnPreRender(e);
    }

    #region --- Add, Edit Delete ---
    private void NewItem_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
      // Passes no idCountry, so the edit control reads Guid.Empty and opens in create mode.
      Portal.Redirect(typeof(AdminCountriesEdit), new string[] { "" });
    } 

    private void EditItem_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
      Portal.Redirect(typeof(AdminCountriesEdit), new string[] { "idCountry"
        , this.SLCCountries.SelectedId});
    }

    private void DeleteItem_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
      Guid ID = new Guid(this.SLCCountries.SelectedId);
      // A selected id equal to Guid.Empty skips the delete.
      if (ID != Guid.Empty){
        // When the service returns false, a startup script alerts the localized delete message. On
        // success, the cache is cleared so the next read reloads the rows.
        if (!CountryServices.DeleteCountry(ID))
          Page.RegisterStartupScript("errors_" + Page.ClientID, "<script>alert('"+ASPNetPortal._.__["ADMIN_CONTACTS_CountriesList_SLC_DeleteInfo"] +"');</script>");
        else
          this._DataSource = null;
      }
    }
    #endregion

    #region --- SLC related ---
    private object SLCCountries_PropertyNotFound(object sender, Dorledex.Components.UserControls.SLC.SuperListingControlPropertyNotFoundEventArgs e)
    {
      DataRow dr = e.DataSourceObjectItem as DataRow;

      // The property name is lowered before matching, so "ActiveImage" also matches. Any other
      // name yields null.
      switch (e.PropertyName.ToLower())
      {
        case "activeimage":
          // The row's IsActive value chooses active.gif or notactive.gif, each with its own
          // localized tooltip and alternate text.
          if (System.Convert.ToBoolean(dr["IsActive"]))
            return GetImage(ASPNetPortal.Functions.GetCurrentImagesFolder +
              "/active.gif", _["ADMIN_CONTACTS_CountriesList_SLC_IsActive"]);
          else
            return GetImage(ASPNetPortal.Functions.GetCurrentImagesFolder +
              "/notactive.gif", _["ADMIN_CONTACTS_CountriesList_SLC_InActive"]);
      }
      return null;
    }

    private object SLCCountries_RebindSLC(object sender, System.EventArgs e)
    {
      return DataSource;
    }
    
    #region -- Utility --
    private System.Web.UI.WebControls.Image GetImage(string imageURL, string imageToolTip)
    {
      System.Web.UI.WebControls.Image image = new System.Web.UI.WebControls.Image();
      // Every generated image gets the same ID, ActiveImage.
      image.ID = "ActiveImage";
      image.ImageUrl = imageURL;
      image.ToolTip = imageToolTip;
      image.AlternateText = imageToolTip;

      return image;
    }
    #endregion

    #endregion

    #region --- PAGE INIT ---
    protected override void OnInit(EventArgs e)
    {
      // The function panel is moved into the listing's OtherFunctions before InitializeComponent
      // and base.OnInit run.
      Dorledex.Components.Functions.AddControlsToChildControlsCollection(
        this.SLCCountries.OtherFunctions, this.FunctionPanel);

      //
      // CODEGEN: This call is required by the ASP.NET Web Form Designer.
      //
      InitializeComponent();
      base.OnInit(e);
    }
		
		/// <summary>
		///	  Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
		  this.Load += new System.EventHandler(this.Page_Load);
      this.NewItem.Click += new System.Web.UI.ImageClickEventHandler(this.NewItem_Click);
      this.EditItem.Click += new System.Web.UI.ImageClickEventHandler(this.EditItem_Click);
      this.DeleteItem.Click += new System.Web.UI.ImageClickEventHandler(this.DeleteItem_Click);
      this.SLCCountries.PropertyNotFound += new Dorledex.Components.UserControls.SuperListingControlPropertyNotFoundEventHandler(this.SLCCountries_PropertyNotFound);
      this.SLCCountries.RebindSLC += new SLCNewVersion.BindSLCEventHandler(this.SLCCountries_RebindSLC);
		}
		#endregion
		#endregion

  }
}

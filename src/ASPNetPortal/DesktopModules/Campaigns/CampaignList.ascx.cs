namespace ASPNetPortal.DesktopModules.Campaigns
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using ASPNetPortal.Components.Campaigns.Services;
	using ASPNetPortal.Components.Campaigns.Entities;
	using ASPNetPortal.UserControls;
	using Coral.Components;

	using Dorledex.Components;
	using System.Web.UI;

	/// <summary>
	///		Summary description for CampaignList.
	/// </summary>
	public abstract class CampaignList : ASPNetPortal.PortalModuleControl, IPostBackEventHandler
	{
		#region WebControls declaration
		protected ASPNetPortal.UserControls.SuperListingControl SuperListingControlCampaigns;


		protected ASPNetPortal.Components.WebControls.Panel FunctionPanel;
		protected ASPNetPortal.Components.WebControls.ImageButtonExtended ImageButtonExtendedShowDetail;
		protected ASPNetPortal.Components.WebControls.ImageButtonExtended ImageButtonExtendedDelete;
		#endregion


		#region Events handling
		/// <summary>
		/// Binds the list, preselects the campaign from the request and sets up the delete confirmation
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Bound on every request, postbacks included, so the delete and detail handlers can
			// read the selected id from the filled list.
			Bind();
			// Preselection from the query string happens only on the first request, so it does not
			// override what the user picks later.
			if (!IsPostBack && Request["CampaignID"] != null)
				this.SuperListingControlCampaigns.SelectedId = Request["CampaignID"];

			
			// pridat javascript - potvrzeni ( pro vsechny buttony na postbacku pridat )
			ImageButtonExtendedDelete.Attributes["onclick"] = "return confirm( '" + _["CAMPAIGNS_CampaignList_ButtonDeleteQuestion"] + "');";
		}

		/// <summary>
		/// Binds the page
		/// </summary>
		private void Bind()
		{
			this.SuperListingControlCampaigns.DataSource = CampaignServices.ListAllCampaigns();
			this.SuperListingControlCampaigns.DataBind();
		}
		
		/// <summary>
		/// Called before display content
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPreRender(EventArgs e)
		{
			// Both buttons are disabled when the list is empty, because each one needs a selected
			// campaign.
			ImageButtonExtendedShowDetail.Enabled = SuperListingControlCampaigns.NumberOfItems > 0;
			ImageButtonExtendedDelete.Enabled = SuperListingControlCampaigns.NumberOfItems > 0;

			base.OnPreRender(e);
		}


		/// <summary>
		/// link to raising my events
		/// </summary>
		/// <param name="eventArgument"></param>
		void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
		{
			//eventArgument contains id of selected item (or ""
			GoToDetail(eventArgument);
		}

		/// <summary>
		/// Produces context parameters for control navigation
		/// </summary>
		/// <param name="extraGoBackParams"></param>
		/// <returns></returns>
		private Hashtable GetContextParams(params string[] extraGoBackParams)
		{
			// produces  'GoBack' url
			Hashtable actualValues = new Hashtable();

			// Nothing is added to the return URL, since the list itself needs no campaign id.
			string extraGoBackParam = "";
			string url = StringFunctions.CheckAndRebuildUri(Request.Url, extraGoBackParam);
			url = Server.UrlEncode(url);

			actualValues.Add("GoBackUrl", url);

			return actualValues;
		}



		/// <summary>
		/// Returns a pregenerated hyperlink for the detail of the item
		/// </summary>
		/// <returns></returns>
		public string GetDetailLink(string ID)
		{
			return Page.GetPostBackClientHyperlink(this, ID);
		}

		/// <summary>
		/// Called, when user clicks on ShowDetail pictogram, it redirects him to the detail of the item
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void ImageButtonExtendedShowDetail_Click(object source, ImageClickEventArgs e)
		{
			GoToDetail(this.SuperListingControlCampaigns.SelectedId);
		}

		/// <summary>
		/// Handles item deletion
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void ImageButtonExtendedDelete_Click(object source, ImageClickEventArgs e)
		{
			// int.Parse throws if SelectedId is empty or not numeric.
			int primaryKey = int.Parse(SuperListingControlCampaigns.SelectedId);
			CampaignServices.DeleteCampaign(primaryKey);
			// Rebinding is needed because Page_Load bound the list before the delete took place.
			this.Bind();
		}


		/// <summary>
		/// This method is fired, when user wants to see details by double clicking the item
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SuperListingControlCampaigns_ItemDoubleClicked(object sender, ASPNetPortal.UserControls.SuperListingControlItemEventArgs e)
		{
			string selectedID = ((Campaign) e.DataSourceObjectItem).PrimaryKey.ToString();
			GoToDetail(selectedID);
		}


		/// <summary>
		/// Performs executing a detail page of the item at the specified id
		/// </summary>
		/// <param name="ID">Primary key of the item</param>
		private void GoToDetail(string ID)
		{
			// fill in the context data
			Hashtable actualValues = GetContextParams();
			// CampaignID is passed as a string here; the contacts list reads it with
			// Convert.ToInt32.
			actualValues.Add("CampaignID", ID);

			// navigate
			CampaignContactsListControl.Redirect(this, actualValues);
		}




		/// <summary>
		/// Performs executing control with parameters
		/// </summary>
		/// <param name="control"></param>
		/// <param name="contextParams"></param>
		public static void Redirect(ASPNetPortal.PortalModuleControl control, Hashtable contextParams)
		{
			// This control is reached through ShowCampaignList.
			control.Redirect(typeof(ShowCampaignList), contextParams);
		}


		/// <summary>
		/// Implementation of cmd_PropertyNotFound event. This event is fired when a conventional property could not
		/// be found on the business object and it should be explicitly returned by this event. This event will also
		/// fire for complex properties, where the property name is separated by dot (e.g. Person.FullName).
		/// </summary>
		/// <param name="sender">The object that has fired this event.</param>
		/// <param name="e">The event argument, containing <see cref="PropertyName"/> and the property <see cref="PropertyValue"/>
		/// which also serves as return value.</param>
		private object SuperListingControlCampaigns_PropertyNotFound(object sender, ASPNetPortal.UserControls.SuperListingControlPropertyNotFoundEventArgs e)
		{
			string propertyName = e.PropertyName;

			switch (propertyName.ToLower())
			{
				case "created":
					// Created is shown using the server culture's default format.
					return ((Campaign) e.DataSourceObjectItem).Created.ToString();
			}

			// pro ostatni sloupce
			return null;
		}
		#endregion

		
	
		
		#region Web Form Designer generated code
		protected override void OnInit(EventArgs e)
		{
			// FunctionPanel is moved into the listing's OtherFunctions before the handlers are
			// wired.
			Dorledex.Components.Functions.AddControlsToChildControlsCollection(this.SuperListingControlCampaigns.OtherFunctions, new System.Web.UI.Control[] { this.FunctionPanel });
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    

			// talteria design controls start
			this.Load += new System.EventHandler(this.Page_Load);

			// Control ImageButtonExtended

			this.ImageButtonExtendedShowDetail.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButtonExtendedShowDetail_Click);
			this.ImageButtonExtendedDelete.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButtonExtendedDelete_Click);
			this.SuperListingControlCampaigns.ItemDoubleClicked += new ASPNetPortal.UserControls.SuperListingControlItemEventHandler(this.SuperListingControlCampaigns_ItemDoubleClicked);

			this.SuperListingControlCampaigns.PropertyNotFound += new ASPNetPortal.UserControls.SuperListingControlPropertyNotFoundEventHandler(this.SuperListingControlCampaigns_PropertyNotFound);
			// talteria design controls end

		}
		#endregion

	

	
	}
}

namespace ASPNetPortal.DesktopModules.Campaigns
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using ASPNetPortal.Components.Campaigns.Services;
	using ASPNetPortal.Components.Campaigns.Entities;
	using Coral.Components;
	using System.Web.UI.WebControls;

	using Dorledex.Components;
	using Dorledex.DesktopModules.Contacts;
	using ASPNetPortal.UserControls;

	using Ixleria.Torlafen.Activities.Web;
	using Dorledex;
	using Dorledex.Instruments.Agendas;

	/// <summary>
	///		Summary description for CampaignContactsListControl.
	/// </summary>
	public abstract class CampaignContactsListControl : CRMWebControl, IPostBackEventHandler
	{
		#region WebControls declaration
		protected System.Web.UI.WebControls.Button ButtonAddContacts;
		protected ASPNetPortal.UserControls.SuperListingControl slcCampaignContacts;
		protected System.Web.UI.WebControls.Panel SearchPanel;

		protected Dorledex.Components.UserControls.ListBoxEx ddlContactState;
		protected System.Web.UI.WebControls.CheckBox chbShowOnlyIncludedContacts;

		protected ASPNetPortal.Components.WebControls.ImageButtonExtended ImageButtonExtendedShowDetail;
		protected ASPNetPortal.Components.WebControls.Panel FunctionPanel;
		protected System.Web.UI.WebControls.Button ButtonStorno;
		protected System.Web.UI.WebControls.Button btnGetODC;
		protected System.Web.UI.WebControls.Button CreateMassActivity;
		protected System.Web.UI.WebControls.Button btnShowDetail;
		protected System.Web.UI.WebControls.LinkButton LinkButtonExclude;
		protected System.Web.UI.WebControls.LinkButton LinkbuttonInclude;
		#endregion
		#region variables declaration

		/// <summary>
		/// Holder for campaign object
		/// </summary>
		private Campaign _Campaign = null;

		/// <summary>
		/// Helper propertz for accessing campaign object
		/// </summary>
		private Campaign Campaign
		{
			get
			{
				if (this._Campaign != null) return this._Campaign;
				// Loaded lazily and cached for the rest of the request, so the service is queried
				// at most once per request, and only when something reads the campaign.
				this._Campaign = CampaignServices.GetCampaignByPrimaryKey(this.id_Campaign);
				return _Campaign;
			}
		}

		/// <summary>
		/// Holds primary key of current Campaign (from querystring)
		/// It's view state - it is readed only once from the request's querystring, and can't be changed later
		/// </summary>
		private int id_Campaign
		{
			get
			{
				// Reads 0 when the key has not been set yet, because Convert.ToInt32 turns a
				// missing (null) view state entry into 0.
				return Convert.ToInt32(ViewState["id_Campaign"]);
			}

			set
			{
				ViewState["id_Campaign"] = value;
			}

		}

		protected Hashtable hashForCheckBoxes;
		protected string SelectedCheckBoxesStr
		{
			get
			{
				// Falls back to an empty string, so callers never have to handle null.
				if (ViewState["SelectedCheckBoxesStr"] != null)
					return (string)ViewState["SelectedCheckBoxesStr"];
				else
					return "";
			}

			set
			{
				ViewState["SelectedCheckBoxesStr"] = value;
			}
		}

		protected string CampaignContactIDFromQueryString;

		#endregion

		#region Events handling
		/// <summary>
		/// Feelds request's querystring variables and looks up the appropriate Campaign
		/// </summary>
		private void ReadQueryString()
		{
			string CampaignIDString = Request["CampaignID"];

			try
			{
				// Convert.ToInt32 maps a missing parameter to 0 and throws only on text that is
				// not an integer, so an absent CampaignID yields campaign 0 rather than an error.
				this.id_Campaign = Convert.ToInt32(CampaignIDString);
			}
			catch
			{
				// Any parse failure is rethrown as a generic exception with a localized message,
				// and the original cause is not kept.
				throw new Exception(_["CAMPAIGNS_CampaignContactsListControl_CS_Exception"]);
			}

			// jestliže je ii nastaveno, na true a jinak false
			if (Request["IsIncluded"] != null)
				this.chbShowOnlyIncludedContacts.Checked = Request["IsIncluded"] == "1";

			// Held only for this request; rebindGrid uses it to preselect the row once the grid is
			// bound.
			if (Request["IDCampaignContact"] != null)
				this.CampaignContactIDFromQueryString = Request["IDCampaignContact"];
		}



		/// <summary>
		/// Loads the contact states on the first request and binds the grid
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The state list is bound and the query string read only on the first request; after
			// that, view state carries the selections and the campaign id.
			if (!Page.IsPostBack)
			{
				ViewState["aaaa"]="aaa";
				DataTable dt = new DataTable();
				dt = CampaignContactServices.GetStateTypeList();

				this.ddlContactState.DataSource = dt;
				this.ddlContactState.DataTextField = "Value";
				this.ddlContactState.DataValueField = "id_Item";
				this.ddlContactState.DataBind();

				// source z queryStringu (to co se nastavi vyse muze prepsat)
				ReadQueryString();
			}

			// Runs on every request, so postback event handlers find the grid already filled from
			// the current filters.
			rebindGrid();

		}

		protected override void OnPreRender(EventArgs e)
		{
			FillLanguageTexts();
			base.OnPreRender(e);
		}

		protected override void Render(HtmlTextWriter w)
		{
			// The "not determined" entry that the list control adds is removed before every
			// render, so it can never be chosen.
			ListItem li = this.ddlContactState.Items.FindByText(Dorledex.Components.UserControls.ListBoxEx.notDeterminedText);
			if (li != null)
				this.ddlContactState.Items.Remove(li);

			// On first display all items are cleared so that only the default below ends up
			// selected.
			if (!Page.IsPostBack)
			{
				foreach (ListItem item in ddlContactState.Items)
					item.Selected = false;
			}

			string id;
			// In the state list, 0 means "all states" (btnGetODC turns it into 1 = 1); it is not a
			// stored contact state.
			id = "0"; // defaultni otevrene - 0 ve view je otevrene, v tabulce Contact states je to jinak -1

			ListItem li2 = this.ddlContactState.Items.FindByValue(id);

			if (!IsPostBack && li2 != null)
			{
				li2.Selected = true;
			}



			base.Render(w);
		}
		#endregion

		#region Data manipulation code
		/// <summary>
		/// Loads DataSource for DataGrid control from DB
		/// </summary>
		private void rebindGrid()
		{
			CampaignContact[] values;
			// A single selected state goes through the multi-state query; no selection, or
			// IsMultipleListItemSelected, falls back to state 0.
			if(this.ddlContactState.SelectedItems != null && this.ddlContactState.SelectedItems.Count > 0 && !this.ddlContactState.IsMultipleListItemSelected)
			{
				int[] states = new int[this.ddlContactState.SelectedItems.Count];
				for(int i=0; i<this.ddlContactState.SelectedItems.Count; i++)
					states[i] = int.Parse(this.ddlContactState.SelectedItems[i].Value);
					
				// The inclusion filter is -1 or 1 (see getInclusionFilter).
				values = CampaignContactServices.ListCampaignContactsInStates(id_Campaign, states, getInclusionFilter());
			}
			else
				values = CampaignContactServices.ListCampaignContactsInState(id_Campaign, 0, getInclusionFilter()); 

			slcCampaignContacts.DataSource = values;
			slcCampaignContacts.DataBind();


			// The selection can only be set after DataBind, because the rows must exist first.
			if (CampaignContactIDFromQueryString != null)
				slcCampaignContacts.SelectedId = CampaignContactIDFromQueryString;

			// aktivuj tlacitka podle nastavenych hodnot v grid
			if (values.Length  <= 0)
				this.CreateMassActivity.Enabled = false;
			else
				this.CreateMassActivity.Enabled = true;

			// nastavit urlka v jdnotlivych sloupcich
			foreach (DataGridColumn c in slcCampaignContacts.Columns)
				if (c is  ASPNetPortal.Components.WebControls.TrimmedHyperLinkColumn)
				{
					ASPNetPortal.Components.WebControls.TrimmedHyperLinkColumn csl = (ASPNetPortal.Components.WebControls.TrimmedHyperLinkColumn)c;
					// Only the name columns get the detail link; {0} is left in place as the slot
					// the column fills with each row's key.
					if (csl.DataTextField.Equals("Name") || csl.DataTextField.Equals("Jmeno"))
					{
						string url = GetDetailLink("{0}");
						csl.DataNavigateUrlFormatString = url;
					}
				}
		}

		/// <summary>
		/// returns -1 | 1 depending on a state of the checkbox chbShowOnlyIncludedContacts
		/// </summary>
		/// <returns></returns>
		private int getInclusionFilter()
		{
			// With the box unchecked the value is -1, not 0, and it is passed as IsIncluded to the
			// services, which read it as all contacts, as the export query does.
			int i = -1;
			if (this.chbShowOnlyIncludedContacts.Checked)
				i = 1;

			return i;
		}

		private void LinkbuttonInclude_Click(object o, EventArgs e)
		{
			// With nothing selected the click does nothing and the grid is not rebound.
			if (slcCampaignContacts.SelectedIDs.Length > 0)
			{
				int[] ids = new int[slcCampaignContacts.SelectedIDs.Length];
				for (int i = 0; i < slcCampaignContacts.SelectedIDs.Length; i++)
				{
					// Int32.Parse throws on a selected id that is not numeric, and then nothing is
					// sent to the service.
					ids[i] = Int32.Parse(slcCampaignContacts.SelectedIDs[i]);
				}

				CampaignContactServices.IncludeContactsInCampaign(this.id_Campaign, ids);
				// The stored checkbox selection is cleared so the rebind does not re-tick rows
				// that have just changed.
				SelectedCheckBoxesStr = String.Empty;
				this.hashForCheckBoxes = new Hashtable();
				rebindGrid();
			}
		}

		private void LinkButtonExclude_Click(object o, EventArgs e)
		{
			if (slcCampaignContacts.SelectedIDs.Length > 0)
			{
				int[] ids = new int[slcCampaignContacts.SelectedIDs.Length];
				for (int i = 0; i < slcCampaignContacts.SelectedIDs.Length; i++)
				{
					ids[i] = Int32.Parse(slcCampaignContacts.SelectedIDs[i]);
				}

				// Mirrors the include handler, with the same clearing of the selection and rebind.
				CampaignContactServices.RemoveContactsFromCampaign(this.id_Campaign, ids);
				SelectedCheckBoxesStr = String.Empty;
				this.hashForCheckBoxes = new Hashtable();
				rebindGrid();
			}
		}

		/// <summary>
		/// Implementation of cmd_PropertyNotFound event. This event is fired when a conventional property could not
		/// be found on the business object and it should be explicitly returned by this event. This event will also
		/// fire for complex properties, where the property name is separated by dot (e.g. Person.FullName).
		/// </summary>
		/// <param name="sender">The object that has fired this event.</param>
		/// <param name="e">The event argument, containing <see cref="PropertyName"/> and the property <see cref="PropertyValue"/>
		/// which also serves as return value.</param>
		private object slcCampaignContacts_PropertyNotFound(object sender, SuperListingControlPropertyNotFoundEventArgs e)
		{
			string propertyName = e.PropertyName;
			CampaignContact item = (CampaignContact) e.DataSourceObjectItem;

			// Matched in lower case, so the casing of the column names in the markup does not
			// matter.
			switch (propertyName.ToLower())			// (propertyName ze jmena zobrazovaneho sloupce)			
			{
				case "extractedicon":
					// Included contacts get no icon; the case breaks out and returns null.
					if (!item.IsIncluded)
					{
						System.Web.UI.WebControls.Image image = new System.Web.UI.WebControls.Image();

						image.ImageUrl = Dorledex.Functions.GetCurrentImagesFolder + "/delete2.gif";
						image.ID = "Deletegif";

						return image;
					}
					break;

				case "primarykey":
					return item.PrimaryKey;


				case "jmeno":
					// With char separators, an empty title still leaves a space, for example " Jan
					// Novak ".
					return item.TitleBefore + ' ' + item.FirstName + ' ' + item.LastName +  ' ' + item.TitleAfter;

				case "nazev":
					return item.Name;

				case "statid":
					return item.StateName;

				case "description":
					return item.CampaignNote;

				case "position":
					return item.Position;

			}

			// pro ostatni sloupce
			return null;
		}


		/// <summary>
		/// Produces context parameters for control navigation
		/// </summary>
		/// <param name="extraGoBackParams"></param>
		/// <returns></returns>
		private Hashtable GetContextParams(CampaignContact cmp, params string[] extraGoBackParams)
		{
			// produces  'GoBack' url
			Hashtable actualValues = new Hashtable();

			// Adds the campaign id to the return URL so that coming back from the detail reopens
			// the same campaign.
			string extraGoBackParam = "ID_Campaign=" + id_Campaign.ToString();
			string url = StringFunctions.CheckAndRebuildUri(Request.Url, extraGoBackParam);
			url = Server.UrlEncode(url);

			actualValues.Add("GoBackUrl", url);

			actualValues.Add("IDCampaignContact", cmp.PrimaryKey);
			// This is the -1/1 inclusion code; ReadQueryString treats only "1" as checked.
			actualValues.Add("IsIncluded", getInclusionFilter());
		
			actualValues.Add("Position", cmp.Position); // nefunguje, jednou pozice obsahuje HTML tag obrázku a tak je jiná, so jako pozic nepouzivat
			actualValues.Add("CampaignID", this.id_Campaign);

			string selectedItems = "";
			// Builds a comma-separated list of the selected state values, for example "-1,3"; it
			// is empty when none are selected.
			for (int i = 0; i < ddlContactState.SelectedItems.Count; i++)
			{
				selectedItems += ddlContactState.SelectedItems[i].Value;
				if (i != ddlContactState.SelectedItems.Count-1) // poslední ne se nepridava oddelovac
				  selectedItems += ",";
			}
			actualValues.Add("ContactStates", selectedItems);		//forRedirect
			actualValues.Add("OnlyIncludedContacts", this.getInclusionFilter().ToString());		//forRedirect


			return actualValues;
		}

		/// <summary>
		/// Performs executing control with parameters
		/// </summary>
		/// <param name="control"></param>
		/// <param name="contextParams"></param>
		public static void Redirect(PortalModuleControl control, Hashtable contextParams)
		{
			// Every caller of this helper lands on CampaignContactsList.
			control.Redirect(typeof(CampaignContactsList), contextParams);
		}


		/// <summary>
		/// Called, when user clicks on ShowDetail pictogram, it redirects him to the detail of the item
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void ImageButtonExtendedShowDetail_Click(object source, ImageClickEventArgs e)
		{
			// Only the first selected item is opened, even when several rows are selected.
			if (slcCampaignContacts.SelectedDataSourceObjectItems.Length > 0)
			{
				CampaignContact item = (CampaignContact) slcCampaignContacts.SelectedDataSourceObjectItems[0];

				// fill in the context data
				Hashtable actualValues = GetContextParams(item);

				// navigate
				CampaignContactDetail.Redirect(this, actualValues);
			}
		}

		/// <summary>
		/// This method is fired, when user wants to see details by double clicking the item
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SuperListingControlCampaigns_ItemDoubleClicked(object sender, ASPNetPortal.UserControls.SuperListingControlItemEventArgs e)
		{
			//contextParams
			CampaignContact item = (CampaignContact) e.DataSourceObjectItem;
			Hashtable actualValues = GetContextParams(item);

			// navigate
			CampaignContactDetail.Redirect(this, actualValues);
		}
		#endregion

	
		// link to raising my Click events
		void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
		{
			//eventArgument contains id of selected item (or ""
			try
			{
				// A non-numeric argument or any other failure inside this block is swallowed, and
				// the page simply stays where it is.
				int primaryKey = Convert.ToInt32(eventArgument);

				CampaignContact selectedItem = CampaignContactServices.GetCampaignContactByPrimaryKey(primaryKey);
				Hashtable actualValues = GetContextParams(selectedItem);

				// Redirect control
				CampaignContactDetail.Redirect(this, actualValues);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Returns a pregenerated hyperlink for the detail of the item (not mail nor customer) at the specified id
		/// </summary>
		/// <param name="ID">ID of the item to link with</param>
		/// <returns></returns>
		public string GetDetailLink(string ID)
		{
			// Renders a client postback link whose argument comes back here through
			// RaisePostBackEvent.
			return Page.GetPostBackClientHyperlink(this, ID);
		}



		private void slcCampaignContacts_ItemDataBound(object o, DataGridItemEventArgs e)
		{
			try
			{
				if (e.Item.DataItem != null)
				{
					// Both controls must exist in the row template; a missing control or a missing
					// PrimaryKey column throws, and the catch below drops the whole row silently.
					TextBox tb = (TextBox) e.Item.FindControl("TextForMultiSelect");
					CheckBox cb = (CheckBox) e.Item.FindControl("CheckForMultiSelect");
					int identifikator = Convert.ToInt32(((DataRowView)e.Item.DataItem).Row["PrimaryKey"]);

					tb.Text = identifikator.ToString();

					// hashForCheckBoxes is assigned only by the include and exclude handlers; if
					// it is null here, the exception is swallowed and the checkbox is left
					// unchecked.
					if (hashForCheckBoxes.ContainsKey(identifikator.ToString()))
						cb.Checked =  true;
				}
			}
			catch (Exception )
			{
				;
			}
		}


		private void ButtonStorno_Click(object o, EventArgs e)
		{
			Hashtable existingValues = new Hashtable();
			existingValues.Add("CampaignID", this.id_Campaign);
			// navigate back to campaign list !!!!!!!!
			CampaignList.Redirect(this, existingValues);
		}

		private void btnGetODC_Click(object o, EventArgs e)
		{
			#region transformuj data z checkboxu na parametre
			// SelectedItems.Count must be read fresh; with no selection, no state filter is added
			// at all.
			int[] states = new int[this.ddlContactState.SelectedItems.Count];
			for(int i=0; i<this.ddlContactState.SelectedItems.Count; i++)
				states[i] = int.Parse(this.ddlContactState.SelectedItems[i].Value);
			#endregion

			#region Transformace dat na sql where
			string statesWhereSQL = "";
			for(int i=0; i<states.Length; i++)
			{
				if (i != 0) statesWhereSQL += " OR ";
				// Group codes expand into the stored states: 0 matches everything, -1 matches
				// states 1 and 2, -2 matches states 3 and 4, and any other value matches itself.
				// For example, {-1,5} becomes "((State=1) OR (State=2)) OR (State=5)".
				switch (states[i])
				{
						// reprezentuje vsechny stavy
					case 0:		
						statesWhereSQL += "( 1 = 1 )";
						break;
						// Reprezentuje nove a otevrene
					case -1:	
						statesWhereSQL += " ( ( State = 1 ) OR ( State = 2 ) ) ";
						break;
						// reprezentuje uzavrene a kontaktovane
					case -2:	
						statesWhereSQL += " ( ( State = 3 ) OR ( State = 4 ) ) ";
						break;
						// reprezentuje konkretni stav
					default :
						statesWhereSQL += " ( State = " + states[i] + " ) ";
						break;
				}
			}

			// The OR terms are wrapped in brackets so they do not bind tighter than the campaign
			// and inclusion conditions.
			if(statesWhereSQL.Length > 0)
				statesWhereSQL = " AND ( " + statesWhereSQL + " ) ";
			#endregion

			#region Analyza dat
			// Transformuj data z Where klauzule na SQL dotaz

			#region SQL generovani - at po file na content
			// vnitrni SQL generovani
			string sqlMain = @"
                      SELECT view_CAM_Contact.*
                      FROM view_CAM_Contact
                      WHERE id_Campaign = {0} AND IsIncluded = {1} {2}
                    ";

			// transformuj SQL
			// -1 (the box unticked) is all contacts, as the list reads it: the column equals itself
			sqlMain = string.Format(sqlMain, this.id_Campaign, getInclusionFilter() == 1 ? "1" : "IsIncluded", statesWhereSQL);
			#endregion
			#endregion

			// Session naplnit dotaz rkurtym se bude exportovat
			Guid g = Guid.NewGuid();
			// The query is kept in session under a fresh GUID, so the export page receives only
			// the key and never the SQL itself.
			Session[g.ToString()] = sqlMain;

			Campaign kampan = CampaignServices.GetCampaignByPrimaryKey(this.id_Campaign); 

			// The campaign name is URL-encoded because it is placed into the query string.
			string fileFriendlyNm = Server.UrlEncode(kampan.Name);
			Response.Redirect(@"~/DesktopModules/Campaigns/ViewOCD.aspx?FileFriendlyName=" + fileFriendlyNm + "&Name=" + fileFriendlyNm + "&SQLGuid=" + g.ToString());
		}


		/// <summary>
		/// Ownzačí adresáře z kampani jako MAIL ACTIVITY pro vsechny vybrané kontakty 
		/// </summary>
		/// <param name="o"></param>
		/// <param name="e"></param>
		private void CreateMassActivity_Click(object o, EventArgs e)
		{
			// vyber idecka adresaru
			if (slcCampaignContacts.SelectedDataSourceObjectItems.Length <= 0)
				return;

			// The first selected contact provides the context parameters; the flag added below
			// marks the activity as one for multiple contacts.
			CampaignContact item = (CampaignContact) slcCampaignContacts.SelectedDataSourceObjectItems[0];
			// fill in the context data
			Hashtable actualValues = GetContextParams(item);

			//override a zprava ze po createu nechat zustat
			actualValues.Add(Ixleria.Torlafen.Activities.Web.ActivityBaseWebForm.IsForMassContactsParamName, "true");

			// navigate
			EditEvent.Redirect(this, actualValues);
		}






		#region Web Form Designer generated code

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			Dorledex.Components.Functions.AddControlsToChildControlsCollection(this.slcCampaignContacts.OtherFunctions, new System.Web.UI.Control[] { this.FunctionPanel });
			// FunctionPanel has already been moved into the listing's OtherFunctions, before the
			// handlers are wired and before base.OnInit.
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{ 
			this.ButtonAddContacts.Click += new System.EventHandler(this.ButtonAddContacts_Click);
			this.Load += new System.EventHandler(this.Page_Load);

			this.slcCampaignContacts.PropertyNotFound += new ASPNetPortal.UserControls.SuperListingControlPropertyNotFoundEventHandler(this.slcCampaignContacts_PropertyNotFound);
			this.slcCampaignContacts.ItemDoubleClicked += new ASPNetPortal.UserControls.SuperListingControlItemEventHandler(this.SuperListingControlCampaigns_ItemDoubleClicked);
			this.ImageButtonExtendedShowDetail.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButtonExtendedShowDetail_Click);


			this.LinkButtonExclude.Click += new System.EventHandler(this.LinkButtonExclude_Click);
			this.LinkbuttonInclude.Click += new System.EventHandler(this.LinkbuttonInclude_Click);
			this.slcCampaignContacts.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.slcCampaignContacts_ItemDataBound);
			this.ButtonStorno.Click += new System.EventHandler(this.ButtonStorno_Click);
			this.btnGetODC.Click += new System.EventHandler(this.btnGetODC_Click);
			this.CreateMassActivity.Click += new System.EventHandler(this.CreateMassActivity_Click);
		}
		#endregion

	

		private void ButtonAddContacts_Click(object sender, EventArgs e)
		{
			// The target URL is built entirely by Dependencies from the campaign id.
			string url = Dependencies.GetRedirectURL(this.id_Campaign);
			Response.Redirect(url);
		}


		private void FillLanguageTexts()
		{
			// The buttons are bound again on every PreRender so that their data-bound localized
			// texts are refreshed.
			this.btnShowDetail.DataBind();
			this.btnGetODC.DataBind();
			this.CreateMassActivity.DataBind();
			this.ButtonAddContacts.DataBind();
			this.ButtonStorno.DataBind();
		}
	}
}

/*
 * Shows business opportunities in a single-select grid and lets the user start a new one or open
 * the selected one for editing or details. The control fetches no data itself: DoLoadData asks the
 * host through the LoadBusinessOpportunities event and keeps the array in _BO, which the grid
 * takes back through BOGrid_RebindSLC. BOGrid_PropertyNotFound supplies computed grid values that
 * the entity lacks, and BOGrid_ItemDataBound colours phase cells row by row. OnPreRender sets
 * column visibility and button state from ViewState flags, edit rights and the selection. Each
 * redirect carries a URL-encoded GoBackUrl that holds the selected row as selBO, so the row is
 * selected again on return.
 */
namespace Ixleria.Torlafen.Activities.Web
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Web; 
	using System.Runtime.CompilerServices;
	using ASPNetPortal;
	using ASPNetPortal.Components.WebControls;
	using Coral.BaseBusinessLogic.DataAccess;
	using Ixleria.Torlafen.Activities.Entities;
	using Ixleria.Torlafen.Activities.Services;
	using Ixleria.Torlafen.Activities.DataAccess;
	using Ixleria.Torlafen.Activities.Components;
	using Ixleria.Torlafen.Catalogs.Entities;
	using Ixleria.Torlafen.Contacts.Entities;
	using Dorledex.Components.UserControls;
	using Dorledex.Components.UserControls.SLC;
	using RoutiX.Entities.Common;
	using System.Web.Security;
	using Coral.Components;
	using Dorledex;
	using ASPNetPortal.Components;
	using System.Web.UI.WebControls;
	
	/// <summary>
	///		Summary description for ListBusinessOpportunity.
	/// </summary>
	public abstract class ListBusinessOpportunity : ActivityBaseWebUserControl
	{
		private const Int32 ColumnCustomer = 2;
        /// <summary>
        /// Cell indexes within a grid row: BOGrid_ItemDataBound reads the phase key from the
        /// ColumnPhaseId cell and colours the ColumnPhaseText cell.
        /// </summary>
        private const Int32 ColumnPhaseText = 3;
        private const Int32 ColumnPhaseId = 12;
        private const Int32 ColumnId = 13;

		#region Web Controls

		protected ImageButtonExtended NewItem;
		protected ImageButtonExtended EditItem;
		protected ImageButtonExtended ShowDetail;
		protected ASPNetPortal.Components.WebControls.Panel FunctionPanel;

        protected SLCNewVersion BOGrid;

		#endregion

        public void GoToFirstPage() { this.BOGrid.GoToFirstPage(); }

        /// <summary>
        /// When true (the default), Page_Load loads data on the first request too; when false, data
        /// is loaded only on postbacks or when Visible is set to true.
        /// </summary>
        public Boolean LoadWithOutPostBack
        {
            get { return _LoadWithOutPostBack; }
            set { _LoadWithOutPostBack = value; }
        }

        public Boolean Editable
        {
            get { return editable; }
            set { editable = value; }
        }

        /// <summary>
        /// Each time Visible is set to true, _BO is reloaded from the host, even if the control was
        /// already visible.
        /// </summary>
        public override Boolean Visible
        {
            get { return base.Visible; }
            set
            {
                base.Visible = value;
                if (value)
                    DoLoadData();
            }
        }

		#region Private Data

		/// <summary>
		/// A plain field, so on each request it stays unset until DoLoadData runs; BOGrid_RebindSLC
		/// returns it to the grid as is.
		/// </summary>
		private IBusinessOpportunity[] _BO;
		/// <summary>
		/// The container setters keep these flags true exactly when their container is non-null;
		/// GetContextParams uses them to choose how GoBackUrl is built.
		/// </summary>
		private Boolean usePredefinedCustomer = false;
		private Boolean usePredefinedPerson = false;
		private ASPNetPortal.DesktopModules.Contacts.FirmDetail firmDetailContainer;
		private ASPNetPortal.DesktopModules.Contacts.PersonDetail personDetailContainer;

        private Boolean _LoadWithOutPostBack = true;
        private Boolean editable = true;
		#endregion

		#region Public Properties

		public ASPNetPortal.DesktopModules.Contacts.FirmDetail FirmDetailContainer
		{
			get 
			{
				return firmDetailContainer;
			}
			set 
			{
				if (value != null)
					usePredefinedCustomer = true;
				else
					usePredefinedCustomer = false;

				firmDetailContainer = value;
			}
		}

		public ASPNetPortal.DesktopModules.Contacts.PersonDetail PersonDetailContainer
		{
			get 
			{
				return personDetailContainer;
			} 
			set 
			{
				if (value != null)
					usePredefinedPerson = true;
				else
					usePredefinedPerson = false;

				personDetailContainer = value;
			}
		}

        /// <summary>
        /// Stored in ViewState so it survives postbacks, and true while never set; when it is
        /// false, customerredirecturl yields an empty string.
        /// </summary>
        public Boolean IsCustomerNavigable
        {
            get 
            {
                if ( this.ViewState["IsCustomerNavigable"] == null)
                return true;

                return (bool) this.ViewState["IsCustomerNavigable"];
                
            }
            set { this.ViewState["IsCustomerNavigable"] = value; }
        }
		#endregion

        #region Public Properties for controling settings in SLC

        public SLCNewVersion InnerSLC
        {
            get { return this.BOGrid; }
        }

        /// <summary>
        /// These settings pass straight through to BOGrid, so the grid stores them, not this
        /// control's ViewState.
        /// </summary>
        public Int32 PageSize
        {
            set { this.BOGrid.PageSize = value; }
            get { return this.BOGrid.PageSize; }
        }


        public String RecordsNotFoundMessage
        {
            set { this.BOGrid.RecordsNotFoundMessage = value; }
            get { return this.BOGrid.RecordsNotFoundMessage; }
        }

        public String DefaultSortedField
        {
            set { this.BOGrid.DefaultSortedField = value; }
            get { return this.BOGrid.DefaultSortedField; }
        }

        public Boolean AllowPaging
        {
            set { this.BOGrid.AllowPaging = value; }
            get { return this.BOGrid.AllowPaging; }
        }

        public Boolean SpecialFunctionsVisible
        {
            set { this.BOGrid.SpecialFunctionsVisible = value; }
            get { return this.BOGrid.SpecialFunctionsVisible; }
        }

        /// <summary>
        /// Like the other ViewState-backed flags here, it returns true until set and survives
        /// postbacks; OnPreRender applies it to the CustomerName column.
        /// </summary>
        public Boolean ShowCustomerColumn
        {
            get
            {
                if (this.ViewState["ShowCustomerColumn"] == null)
                    return true;
 
                 return (bool)this.ViewState["ShowCustomerColumn"];
              
            }
            set { this.ViewState["ShowCustomerColumn"] = value; }       
        }

        public Boolean ShowProbabilityColumn
        {
            get
            {
                if (this.ViewState["ShowProbabilityColumn"] == null)
                    return true;

                return (bool)this.ViewState["ShowProbabilityColumn"];
            }
            set { this.ViewState["ShowProbabilityColumn"] = value; }
        }

        public Boolean ShowAreaColumn
        {
            get
            {
                if (this.ViewState["ShowAreaColumn"] == null)
                    return true;

                return (bool)this.ViewState["ShowAreaColumn"];
            }
            set { this.ViewState["ShowAreaColumn"] = value; }
        }
        
        public Boolean ShowContractDateColumn
        {
            get
            {
                if (this.ViewState["ShowContractDateColumn"] == null)
                    return true;

                return (bool)this.ViewState["ShowContractDateColumn"];
               
            }
            set { this.ViewState["ShowContractDateColumn"] = value; }       
        }

        /// <summary>
        /// When true, BOGrid_ItemDataBound gives each data row's phase cell the HighlightColor of
        /// its phase.
        /// </summary>
        public Boolean HighlightPhases
        {
            get
            {
                if (this.ViewState["HighlightPhases"] == null)
                    return true;

                return (bool)this.ViewState["HighlightPhases"];
            }
            set { this.ViewState["HighlightPhases"] = value; }
        }

        public Boolean ShowSearchingCapability
        {
            get { return BOGrid.ShowSearchingCapability; }
            set { BOGrid.ShowSearchingCapability = value; }
        }
      

        public Boolean ShowAccountManagerColumn
        {
            get
            {
                if (this.ViewState["ShowAccountManagerColumn"] == null)
                    return true;

                return (bool)this.ViewState["ShowAccountManagerColumn"];
            }
            set { this.ViewState["ShowAccountManagerColumn"] = value; }       
        }
        #endregion

		/// <summary>
		/// Column 6 gets the portal money format followed by three non-breaking spaces; each ';' is
		/// escaped with a backslash because a bare ';' separates sections in a custom numeric
		/// format string.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            (BOGrid.Columns[6] as TrimmedBoundColumn).DataFormatString = "{0:" + ASPNetPortal.Functions.MoneyFormat + "&nbsp\\;&nbsp\\;&nbsp\\;}";
            // Places FunctionPanel among the controls of the grid's OtherFunctions area.
            Dorledex.Components.Functions.AddControlsToChildControlsCollection(BOGrid.OtherFunctions, new System.Web.UI.Control[] { FunctionPanel });
            // Allowing one selected item lets SelectedId stand for the whole selection everywhere
            // else. Data is loaded on every postback, and on the first request only when
            // LoadWithOutPostBack is true.
            BOGrid.MaximumOfSelectedItems = 1;
            // Put user code to initialize the page here
            if (Page.IsPostBack || LoadWithOutPostBack)                
            DoLoadData();
        }

        /// <summary>
        /// This runs after the postback event handlers, so the button states set here override any
        /// that BOGrid_ItemSelected or BOGrid_ItemDoubleClicked set earlier in the same request.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Columns are found by data field name, not by index; see SetColumnVisibility.
            SetColumnVisibility("AccountManagerName", ShowAccountManagerColumn);
            SetColumnVisibility("ExpectedContractDate", ShowContractDateColumn);
            SetColumnVisibility("SuccessProbability", ShowProbabilityColumn);
            // and now let's find the authorized edit values
            SetColumnVisibility("CustomerName", ShowCustomerColumn);
            // The Area column is hidden on every render.
            SetColumnVisibility("Area", false);

            // Any edit right short of AllRights disables all three buttons.
            PortalEnumerationTypes.EditRightsType editRights = ASPNetPortal.PortalFunctions.GetEditPermissions(this);
            if (!editRights.Equals(PortalEnumerationTypes.EditRightsType.AllRights))
            {
                NewItem.Enabled = false;
                EditItem.Enabled = false;
                ShowDetail.Enabled = false;
            }

            // On a first request, a selBO query value written into GoBackUrl by GetContextParams
            // or GetGoBackParams selects the earlier row again; for example, returning with
            // selBO=15 selects the row whose id is "15".
            if (!IsPostBack && Request["selBO"] != null)
            {
                string selected = Request["selBO"];
                this.BOGrid.SelectedIDs = new string[] { selected };
            }

            // Only this line changes FunctionPanel.Enabled, and it only ever enables it.
            if (!ASPNetPortal.Functions.IsEmptyString(this.BOGrid.SelectedId))
                FunctionPanel.Enabled = true;

            // When Editable is false, New and Edit are blocked, but ShowDetail keeps whatever
            // state it already had.
            if(!Editable)
            {
                this.NewItem.Enabled = false;
                this.EditItem.Enabled = false;
            }
        }

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Load and grid handlers are attached
		/// before those events can fire.
		/// </summary>
		override protected void OnInit(EventArgs e)
        {
            InitializeComponent(); 
            base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Load += new System.EventHandler(this.Page_Load);
			// Handle events
            this.NewItem.Click += new System.Web.UI.ImageClickEventHandler(this.NewItem_OnClick);
            this.EditItem.Click += new System.Web.UI.ImageClickEventHandler(this.EditItem_OnClick);
            this.ShowDetail.Click += new System.Web.UI.ImageClickEventHandler(this.ShowDetail_OnClick);
            
			this.BOGrid.ItemSelected += new SuperListingControlItemSelectionEventHandler(BOGrid_ItemSelected);
            this.BOGrid.ItemDoubleClicked += new SuperListingControlItemEventHandler(BOGrid_ItemDoubleClicked);
            this.BOGrid.PropertyNotFound += new SuperListingControlPropertyNotFoundEventHandler(BOGrid_PropertyNotFound);
            this.BOGrid.ItemDataBound += new DataGridItemEventHandler(BOGrid_ItemDataBound);
            this.BOGrid.RebindSLC += new SLCNewVersion.BindSLCEventHandler(BOGrid_RebindSLC);
		}
        #endregion

        #region Events Definitions
        /// <summary>
        /// The host subscribes to this event to supply the rows; with no subscriber, DoLoadData
        /// uses an empty array.
        /// </summary>
        public delegate IBusinessOpportunity[] GetBOEventHandler();
        public event GetBOEventHandler LoadBusinessOpportunities;
        #endregion

        #region EventHandling

          #region WebControls
        private void NewItem_OnClick(Object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // No extra pairs are passed, so only GoBackUrl is sent, with selBO inside it when a
            // row is selected.
            Hashtable moduleParams = GetContextParams();
            // If both containers are set, the firm's id is used as "idCustomer", as for the back
            // link.
            if (usePredefinedCustomer && FirmDetailContainer != null)
                moduleParams.Add("idCustomer", FirmDetailContainer.Id_Contact);
            else if (usePredefinedPerson && PersonDetailContainer != null)
                moduleParams.Add("idCustomer", PersonDetailContainer.Id_Contact);

            ASPNetPortal.Portal.Redirect("~/DesktopModules/Activities/BusinessOpportunityEdit.aspx", moduleParams);
        }
        /// <summary>
        /// Does nothing without a selection. The item is reloaded by the selected key, which
        /// GetSelectedItemKey converts to an int, so a non-numeric SelectedId throws; the loaded
        /// item's PrimaryKey is passed on as Id.
        /// </summary>
        private void EditItem_OnClick(Object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (IsItemSelected())
            {
                Hashtable moduleParams = GetContextParams();
                if (usePredefinedCustomer && FirmDetailContainer != null)
                    moduleParams.Add("idCustomer", FirmDetailContainer.Id_Contact);
                else if (usePredefinedPerson && PersonDetailContainer != null)
                    moduleParams.Add("idCustomer", PersonDetailContainer.Id_Contact);

                IBusinessOpportunity item;
                item = BusinessOpportunityServices.GetBusinessOpportunityByPrimaryKey(GetSelectedItemKey());
                moduleParams.Add("Id", item.PrimaryKey);

                BusinessOpportunityEdit.Redirect(this, moduleParams);
            }
        }
        /// <summary>
        /// Takes the same steps as EditItem_OnClick but redirects to the detail page.
        /// </summary>
        private void ShowDetail_OnClick(Object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (IsItemSelected())
            {
                Hashtable moduleParams = GetContextParams();
                if (usePredefinedCustomer && FirmDetailContainer != null)
                    moduleParams.Add("idCustomer", FirmDetailContainer.Id_Contact);
                else if (usePredefinedPerson && PersonDetailContainer != null)
                    moduleParams.Add("idCustomer", PersonDetailContainer.Id_Contact);

                IBusinessOpportunity item = BusinessOpportunityServices.GetBusinessOpportunityByPrimaryKey(GetSelectedItemKey());
                moduleParams.Add("Id", item.PrimaryKey);

                BusinessOpportunityDetail.Redirect(this, moduleParams);
            }
        }
          #endregion

          #region SLC
        /// <summary>
        /// A deselection disables Edit and Detail; a selection always enables Detail and enables
        /// Edit only when the item's CanUpDate() returns true.
        /// </summary>
        private void BOGrid_ItemSelected(Object sender, SuperListingControlItemSelectionEventArgs e)
        {
            if (e.IsItemDeselected)
            {
                EditItem.Enabled = false;
                ShowDetail.Enabled = false;
            }
            else
            {
                IBusinessOpportunity item = (IBusinessOpportunity)e.DataSourceObjectItem;
                EditItem.Enabled = item.CanUpDate();
                ShowDetail.Enabled = true;
            }
        }

        private void BOGrid_ItemDoubleClicked(Object sender, SuperListingControlItemEventArgs e)
        {
            IBusinessOpportunity item = (IBusinessOpportunity)e.DataSourceObjectItem;

            if (item.CanUpDate())
            {
                // The key is stored as the selection before GetContextParams runs, so GoBackUrl
                // carries selBO and the row is selected again on return.
                this.BOGrid.SelectedId = e.PrimaryKeyValue.ToString();

                Hashtable moduleParams = GetContextParams();
                moduleParams.Add("Id", item.PrimaryKey);
                BusinessOpportunityDetail.Redirect(this, moduleParams);
            }
            // These lines match BOGrid_ItemSelected and matter for an item that can't be updated,
            // since such an item is never redirected.
            EditItem.Enabled = item.CanUpDate();
            ShowDetail.Enabled = true;
        }

        /// <summary>
        /// The grid calls this for a field it can't find on the entity; the lowercased field name
        /// selects a computed value, and any unmatched name yields null.
        /// </summary>
        private Object BOGrid_PropertyNotFound(Object sender, SuperListingControlPropertyNotFoundEventArgs e)
        {
            String PropertyName = e.PropertyName;
            BusinessOpportunity item = e.DataSourceObjectItem as BusinessOpportunity;

            switch (PropertyName.ToLower())
            {
                // Example: with ExpectedReceipts 1000 and ExpectedCosts 300, the first row shows
                // 700 and the second shows 300, both in the current culture's currency format.
                case "expectedreceipts_tooltip":
                    return String.Format("<table cellpadding=0 cellspacing=0><tr><td nowrap>"
                        + @_["BO_BOlist_ExpectedReceipts_AdvancePaymentTooltip"] + " </td><td nowrap>{0}</td></tr><tr><td nowrap>"
                        + @_["BO_BOlist_ExpectedReceipts_AfterPaymentTooltip"] + " </td><td nowrap>{1}</td></tr></table>",
                        (item.ExpectedReceipts - item.ExpectedCosts).ToString("c"),
                        item.ExpectedCosts.ToString("c"));

                // Builds a two-row table of the store date and back-pay date used in statistics,
                // both in short date format.
                case "expectedcontractdate_tooltip":
                    return String.Format("<table cellpadding=0 cellspacing=0><tr><td nowrap>"
                        + @_["BO_BOlist_ExpectedContractdate_AdvancePaymentCounted"] + " </td><td nowrap>{0}</td></tr><tr><td nowrap>"
                        + @_["BO_BOlist_ExpectedContractdate_AfterPaymentCounted"] + " </td><td nowrap>{1}</td></tr></table>",
                      item.ExpectedStoreDateInStatistic.ToShortDateString(), item.ExpectedBackPayDateInStatistic.ToShortDateString());

                case "phase":
                    if (item.Phase != null)
                        return item.Phase.Name;
                    else
                        return null;

                case ("PhaseName"):
                    if (item.Phase.Name != null)
                        return item.Phase.Name;
                    else
                        return null;

                case "area":
                    if (item.Area != null)
                        return item.Area.Name;
                    else
                        return null;

                case "productname":
                    if (item.Product != null)
                        return item.Product.Name;
                    else
                        return null;

                // A null LastBOActivityDate yields null; otherwise the value goes through its
                // string form and is converted to a DateTime.
                case "lastboactivitydate":
                    if (!item.LastBOActivityDate.IsNull)
                    {
                        return Convert.ToDateTime(item.LastBOActivityDate.ToString());
                    }
                    else
                        return null;

				// Returns the phase's PhaseOrder, or null when the item has no phase.
				case "orderby":
                    if (item.Phase  != null)
                        return item.Phase.PhaseOrder;
                    else
                        return null;

                // Returns an empty string, not null, when customers aren't navigable; otherwise
                // the firm detail URL, replaced by the person detail URL when CustomerType equals
                // the Individual firm type.
                case "customerredirecturl":
                    String navigateUrl = String.Empty;
                    if (this.IsCustomerNavigable)
                    {
                        navigateUrl = "~/DesktopModules/Contacts/ShowFirmDetail.aspx?Id_Contact=" + item.CustomerId;
                        if (item.CustomerType == (Int32)ContactTypes.FirmType.Individual)
                            navigateUrl = "~/DesktopModules/Contacts/ShowPersonDetail.aspx?Id_Contact=" + item.CustomerId;
                    }
                     return navigateUrl;                  
            }
            return null;
        }

        /// <summary>
        /// In this I color the values
        /// </summary>
        private void BOGrid_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            // Header, footer and other row types are skipped. The phase key is read from the
            // ColumnPhaseId cell's text; if its phase yields no usable colour, the phase-text cell
            // takes the ColumnPhaseId cell's BackColor instead.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                if (HighlightPhases)
                    e.Item.Cells[ColumnPhaseText].BackColor = this.HighlightRowByPhase(e.Item.Cells[ColumnPhaseId].Text, e.Item.Cells[ColumnPhaseId].BackColor);
            }
        }

        /// <summary>
        /// Gives the grid the array already in _BO rather than asking the host again.
        /// </summary>
        private Object BOGrid_RebindSLC(Object sender, EventArgs e)
        {
            return _BO;
        }

        #endregion
          #endregion
   
        #region Utilities

        /// <summary>
        /// Replaces _BO on every call; with no subscriber it becomes an empty array, so the grid is
        /// never handed null.
        /// </summary>
        private void DoLoadData()
        {
            if (LoadBusinessOpportunities != null)
                _BO = LoadBusinessOpportunities();
            else
                _BO = new IBusinessOpportunity[0];
        }
        #region Get controls params

        /// <summary>
        /// Builds the GoBackUrl that each redirect here carries, URL-encoded once so it can sit
        /// inside another query string. extraGoBackParams holds name/value pairs and must have even
        /// length, since an odd length sends extraGoBackParams[i + 1] out of range; names go in
        /// unencoded.
        /// </summary>
        private Hashtable GetContextParams(params String[] extraGoBackParams)
        {
            Hashtable moduleParams = new Hashtable();
            String url;
            // Inside a firm or person page, the back link is built from the contact and bookmark
            // query of GetGoBackParams and combined with the current request URL by
            // CheckAndRebuildUri.
            if (usePredefinedCustomer || usePredefinedPerson)
            {
                url = GetGoBackParams(extraGoBackParams);

                String completeUrl = Coral.Components.StringFunctions.CheckAndRebuildUri(Request.Url, url);

                completeUrl = Server.UrlEncode(completeUrl);
                

                moduleParams.Add("GoBackUrl", completeUrl);
            }
            else
            {
                // Otherwise the current absolute URL is kept, with the extra pairs and then selBO
                // appended; for example, the pair ("tab","2") with row 15 selected adds
                // "&tab=2&selBO=15".
                String completeUrl = Request.Url.AbsoluteUri;
  
                url = String.Empty;

                for (Int32 i = 0; i < extraGoBackParams.Length; i += 2)
                {
                    url = url + "&" + extraGoBackParams[i] + "=" + Server.UrlEncode(extraGoBackParams[i + 1]);
                }

                if (!ASPNetPortal.Functions.IsEmptyString(this.BOGrid.SelectedId))
                    url = url + "&selBO=" + Server.UrlEncode(this.BOGrid.SelectedId);

                completeUrl = Coral.Components.StringFunctions.CheckAndRebuildUri(new Uri(completeUrl), url);
               
               moduleParams.Add("GoBackUrl",  Server.UrlEncode(completeUrl));

            }
            return moduleParams;
        }

        #endregion

        /// <summary>
        /// Phase is the cell text, and Convert.ToInt32 throws on non-numeric text, including an
        /// empty string. An unknown phase key, or a HighlightColor whose Color is empty, returns
        /// DefaultColor.
        /// </summary>
        private Color HighlightRowByPhase(String Phase, Color DefaultColor)
        {
            Int32 intPhase = Convert.ToInt32(Phase);
            if (BusinessOpportunityPhases.ItemWithPrimaryKeyExists(intPhase))
            {
                IBusinessOpportunityPhase objPhase = BusinessOpportunityPhases.GetItemByPrimaryKey(intPhase);
                if (!Color.FromName(objPhase.HighlightColor).IsEmpty)
                    return Color.FromName(objPhase.HighlightColor);
            }
            return DefaultColor;
        }

        /// <summary>
        /// Compares case-insensitively with BoundColumn.DataField or HyperLinkColumn.DataTextField;
        /// every matching column is changed, other column types are ignored, and a name with no
        /// match changes nothing.
        /// </summary>
        private void SetColumnVisibility(String dataField, Boolean visible)
        {
            String lowerDataField = dataField.ToLower();
            foreach (System.Web.UI.WebControls.DataGridColumn column in BOGrid.InnerDataGridForSuperListing.Columns)
            {
                if (column is System.Web.UI.WebControls.BoundColumn)
                {
                    System.Web.UI.WebControls.BoundColumn bc = (System.Web.UI.WebControls.BoundColumn)column;
                    if (bc.DataField.ToLower() == lowerDataField)
                        bc.Visible = visible;
                }
                else
                    if (column is HyperLinkColumn)
                    {
                        HyperLinkColumn hc = (HyperLinkColumn)column;
                        if (hc.DataTextField.ToLower() == lowerDataField)
                            hc.Visible = visible;
                    }
            }
        }
        #endregion

        #region Selection Control Code

        /// <summary>
        /// Both null and an empty string count as no selection.
        /// </summary>
        private Boolean IsItemSelected()
        {
            if (this.BOGrid.SelectedId != null && this.BOGrid.SelectedId != String.Empty)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Called only after IsItemSelected succeeds; a non-integer SelectedId throws
        /// FormatException.
        /// </summary>
        private Int32 GetSelectedItemKey()
        {
            return Convert.ToInt32(BOGrid.SelectedId);
        }

        /// <summary>
        /// The firm container takes precedence over the person container. Example: firm contact X
        /// with row 15 selected gives
        /// "FirmBookmarkID=&lt;bookmark&gt;&amp;Id_Contact=X&amp;selBO=15", followed by any extra
        /// pairs; with neither container the result is empty or starts with '&amp;'.
        /// </summary>
        private String GetGoBackParams(params String[] extraGoBackParams)
        {

            String url = String.Empty;
            String idContact = String.Empty,
                    firmBookmarkId = String.Empty,
                    personBookmarkId = String.Empty;
           

            if (FirmDetailContainer != null)
            {
 
                idContact = FirmDetailContainer.Id_Contact.ToString();
                firmBookmarkId = BookmarkIDs.Firm_BusinessOpportunities.ToString();
                url = url + "FirmBookmarkID=" + Server.UrlEncode(firmBookmarkId) + "&";
                url = url + "Id_Contact=" + Server.UrlEncode(idContact);
            }
                     
            else if (PersonDetailContainer != null)
            {
                idContact = PersonDetailContainer.Id_Contact.ToString();
                personBookmarkId = BookmarkIDs.Person_BusinessOpportunities.ToString();
                url = url + "PersonBookmarkID=" + Server.UrlEncode(personBookmarkId) + "&";
                url = url + "Id_Contact=" + Server.UrlEncode(idContact);
            }

            // Here selBO comes before the extra pairs, the reverse of the order used in
            // GetContextParams.
            if (!ASPNetPortal.Functions.IsEmptyString(BOGrid.SelectedId))
                url = url + "&selBO=" + Server.UrlEncode(BOGrid.SelectedId);
            
            for (Int32 i = 0; i < extraGoBackParams.Length; i += 2)
            {
                url = url + "&" + extraGoBackParams[i] + "=" + Server.UrlEncode(extraGoBackParams[i + 1]);
            }

            return url;
        }

        #endregion
    }
}

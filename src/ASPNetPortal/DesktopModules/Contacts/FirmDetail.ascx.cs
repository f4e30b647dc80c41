/*
 * Renders the detail view of a firm or center contact as a tab strip with one page view per tab.
 * OnInit restores the selected tab and reads feature flags. Page_Load loads the contact, removes
 * tabs the license does not allow, hands the contact id to the child list controls and fills the
 * labels. OnPreRender registers the client tab-switch script and enables or disables controls by
 * selection and by the contact's deleted state. Some tabs fill only on demand: a hidden
 * ButtonShowTabs_N button, clicked by the client script, posts back and makes that tab's control
 * visible.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.Support;
using Talteria.CRM.Core.Services;
using ContactServices = Ixleria.Torlafen.Contacts.Services.Contacts;
using CrmLicense = Talteria.CRM.Core.Licensing.License;
using IEWebControls = Microsoft.Web.UI.WebControls;
using PortalControls = ASPNetPortal.Components.WebControls;

namespace ASPNetPortal.DesktopModules.Contacts
{
    public abstract partial class FirmDetail : CRMWebControl
    {
        /// <summary>
        /// Hidden per-tab postback buttons; the number after the last underscore is the tab index
        /// that ButtonShowTabs_Click reads back from the ID, and the client script finds them by
        /// that index.
        /// </summary>
        protected Button ButtonShowTabs_4;
        protected Button ButtonShowTabs_7;
        protected Button ButtonShowTabs_8;
        protected Button ButtonShowTabs_9;
        protected Button ButtonShowTabs_10;
        protected Button ButtonShowTabs_11;
        protected Button ButtonShowTabs_12;
        protected Button ButtonShowTabs_13;
        protected Button ButtonShowTabs_14;
        protected Button ButtonShowTabs_15;
        protected Button ButtonShowTabs_23;
        protected TALTERIA.CRM.Dorledex.Components.UserControls.ShowOnMap OfficeMap;
        protected TALTERIA.CRM.Dorledex.Components.UserControls.ShowOnMap ResidencyMap;
        protected HtmlTable TableMoneyS3Summary;
        protected HtmlTable TableAbraSummary;
        protected ASPNetPortal.DesktopModules.PriceList.FirmOffersControl OffersList;
        protected Dorledex.DesktopModules.Omega.OmegaInvoicingListControl OmegaInvoicingList;
        protected Dorledex.DesktopModules.Omega.OmegaSentInvoicesForFirmControl OmegaSentInvoices;
        protected Dorledex.DesktopModules.Accounting.InvoicesControl IssuedInvoices;
        protected Dorledex.DesktopModules.Accounting.InvoicesControl ReceivedInvoices;
        protected Dorledex.DesktopModules.Stock.BillListControl BillList;
        protected Dorledex.DesktopModules.ABRA.InvoicingListControl AbraInvoicingList;
        protected Dorledex.DesktopModules.MoneyS3.InvoicesForFirm SendingInvoicesForFirmMoneyS3;
        protected Dorledex.DesktopModules.MoneyS3.InvoicesForFirm IncomingInvoicesForFirmMoneyS3;
        protected Dorledex.DesktopModules.MoneyS3.FirmOrders IncomingOrdersForFirm;
        protected Dorledex.DesktopModules.MoneyS3.FirmOrders SendingOrdersForFirm;
        protected Dorledex.DesktopModules.MoneyS3.CursesListControl CoursesList;
        protected Dorledex.DesktopModules.SEP.AllProjectsControl ProjectsList;
        protected Dorledex.DesktopModules.Activities.BusinessOpportunityContractControl ContractsList;
        protected Label LabelInvoiceTotal;
        protected Label LabelInvoiceYearTotal;
        protected Dorledex.DesktopModules.ABRA.InvoicingListControl InvoicingList1;
        protected Dorledex.DesktopModules.CallCentrum.BaseCampaignListControl BaseCampaignList;
        protected Label SentInvoicingAllAmount;
        protected Label SentInvoicingOutstandingAmount;
        protected Button ButtonRefresh;
        protected PortalControls.Button ButtonControlDelete;
        protected Dorledex.DesktopModules.Customization.UserFieldsLoaderControl UserFieldsLoader;
        protected PortalControls.ImageButtonExtended ExportToCSVImageButtonExtended;
        protected PortalControls.ImageButtonExtended ExportActivityToCSVImageButtonExtended;
        protected PortalControls.Image ImageChoosePrimaryHQ;
        protected TALTERIA.CRM.Dorledex.Components.UserControls.Permissions Permissions;
        protected PortalControls.ImageButtonExtended ImageButtonCreatePhoneMessage;
        protected ASPNetPortal.DesktopModules.Service.ResourceListControl ResourceListControl;
        protected Dorledex.DesktopModules.Automotive.VehicleForCustomerListControl VehicleList;
        protected HtmlAnchor CopyToClipBoardResidencyAddress;
        protected HtmlAnchor CopyToClipBoardOfficeAddress;
        protected TALTERIA.CRM.Dorledex.DesktopModules.Campaigns.Reports.SalesStatistics SalesStatisticsCtrl;
        protected Dorledex.DesktopModules.Contacts.SWProductsControl SWProductsCtrl;
        protected global::CallCentrum.CTICaller.CTICall CTICallFirmPhone1;
        protected global::CallCentrum.CTICaller.CTICall CTICallFirmPhone2;
        protected Panel PanelResidencyAddress;
        protected PortalControls.Panel PanelFunctionButtons;
        protected Button ButtonAddPersonsToHQ;
        protected PortalControls.ImageButtonExtended ButtonCreatePersonWithHQ;
        protected PortalControls.ImageButtonExtended ButtonRemovePersonsFromHQ;
        protected PortalControls.ImageButtonExtended ImageButtonCreateEvent;
        protected PortalControls.ImageButtonExtended ImageButtonCreateTask;
        protected PortalControls.ImageButtonExtended ImageButtonDeleteEvent;
        protected IEWebControls.Tab TabSubs;
        protected IEWebControls.MultiPage MultiPage1;
        protected PortalControls.TabStrip TabStrip_Detail;
        protected Dorledex.DesktopModules.Contacts.PersonsForFirm SLCpersons;
        protected Button ButtonAddHQsToFirm;
        protected Button ButtonRemoveHQsFromFirm;
        protected PortalControls.LabelExtended LabelExtendedControlFirmsPrimaryHQ;
        protected PortalControls.HyperLink HyperlinkChosePrimaryHQ;
        protected PortalControls.ImageButtonExtended ImageButtonRemovePrimaryHQ;
        protected Button AssignParentContactsButton;
        protected Button RemoveParentContactsButton;
        protected Button ButtonNewCenter;
        protected Button ButtonEditFirm;
        protected Panel PanelFirmDetail;
        protected Ixleria.Torlafen.Activities.Web.ActivitiesForCustomer Activities1;
        protected Ixleria.Torlafen.Activities.Web.BusinessOpportunityCustomerList BusinessOpportunity;
        protected FirmsWithPrimaryHQ firms;
        protected ASPNetPortal.DesktopModules.Documents.FirmDocument documents;
        protected Label lblName;
        protected Label lblCategory;
        protected PortalControls.TextAreaControl lblNote;
        protected Label lblOfficeAddressStreet;
        protected Label lblOfficeAddressZIPCode;
        protected Label lblOfficeAddressCity;
        protected Label lblOfficeAddressCountry;
        protected Label lblOfficeAddressNote;
        protected Label lblResidencyAddressStreet;
        protected Label lblResidencyAddressZIPCode;
        protected Label lblResidencyAddressCity;
        protected Label lblResidencyAddressCountry;
        protected Label lblResidencyAddressNote;
        protected Panel PanelNote;
        protected HtmlImage ImageSetVisibility;
        /// <summary>
        /// CSS visibility value chosen in SetFormularDesign from the contact's IsNoteVisible flag.
        /// </summary>
        protected string style;
        protected HyperLink LabelExtendedControlFirmsPrimaryHQLink;

        /// <summary>
        /// Script returned by the email-list window helper in OnPreRender and exposed through
        /// ShowModalDlgJs.
        /// </summary>
        private string woFunction;
        /// <summary>
        /// Loaded contact; Page_Load reloads it whenever it is null or its id differs from
        /// id_Contact, and the action handlers below replace it after each change.
        /// </summary>
        private HeadQuarters contact;
        private Guid id_Contact;
        private string contactCreatedDate;
        private string contactModifiedDate;

        /// <summary>
        /// Set at the start of Page_Load from the Stock subsystem license, before HideUnAllowedTabs
        /// reads it.
        /// </summary>
        private bool isBillListAllowed = false;
        /// <summary>
        /// Set in OnInit; it controls the SWProducts tab and both copy-address anchors.
        /// </summary>
        protected bool isSPSSAllowed = false;
        private bool isCTIEnabled = false;
        /// <summary>
        /// Set by ButtonShowTabs_Click so OnPreRender does not overwrite the tab it selected with
        /// the hidden-field value.
        /// </summary>
        private bool _ClickOnButtonShowTabs = false;

        /// <summary>
        /// Both stay null unless PreparePropertiesForDataBinding finds the matching address on the
        /// contact.
        /// </summary>
        public IAddress residencyAddress = null;
        public IAddress officeAddress = null;

        internal static string Id_ContactSettingKey = "Id_Contact";

        public FirmDetail()
        {
            renderContentEdit = false;
        }

        /// <summary>
        /// Values are compared with FirmBookmarkID, which InitMyControls and ButtonShowTabs_Click
        /// use as a tab position; 17 and 18 have no member.
        /// </summary>
        public enum FirmDetailEnum : int
        {
            Informations = 0,
            Contacts = 1,
            Firms = 2,
            BusinessOpportunities = 3,
            Projects = 4,
            Activities = 5,
            Documents = 6,
            IncomingInvoices = 7,
            SentInvoices = 8,
            IncomingOrders = 9,
            SentOrders = 10,
            IssuedInvoices = 11,
            ReceivedInvoices = 12,
            InvoicingABRA = 13,
            InvoicesOmega = 14,
            InvoicingOmega = 15,
            CallCentrumCapmaigns = 16,
            Contracts = 19,
            Service = 20,
            Automotive = 21,
            CRMStartInfo = 22,
            SalesStatisticsCtrl = 23,
            SWProducts = 24,
            BillList = 25,
        }

        /// <summary>
        /// Adds one tab and one page view per configured custom tab, only on the first request.
        /// </summary>
        private void AddCustomTabs()
        {
            if (!Page.IsPostBack)
            {
                foreach (Talteria.CRM.Core.Entities.CustomTab customTab in CustomTabServices.CustomTabs)
                {
                    // Inserting at Count - 1 keeps each new separator and tab ahead of the strip's
                    // last item, in configuration order.
                    TabStrip_Detail.Items.AddAt(TabStrip_Detail.Items.Count - 1, new IEWebControls.TabSeparator());

                    IEWebControls.Tab tab = new IEWebControls.Tab();
                    tab.ID = "Tab" + customTab.Name;
                    tab.Text = customTab.Text;
                    tab.ToolTip = customTab.ToolTip;
                    tab.DefaultStyle = new IEWebControls.CssCollection("width:" + customTab.Width + "px;");
                    TabStrip_Detail.Items.AddAt(TabStrip_Detail.Items.Count - 1, tab);

                    TALTERIA.CRM.Dorledex.DesktopModules.Contacts.CustomPage customPage = (TALTERIA.CRM.Dorledex.DesktopModules.Contacts.CustomPage)Page.LoadControl("~/DesktopModules/Contacts/CustomPage.ascx");
                    // The ID uses the page-view count before the new view is added, so it equals
                    // the view's index; the client script looks up 'CustomPage_' + idx with that
                    // same index.
                    customPage.ID = "CustomPage_" + MultiPage1.Controls.Count;
                    // Tabs not bound immediately get an iframe id, so the client script can load
                    // them only when they are selected.
                    if (!customTab.BindImmediately)
                    {
                        customPage.BindImmediately = false;
                        customPage.IframeId = "CustomPage_" + MultiPage1.Controls.Count;
                    }
                    // The configured URL is a format string; {0} receives the contact id.
                    customPage.URL = string.Format(customTab.URL, id_Contact);

                    // Hidden helper button: it is visible (but styled display:none) only for
                    // deferred tabs, and its click selects the tab whose index ends its ID.
                    Button showButton = new Button();
                    showButton.ID = "ButtonShowTabs_" + MultiPage1.Controls.Count;
                    showButton.Visible = !customTab.BindImmediately;
                    showButton.Attributes.Add("Style", "display:NONE;");
                    showButton.Click += new EventHandler(ButtonShowTabs_Click);

                    IEWebControls.PageView pageView = new IEWebControls.PageView();
                    pageView.ID = "Mp" + customTab.Name;
                    pageView.Controls.Add(customPage);
                    pageView.Controls.Add(showButton);
                    MultiPage1.Controls.Add(pageView);
                }
            }
        }

        /// <summary>
        /// Tab index from the FirmBookmarkID query value, or -1 when the value is missing or not an
        /// integer, because int.Parse throws on both and the exception is swallowed.
        /// </summary>
        private int FirmBookmarkID
        {
            get
            {
                int bookmarkId = -1;
                try
                {
                    bookmarkId = int.Parse(Request.QueryString["FirmBookmarkID"]);
                }
                catch
                {
                }
                return bookmarkId;
            }
        }

        private bool ClickOnButtonShowTabs
        {
            get { return _ClickOnButtonShowTabs; }
            set { _ClickOnButtonShowTabs = value; }
        }

        /// <summary>
        /// Name of the client function, made unique per tab strip by prefixing its ClientID.
        /// </summary>
        public string TabStripSelectedIndexChangeFunctionName
        {
            get
            {
                return TabStrip_Detail.ClientID + "OnSelectedIndexChangeClient";
            }
        }

        /// <summary>
        /// Builds the client onchange script for the tab strip: indexes 4 and 7 to 23 click their
        /// hidden ButtonShowTabs_ button, unless that tab was already the selected one; custom tabs
        /// load their iframe link once; any other index is stored in the HiddenSelectedBookmark
        /// field.
        /// </summary>
        public string TabStripSelectedIndexChangeFunction
        {
            get
            {
                // Doubled braces stay literal; {0} is the strip id, {1} the function name, {2} the
                // button id prefix, {3} the first custom tab index and {4} the tab selected at
                // render.
                string script = "<SCRIPT>\r\n\t\t\t\t\t\t<!--\r\n\t\t\t\t\t\tvar LastSelectedBookmark = {4};\r\n\t\t\t\t\t\tfunction {1}() \r\n\t\t\t\t\t\t{{\r\n\t\t\t\t\t\t  var hiddenSelectedBookmark = document.getElementById( 'HiddenSelectedBookmark' );\r\n\t\t\t\t\t\t  var buttonId = '{2}';\r\n\t\t\t\t\t\t\tvar tabstrip = document.getElementById( '{0}' );\r\n\t\t\t\t\t\t\tvar idx = tabstrip.selectedIndex;  \r\n\t\t\t\t\t\t\tif ( ( idx >= 7 && idx <= 23) || idx == 4) \r\n\t\t\t\t\t\t\t{{\r\n\t\t\t\t\t\t\t\tvar btn = document.getElementById( buttonId + idx );\r\n\t\t\t\t\t\t\t\tif ( btn != null ) \r\n\t\t\t\t\t\t\t\t{{\r\n\t\t\t\t\t\t\t\t  if ( idx != LastSelectedBookmark )\r\n\t\t\t\t\t\t\t\t  {{\r\n    \t\t\t\t\t\t\t  tabstrip.disabled = true;\r\n\t\t\t\t\t\t\t\t    btn.click();\r\n\t\t\t\t\t\t\t\t  }}\r\n\t\t\t\t\t\t\t\t}}\r\n  \t\t\t\t\t\t}}\r\n\t\t\t\t\t\t  else if ( idx >= {3} )\r\n\t\t\t\t\t\t  {{\r\n                var iframe = document.getElementById( 'CustomPage_' + idx );\r\n                if ( iframe.src != iframe.link )\r\n                {{\r\n\t                iframe.src = iframe.link;\r\n\t              }}\r\n\t\t\t\t\t\t\t  hiddenSelectedBookmark.value = idx;\r\n\t\t\t\t\t\t  }}\r\n\t\t\t\t\t\t  else\r\n\t\t\t\t\t\t  {{\r\n\t\t\t\t\t\t\t  hiddenSelectedBookmark.value = idx;\r\n\t\t\t\t\t\t  }}\r\n\t\t\t\t\t\t}}\r\n\t\t\t\t\t\t//-->\r\n\t\t\t\t\t\t</SCRIPT>";
                // Keeps the client id up to and including the last underscore; for example
                // "X_ButtonShowTabs_7" gives "X_ButtonShowTabs_", to which the script appends the
                // tab index.
                string buttonIdPrefix = ButtonShowTabs_7.ClientID.Substring(0, ButtonShowTabs_7.ClientID.LastIndexOf('_') + 1);
                // The fourth value is the page-view count minus the custom tab count; with 26
                // views and 2 custom tabs it is 24, the index of the first custom view.
                return string.Format(script,
                    TabStrip_Detail.ClientID,
                    TabStripSelectedIndexChangeFunctionName,
                    buttonIdPrefix,
                    (MultiPage1.Controls.Count - CustomTabServices.CustomTabs.Length).ToString(),
                    SelectedBookmark.ToString());
            }
        }

        protected string ShowModalDlgJs
        {
            get { return woFunction; }
        }

        public HeadQuarters Contact
        {
            get { return contact; }
        }

        public Guid Id_Contact
        {
            get { return id_Contact; }
            set
            {
                if (id_Contact != value)
                    id_Contact = value;
            }
        }

        public IAddress ContactResidencyAddress
        {
            get { return residencyAddress; }
        }

        public IAddress ContactOfficeAddress
        {
            get { return officeAddress; }
        }

        public string ContactCreatedDate
        {
            get { return contactCreatedDate; }
        }

        public string ContactModifiedDate
        {
            get { return contactModifiedDate; }
        }

        /// <summary>
        /// Wraps the tab strip's selected index; it also supplies LastSelectedBookmark to the
        /// client script and FirmBookmarkID to GetGoBackParams.
        /// </summary>
        public int SelectedBookmark
        {
            get { return TabStrip_Detail.SelectedIndex; }
            set { TabStrip_Detail.SelectedIndex = value; }
        }

        /// <summary>
        /// Returns null when there is no contact or the contact has no territory.
        /// </summary>
        public string TerritoryName
        {
            get
            {
                if (Contact == null || Contact.Territory == null)
                    return null;
                else
                    return Contact.Territory.Name;
            }
        }

        /// <summary>
        /// The steps run in order: pre-open a requested deferred tab, remove unlicensed tabs, give
        /// the child controls the contact id, then load the contact and fill the form.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            isBillListAllowed = CrmLicense.CurrentLicence.IsSubsystemAllowed(CrmLicense.Subsystems.Stock);

            // On a link that opens a deferred tab (7 to 15, or 20), the button click is simulated
            // with a null sender; for example FirmBookmarkID=8 shows SendingInvoicesForFirmMoneyS3
            // and selects tab 8.
            if ((FirmBookmarkID >= (int)FirmDetailEnum.IncomingInvoices && FirmBookmarkID <= (int)FirmDetailEnum.InvoicingOmega) || FirmBookmarkID == (int)FirmDetailEnum.Service)
                ButtonShowTabs_Click(null, null);

            OffersList.Customer = contact;
            // Runs after the simulated click, so a control that click made visible is hidden again
            // when its subsystem is not licensed.
            HideUnAllowedTabs();
            SLCpersons.FirmID = id_Contact;
            BaseCampaignList.IdOwner = id_Contact;
            CoursesList.IdFirm = id_Contact;
            OmegaInvoicingList.IdFirm = id_Contact;
            OmegaSentInvoices.IdFirm = id_Contact;
            VehicleList.IdFirm = id_Contact;
            SalesStatisticsCtrl.ContactId = id_Contact.ToString();
            SWProductsCtrl.IdContact = new NullableGuid(id_Contact);

            // The bill list learns whether the firm has any persons by reading the headquarters
            // record directly.
            BillList.Visible = isBillListAllowed;
            if (isBillListAllowed)
            {
                BillList.IdFirm = id_Contact;
                // The contact is loaded only below, so the firm's persons are read here.
                if (ContactServices.GetHeadquartersById(id_Contact).Persons.Length > 0)
                    BillList.FirmHasPerson = true;
                else
                    BillList.FirmHasPerson = false;
            }

            Activities1.FirmDetailContainer = this;
            BusinessOpportunity.FirmDetailContainer = this;

            // Both the null wrapper and Guid.Empty mean no contact; in that case the detail panel
            // is not shown and the form is not filled.
            if (new NullableGuid(id_Contact) != NullableGuid.Null && id_Contact != Guid.Empty)
            {
                PanelFirmDetail.Visible = true;

                if (contact == null || contact.Id_Contact != id_Contact)
                {
                    IContact loadedContact = ContactServices.GetContactById(id_Contact);
                    // The cast throws when the loaded contact is not a HeadQuarters; a null result
                    // raises the localized ApplicationException instead.
                    contact = (HeadQuarters)loadedContact;
                    if (contact == null)
                        throw new ApplicationException(_["CONTACTS_FirmDetail_CS_ApplicationException"]);
                }

                // Permissions use the Firm or Center entity type to match the contact's runtime
                // type.
                Permissions.IdEntity = id_Contact;
                if (contact is IFirm)
                    Permissions.Entity = Talteria.CRM.Permission.Entities.EnumEntityType.Firm;
                else if (contact is ICenter)
                    Permissions.Entity = Talteria.CRM.Permission.Entities.EnumEntityType.Center;

                if (contact != null)
                {
                    AbraInvoicingList.Contact = contact;
                    firms.PrimaryHQId = Contact.Id_PrimaryHQ;
                }

                // Requires the contact loaded above; SetFormularDesign fills the labels and
                // PreparePropertiesForDataBinding fills the fields that markup bindings read
                // during DataBind in OnPreRender.
                AddingControlsOnTabs();
                SetFormularDesign();
                PreparePropertiesForDataBinding();

                if (InvoicingList1 != null)
                    InvoicingList1.Contact = Contact;
            }

            ImageSetVisibility.DataBind();

            // Invoice totals are computed only on the first request, not on postbacks.
            if (!Page.IsPostBack)
                BindInvoiceSummary();
        }

        /// <summary>
        /// Runs after the postback event handlers, so it sees the contact as reloaded by any action
        /// and sets the final enabled state of controls.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            CTICallFirmPhone1.Visible = isCTIEnabled;
            CTICallFirmPhone2.Visible = isCTIEnabled;
            // The call buttons dial the contact's main phone and keep their default number when
            // the contact has none.
            if (Contact.Phone != null)
            {
                CTICallFirmPhone1.PhoneNumber = Contact.Phone.Number;
                CTICallFirmPhone2.PhoneNumber = Contact.Phone.Number;
            }

            base.OnPreRender(e);

            // The script block is registered under its function name, so it is added once per
            // page, and the strip calls it on each client-side tab change.
            Page.RegisterClientScriptBlock(TabStripSelectedIndexChangeFunctionName, TabStripSelectedIndexChangeFunction);
            TabStrip_Detail.OnSelectedIndexChangeClient = TabStripSelectedIndexChangeFunctionName;

            // Restores the tab the user last chose on the client, unless a show-tabs click in this
            // request has already selected one.
            if (!ClickOnButtonShowTabs && Request["HiddenSelectedBookmark"] != null && Request["HiddenSelectedBookmark"].Length > 0)
                SelectedBookmark = int.Parse(Request["HiddenSelectedBookmark"]);

            // Refresh is usable only when the contact is deleted.
            ButtonRefresh.Enabled = Contact.IsDeleted;
            Ixleria.Torlafen.Contacts.DataLayer.ContactsDB.MarkLastContact(id_Contact);
            ImageSetVisibility.Attributes.Add("onclick", string.Format("SetVisibility_{0}(this);", ClientID));
            RegisterFunction();
            // Binding happens after the style, address and date fields have been prepared.
            DataBind();

            // On the first request the FirmBookmarkID query value decides the selected tab, after
            // the steps above.
            if (!IsPostBack)
                InitMyControls();

            if (new NullableGuid(id_Contact) != NullableGuid.Null && id_Contact != Guid.Empty)
            {
                if (ASPNetPortal.Functions.IsEmptyString(lblNote.Text))
                    PanelNote.Visible = false;
                if (ASPNetPortal.Functions.IsEmptyString(lblOfficeAddressNote.Text))
                    lblOfficeAddressNote.Visible = false;
                if (ASPNetPortal.Functions.IsEmptyString(lblResidencyAddressNote.Text))
                    lblResidencyAddressNote.Visible = false;

                // Removing persons is enabled only while a person is selected in the list.
                if (SLCpersons.AllPersons.SelectedDataSourceObjectItems != null && SLCpersons.AllPersons.SelectedDataSourceObjectItems.Length > 0)
                {
                    ButtonRemovePersonsFromHQ.Enabled = true;
                    Dorledex.Functions.RegisterConfirmFunction(this);
                    if (!SLCpersons.AllPersons.IsDHTMLItemSelectingEnabled)
                    {
                        // Without client-side selection, the confirm text lists the selected
                        // names; they are escaped because they end up inside a single-quoted
                        // JavaScript string in an onclick attribute.
                        ButtonRemovePersonsFromHQ.Attributes.Add("onclick",
                            "return ConfirmAction('" + _["CONTACTS_FirmDetail_CS_ButtonRemovePersonsFromHQ0"] + " " +
                            EncodeForJsString(Dorledex.Components.Functions.GetNamesFromSelectedContacts(SLCpersons.AllPersons.SelectedDataSourceObjectItems)) + "?');");
                    }
                    else
                    {
                        // With client-side selection, the confirm text is a fixed localized
                        // message without names.
                        ButtonRemovePersonsFromHQ.Attributes.Add("onclick", "return ConfirmAction('" + _["CONTACTS_FirmDetail_CS_ButtonRemovePersonsFromHQ1"] + "');");
                    }
                }
                else
                {
                    ButtonRemovePersonsFromHQ.Enabled = false;
                }

                // The same confirm logic for detaching related firms, gated on the list having
                // items instead of a selection.
                if (firms.AllFirms.Items != null && firms.AllFirms.Items.Count > 0)
                {
                    ButtonRemoveHQsFromFirm.Enabled = true;
                    Dorledex.Functions.RegisterConfirmFunction(this);
                    if (!firms.AllFirms.IsDHTMLItemSelectingEnabled)
                    {
                        ButtonRemoveHQsFromFirm.Attributes.Add("onclick",
                            "return ConfirmAction('" + _["CONTACTS_FirmDetail_CS_ButtonRemoveHQsFromFirm0"] + "" +
                            EncodeForJsString(Dorledex.Components.Functions.GetNamesFromSelectedContacts(firms.AllFirms.SelectedDataSourceObjectItems)) + "?');");
                    }
                    else
                    {
                        ButtonRemoveHQsFromFirm.Attributes.Add("onclick", "return ConfirmAction('" + _["CONTACTS_FirmDetail_CS_BButtonRemoveHQsFromFirm1"] + "');");
                    }
                }
                else
                {
                    ButtonRemoveHQsFromFirm.Enabled = false;
                }
            }

            // Exports are enabled only when their list has rows.
            ExportToCSVImageButtonExtended.Enabled = firms.AllFirms.NumberOfItems > 0;
            ExportActivityToCSVImageButtonExtended.Enabled = Activities1.CustomerActivityList1.Lister.NumberOfItems > 0;

            // Edit actions are enabled only for a contact that is not deleted; these run after the
            // checks above and so take precedence over them.
            bool isDeleted = Contact.IsDeleted;
            HyperlinkChosePrimaryHQ.Enabled = !isDeleted;
            ImageChoosePrimaryHQ.ImageUrl = !isDeleted ? "~/Images/lupa2.gif" : "~/Images/lupa2_no.gif";
            ImageButtonRemovePrimaryHQ.Enabled = !isDeleted;
            ButtonEditFirm.Enabled = !isDeleted;
            ButtonControlDelete.Enabled = !isDeleted;
            ButtonAddPersonsToHQ.Enabled = !isDeleted;
            ImageButtonCreateEvent.Enabled = !isDeleted;
            ImageButtonCreateTask.Enabled = !isDeleted;
            ImageButtonCreatePhoneMessage.Enabled = !isDeleted;
            ImageButtonDeleteEvent.Enabled = !isDeleted;
            ButtonNewCenter.Enabled = !isDeleted;
            ButtonAddHQsToFirm.Enabled = !isDeleted;
            ButtonRemoveHQsFromFirm.Enabled = !isDeleted;
            Activities1.Editable = !isDeleted;
            SLCpersons.Editable = !isDeleted;
            BusinessOpportunity.Editable = !isDeleted;
            documents.Editable = !isDeleted;

            string contactId = Id_Contact.ToString();
            string tabId = "";
            string highlightTabId = "";
            // highlighttabid falls back to tabid when absent, so the email list always receives
            // both.
            if (Request["tabid"] != null)
                tabId = Request["tabid"].ToString();
            if (Request["highlighttabid"] != null)
                highlightTabId = Request["highlighttabid"].ToString();
            else
                highlightTabId = tabId;

            // URL of the contact's email list page, with the module and tab context kept so it can
            // link back.
            string emailListUrl = Dorledex.Functions.GetCurrentFullURL + "/DesktopModules/Documents/emailList.aspx?contactid=" + contactId +
                "&mid=" + ModuleId + "&tabid=" + tabId + "&highlightedtabid=" + highlightTabId;

            ASPNetPortal.Components.JSObjects.WindowOpen windowOpen = new ASPNetPortal.Components.JSObjects.WindowOpen(emailListUrl);
            windowOpen.MenuBar = false;
            windowOpen.Location = false;
            windowOpen.Resizable = true;
            windowOpen.ScrollBars = true;
            windowOpen.ToolBar = false;
            windowOpen.Status = true;
            windowOpen.TitleBar = false;
            windowOpen.Height = 480;
            windowOpen.Width = 640;
            windowOpen.Target = ASPNetPortal.Components.JSObjects.WindowOpenEnumerationTypes.Target.Blank;
            // Registers a script that opens the email list in a new 640x480 resizable window and
            // keeps the returned script for ShowModalDlgJs.
            woFunction = windowOpen.RegisterOpenNewWindowScript(Page, ClientID, false);

            CopyToClipBoardOfficeAddress.Visible = CopyToClipBoardResidencyAddress.Visible = isSPSSAllowed;
        }

        /// <summary>
        /// Makes one deferred tab's control visible and selects that tab; the tab index is taken
        /// from the button ID, or from FirmBookmarkID when sender is null.
        /// </summary>
        private void ButtonShowTabs_Click(object sender, EventArgs e)
        {
            string buttonId;
            // A null sender casts to a null Button without error, which is how Page_Load's
            // simulated click is recognized.
            Button button = (Button)sender;
            if (button != null)
                buttonId = button.ID;
            else
                buttonId = "ButtonShowTabs_" + FirmBookmarkID.ToString();

            // Maps the ID back to the field so the field, not a dynamically created button, is
            // hidden at the end; IDs with no case (for example ButtonShowTabs_20) only select the
            // tab.
            switch (buttonId)
            {
                case "ButtonShowTabs_4":
                    button = ButtonShowTabs_4;
                    ProjectsList.Visible = true;
                    break;
                case "ButtonShowTabs_7":
                    button = ButtonShowTabs_7;
                    IncomingInvoicesForFirmMoneyS3.Visible = true;
                    break;
                case "ButtonShowTabs_8":
                    button = ButtonShowTabs_8;
                    SendingInvoicesForFirmMoneyS3.Visible = true;
                    break;
                case "ButtonShowTabs_9":
                    button = ButtonShowTabs_9;
                    IncomingOrdersForFirm.Visible = true;
                    break;
                case "ButtonShowTabs_10":
                    button = ButtonShowTabs_10;
                    SendingOrdersForFirm.Visible = true;
                    break;
                case "ButtonShowTabs_11":
                    button = ButtonShowTabs_11;
                    IssuedInvoices.Visible = true;
                    break;
                case "ButtonShowTabs_12":
                    button = ButtonShowTabs_12;
                    ReceivedInvoices.Visible = true;
                    break;
                case "ButtonShowTabs_13":
                    button = ButtonShowTabs_13;
                    AbraInvoicingList.Visible = true;
                    break;
                case "ButtonShowTabs_14":
                    button = ButtonShowTabs_14;
                    OmegaSentInvoices.Visible = true;
                    break;
                case "ButtonShowTabs_15":
                    button = ButtonShowTabs_15;
                    OmegaInvoicingList.Visible = true;
                    break;
                case "ButtonShowTabs_23":
                    button = ButtonShowTabs_23;
                    SalesStatisticsCtrl.Visible = true;
                    break;
            }

            // The digits after the last underscore are the tab index; "ButtonShowTabs_13" gives
            // 13.
            int bookmark = int.Parse(buttonId.Substring(buttonId.LastIndexOf('_') + 1));
            SelectedBookmark = bookmark;
            ClickOnButtonShowTabs = true;
            if (button != null)
                button.Visible = false;
        }

        /// <summary>
        /// Refreshes the contact through the service, then reloads it so OnPreRender shows the
        /// refreshed state.
        /// </summary>
        private void ButtonRefresh_Command(object sender, CommandEventArgs e)
        {
            // Casting a null string yields the null-valued wrapper passed as the user argument.
            NullableGuid noUser = (NullableGuid)(string)null;
            ContactServices.RefreshContact(Id_Contact, noUser);
            IContact refreshedContact = ContactServices.GetContactById(id_Contact);
            contact = (HeadQuarters)refreshedContact;
        }

        /// <summary>
        /// After deletion the user is sent to the portal's initial tab, since this contact's page
        /// no longer applies.
        /// </summary>
        private void ButtonControlDelete_Click(object source, EventArgs e)
        {
            ContactServices.DeleteContact(Id_Contact, false);
            ASPNetPortal.PortalFunctions.GoToInitialTab();
        }

        private void ExportToCSVImageButtonExtended_Click(object sender, ImageClickEventArgs e)
        {
            firms.AllFirms.ExportToCSV();
        }

        private void ExportActivityToCSVImageButtonExtended_Click(object sender, ImageClickEventArgs e)
        {
            Activities1.CustomerActivityList1.Lister.ExportToCSV();
        }

        /// <summary>
        /// Clears the primary headquarters and then redirects to this firm's detail, so the page
        /// reloads with the new data.
        /// </summary>
        private void ImageButtonRemovePrimaryHQ_Click(object sender, ImageClickEventArgs e)
        {
            ImageButtonRemovePrimaryHQ.Visible = false;
            ContactServices.SetPrimaryHQForContact(id_Contact, NullableGuid.Null, false);
            LabelExtendedControlFirmsPrimaryHQ.UseDefaultText();
            ShowFirmDetail.Redirect(id_Contact);
        }

        private void ImageButtonCreatePhoneMessage_Click(object source, ImageClickEventArgs e)
        {
            Response.Redirect(ASPNetPortal.Functions.GetCurrentFullURL + "/DesktopModules/Activities/PhoneCallMessage.aspx");
        }

        /// <summary>
        /// Opens the task editor with the default task type and a return URL that reopens this
        /// contact on the current tab.
        /// </summary>
        private void ImageButtonCreateTask_Click(object sender, ImageClickEventArgs e)
        {
            Hashtable parameters = new Hashtable();
            // The return URL is the current URL with FirmBookmarkID and Id_Contact from
            // GetGoBackParams, URL-encoded so it survives as one parameter value.
            string goBackUrl = Coral.Components.StringFunctions.CheckAndRebuildUri(Request.Url, GetGoBackParams());
            goBackUrl = Server.UrlEncode(goBackUrl);
            parameters.Add("GoBackUrl", goBackUrl);
            parameters.Add("IdTaskType", Ixleria.Torlafen.Activities.Services.ActivityTypeServices.GetActivityDefaultByKind(Ixleria.Torlafen.Activities.Entities.Activity.Kinds.Task));
            parameters.Add("UseReferrer", false);
            // The customer is preset only when there is a contact id.
            if (Id_Contact != Guid.Empty)
                parameters.Add("idCustomer", Id_Contact);
            Ixleria.Torlafen.Activities.Web.EditTaskControl.Redirect(this, parameters);
        }

        /// <summary>
        /// Same as task creation, but with the default event type and the event editor.
        /// </summary>
        private void ImageButtonCreateEvent_Click(object sender, ImageClickEventArgs e)
        {
            Hashtable parameters = new Hashtable();
            string goBackUrl = Coral.Components.StringFunctions.CheckAndRebuildUri(Request.Url, GetGoBackParams());
            goBackUrl = Server.UrlEncode(goBackUrl);
            parameters.Add("GoBackUrl", goBackUrl);
            parameters.Add("type", Ixleria.Torlafen.Activities.Services.ActivityTypeServices.GetActivityDefaultByKind(Ixleria.Torlafen.Activities.Entities.Activity.Kinds.Event));
            if (Id_Contact != Guid.Empty)
                parameters.Add("idCustomer", Id_Contact);
            parameters.Add("UseReferrer", false);
            Ixleria.Torlafen.Activities.Web.EditEvent.Redirect(this, parameters);
        }

        private void ImageButtonDeleteEvent_Click(object sender, ImageClickEventArgs e)
        {
        }

        private void ButtonCreatePersonWithHQ_Click(object sender, ImageClickEventArgs e)
        {
            EditPersonDetail.Redirect(Id_Contact);
        }

        /// <summary>
        /// Opens the person-assignment page for this headquarters; the return URL brings the user
        /// back here.
        /// </summary>
        private void ButtonAddPersonsToHQ_Click(object sender, EventArgs e)
        {
            Hashtable parameters = new Hashtable();
            string goBackUrl = Coral.Components.StringFunctions.CheckAndRebuildUri(Request.Url, GetGoBackParams());
            goBackUrl = Server.UrlEncode(goBackUrl);
            parameters.Add("GoBackUrl", goBackUrl);
            parameters.Add("Id_Contact", id_Contact);
            parameters.Add("ClearControlStateBeforLoad", "true");
            AssignPersonsToHQ.Redirect(this, parameters);
        }

        /// <summary>
        /// Detaches the selected persons from this headquarters, reloads the contact and clears the
        /// selection; it does nothing when nothing is selected.
        /// </summary>
        private void ButtonRemovePersonsFromHQ_Click(object sender, ImageClickEventArgs e)
        {
            if (SLCpersons.AllPersons.SelectedDataSourceObjectItems != null && SLCpersons.AllPersons.SelectedDataSourceObjectItems.Length > 0)
            {
                // The selected items are copied into a typed IBasicPerson array, as the service
                // needs.
                ArrayList persons = new ArrayList();
                persons.AddRange(SLCpersons.AllPersons.SelectedDataSourceObjectItems);
                // A false result shows a localized message to the user; the contact is reloaded
                // either way.
                if (!ContactServices.RemovePersonsFromHQ((IBasicPerson[])persons.ToArray(typeof(IBasicPerson)), (IBasicHeadQuarters)contact, false))
                    Dorledex.Components.Functions.RegisterInformingFunction(this, _["CONTACTS_FirmDetail_CS_RegisterInformingFunction"]);
                contact = (HeadQuarters)ContactServices.GetFirmById(id_Contact, false);
                SLCpersons.AllPersons.SelectedIDs = null;
            }
        }

        private void ButtonAddHQsToFirm_OnClick(object sender, EventArgs e)
        {
            Hashtable parameters = new Hashtable();
            string goBackUrl = Coral.Components.StringFunctions.CheckAndRebuildUri(Request.Url, GetGoBackParams());
            goBackUrl = Server.UrlEncode(goBackUrl);
            parameters.Add("GoBackUrl", goBackUrl);
            parameters.Add("Id_Contact", id_Contact);
            parameters.Add("ClearControlStateBeforLoad", "true");
            AssignFirmsToFirm.Redirect(this, parameters);
        }

        /// <summary>
        /// Acts on the first selected related contact only, matching the single-item selection
        /// limit set in AddingControlsOnTabs.
        /// </summary>
        private void ButtonRemoveHQsFromFirm_OnClick(object sender, EventArgs e)
        {
            if (firms.AllFirms.SelectedDataSourceObjectItems != null && firms.AllFirms.SelectedDataSourceObjectItems.Length > 0)
            {
                IBasicHeadQuarters selectedHQ = (IBasicHeadQuarters)firms.AllFirms.SelectedDataSourceObjectItems[0];
                if (selectedHQ is IBasicFirm)
                {
                    // When the selected firm is this contact's primary headquarters, the primary
                    // link is cleared instead of removing a relation, and the HQ link is swapped
                    // for the plain label.
                    if (contact.Id_PrimaryHQ != NullableGuid.Null && contact.Id_PrimaryHQ._Guid == ((IBasicContact)selectedHQ).Id_Contact)
                    {
                        ContactServices.SetPrimaryHQForContact(id_Contact, NullableGuid.Null, false);
                        contact = (HeadQuarters)ContactServices.GetContactById(id_Contact);
                        ImageButtonRemovePrimaryHQ.Visible = false;
                        LabelExtendedControlFirmsPrimaryHQLink.Visible = false;
                        LabelExtendedControlFirmsPrimaryHQ.Visible = true;
                        firms.PrimaryHQId = Contact.Id_PrimaryHQ;
                        firms.BindListingControl();
                        firms.AllFirms.SelectedIDs = null;
                    }
                    else
                    {
                        // Any other firm is removed through the service as a one-element array,
                        // then the contact and list are reloaded.
                        ArrayList headQuarters = new ArrayList();
                        headQuarters.Add(firms.AllFirms.SelectedDataSourceObjectItems[0]);
                        ContactServices.RemoveHQsFromFirm((IBasicHeadQuarters[])headQuarters.ToArray(typeof(IBasicHeadQuarters)));
                        contact = (HeadQuarters)ContactServices.GetContactById(id_Contact);
                        firms.BindListingControl();
                        firms.AllFirms.SelectedIDs = null;
                    }
                }
                else
                {
                    // Centers are not removed here; the user sees an alert.
                    RegisterUnableToRemoveCenterJS();
                }
            }
        }

        /// <summary>
        /// Routes by command name: "newFirm" and "newCenter" open creation pages and return early;
        /// any other command opens this contact in the editor.
        /// </summary>
        private void GoToEditFirmDetailPage(object sender, CommandEventArgs e)
        {
            switch (e.CommandName)
            {
                // A new firm is created in wizard mode with this contact as its primary
                // headquarters.
                case "newFirm":
                    {
                        string[] redirectParams = new string[]
                        {
                            "GoBackUrl", Server.HtmlEncode(Request.Url.AbsoluteUri),
                            "ContactType", Talteria.CRM.Contacts.Business.ContactType.Firm.Value.ToString(),
                            "IdPrimaryHQ", id_Contact.ToString(),
                            "Wizzard", "true"
                        };
                        ASPNetPortal.Portal.Redirect(typeof(EditFirmDetail), redirectParams);
                        return;
                    }
                case "newCenter":
                    {
                        // After a new center is created the user returns here on tab 2, the Firms
                        // tab in FirmDetailEnum.
                        string centerGoBackUrl = Dorledex.Functions.GetCurrentFullURL + "/DesktopModules/Contacts/ShowFirmDetail.aspx?mid=" + ModuleId +
                            "&tabid=" + TabId + "&highlightTabId=" + Request["highlightTabId"] +
                            "&Id_Contact=" + Id_Contact + "&FirmBookmarkID=2";
                        EditFirmDetail.Redirect(Talteria.CRM.Contacts.Business.ContactType.Center, Id_Contact, Server.UrlEncode(centerGoBackUrl));
                        return;
                    }
            }

            Hashtable parameters = new Hashtable();
            string goBackUrl = Coral.Components.StringFunctions.CheckAndRebuildUri(Request.Url, GetGoBackParams());
            // Returning from the editor opens Informations (0) instead of CRMStartInfo (22).
            goBackUrl = goBackUrl.Replace("FirmBookmarkID=22", "FirmBookmarkID=0");
            goBackUrl = Server.UrlEncode(goBackUrl);
            parameters.Add("GoBackUrl", goBackUrl);
            parameters.Add("IdContact", Id_Contact);
            EditFirmDetail.Redirect(this, parameters);
        }

        /// <summary>
        /// Fills the invoice summary boxes for the licensed accounting subsystems; each box is made
        /// visible only when its subsystem is allowed.
        /// </summary>
        private void BindInvoiceSummary()
        {
            ASPNetPortal.Portal portal = Page as ASPNetPortal.Portal;
            bool isAbraAllowed = portal.portalBase.License.IsSubsystemAllowed(CrmLicense.Subsystems.ABRA);
            bool isMoneyS3Allowed = portal.portalBase.License.IsSubsystemAllowed(CrmLicense.Subsystems.MoneyS3);
            bool isS3Start = CrmLicense.CurrentLicence.IsCRMS3Start || CrmLicense.CurrentLicence.IsCRMS3StartRegistered;

            // The sent-invoice summary is shown only when MoneyS3 is licensed and the license is
            // neither S3 start variant.
            if (isMoneyS3Allowed && !isS3Start)
            {
                TableMoneyS3Summary.Visible = true;
                SentInvoicingOutstandingAmount.Text = Ixleria.Invoicing.Services.InvoiceServices.GetSendingInvoicingOutstanding(Contact.Id_Contact).ToString("n");
                DataTable summary = Ixleria.Invoicing.Services.InvoiceServices.GetSendingInvoicingSummary(Contact.Id_Contact, Dorledex.MoneyS3.Services.MoneyS3Services.ShowWithDPH);
                // Builds an HTML table with one row per year and sums the amounts; rows of 100 and
                // 250 give a total of 350, shown with the "n" format.
                if (summary != null)
                {
                    decimal total = 0;
                    string summaryTable = "<table>";
                    foreach (DataRow row in summary.Rows)
                    {
                        int year = int.Parse(row["Year"].ToString());
                        decimal amount = decimal.Parse(row["Amount"].ToString());
                        summaryTable += string.Format("<tr><td nowrap>" + _["CONTACTS_FirmDetail_CS_Year"] + " {0}:&nbsp;</td><td nowrap align=\"right\"><b>{1}</b></td></tr>", year, amount.ToString("n"));
                        total += amount;
                    }
                    summaryTable += "</table>";
                    SentInvoicingAllAmount.Text = total.ToString("n");
                    // The per-year table is shown as a hover tooltip only when there is at least
                    // one row.
                    if (summary.Rows.Count > 0)
                    {
                        SentInvoicingAllAmount.Attributes.Add("onmouseover", string.Format("EnterContent( '{0}' ); Activate();", summaryTable));
                        SentInvoicingAllAmount.Attributes.Add("onmouseout", "deActivate();");
                    }
                }
            }

            // Year and overall totals come from the first row of the sum query.
            if (isAbraAllowed)
            {
                TableAbraSummary.Visible = true;
                DataTable sumTotal = TALTERIA.CRM.ABRA.Services.InvoiceServices.GetInvoiceSumTotal(contact.Id_Contact);
                if (sumTotal != null && sumTotal.Rows.Count > 0)
                {
                    LabelInvoiceYearTotal.Text = decimal.Parse(sumTotal.Rows[0]["SumYearTotal"].ToString()).ToString("n");
                    LabelInvoiceTotal.Text = decimal.Parse(sumTotal.Rows[0]["SumTotal"].ToString()).ToString("n");
                }
            }
        }

        /// <summary>
        /// Collects the tab and page-view names of every unlicensed feature and removes them in one
        /// pass at the end.
        /// </summary>
        private void HideUnAllowedTabs()
        {
            ASPNetPortal.Portal portal = Page as ASPNetPortal.Portal;
            ArrayList tabsToRemove = new ArrayList();
            ArrayList pageViewsToRemove = new ArrayList();

            bool isAbraAllowed = portal.portalBase.License.IsSubsystemAllowed(CrmLicense.Subsystems.ABRA);
            // MoneyS3 tabs also count as disallowed on either S3 start license.
            bool isMoneyS3Allowed = portal.portalBase.License.IsSubsystemAllowed(CrmLicense.Subsystems.MoneyS3) && (!CrmLicense.CurrentLicence.IsCRMS3Start && !CrmLicense.CurrentLicence.IsCRMS3StartRegistered);
            bool isProjectsAllowed = portal.portalBase.License.IsSubsystemAllowed(CrmLicense.Subsystems.Projects);
            bool isCallCentrumAllowed = portal.portalBase.License.IsSubsystemAllowed(CrmLicense.Subsystems.CallCentrum);
            bool isOmegaAllowed = portal.portalBase.License.IsSubsystemAllowed(CrmLicense.Subsystems.Omega);
            bool isPriceListAllowed = portal.portalBase.License.IsSubsystemAllowed(CrmLicense.Subsystems.PriceList);
            bool isContractsAllowed = CrmLicense.CustomizationLevel2.Contains(CrmLicense.EnumCustomizationLevel2.Contracts);
            bool isServiceAllowed = portal.portalBase.License.IsSubsystemAllowed(CrmLicense.Subsystems.Service);
            bool isAutomotiveAllowed = portal.portalBase.License.IsSubsystemAllowed(CrmLicense.Subsystems.Automotive);
            bool isS3Start = CrmLicense.CurrentLicence.IsCRMS3Start || CrmLicense.CurrentLicence.IsCRMS3StartRegistered;
            bool isPharma = CrmLicense.CurrentLicence.IsCRMPharma;
            bool showInvoicing = ASPNetPortal.Functions.GetBooleanFromAppSettings("ShowInvoicing");

            if (!isAbraAllowed)
            {
                IssuedInvoices.Visible = false;
                ReceivedInvoices.Visible = false;
                tabsToRemove.Add("TabIssuedInvoices");
                tabsToRemove.Add("TabReceivedInvoices");
                pageViewsToRemove.Add("MpIssuedInvoices");
                pageViewsToRemove.Add("MpReceivedInvoices");
            }
            // The invoicing list is hidden only when ABRA is not licensed and the ShowInvoicing
            // setting is off as well.
            if (!isAbraAllowed && !showInvoicing)
            {
                AbraInvoicingList.Visible = false;
                tabsToRemove.Add("TabInvoicingABRA");
                pageViewsToRemove.Add("MpInvoicingABRA");
            }
            if (!isMoneyS3Allowed)
            {
                SendingInvoicesForFirmMoneyS3.Visible = false;
                IncomingInvoicesForFirmMoneyS3.Visible = false;
                IncomingOrdersForFirm.Visible = false;
                SendingOrdersForFirm.Visible = false;
                tabsToRemove.Add("TabMoneyS3SendingInvoices");
                tabsToRemove.Add("TabMoneyS3IncomingInvoices");
                tabsToRemove.Add("TabMoneyS3Order");
                tabsToRemove.Add("TabMoneyS3OutcomingOrders");
                pageViewsToRemove.Add("MpMoneys3SendingInvoices");
                pageViewsToRemove.Add("MpMoneyS3IncomingInvoices");
                pageViewsToRemove.Add("MpMoneyS3OrdersInc");
                pageViewsToRemove.Add("MpMoneyS3OrdersOutc");
            }
            if (!isProjectsAllowed)
            {
                ProjectsList.Visible = false;
                tabsToRemove.Add("TabProjs");
                pageViewsToRemove.Add("MpProjs");
            }
            if (!isCallCentrumAllowed)
            {
                BaseCampaignList.Visible = false;
                tabsToRemove.Add("TabCampaigns");
                pageViewsToRemove.Add("MpCampaings");
            }
            if (!isOmegaAllowed)
            {
                OmegaInvoicingList.Visible = false;
                OmegaSentInvoices.Visible = false;
                tabsToRemove.Add("TabInvoicesOmega");
                tabsToRemove.Add("TabInvoicingOmega");
                pageViewsToRemove.Add("MpInvoicesOmega");
                pageViewsToRemove.Add("MpInvoicingOmega");
            }
            if (!isPriceListAllowed)
            {
                OffersList.Visible = false;
                tabsToRemove.Add("TabOffersList");
                pageViewsToRemove.Add("MpOffersList");
            }
            if (!CrmLicense.CustomizationLevel2.Contains(CrmLicense.EnumCustomizationLevel2.SIS))
            {
                CoursesList.Visible = false;
                pageViewsToRemove.Add("MpCourses");
            }
            if (!CrmLicense.CustomizationLevel2.Contains(CrmLicense.EnumCustomizationLevel2.SIS))
            {
                CoursesList.Visible = false;
                tabsToRemove.Add("TabSISCourses");
            }
            if (!isContractsAllowed)
            {
                ContractsList.Visible = false;
                tabsToRemove.Add("TabContracts");
                pageViewsToRemove.Add("MpContracts");
            }
            if (!isServiceAllowed)
            {
                ResourceListControl.Visible = false;
                tabsToRemove.Add("TabService");
                pageViewsToRemove.Add("MpService");
            }
            else
            {
                // A licensed service tab gets the contact id for its resource list.
                ResourceListControl.IdContact = new Ixleria.Torlafen.Activities.Shared.NullableGuid(id_Contact);
            }
            if (!isAutomotiveAllowed)
            {
                VehicleList.Visible = false;
                tabsToRemove.Add("TabVehicles");
                pageViewsToRemove.Add("MpVehicles");
            }
            if (!isAutomotiveAllowed)
            {
                VehicleList.Visible = false;
                tabsToRemove.Add("TabVehicles");
                pageViewsToRemove.Add("MpVehicles");
            }
            if (!isS3Start)
            {
                tabsToRemove.Add("TabS3StartInfo");
                pageViewsToRemove.Add("MpS3StartInfo");
            }
            if (!isPharma)
            {
                tabsToRemove.Add("TabSalesStatistic");
                pageViewsToRemove.Add("MpSalesStatistic");
            }
            // Depends on isBillListAllowed, which Page_Load sets before calling this method.
            if (!isBillListAllowed)
            {
                tabsToRemove.Add("TabBillList");
                pageViewsToRemove.Add("MpBillList");
            }
            // Depends on isSPSSAllowed, which OnInit sets.
            if (!isSPSSAllowed)
            {
                tabsToRemove.Add("TabSWProducts");
                pageViewsToRemove.Add("MpSWProducts");
            }

            string[] tabNames = new string[tabsToRemove.Count];
            tabsToRemove.CopyTo(tabNames);
            string[] pageViewNames = new string[pageViewsToRemove.Count];
            pageViewsToRemove.CopyTo(pageViewNames);

            // Separators are removed together with the tab before them, and page views separately,
            // so tabs and views stay paired by index.
            Dorledex.Components.Functions.RemoveUnusedTabs(tabNames, TabStrip_Detail, ASPNetPortal.PortalEnumerationTypes.TabSeparatorPosition.Before);
            Dorledex.Components.Functions.RemoveUnusedPageViews(pageViewNames, MultiPage1);
        }

        /// <summary>
        /// Gathers a firm's centers, related firms and primary headquarters, without deleted ones;
        /// it returns null for a contact that is not a firm.
        /// </summary>
        private IBasicContact[] contacts_LoadFirms()
        {
            if (Contact != null && contact is IFirm)
            {
                IFirm firm = (IFirm)contact;
                ArrayList relatedContacts = new ArrayList();
                relatedContacts.AddRange(((IHeadQuarters)firm).Centers);
                relatedContacts.AddRange(firm.Firms);
                if (((IContact)firm).PrimaryHQ != null)
                    relatedContacts.Add(((IContact)firm).PrimaryHQ);
                return Dorledex.Components.Functions.GetArrayOfUndeletedContacts((IBasicContact[])relatedContacts.ToArray(typeof(IBasicContact)));
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Copies the addresses and formatted dates into the fields read by data binding.
        /// </summary>
        private void PreparePropertiesForDataBinding()
        {
            if (contact != null)
            {
                if (contact.ResidencyAddress != null)
                    residencyAddress = contact.ResidencyAddress;
                if (contact.OfficeAddress != null)
                    officeAddress = contact.OfficeAddress;

                // DateTime.MinValue means unset and gives an empty string; otherwise the day and
                // month are written without leading zeros.
                if (contact.CreatedDate != DateTime.MinValue)
                    contactCreatedDate = contact.CreatedDate.ToString("d.M.yyyy");
                else
                    contactCreatedDate = string.Empty;

                if (contact.ModifiedDate != NullableDateTime.Null)
                    contactModifiedDate = contact.ModifiedDate.ToDateString();
                else
                    contactModifiedDate = string.Empty;
            }
        }

        /// <summary>
        /// Fills the form from the contact: firm or center layout, primary headquarters, name, note
        /// and both addresses.
        /// </summary>
        private void SetFormularDesign()
        {
            // Centers get no residency address and no subsidiaries tab, and cannot remove a
            // primary headquarters.
            if (Contact is IFirm)
            {
                PanelResidencyAddress.Visible = true;
            }
            else
            {
                PanelResidencyAddress.Visible = false;
                TabSubs.Enabled = false;
                ImageButtonRemovePrimaryHQ.Visible = false;
            }

            if (contact != null)
            {
                IBasicHeadQuarters primaryHQ = contact.PrimaryHQ;
                // With a primary headquarters the label becomes a link to its detail page; without
                // one a localized default text is shown.
                if (primaryHQ != null)
                {
                    LabelExtendedControlFirmsPrimaryHQLink.Visible = true;
                    LabelExtendedControlFirmsPrimaryHQ.Visible = false;
                    LabelExtendedControlFirmsPrimaryHQLink.NavigateUrl = Dorledex.Functions.GetCurrentFullURL + "/DesktopModules/Contacts/ShowFirmDetail.aspx?mid=" + ModuleId +
                        "&tabid=" + TabId + "&highlightTabId=" + Request["highlightTabId"] +
                        "&Id_Contact=" + ((IBasicContact)primaryHQ).Id_Contact;
                    LabelExtendedControlFirmsPrimaryHQLink.Text = primaryHQ.Name;
                    if (Contact is IFirm)
                        ImageButtonRemovePrimaryHQ.Visible = true;
                }
                else
                {
                    LabelExtendedControlFirmsPrimaryHQLink.Visible = false;
                    LabelExtendedControlFirmsPrimaryHQ.Visible = true;
                    LabelExtendedControlFirmsPrimaryHQ.Text = _["CONTACTS_FirmDetail_CS_LabelExtendedControlFirmsPrimaryHQ"];
                }

                lblName.Text = contact.Name;
                lblCategory.Text = contact.Category;
                lblNote.Text = contact.Note;

                // The note's initial visibility and the plus or minus toggle image follow the
                // contact's IsNoteVisible flag.
                if (!Contact.IsNoteVisible)
                {
                    style = "visibility:hidden;";
                    ImageSetVisibility.Src = Dorledex.Functions.GetCurrentImagesFolder + "/plusD.gif";
                }
                else
                {
                    style = "visibility:visible;";
                    ImageSetVisibility.Src = Dorledex.Functions.GetCurrentImagesFolder + "/minusD.gif";
                }

                // A hidden note stays in the page for the contact's owner, so they can reveal it
                // with the toggle; for anyone else the whole note panel is removed.
                if (!Contact.IsNoteVisible && ASPNetPortal.PortalSecurity.UserFriendlyName.Equals(Contact.OwnerName))
                    lblNote.Visible = true;
                else if (Contact.IsNoteVisible)
                    lblNote.Visible = true;
                else
                    PanelNote.Visible = false;

                // Address values are read by property name, and each map control receives the same
                // street, city and country as the labels.
                if (contact.OfficeAddress != null)
                {
                    lblOfficeAddressStreet.Text = OfficeMap.Street = (string)Dorledex.Components.Functions.CheckPropertyExistence(contact.OfficeAddress, "Street");
                    lblOfficeAddressCity.Text = OfficeMap.City = (string)Dorledex.Components.Functions.CheckPropertyExistence(contact.OfficeAddress, "City");
                    lblOfficeAddressCountry.Text = OfficeMap.CountryName = (string)Dorledex.Components.Functions.CheckPropertyExistence(contact.OfficeAddress, "Country");
                    NullableGuid officeCountryId = (NullableGuid)Dorledex.Components.Functions.CheckPropertyExistence(contact.OfficeAddress, "CountryId");
                    // A null country id gives Guid.Empty for the map.
                    OfficeMap.CountryId = officeCountryId.IsNull ? Guid.Empty : officeCountryId.ToGuid();
                    lblOfficeAddressNote.Text = (string)Dorledex.Components.Functions.CheckPropertyExistence(contact.OfficeAddress, "Note");
                    lblOfficeAddressZIPCode.Text = (string)Dorledex.Components.Functions.CheckPropertyExistence(contact.OfficeAddress, "ZIPCode");
                }

                if (contact.ResidencyAddress != null)
                {
                    lblResidencyAddressStreet.Text = ResidencyMap.Street = (string)Dorledex.Components.Functions.CheckPropertyExistence(contact.ResidencyAddress, "Street");
                    lblResidencyAddressCity.Text = ResidencyMap.City = (string)Dorledex.Components.Functions.CheckPropertyExistence(contact.ResidencyAddress, "City");
                    lblResidencyAddressCountry.Text = ResidencyMap.CountryName = (string)Dorledex.Components.Functions.CheckPropertyExistence(contact.ResidencyAddress, "Country");
                    NullableGuid residencyCountryId = (NullableGuid)Dorledex.Components.Functions.CheckPropertyExistence(contact.ResidencyAddress, "CountryId");
                    ResidencyMap.CountryId = residencyCountryId.IsNull ? Guid.Empty : residencyCountryId.ToGuid();
                    lblResidencyAddressNote.Text = (string)Dorledex.Components.Functions.CheckPropertyExistence(contact.ResidencyAddress, "Note");
                    lblResidencyAddressZIPCode.Text = (string)Dorledex.Components.Functions.CheckPropertyExistence(contact.ResidencyAddress, "ZIPCode");
                }
            }

            ASPNetPortal.PortalSettings portalSettings = (ASPNetPortal.PortalSettings)HttpContext.Current.Items["PortalSettings"];
            // The markup's NavigateUrl is a format template; {0} to {3} receive the contact id,
            // module id, active tab id and highlight tab id.
            HyperlinkChosePrimaryHQ.NavigateUrl = string.Format(HyperlinkChosePrimaryHQ.NavigateUrl,
                id_Contact.ToString(),
                ModuleId.ToString(),
                portalSettings.ActiveTab.TabId.ToString(),
                portalSettings.ActiveTab.HighlightTabId.ToString());
        }

        /// <summary>
        /// Points the documents, activities and opportunities controls at this contact and limits
        /// both lists to one selected item.
        /// </summary>
        private void AddingControlsOnTabs()
        {
            documents.IgnoreModule = true;
            documents.ContactId = id_Contact;
            Activities1.CustomerId = id_Contact.ToString();
            BusinessOpportunity.CustomerId = id_Contact.ToString();
            // The single-item limit is what ButtonRemoveHQsFromFirm_OnClick relies on when it
            // reads item [0].
            firms.AllFirms.MaximumOfSelectedItems = 1;
            firms.SpecialFunctionsVisible = false;
            SLCpersons.AllPersons.MaximumOfSelectedItems = 1;
        }

        /// <summary>
        /// Selects the tab named by FirmBookmarkID on the first request, falling back to tab 0.
        /// </summary>
        private void InitMyControls()
        {
            // short.MinValue marks a missing or non-Int16 query value.
            int bookmarkId = short.MinValue;
            if (Dorledex.Core.ConvertFunctions.IsConvertibleToInt16(Request.QueryString["FirmBookmarkID"]))
                bookmarkId = Convert.ToInt16(Request.QueryString["FirmBookmarkID"]);

            try
            {
                ArrayList tabs = new ArrayList();
                // Only Tab items are collected, so separators do not shift the index.
                foreach (IEWebControls.TabItem item in TabStrip_Detail.Items)
                {
                    IEWebControls.Tab tab = item as IEWebControls.Tab;
                    if (tab != null)
                        tabs.Add(tab);
                }
                IEWebControls.Tab[] tabArray = (IEWebControls.Tab[])tabs.ToArray(typeof(IEWebControls.Tab));

                // An index past the last tab throws and is caught below; a tab that is not
                // displayed also falls back to 0. With 25 tabs, FirmBookmarkID=30 selects tab 0.
                if (bookmarkId != short.MinValue && tabArray[bookmarkId].IsDisplayed)
                    SelectedBookmark = bookmarkId;
                else
                    SelectedBookmark = 0;
            }
            catch
            {
                SelectedBookmark = 0;
            }
        }

        /// <summary>
        /// Query fragment that reopens this contact on the current tab, for example
        /// "FirmBookmarkID=3&amp;Id_Contact=" followed by the id.
        /// </summary>
        protected string GetGoBackParams()
        {
            string goBackParams = "";
            string selectedIndex = TabStrip_Detail.SelectedIndex.ToString();
            goBackParams = goBackParams + "FirmBookmarkID=" + Server.UrlEncode(selectedIndex) + "&";
            goBackParams = goBackParams + "Id_Contact=" + Server.UrlEncode(Id_Contact.ToString());
            return goBackParams;
        }

        /// <summary>
        /// Escapes text for a single-quoted JavaScript string in HTML; null gives an empty string,
        /// and "A'B &amp; C" becomes "A\'B \x26 C".
        /// </summary>
        private static string EncodeForJsString(string value)
        {
            if (value == null)
                return string.Empty;
            StringBuilder builder = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\': builder.Append("\\\\"); break;
                    case '\'': builder.Append("\\'"); break;
                    case '"': builder.Append("\\\""); break;
                    case '\r': builder.Append("\\r"); break;
                    case '\n': builder.Append("\\n"); break;
                    // Angle brackets and ampersands are written as hex escapes, so the text cannot
                    // close a script block or form an HTML entity.
                    case '<': builder.Append("\\x3c"); break;
                    case '>': builder.Append("\\x3e"); break;
                    case '&': builder.Append("\\x26"); break;
                    // U+2028 and U+2029 are line terminators in JavaScript string literals, so
                    // they are escaped as well.
                    case '\u2028': builder.Append("\\u2028"); break;
                    case '\u2029': builder.Append("\\u2029"); break;
                    default: builder.Append(c); break;
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Registers a startup alert with the localized message; the fixed key means it is added
        /// once per page.
        /// </summary>
        private void RegisterUnableToRemoveCenterJS()
        {
            string script = "\r\n      <script language=\"JavaScript\">\r\n      <!--\r\n        alert('" + _["CONTACTS_FirmDetail_CS_UnableToRemoveCenterAlert"] + "');\r\n      //-->\r\n      </script>";
            Page.RegisterStartupScript("UnableToRemoveCenter", script);
        }

        /// <summary>
        /// Registers SetVisibility_&lt;ClientID&gt;, which toggles the note field and swaps the
        /// toggle image using its HideImgSrc and ShowImgSrc attributes.
        /// </summary>
        private void RegisterFunction()
        {
            // {0} is the note field's client id, {1} the control's ClientID and {2} the images
            // folder that prefixes the swapped image names.
            string script = "\r\n      <script language=\"JavaScript\">\r\n      <!--\r\n        function SetVisibility_{1}(imageChanger)\r\n        {{\r\n          var elementField = document.forms[0].elements['{0}'];\r\n          \r\n          if( elementField )\r\n          {{\r\n            if(elementField.style.visibility == 'hidden')\r\n            {{\r\n              imageChanger.src = '{2}' + imageChanger.HideImgSrc;\r\n              elementField.style.visibility = 'visible';            \r\n            }}\r\n            else\r\n            {{\r\n              imageChanger.src = '{2}' + imageChanger.ShowImgSrc;\r\n              elementField.style.visibility = 'hidden';\r\n            }} \r\n          }}\r\n        }}\r\n      //-->\r\n      </script>";
            Page.RegisterClientScriptBlock("SetVisibility_" + ClientID + "(" + this + ")",
                string.Format(script, lblNote.ClientID, ClientID, Dorledex.Functions.GetCurrentImagesFolder));
        }

        /// <summary>
        /// Runs before Page_Load: it restores the tab from the hidden field and reads the SPSS and
        /// CTI flags that later stages use.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (Request["HiddenSelectedBookmark"] != null && Request["HiddenSelectedBookmark"].Length > 0)
            {
                int bookmark = int.Parse(Request["HiddenSelectedBookmark"]);
                SelectedBookmark = bookmark;
            }

            // Both lists start at -1 here; AddingControlsOnTabs sets them to 1 later, and only
            // when a contact id is present.
            firms.AllFirms.MaximumOfSelectedItems = -1;
            SLCpersons.AllPersons.MaximumOfSelectedItems = -1;

            InitializeComponent();
            base.OnInit(e);

            if (UserFieldsLoader != null)
                UserFieldsLoader.GetUserFields((Ixleria.Core.IKeyEntity)Contact, Ixleria.Core.ExternalTypes.Firm);

            // Read here because HideUnAllowedTabs in Page_Load and the copy anchors in OnPreRender
            // both depend on it.
            isSPSSAllowed = CrmLicense.CustomizationLevel2.Contains(CrmLicense.EnumCustomizationLevel2.SPSS);
            isCTIEnabled = Talteria.CRM.Core.Entities.FeatureCollection.Instance[Talteria.CRM.Core.Entities.FeatureType.CTI].IsEnabled;
        }
    }
}

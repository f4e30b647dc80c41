/*
 * Serves as the base for invoice-listing modules. It keeps the search date range and a contact id
 * in ViewState so they survive postbacks. On the first request it sets the range to the current
 * calendar year and takes the contact id from the request parameters. On a search click it copies
 * the criteria control's dates into ViewState and calls the virtual BindData, which derived
 * classes override to load and show invoices.
 */
namespace Dorledex.DesktopModules.ABRA
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using ASPNetPortal;
	using Ixleria.Torlafen.Contacts.PublicEntities;
	using Ixleria.Torlafen.Contacts.Services;
	using Ixleria.Torlafen.Contacts.Support;
	using Ixleria.Torlafen.FormBinders.WebForm;
    using TALTERIA.CRM.ABRA.Entities;
    using System.Security;
    using Ixleria.Torlafen.Contacts.PublicExceptions;
    using Dorledex.DesktopModules.ABRA;
    using Dorledex.Core;
    using Dorledex.Sort;
    using TALTERIA.CRM.ABRA.Entities.ObjectTo2NDConnector;
    using TALTERIA.CRM.ABRA.Services;


    /// <summary>
    ///		Summary description for PortalModule.
    /// </summary>
    public abstract class BaseInvoicingControl : PortalModuleControl
    {
        /// <summary>
        /// The constructor sets this to an empty Invoice array, so it is not null until a derived
        /// class assigns it.
        /// </summary>
        protected TALTERIA.CRM.ABRA.Entities.IInvoice[] invoices;
        protected InvoiceSearchCriteria InvoiceSearchCriteriaControl;

        public IContact Contact
        {
            get
            {

                    // Each read calls Contacts.GetContactById again. A Guid.Empty id means no
                    // contact was given, and then the property returns null.
                    if (ContactId != Guid.Empty)
                    {
                        return Contacts.GetContactById(ContactId);
                    }
                    else
                        return null;
            }
        }

        public NullableDateTime SearchFrom
        {
            get
            {
                // A key that was never stored gives NullableDateTime.Null instead of casting a
                // null ViewState entry.
                if (this.ViewState["_SearchFromDate"] == null)
                    return NullableDateTime.Null;

                return (NullableDateTime)this.ViewState["_SearchFromDate"];
            }
            set { this.ViewState["_SearchFromDate"] = value; }
        }

        public NullableDateTime SearchTo
        {
            get
            {
                if (this.ViewState["_SearchToDate"] == null)
                    return NullableDateTime.Null;

                return (NullableDateTime)this.ViewState["_SearchToDate"];
            }
            set { this.ViewState["_SearchToDate"] = value; }
        }

        private Guid ContactId
        {
            get
            {
                if (this.ViewState["_ContactId"] == null)
                    return Guid.Empty;

                return (Guid)this.ViewState["_ContactId"];
            }

            set { this.ViewState["_ContactId"] = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Defaults are set only on the first request. On a postback ViewState already holds
            // the range, and setting it again would throw away the range the user chose.
            if (!this.Page.IsPostBack)
            {


                // The range is January 1 to December 31 of the year from DateTime.Now, the
                // server's local time.
                InvoiceSearchCriteriaControl.SearchFrom =  new NullableDateTime(new System.DateTime(DateTime.Now.Year, 1, 1) );
                // Copying from the control keeps the ViewState range equal to what the criteria
                // control shows.
                SearchFrom = InvoiceSearchCriteriaControl.SearchFrom;

                InvoiceSearchCriteriaControl.SearchTo = new NullableDateTime( new System.DateTime( DateTime.Now.Year, 12, 31));
                SearchTo = InvoiceSearchCriteriaControl.SearchTo;

                if (Request.Params[ASPNetPortal.DesktopModules.Contacts.FirmDetail.Id_ContactSettingKey] != null )
                {
                    String Id_ContactForInvoice = Request.Params[ASPNetPortal.DesktopModules.Contacts.FirmDetail.Id_ContactSettingKey].ToString();
                    // Only a string that converts to a Guid sets ContactId. Any other string
                    // leaves Guid.Empty, so Contact stays null.
                    if (Functions.IsConvertibleToGuid(Id_ContactForInvoice))
                    ContactId = new Guid(Id_ContactForInvoice);                     
                   
                }



            }
        }

        private void InvoiceSearchCriteriaControl_OnSearchClick(object sender, EventArgs e)
        {
            SearchFrom = InvoiceSearchCriteriaControl.SearchFrom;
            SearchTo = InvoiceSearchCriteriaControl.SearchTo;
            // BindData is called after the properties are updated, so an override reads the new
            // range.
            BindData();
        }

        /// <summary>
        /// Does nothing here. Derived classes override it to fill invoices from SearchFrom,
        /// SearchTo and Contact.
        /// </summary>
        protected virtual void BindData()
        {
         
        }

        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.InvoiceSearchCriteriaControl.SearchClick += new EventHandler(this.InvoiceSearchCriteriaControl_OnSearchClick);
        }


        /// <summary>
        /// Starts invoices as an empty array so that derived code can enumerate it before any data
        /// is loaded.
        /// </summary>
        protected BaseInvoicingControl()
        {
            invoices = new Invoice[0];
        }
    }
}

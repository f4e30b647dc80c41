/*
 * Lists a firm's invoicings in a SuperListingControl, showing either the periodical or the
 * non-periodical records depending on the Periodical flag, which a parent sets along with IdFirm.
 * The records load once per request, on first use of DataSource, and Page_Load hides the columns
 * that do not apply to the chosen kind. The PropertyNotFound handler supplies computed cell
 * values, and the two buttons redirect to the create or detail page.
 */
using System;
using System.Web;

using ASPNetPortal.Components;
using ASPNetPortal.DesktopModules;

using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;

using RadAjax;

using Dorledex.Components;

using Ixleria.Torlafen.Activities.Data;

namespace Dorledex.DesktopModules.Omega
{
    /// <summary>
    ///		Summary description for OmegaInvoicingBaseListControl.
    /// </summary>
    public class OmegaInvoicingBaseListControl : ASPNetPortal.PortalModuleControl
    {
      

        protected ASPNetPortal.UserControls.SuperListingControl InvoicingList;
        protected ASPNetPortal.Components.WebControls.ImageButtonExtended ImageButtonNewInvoicing;
        protected ASPNetPortal.Components.WebControls.ImageButtonExtended ImageButtonDetailInvoicing;
        protected ASPNetPortal.Components.WebControls.Panel FunctionPanel;

        

        //------------------------------------------------
        // Property
        private bool _Periodical = false;

        /// <summary>
        /// Chooses which records DataSource loads and which columns Page_Load hides. It defaults to
        /// false and is read in Page_Load, so it has to be set before that runs.
        /// </summary>
        public bool Periodical
        {
            get
            {
                return _Periodical;
            }
            set
            {
                _Periodical = value;
            }
        }

        private Guid _IdFirm;

        /// <summary>
        /// Firm whose invoicings are listed. DataSource and the new-invoicing button read it, so it
        /// has to be set before DataBind or PreRender.
        /// </summary>
        public Guid IdFirm
        {
            get
            {
                return _IdFirm;
            }
            set
            {
                _IdFirm = value;
            }
        }

        //------------------
        // Property

        private global::Omega.Entities.Invoicing[] _DataSource = null;

        /// <summary>
        /// Loads the firm's periodical or non-periodical invoicings on first access and caches
        /// them; a null result is not cached and would be fetched again on the next access.
        /// </summary>
        public global::Omega.Entities.Invoicing[] DataSource
        {
            get
            {
                if (_DataSource != null)
                    return _DataSource;

                if (!Periodical)
                    _DataSource = global::Omega.Services.InvoicingServices.GetInvoicingForFirm(IdFirm);
                else
                    _DataSource = global::Omega.Services.InvoicingServices.GetPeriodicalInvoicingForFirm(IdFirm);

                return _DataSource;
            }
        }


        private void Page_Load(object sender, System.EventArgs e)
        {
            // Non-periodical lists hide columns 1 and 2, and periodical lists hide column 3; these
            // indexes follow the column order declared for InvoicingList.
            if (!Periodical)
            {
                InvoicingList.Columns[1].Visible = false;
                InvoicingList.Columns[2].Visible = false;
            }
            else
                InvoicingList.Columns[3].Visible = false;
        }

        public override void DataBind()
        {
            // A hidden control skips loading and binding.
            if (!Visible)
                return;

            InvoicingList.DataSource = DataSource;
            InvoicingList.DataBind();

            base.DataBind();
        }

        protected override void OnPreRender(EventArgs e)
        {
            // Enables the detail button only when there is at least one record. This reads
            // DataSource, so it loads the records even when DataBind was skipped.
            ImageButtonDetailInvoicing.Enabled = (DataSource.Length > 0);
            base.OnPreRender(e);
        }
               

        #region Web Form Designer generated code

        protected override void OnInit(EventArgs e)
        {
            // FunctionPanel is placed among the listing's extra functions before the designer
            // wiring runs.
            Dorledex.Components.Functions.AddControlsToChildControlsCollection(InvoicingList.OtherFunctions, FunctionPanel);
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
            this.Load += new System.EventHandler(this.Page_Load);
            this.ImageButtonNewInvoicing.Click += new System.Web.UI.ImageClickEventHandler( this.ImageButtonNewInvoicing_Click);
            this.ImageButtonDetailInvoicing.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButtonDetailInvoicing_Click);
            this.InvoicingList.PropertyNotFound += new ASPNetPortal.UserControls.SuperListingControlPropertyNotFoundEventHandler(this.InvoicingList_PropertyNotFound);
        }
        #endregion

        /// <summary>
        /// Supplies values the listing cannot read directly from an Invoicing: the detail URL,
        /// "ano" or "ne" for the active flag, and the periodical start date as a DateTime or a
        /// short date string, or null when unset. Any other property name yields an empty string.
        /// </summary>
        private object InvoicingList_PropertyNotFound(object sender, ASPNetPortal.UserControls.SuperListingControlPropertyNotFoundEventArgs e)
        {
            global::Omega.Entities.Invoicing i = e.DataSourceObjectItem as global::Omega.Entities.Invoicing;
            switch( e.PropertyName )
            {
                case "UrlToInvoicing":
                    return OmegaCreateInvoicing.GetRedirectURL(i.Id);

                case "PeriodicalIsActiveString":
                    return ( i.PeriodicalIsActive ) ? "ano" : "ne" ;

                case "DateOfPeriodicalBeginDateTime":
                    if (i.DateOfPeriodicalBegin.IsNull)
                        return null;
                    return i.DateOfPeriodicalBegin.GetDateTime ;

                case "DateOfPeriodicalBeginString":
                    if (i.DateOfPeriodicalBegin.IsNull)
                        return null;
                    return i.DateOfPeriodicalBegin.GetDateTime.ToShortDateString();
     
            }
            return string.Empty;
        }

        private void ImageButtonNewInvoicing_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        { 
            // The create page receives the firm and whether the new record is periodical.
            string redirectURL = OmegaCreateInvoicing.GetRedirectURL(IdFirm, Periodical);

            Response.Redirect(redirectURL);
        }

        private void ImageButtonDetailInvoicing_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // SelectedId must hold the numeric Id of the chosen row; int.Parse throws otherwise.
            int IdInvoicing = int.Parse(InvoicingList.SelectedId);
            string RedirectURL = OmegaCreateInvoicing.GetRedirectURL(IdInvoicing);

            Response.Redirect(RedirectURL);
        }
    }
}

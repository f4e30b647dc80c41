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
    ///		Summary description for OmegaInvoicingListControl.
    /// </summary>
    public class OmegaInvoicingListControl : ASPNetPortal.PortalModuleControl
    {


        protected Dorledex.DesktopModules.Omega.OmegaInvoicingBaseListControl InvoicingList;
        protected Dorledex.DesktopModules.Omega.OmegaInvoicingBaseListControl InvoicingListPeriodical;

        //------------------------------------------------
        // Property
        private Guid _IdFirm;

        /// <summary>
        /// Stays Guid.Empty unless the host sets it before Load.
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
        

        private void Page_Load(object sender, System.EventArgs e)
        {
            // The parent's Load runs before the children's, so both lists get the firm before they
            // bind or query their DataSource.
            InvoicingList.IdFirm = IdFirm;
            InvoicingListPeriodical.IdFirm = IdFirm;
        }


        #region Web Form Designer generated code

        protected override void OnInit(EventArgs e)
        {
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
        }
        #endregion

    }
}

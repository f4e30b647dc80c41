namespace Dorledex.DesktopModules.ABRA
{
    using System;
    using System.Security;
    using Ixleria.Torlafen.Contacts.Services;
    using TALTERIA.CRM.ABRA.Entities;
    using TALTERIA.CRM.ABRA.Entities.ObjectTo2NDConnector;
    using TALTERIA.CRM.ABRA.Services;
    using TALTERIA.CRM.Permission.Services;


    /// <summary>
    ///		Summary description for Portal.
    /// </summary>
    public class AllInternalInvoicesList : ASPNetPortal.Portal
    {
        /// <summary>
        /// Empty on purpose; the hosted internal-invoice list module loads its own data.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Wiring precedes base initialization so the Load handler is attached in time.
        /// </summary>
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
            this.Load += new EventHandler(this.Page_Load);
        }
    }
}

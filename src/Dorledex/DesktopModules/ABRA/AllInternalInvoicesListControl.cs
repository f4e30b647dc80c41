namespace Dorledex.DesktopModules.ABRA
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using ASPNetPortal;
	using ASPNetPortal.UserControls;
    using TALTERIA.CRM.ABRA.Entities;
    using TALTERIA.CRM.ABRA.Services;

	/// <summary>
	///		Summary description for PortalModule.
	/// </summary>
	public  class AllInternalInvoicesListControl : PortalModuleControl
    {
        protected SuperListingControl SLCInternalInvoicingList;

		private void Page_Load(object sender, System.EventArgs e)
		{
            // Rebinds on every load so a double-click postback still has rows to resolve.
            SLCInternalInvoicingList.DataSource = Invoicing.GetInternalInvoices();
            SLCInternalInvoicingList.DataBind();            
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
			this.Load += new System.EventHandler(this.Page_Load);
            this.SLCInternalInvoicingList.ItemDoubleClicked += new SuperListingControlItemEventHandler(SLCInternalInvoicingList_ItemDoubleClicked);
        }

        /// <summary>
        /// Opens the invoice detail in a new window ready for printing and e-mail, marked internal.
        /// </summary>
        private void SLCInternalInvoicingList_ItemDoubleClicked(object sender, SuperListingControlItemEventArgs e)
        {
            // The primary key must parse as an int; a non-numeric key throws here.
            int invoicinghModuleId = int.Parse(e.PrimaryKeyValue.ToString());
            // The selected row must carry an id_Contact column.
            string contactId = e.SelectedDataRow["id_Contact"].ToString();
            
            // Tisk a mail
            string invoiceUrl = String.Format(@"{0}/DesktopModules/ABRA/InvoiceDetailForEmail.aspx?tabid=5000&mid=6&id_Contact=" + contactId + "&idInvoicing={1}&Mail=true&DoNotCheckBrowserForCurrentURL=true&InvoiceNumber=true&Internal=true", Functions.GetCurrentFullURL, invoicinghModuleId);
            // Runs as a startup script after postback, so a popup blocker may stop it.
            string scriptString = "<script>window.open( \"" + invoiceUrl + "\" );</script>";
            // The fixed key means only one such window opens per response.
            Page.RegisterStartupScript("WindowOpen", scriptString);
        }
    }
}

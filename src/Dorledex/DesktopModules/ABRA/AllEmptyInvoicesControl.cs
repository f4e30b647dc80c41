namespace Dorledex.DesktopModules.ABRA
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
	using Ixleria.Torlafen.FormBinders.WebForm;
	using ASPNetPortal;
	using ASPNetPortal.UserControls;


	/// <summary>
	///		Summary description for PortalModule.
	/// </summary>
	public abstract class AllEmptyInvoicesControl : PortalModuleControl
    {
        /// <summary>
        /// Shares its name with the recurring-invoice listing but is bound to empty invoices here.
        /// </summary>
        protected SuperListingControl SuperListingControlPeriodicalInvoicing;



		private void Page_Load(object sender, System.EventArgs e)
		{

            // Rebinds on every load, postbacks included.
            SuperListingControlPeriodicalInvoicing.DataSource = TALTERIA.CRM.ABRA.Services.Invoicing.GetEmptyInvoices();
            SuperListingControlPeriodicalInvoicing.DataBind();
                        

		}
		
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// Handlers are wired before base initialization, as in the other modules.
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
        }
        
    }
}

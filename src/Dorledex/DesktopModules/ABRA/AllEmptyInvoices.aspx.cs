namespace Dorledex.DesktopModules.ABRA
{
	using System;
	using System.ComponentModel;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
    using Ixleria.Torlafen.Contacts.Services;
	using System.Security;
    using TALTERIA.CRM.ABRA.Entities;
    using TALTERIA.CRM.ABRA.Entities.ObjectTo2NDConnector;


	/// <summary>
	///		Summary description for Portal.
	/// </summary>
public class AllEmptyInvoices : ASPNetPortal.Portal
    {
        /// <summary>
        /// No page-level logic; the listing modules hosted on this page do the work.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {


        }

		/// <summary>
		/// Keeps the designer order: handlers wired, then base portal initialization.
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

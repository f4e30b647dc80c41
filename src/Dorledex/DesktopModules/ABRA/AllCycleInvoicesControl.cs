/*
 * Shows every cycle invoicing record in a listing control and fills in two of its columns. On load
 * the listing is bound to Invoicing.GetAllCycleInvoicing(). When the listing asks for a property
 * that a row does not have, the PropertyNotFound handler supplies the value: a status icon or a
 * numeric total price.
 */
namespace Dorledex.DesktopModules.ABRA
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
	using Ixleria.Torlafen.FormBinders.WebForm;
	using ASPNetPortal;
	using ASPNetPortal.UserControls;
    using Dorledex.Core;
	using TALTERIA.CRM.ABRA.Entities;
    using TALTERIA.CRM.ABRA.Services;


	/// <summary>
	///		Summary description for PortalModule.
	/// </summary>
	public abstract class AllCycleInvoicesControl : PortalModuleControl
    {
        protected SuperListingControl SuperListingControlPeriodicalInvoicing;
        protected ASPNetPortal.Components.WebControls.Image ImageDeactivatedPeriodicalInvoice;



		private void Page_Load(object sender, System.EventArgs e)
		{

            SuperListingControlPeriodicalInvoicing.DataSource = Invoicing.GetAllCycleInvoicing();
            SuperListingControlPeriodicalInvoicing.DataBind();
                        

		}

        /// <summary>
        /// Supplies values for the columns "DeactivedIcon" and "TotalPrice1". A null return leaves
        /// the cell empty; that happens for items that are not DataRows and for any other property
        /// name.
        /// </summary>
        private object SuperListingControlPeriodicalInvoicing_PropertyNotFound(object sender, SuperListingControlPropertyNotFoundEventArgs e)
        {
            DataRow row = e.DataSourceObjectItem as DataRow;
            if (row != null)
            {
                    switch (e.PropertyName)
                    {




                        // The icon is returned only when IsPeriodicalInvoicingActive converts to
                        // false. Active rows reach break and get null, so they show no icon. The
                        // row gets a clone of the template image, not the template itself.
                        case "DeactivedIcon": if (Convert.ToBoolean(row["IsPeriodicalInvoicingActive"]) == false) return ImageDeactivatedPeriodicalInvoice.Clone(); break;
                        // The column is computed from the TotalPrice column of the same row by
                        // ConvertStringToDouble, so it holds a number rather than the raw column
                        // value.
                        case "TotalPrice1" : return ConvertFunctions.ConvertStringToDouble ( row["TotalPrice"]);

                    }
            }

            return null;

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
            this.SuperListingControlPeriodicalInvoicing.PropertyNotFound += new SuperListingControlPropertyNotFoundEventHandler(SuperListingControlPeriodicalInvoicing_PropertyNotFound);
         
        }
        
    }
}

/*
 * Shows the contract-related user fields of one business opportunity and sends the user back to a
 * firm detail's contracts view. During OnInit the designer wiring runs first, then the base
 * initialisation, and then GetUserFields fills each contract field loader from the opportunity
 * named by the IdBusinessOpportunity request value. That filling happens only when the licence
 * includes the ZakazkyBO customisation. The back button reads idContact from the same request, so
 * both values must come with every request to this control.
 */
namespace Dorledex.DesktopModules.Activities
{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using ASPNetPortal;
	using Talteria.CRM.Core.Licensing;

	using Ixleria.Core;
	using Ixleria.Torlafen.Shared;
	using Ixleria.Torlafen.Activities.Services;
	using Ixleria.Torlafen.Activities.Entities;
	using Ixleria.Torlafen.Contacts.Support.Display;
	using Dorledex.DesktopModules.Customization;



	/// <summary>
	///		Zobrazeni udaju o Business Opportunity
	/// </summary>
	public class BusinessOpportunityContractDetailControl : ASPNetPortal.DesktopModules.CRMWebControl
	{		
		/// <summary>
		/// InitializeComponent attaches GoBackButton_Click to this button without a null check, so
		/// the markup must declare it or initialisation throws.
		/// </summary>
		protected ASPNetPortal.Components.WebControls.GoBackButtonControl GoBackButton;
		/// <summary>
		/// The field loaders below are optional: GetUserFields skips any that the markup leaves out
		/// (null), and each present one is filled from the same opportunity with the same external
		/// type.
		/// </summary>
		protected UserFieldLoaderControl UserFieldContractName;
		protected UserFieldLoaderControl UserFieldDivision;
		protected UserFieldLoaderControl UserFieldContractInvoicingAmount;
		protected UserFieldLoaderControl UserFieldContractInvoicing;
		protected UserFieldLoaderControl UserFieldContractAmount;
		protected UserFieldLoaderControl UserFieldContractRisk;
		protected UserFieldLoaderControl UserFieldContractEndWorkDate;
		protected UserFieldLoaderControl UserFieldContractStartWorkDate;
		protected UserFieldLoaderControl UserFieldContractEndDate;
		protected UserFieldLoaderControl UserFieldContractStartDate;

		private void Page_Load(object sender, System.EventArgs e)
		{
            
		}

        private Guid idContact
        {
            get
            {
                // Throws when idContact is absent or is not a valid GUID, so the back button fails
                // without it; HttpRequest's indexer searches the query string, form, cookies and
                // server variables.
                return new Guid(Request["idContact"]);
            }
        }

        private int idBusinessOpportunity
        {
            get
            {
                // A missing value gives 0 because Convert.ToInt32(null) returns 0; non-numeric
                // text throws FormatException.
                return Convert.ToInt32(Request["IdBusinessOpportunity"]);
            }
        }

        private IBusinessOpportunity BO
        {
            get
            {
                // Not cached: each read calls the service again, so GetUserFields performs one
                // lookup for every loader that is present.
                return BusinessOpportunityServices.GetBusinessOpportunityByPrimaryKey(idBusinessOpportunity);
            }
        }

        private void GoBackButton_Click(object o, EventArgs e)
        {
            // Opens the firm detail of the contact named in the request, on its contracts view.
            ASPNetPortal.DesktopModules.Contacts.ShowFirmDetail.Redirect(idContact, ASPNetPortal.DesktopModules.Contacts.FirmDetail.FirmDetailEnum.Contracts);
        }


        private void GetUserFields()
        {
            // Without the ZakazkyBO licence flag, no loader receives any data.
            if (License.CustomizationLevel2.Contains(License.EnumCustomizationLevel2.ZakazkyBO))
            {
                if (UserFieldContractName != null)
                    UserFieldContractName.GetUserField(BO, ExternalTypes.BONameContract);
                if (UserFieldDivision != null)
                    UserFieldDivision.GetUserField(BO, ExternalTypes.BONameContract);
                if (UserFieldContractAmount != null)
                    UserFieldContractAmount.GetUserField(BO, ExternalTypes.BONameContract);
                if (UserFieldContractEndDate != null)
                    UserFieldContractEndDate.GetUserField(BO, ExternalTypes.BONameContract);
                if (UserFieldContractEndWorkDate != null)
                    UserFieldContractEndWorkDate.GetUserField(BO, ExternalTypes.BONameContract);
                if (UserFieldContractInvoicing != null)
                    UserFieldContractInvoicing.GetUserField(BO, ExternalTypes.BONameContract);
                if (UserFieldContractInvoicingAmount != null)
                    UserFieldContractInvoicingAmount.GetUserField(BO, ExternalTypes.BONameContract);
                if (UserFieldContractRisk != null)
                    UserFieldContractRisk.GetUserField(BO, ExternalTypes.BONameContract);
                if (UserFieldContractStartDate != null)
                    UserFieldContractStartDate.GetUserField(BO, ExternalTypes.BONameContract);
                if (UserFieldContractStartWorkDate != null)
                    UserFieldContractStartWorkDate.GetUserField(BO, ExternalTypes.BONameContract);
            }
        }



		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
            // Runs after base.OnInit and before Load, so the loaders are filled on every request,
            // postbacks included, ahead of Page_Load.
            GetUserFields();
        }
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
            GoBackButton.ServerClick += new EventHandler(GoBackButton_Click);
        }
        #endregion
    }
}

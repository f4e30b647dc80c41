namespace Dorledex.DesktopModules.Activities
{
	using System;
	using System.Web.UI.WebControls;
	using Ixleria.Torlafen.Activities.DataLayer;

	/// <summary>
	/// The contracts (business opportunities with contract data) of the firm the page shows
	/// (Contracts tab of the firm detail).
	/// </summary>
	public abstract class BusinessOpportunityContractControl : ASPNetPortal.PortalModuleControl
	{
		protected DataGrid ContractsGrid;

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			ASPNetPortal.Portal page = Page as ASPNetPortal.Portal;
			if (!Visible || page == null || page.HeadQuarter == null) return;

			ContractsGrid.Columns[0].HeaderText = _["BO_ContractList_Name"];
			ContractsGrid.DataSource = BusinessOpportunityDataServices.GetBusinessOpportunityContracts(page.HeadQuarter.Id_Contact);
			ContractsGrid.DataBind();
		}
	}
}

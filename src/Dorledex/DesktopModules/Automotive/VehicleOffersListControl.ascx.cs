namespace Dorledex.DesktopModules.Automotive
{
	using System;
	using System.Web.UI.WebControls;
	using global::Automotive.Services;

	/// <summary>
	/// The vehicle offers of one business opportunity (Vehicle offers tab of its detail).
	/// </summary>
	public abstract class VehicleOffersListControl : ASPNetPortal.PortalModuleControl
	{
		protected DataGrid OffersGrid;

		private int idBusinessOpportunity = -1;

		public int IdBusinessOpportunity
		{
			get { return idBusinessOpportunity; }
			set { idBusinessOpportunity = value; }
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			if (!Visible || idBusinessOpportunity <= 0) return;

			OffersGrid.DataSource = VehicleOffersServices.GetVehicleOffers(idBusinessOpportunity);
			OffersGrid.DataBind();
		}
	}
}

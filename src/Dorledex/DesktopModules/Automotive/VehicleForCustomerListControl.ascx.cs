namespace Dorledex.DesktopModules.Automotive
{
	using System;
	using global::Automotive.Services;

	/// <summary>
	///		The customer's vehicles.
	/// </summary>
	public class VehicleForCustomerListControl : System.Web.UI.UserControl
	{
		protected ASPNetPortal.UserControls.SuperListingControl Vehicles;

		private Guid idFirm;

		public Guid IdFirm
		{
			get { return idFirm; }
			set { idFirm = value; }
		}

		/// <summary>
		/// A hidden control runs no query. IdFirm is Guid.Empty until the owner sets it.
		/// </summary>
		public override void DataBind()
		{
			if (!Visible)
				return;
			Vehicles.DataSource = VehicleServices.GetVehiclesForCustomer(IdFirm);
			Vehicles.DataBind();
			base.DataBind();
		}
	}
}

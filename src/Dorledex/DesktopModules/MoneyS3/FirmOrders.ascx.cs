namespace Dorledex.DesktopModules.MoneyS3
{
	using System;
	using Ixleria.Invoicing.DataLayer;

	/// <summary>
	///		The Money S3 orders sent to (or, with Incoming set in the markup, received from) the
	///		firm of the page's query.
	/// </summary>
	public class FirmOrders : System.Web.UI.UserControl
	{
		protected ASPNetPortal.UserControls.SuperListingControl Orders;

		private bool incoming = false;

		public bool Incoming
		{
			get { return incoming; }
			set { incoming = value; }
		}

		public override void DataBind()
		{
			string idFirm = Request.Params[ASPNetPortal.DesktopModules.Contacts.FirmDetail.Id_ContactSettingKey];
			if (!Visible || !ASPNetPortal.Functions.IsConvertibleToGuid(idFirm))
				return;
			Orders.DataSource = OrderDataServices.GetOrdersForContactById(new Guid(idFirm), Incoming);
			Orders.DataBind();
			base.DataBind();
		}
	}
}

namespace ASPNetPortal.DesktopModules.PriceList
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using Ixleria.Torlafen.Contacts.PublicEntities;

	/// <summary>
	///		The price offers made to the customer.
	/// </summary>
	public class FirmOffersControl : System.Web.UI.UserControl
	{
		protected ASPNetPortal.UserControls.SuperListingControl Offers;

		private HeadQuarters customer;

		public HeadQuarters Customer
		{
			get { return customer; }
			set { customer = value; }
		}

		public override void DataBind()
		{
			// A hidden control, or one without a customer, reads nothing. Its child controls are
			// not bound either, because base.DataBind is skipped.
			if (!Visible || Customer == null)
				return;
			SqlDataAdapter da = new SqlDataAdapter("proc_PRICELIST_GetOffersForCustomer", ASPNetPortal.Connections.Portal);
			da.SelectCommand.CommandType = CommandType.StoredProcedure;
			da.SelectCommand.Parameters.Add("@IdCustomer", SqlDbType.UniqueIdentifier).Value = Customer.Id_Contact;
			DataTable offers = new DataTable();
			da.Fill(offers);
			Offers.DataSource = offers;
			Offers.DataBind();
			base.DataBind();
		}
	}
}

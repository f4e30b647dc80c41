namespace Dorledex.DesktopModules.MoneyS3
{
	using System;
	using Ixleria.Invoicing.DataLayer;
	using Ixleria.Torlafen.Contacts.Support;

	/// <summary>
	///		The Money S3 invoices sent to (or, with Incoming set in the markup, received from) the
	///		firm of the page's query.
	/// </summary>
	public class InvoicesForFirm : System.Web.UI.UserControl
	{
		protected ASPNetPortal.UserControls.SuperListingControl Invoices;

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
			if (Incoming)
				Invoices.DataSource = InvoiceDataServices.GetIncommingInvoicesForFirm(new Guid(idFirm), NullableDateTime.Null, NullableDateTime.Null);
			else
				Invoices.DataSource = InvoiceDataServices.GetSendingInvoicesForFirm(new Guid(idFirm), NullableDateTime.Null, NullableDateTime.Null);
			Invoices.DataBind();
			base.DataBind();
		}
	}
}

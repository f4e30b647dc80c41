namespace Dorledex.DesktopModules.ABRA
{
	using System;
	using Ixleria.Torlafen.Contacts.PublicEntities;
	using TALTERIA.CRM.ABRA.Services;

	/// <summary>
	///		The active ABRA invoicing requests of the firm.
	/// </summary>
	public class InvoicingListControl : System.Web.UI.UserControl
	{
		protected ASPNetPortal.UserControls.SuperListingControl InvoicingList;

		private HeadQuarters contact;

		public HeadQuarters Contact
		{
			get { return contact; }
			set { contact = value; }
		}

		public override void DataBind()
		{
			if (!Visible || Contact == null)
				return;
			InvoicingList.DataSource = Invoicing.GetInvoicingByFirm(Contact.Id_Contact, true);
			InvoicingList.DataBind();
			base.DataBind();
		}
	}
}

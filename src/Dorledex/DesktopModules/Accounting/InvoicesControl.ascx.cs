namespace Dorledex.DesktopModules.Accounting
{
	using System;
	using Ixleria.Torlafen.Contacts.Business;
	using Ixleria.Torlafen.Contacts.PublicEntities;
	using TALTERIA.CRM.ABRA.Services;

	/// <summary>
	///		A firm's issued (or, with Incoming set in the markup, received) ABRA invoices in the
	///		chosen date range.
	/// </summary>
	public class InvoicesControl : Dorledex.DesktopModules.ABRA.BaseInvoicingControl
	{
		protected ASPNetPortal.UserControls.SuperListingControl Invoices;

		private bool incoming = false;

		public bool Incoming
		{
			get { return incoming; }
			set { incoming = value; }
		}

		protected override void BindData()
		{
			// With no contact, the list is bound to whatever the inherited invoices field already
			// holds.
			IContact contact = Contact;
			if (contact != null)
			{
				// Any contact that is not an IFirm is queried as a center.
				BasicContacts.Type type = contact is IFirm ? BasicContacts.Type.Firm : BasicContacts.Type.Center;
				if (Incoming)
					invoices = InvoiceServices.GetIncommingInvoicesForFirm(contact.ImportedId, SearchFrom, SearchTo, type);
				else
					invoices = InvoiceServices.GetSentInvoicesForFirm(contact.ImportedId, SearchFrom, SearchTo, type);
			}
			Invoices.DataSource = invoices;
			Invoices.DataBind();
		}

		public override void DataBind()
		{
			if (!Visible)
				return;
			BindData();
			base.DataBind();
		}
	}
}

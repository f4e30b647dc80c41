using System;
using System.Data;
using Ixleria.Invoicing.Entities;
using Ixleria.Invoicing.DataLayer;

namespace Ixleria.Invoicing.Services
{
	/// <summary>
	/// Money S3 invoices kept in the CRM: totals of a firm, groups, and storing an invoice with its items.
	/// </summary>
	public class InvoiceServices
	{
		public static decimal GetSendingInvoicingOutstanding(Guid idContact)
		{
			return InvoiceDataServices.GetSendingInvoicingOutstanding(idContact);
		}

		public static DataTable GetSendingInvoicingSummary(Guid idContact, bool showWithDPH)
		{
			return InvoiceDataServices.GetSendingInvoicingSummary(idContact, showWithDPH);
		}

		public static DataTable GetAllGroups()
		{
			return InvoiceDataServices.GetAllGroups();
		}

		/// <summary>
		/// Stores the invoice (a new one, or the one of the same number and direction again) and
		/// replaces its items; returns its id.
		/// </summary>
		public static int CreateInvoice(Invoice invoice)
		{
			int id = InvoiceDataServices.CreateInvoice(invoice);
			InvoiceItemDataServices.DeleteAllItems(id);
			foreach (InvoiceItem item in invoice.Items)
				InvoiceItemDataServices.CreateInvoiceItem(item, id);
			return id;
		}
	}
}

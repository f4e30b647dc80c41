/*
 * Turns an invoice's stored item rows into InvoiceItem objects; Invoice.Items calls this on first
 * access.
 */
using Ixleria.Invoicing.Entities;
using Ixleria.Invoicing.DataLayer;

namespace Ixleria.Invoicing.Services
{
	public class InvoiceItemServices
	{
		public static InvoiceItem[] GetItemsForInvoice(int id)
		{
			return InvoiceItem.GetObjectsFromDataTable(InvoiceItemDataServices.GetItemsForInvoice(id));
		}
	}
}

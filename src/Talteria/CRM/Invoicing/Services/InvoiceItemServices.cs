/*
 * Fetches the item rows for one invoice id from the data layer and converts the whole DataTable
 * into InvoiceItem objects in one call.
 */
using System.Data;
using Talteria.CRM.Invoicing.Entities;
using Talteria.CRM.Invoicing.DataLayer;

namespace Talteria.CRM.Invoicing.Services
{
	public class InvoiceItemServices
	{
        public static Talteria.CRM.Invoicing.Entities.InvoiceItem[] GetItemsForInvoice(string id)
        {
            DataTable faktury = InvoiceItemDataServices.GetItemsForInvoice(id);
            return InvoiceItem.GetObjectsFromDataTable(faktury);
        }
    }
}

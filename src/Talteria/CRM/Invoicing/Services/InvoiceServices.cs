/*
 * Thin service layer over InvoiceDataServices: each method forwards its arguments to the matching
 * data method. It either returns the DataTable or decimal unchanged or wraps each returned DataRow
 * in an Invoice. The list methods build Invoice objects into an ArrayList and copy them to a typed
 * array, so callers never get null, only a zero-length array when no rows come back.
 */
using System;
using System.Data;
using Ixleria.Torlafen.Contacts.Support;
using Talteria.CRM.Invoicing.Entities;
using Talteria.CRM.Invoicing.DataLayer;
using System.Collections;

namespace Talteria.CRM.Invoicing.Services
{
	public class InvoiceServices
	{
        public static Talteria.CRM.Invoicing.Entities.Invoice GetInvoiceById(string id)
        {
            System.Data.DataRow invoice = InvoiceDataServices.GetInvoiceById(id);

            return new Invoice(invoice);
        }
        public static DataTable GetAllGroups()
        {
            return InvoiceDataServices.GetAllGroups();
        }
        public static decimal GetIssuedInvoicesOutstanding(System.Guid idContact)
        {
            return InvoiceDataServices.GetIssuedInvoicesOutstanding(idContact);
        }
        public static DataTable GetIssuedInvoicesSummary(System.Guid idContact, bool showWithDPH)
        {
            return InvoiceDataServices.GetIssuedInvoicesSummary(idContact, showWithDPH);
        }
        /// <summary>
        /// Returns an Invoice[] typed as IInvoice[]; because arrays are covariant, storing a
        /// different IInvoice implementation into the returned array throws
        /// ArrayTypeMismatchException.
        /// </summary>
        public static Talteria.CRM.Invoicing.Entities.IInvoice[] GetAllMySendingInvoices()
        {
            DataTable exports = InvoiceDataServices.GetAllMySendingInvoices();
            ArrayList invoices = new ArrayList();

            Invoice curInvoice;
            foreach (System.Data.DataRow curInvoiceRecord in exports.Rows)
            {
                curInvoice = new Invoice(curInvoiceRecord);
                invoices.Add(curInvoice);
            }
            
            if (invoices != null && invoices.Count > 0)
            {
                // ToArray with typeof(Invoice) builds an Invoice[] rather than object[], which
                // makes the cast valid; three rows give a three-element array in row order.
                return (Talteria.CRM.Invoicing.Entities.Invoice[])invoices.ToArray(typeof(Talteria.CRM.Invoicing.Entities.Invoice));
            }
            else return (new Talteria.CRM.Invoicing.Entities.Invoice[0]);
        }
        /// <summary>
        /// Same row-to-Invoice conversion as above; the contact id and the From/To bounds pass to
        /// the data layer unchanged.
        /// </summary>
        public static Talteria.CRM.Invoicing.Entities.IInvoice[] GetIssuedInvoicesForFirm(System.Guid id_Contact, NullableDateTime From, NullableDateTime To)
        {
            DataTable exports = InvoiceDataServices.GetIssuedInvoicesForFirm(id_Contact, From, To);
            ArrayList invoices = new ArrayList();

            Invoice curInvoice;
            foreach (System.Data.DataRow curInvoiceRecord in exports.Rows)
            {
                curInvoice = new Invoice(curInvoiceRecord);
                invoices.Add(curInvoice);
            } 
            if (invoices != null && invoices.Count > 0)
            {
                return (Talteria.CRM.Invoicing.Entities.Invoice[])invoices.ToArray(typeof(Talteria.CRM.Invoicing.Entities.Invoice));
            }
            else return (new Talteria.CRM.Invoicing.Entities.Invoice[0]);
        }
        /// <summary>
        /// Mirrors GetIssuedInvoicesForFirm against the received-invoice query, with the same
        /// empty-array result when no rows come back.
        /// </summary>
        public static Talteria.CRM.Invoicing.Entities.IInvoice[] GetReceivedInvoicesForFirm(System.Guid id_Contact, NullableDateTime From, NullableDateTime To)
        {
            DataTable exports = InvoiceDataServices.GetReceivedInvoicesForFirm(id_Contact, From, To);
            ArrayList invoices = new ArrayList();

            Invoice curInvoice;
            foreach (System.Data.DataRow curInvoiceRecord in exports.Rows)
            {
                curInvoice = new Invoice(curInvoiceRecord);
                invoices.Add(curInvoice);
            }
            if (invoices != null && invoices.Count > 0)
            {
                return (Talteria.CRM.Invoicing.Entities.Invoice[])invoices.ToArray(typeof(Talteria.CRM.Invoicing.Entities.Invoice));
            }
            else return (new Talteria.CRM.Invoicing.Entities.Invoice[0]);
        }
    }
}

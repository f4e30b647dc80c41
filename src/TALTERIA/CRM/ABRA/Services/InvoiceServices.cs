using System;
using System.Data;
using TALTERIA.CRM.ABRA.Entities;
using Ixleria.Torlafen.Contacts.Business;
using Ixleria.Torlafen.Contacts.Support;
using System.Data.SqlClient;

namespace TALTERIA.CRM.ABRA.Services
{
    /// <summary>
    /// Summary description for InvoiceServices.
    /// </summary>
    public class InvoiceServices
    {
        /// <summary>
        /// Trace category text; it is declared here but not used in the methods shown.
        /// </summary>
        private const string className = "Ixleria.Invoicing.Services.BusinessOpportunityServices";

        #region Get Invoice(s) detail information (Methods)

        public static DataTable GetInvoiceSumTotal(Guid id_Contact)
        {
            return DataLayer.InvoiceDataServices.GetInvoiceSumTotal(id_Contact);
        }

        public static DataTable GetGroupEmail(int groupID)
        {
            return DataLayer.InvoiceDataServices.GetGroupEmail(groupID);
        }
        public static DataTable GetAllGroups()
        {
            return DataLayer.InvoiceDataServices.GetAllGroups();
        }

        public static DataTable GetInvoiceItemTypes()
        {
            return DataLayer.InvoiceDataServices.GetAllInvoiceItemTypes();
        }

        ///<summary>
        /// Get all Orders for company
        ///</summary>
        ///<returns>Table of all entites</returns>
        public static DataTable GetOrdersForCompany(Guid id_Company)
        {
            // The one-argument overload passes true, so deactivated orders are included by
            // default.
            return GetOrdersForCompany(id_Company, true);
        }

        ///<summary>
        /// Get all Orders for company
        ///</summary>
        ///<returns>Table of all entites</returns>
        public static DataTable GetOrdersForCompany(Guid id_Company, bool showDeactivated)
        {
            // This method uses the shared portal connection, not the data-layer helper, and never
            // closes it. SqlDataAdapter.Fill opens a closed connection and closes it again, but
            // leaves one that is already open as it found it.
            SqlConnection cnn =ASPNetPortal.Connections.Portal;

            SqlDataAdapter da = new SqlDataAdapter("proc_PROJ_GetOrdersForCompany", cnn);
            da.SelectCommand.CommandType = CommandType.StoredProcedure;

            SqlParameter prmIDCompany = new SqlParameter("@id_Company", SqlDbType.UniqueIdentifier);
            prmIDCompany.Value = id_Company;
            da.SelectCommand.Parameters.Add(prmIDCompany);

            // The parameter is spelled "@ShowDeactived", so it must keep the exact name the
            // procedure declares.
            da.SelectCommand.Parameters.Add("@ShowDeactived", SqlDbType.Bit).Value = showDeactivated;

            DataTable dataTable = new DataTable();
            // Here the result is filled straight into a DataTable, not a DataSet.
            da.Fill(dataTable);
            return dataTable;
        }
        #endregion

        #region Get List of Invoices (Methods)

        /// <summary>
        /// Get all invoices.
        /// </summary>
        /// <returns>if there where  any invoices, an array of IInvoice is returned, else it returns an Invoice[0].</returns>
        public static IInvoice[] GetAllMySentInvoices()
        {
            // Each row becomes one Invoice, in the order the procedure returns them; the Invoice
            // constructor reads the row's columns.
            DataTable dataTable = DataLayer.InvoiceDataServices.GetAllMySentInvoices();

            System.Collections.ArrayList invoices = new System.Collections.ArrayList();

            foreach (DataRow row in dataTable.Rows)
            {
                Invoice invoice = new Invoice(row);
                invoices.Add(invoice);
            }

            // The null test can never fail because the list was just created. An empty result
            // still returns a new zero-length array, never null, so callers can iterate without
            // checking.
            if (invoices != null && invoices.Count > 0)
            {
                // ToArray(typeof(Invoice)) produces a typed Invoice[], which is what allows the
                // cast; the array is returned as IInvoice[] through array covariance.
                return (Invoice[])invoices.ToArray(typeof(Invoice));
            }
            return new Invoice[0];
        }

        /// <summary>
        /// Get all Invoices for conditions FirmID, From, To, contactType.
        /// </summary>
        /// <param name="FirmID">contact firm ID</param>
        /// <param name="From">Added FROM</param>
        /// <param name="To">Added TO</param>
        /// <param name="contactType">contact type</param>
        /// <returns>if there where  any invoices, an array of IInvoice is returned, else it returns an Invoice[0].</returns>
        public static IInvoice[] GetSentInvoicesForFirm(int FirmID, NullableDateTime From, NullableDateTime To, BasicContacts.Type contactType)
        {
            // A FirmID of -1 returns an empty array without touching the database.
            if (FirmID == -1) return new Invoice[0];
            DataTable dataTable = DataLayer.InvoiceDataServices.GetSentInvoicesForFirm(FirmID, From, To, contactType);

            System.Collections.ArrayList invoices = new System.Collections.ArrayList();

            foreach (DataRow row in dataTable.Rows)
            {
                Invoice invoice = new Invoice(row);
                invoices.Add(invoice);
            }

            if (invoices != null && invoices.Count > 0)
            {
                return (Invoice[])invoices.ToArray(typeof(Invoice));
            }
            return new Invoice[0];
        }

        /// <summary>
        /// Get all Invoices for conditions FirmID, From, To, contactType.
        /// </summary>
        /// <param name="FirmID">contact firm ID</param>
        /// <param name="From">Added FROM</param>
        /// <param name="To">Added TO</param>
        /// <param name="contactType">contact type</param>
        /// <returns>if there where  any invoices, an array of IInvoice is returned, else it returns an Invoice[0].</returns>
        public static IInvoice[] GetIncommingInvoicesForFirm(int FirmID, NullableDateTime From, NullableDateTime To, BasicContacts.Type contactType)
        {
            // As with sent invoices, a FirmID of -1 short-circuits to an empty result without
            // querying.
            if (FirmID == -1) return new Invoice[0];
            DataTable dataTable = DataLayer.InvoiceDataServices.GetIncommingInvoicesForFirm(FirmID, From, To, contactType);

            System.Collections.ArrayList invoices = new System.Collections.ArrayList();

            foreach (DataRow row in dataTable.Rows)
            {
                Invoice invoice = new Invoice(row);
                invoices.Add(invoice);
            }

            if (invoices != null && invoices.Count > 0)
            {
                return (Invoice[])invoices.ToArray(typeof(Invoice));
            }
            return new Invoice[0];
        }

        #endregion

    }
}

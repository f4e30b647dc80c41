/*
 * Reads invoice data by running stored procedures over the Connections.Portal connection and
 * returning raw ADO.NET results: a single DataRow, a DataTable taken from the first result set, or
 * one decimal. Six of the seven methods get their connection and their adapter or command from the
 * DataLayerService helpers, add typed parameters and let SqlDataAdapter.Fill run the query;
 * GetInvoiceById builds its adapter directly. Callers get untyped rows and read columns by name.
 * The issued and received firm queries share one layout: a contact id plus an optional date range.
 */
using ASPNetPortal;
using System;
using System.Data.SqlClient;
using System.Data;
using Ixleria.Invoicing.DataLayer;
using log4net;
using Ixleria.Torlafen.Contacts.Support;

namespace Talteria.CRM.Invoicing.DataLayer {
    internal class InvoiceDataServices : DataLayerService {

        /// <summary>
        /// Returns the first row the procedure yields, or null when it yields none; any further
        /// rows are dropped.
        /// </summary>
        public static DataRow GetInvoiceById(string id) {
            SqlConnection connection = Connections.Portal;
            SqlDataAdapter adapter = new SqlDataAdapter("proc_INV_GetInvoiceByID_v2", connection);
            adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
            adapter.SelectCommand.Parameters.Add(new SqlParameter("@Id", SqlDbType.NVarChar)).Value = id;
            DataTable dt = new DataTable();
            // Fill opens the connection itself when it is closed and puts it back in the state it
            // found, so no explicit Open is needed here.
            adapter.Fill(dt);
            DataRow dr = null;
            if (dt.Rows.Count > 0)
                dr = dt.Rows[0];
            return dr;
        }
        public static DataTable GetAllGroups() {
            SqlConnection connection;
            SqlDataAdapter adapter;
            DataLayerService.GetConnectionAndAdapterForStoredProcedure(
                "proc_INV_GetAllGroups", out connection, out adapter);
            DataSet set = new DataSet();
            adapter.Fill(set);
            connection.Close();
            // Only the first result set is returned; a procedure that yields no result set makes
            // Tables[0] throw.
            return set.Tables[0];
        }
        public static decimal GetIssuedInvoicesOutstanding(Guid idContact) {
            SqlConnection connection;
            SqlCommand command;
            DataLayerService.GetConnectionAndCommandForStoredProcedure("proc_INV_GetIssuedInvoicesOutstanding", out connection, out command);
            command.Parameters.Add(new SqlParameter("@id_Contact", SqlDbType.UniqueIdentifier)).Value = idContact;
            // Unlike Fill, ExecuteScalar needs an open connection, so it is opened here; the
            // finally closes it even when the query or the parse throws.
            connection.Open();
            decimal result;
            try {
                // The scalar goes through its string form. With no row, ExecuteScalar gives null
                // and ToString throws. A DBNull result gives an empty string that decimal.Parse
                // rejects. Both cases end in an exception rather than zero.
                result = decimal.Parse(command.ExecuteScalar().ToString());
            } finally {
                connection.Close();
            }
            return result;
        }
        public static DataTable GetIssuedInvoicesSummary(Guid idContact, bool showWithDPH) {
            SqlConnection connection;
            SqlDataAdapter adapter;
            DataLayerService.GetConnectionAndAdapterForStoredProcedure("proc_INV_GetIssuedInvoicesSummary", out connection, out adapter);
            adapter.SelectCommand.Parameters.Add(new SqlParameter("@id_Contact", SqlDbType.UniqueIdentifier)).Value = idContact;
            // The bool is sent as a Bit: true as 1, false as 0.
            adapter.SelectCommand.Parameters.Add(new SqlParameter("@showWithDPH", SqlDbType.Bit)).Value = showWithDPH;
            DataSet set = new DataSet();
            adapter.Fill(set);
            connection.Close();
            return set.Tables[0];
        }

        public static DataTable GetAllMySendingInvoices() {
            SqlConnection connection;
            SqlDataAdapter adapter;
            DataLayerService.GetConnectionAndAdapterForStoredProcedure("proc_INV_GetAllMySendingInvoices", out connection, out adapter);
            DataSet set = new DataSet();
            adapter.Fill(set);
            connection.Close();
            return set.Tables[0];
        }

        public static DataTable GetIssuedInvoicesForFirm(Guid id_Contact, NullableDateTime From, NullableDateTime To) {
            SqlConnection connection;
            SqlDataAdapter adapter;
            DataLayerService.GetConnectionAndAdapterForStoredProcedure("proc_INV_GetIssuedInvoices", out connection, out adapter);
            SqlParameter paramFirm = new SqlParameter("@id_Contact", SqlDbType.UniqueIdentifier);
            paramFirm.Value = id_Contact;
            adapter.SelectCommand.Parameters.Add(paramFirm);

            SqlParameter paramFrom = new SqlParameter("@DatumVystaveniOd", SqlDbType.DateTime);
            // An absent bound is sent as DBNull.Value, so the procedure receives SQL NULL instead
            // of any date; for example, From null with To set gives a value only to
            // @DatumVystaveniDo.
            if (From.IsNull)
                paramFrom.Value = DBNull.Value;
            else
                paramFrom.Value = From.GetDateTime;
            adapter.SelectCommand.Parameters.Add(paramFrom);

            SqlParameter paramTo = new SqlParameter("@DatumVystaveniDo", SqlDbType.DateTime);
            if (To.IsNull)
                paramTo.Value = DBNull.Value;
            else
                paramTo.Value = To.GetDateTime;
            adapter.SelectCommand.Parameters.Add(paramTo);

            DataSet set = new DataSet();
            adapter.Fill(set);
            connection.Close();
            return set.Tables[0];
        }

        /// <summary>
        /// Same parameters and null handling as GetIssuedInvoicesForFirm, sent to
        /// proc_INV_GetReceivedInvoices instead.
        /// </summary>
        public static DataTable GetReceivedInvoicesForFirm(Guid id_Contact, NullableDateTime From, NullableDateTime To) {
            SqlConnection connection;
            SqlDataAdapter adapter;
            DataLayerService.GetConnectionAndAdapterForStoredProcedure("proc_INV_GetReceivedInvoices", out connection, out adapter);
            SqlParameter paramFirm = new SqlParameter("@id_Contact", SqlDbType.UniqueIdentifier);
            paramFirm.Value = id_Contact;
            adapter.SelectCommand.Parameters.Add(paramFirm);

            SqlParameter paramFrom = new SqlParameter("@DatumVystaveniOd", SqlDbType.DateTime);
            if (From.IsNull)
                paramFrom.Value = DBNull.Value;
            else
                paramFrom.Value = From.GetDateTime;
            adapter.SelectCommand.Parameters.Add(paramFrom);

            SqlParameter paramTo = new SqlParameter("@DatumVystaveniDo", SqlDbType.DateTime);
            if (To.IsNull)
                paramTo.Value = DBNull.Value;
            else
                paramTo.Value = To.GetDateTime;
            adapter.SelectCommand.Parameters.Add(paramTo);

            DataSet set = new DataSet();
            adapter.Fill(set);
            connection.Close();
            return set.Tables[0];
        }

    }
}

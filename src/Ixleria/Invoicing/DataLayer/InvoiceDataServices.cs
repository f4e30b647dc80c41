/*
 * Wraps the invoice stored procedures on the portal connection. The readers fill a DataTable or
 * DataSet and return a table; GetInvoiceById instead returns a single row or null. CreateInvoice
 * sends an invoice's fields and returns the key the procedure writes to an output parameter. The
 * four per-firm lists share one shape: a contact Guid plus From and To bounds, and a null bound is
 * sent as DBNull. No state is kept between calls, and each method builds its own command.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Ixleria.Invoicing.Entities;
using Ixleria.Torlafen.Contacts;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Invoicing.DataLayer
{
    /// <summary>
    /// Holds only static wrappers. The inherited helpers hand back the connection plus an adapter
    /// or command for the procedure name passed in, and the caller adds parameters afterwards.
    /// </summary>
    internal class InvoiceDataServices : DataLayerService
    {
        /// <summary>
        /// Gives the first row the procedure yields for the id, or null when it yields none, so
        /// callers must check for null before reading columns.
        /// </summary>
        public static DataRow GetInvoiceById(int id)
        {
            SqlConnection myConnection = ASPNetPortal.Connections.Portal;
            SqlDataAdapter myCommand = new SqlDataAdapter("proc_INV_GetInvoiceById", myConnection);
            myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;
            myCommand.SelectCommand.Parameters.Add(new SqlParameter("@Id", SqlDbType.Int)).Value = id;

            DataTable myData = new DataTable();
         
            // Fill opens a closed connection itself and returns it to the state it found it in,
            // which is why this method has no Open or Close.
            myCommand.Fill(myData);
            DataRow retVal = null;
            if (myData.Rows.Count > 0)
                retVal = myData.Rows[0];

            return retVal;
        }

        public static int CreateInvoice(Invoice inv)
        {
            SqlConnection myConnection = ASPNetPortal.Connections.Portal;
            SqlCommand myCommand = new SqlCommand("proc_INV_CreateInvoice", myConnection);
            myCommand.CommandType=CommandType.StoredProcedure;
            myCommand.Parameters.Add(new SqlParameter("@id_Contact", SqlDbType.UniqueIdentifier)).Value = inv.IdContact;
            myCommand.Parameters.Add(new SqlParameter("@Incoming", SqlDbType.Bit)).Value = inv.Prijata;
            myCommand.Parameters.Add(new SqlParameter("@Number", SqlDbType.NVarChar, 50)).Value = inv.Number;
            // Prefixing string.Empty turns a null Popis into an empty string, so this parameter
            // never carries a null.
            myCommand.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, 1000)).Value = string.Empty + inv.Popis;
            myCommand.Parameters.Add(new SqlParameter("@DatumVystaveni", SqlDbType.DateTime)).Value = inv.DatumVystaveni;
            myCommand.Parameters.Add(new SqlParameter("@DatumSplatnosti", SqlDbType.DateTime)).Value = inv.DatumSplatnosti;
            // When DatumUhrady is flagged _IsNull the column gets DBNull; otherwise its _DateTime
            // is sent. Both branches are cast to object so the conditional has a single type.
            myCommand.Parameters.Add(new SqlParameter("@DatumUhrady", SqlDbType.DateTime)).Value = inv.DatumUhrady._IsNull?(object)System.DBNull.Value:(object)inv.DatumUhrady._DateTime;
            myCommand.Parameters.Add(new SqlParameter("@Amount", SqlDbType.Money)).Value = inv.Amount;
            myCommand.Parameters.Add(new SqlParameter("@DPH", SqlDbType.Money)).Value = inv.DPH;
            myCommand.Parameters.Add(new SqlParameter("@ToBePaid", SqlDbType.Money)).Value = inv.ToBePaid;
            myCommand.Parameters.Add(new SqlParameter("@Centre", SqlDbType.NVarChar, 50)).Value = inv.Centre;
            myCommand.Parameters.Add(new SqlParameter("@Order", SqlDbType.NVarChar, 50)).Value = inv.Order;
            myCommand.Parameters.Add(new SqlParameter("@Activity", SqlDbType.NVarChar, 50)).Value = inv.Activity;
            // Declared without a value and marked Output on the next line, so the procedure can
            // assign the new id to it.
            myCommand.Parameters.Add(new SqlParameter("@IdInvoice", SqlDbType.Int));
            myCommand.Parameters["@IdInvoice"].Direction = ParameterDirection.Output;

            // ExecuteNonQuery needs an open connection, unlike Fill. The finally closes the
            // connection even when the procedure throws.
            myConnection.Open();
            try
            {
                myCommand.ExecuteNonQuery();
            }
            finally
            {
                myConnection.Close();
            }

            // Output values stay on the parameter after Close. The value is parsed through its
            // string form: an id of 57 becomes "57" and then 57, while a DBNull gives an empty
            // string, on which int.Parse throws FormatException.
            return int.Parse(myCommand.Parameters["@IdInvoice"].Value.ToString());
        }

        /// <summary>
        /// Returns the first result table of the all-groups procedure.
        /// </summary>
        public static DataTable GetAllGroups()
        {
            SqlConnection myConnection;
            SqlDataAdapter myCommand;
            GetConnectionAndAdapterForStoredProcedure("proc_INV_GetAllGroups", out myConnection, out myCommand);

            DataSet myData = new DataSet();
            myCommand.Fill(myData);


            // Closes the helper's connection once the rows are in memory; the returned table no
            // longer needs it.
            myConnection.Close();

            return myData.Tables[0];
        }

        /// <summary>
        /// Returns the procedure's single scalar for one contact as a decimal.
        /// </summary>
        public static decimal GetSendingInvoicingOutstanding(Guid idContact)
        {
            SqlConnection myConnection;
            SqlCommand myCommand;
            GetConnectionAndCommandForStoredProcedure("proc_INV_GetSendingInvoicingOutstanding", out myConnection, out myCommand);
            myCommand.Parameters.Add(new SqlParameter("@id_Contact", SqlDbType.UniqueIdentifier)).Value = idContact;


            myConnection.Open();
            decimal sum;
            try
            {
                // The scalar is converted with ToString and decimal.Parse, which both use the
                // current culture, so a value such as 1234.50 round-trips. If the procedure
                // returns no row, ExecuteScalar gives null and ToString throws; a DBNull gives an
                // empty string, which Parse rejects.
                sum=decimal.Parse(myCommand.ExecuteScalar().ToString());
            }
            finally
            {
                myConnection.Close();
            }

            return sum;
        }

        /// <summary>
        /// Returns the summary table for one contact. showWithDPH travels as a bit, and the
        /// procedure decides how it changes the result.
        /// </summary>
        public static DataTable GetSendingInvoicingSummary(Guid idContact, bool showWithDPH)
        {
            SqlConnection myConnection;
            SqlDataAdapter myCommand;
            GetConnectionAndAdapterForStoredProcedure("proc_INV_GetSendingInvoicingSummary", out myConnection, out myCommand);
            myCommand.SelectCommand.Parameters.Add(new SqlParameter("@id_Contact", SqlDbType.UniqueIdentifier)).Value = idContact;
            myCommand.SelectCommand.Parameters.Add(new SqlParameter("@showWithDPH", SqlDbType.Bit)).Value = showWithDPH;

            DataSet myData = new DataSet();
            myCommand.Fill(myData);


            myConnection.Close();

            return myData.Tables[0];
        }

       
        /// <summary>
        /// Sends no parameters, so the rows returned depend only on the procedure.
        /// </summary>
        public static DataTable GetAllMySendingInvoices()
        {
            SqlConnection myConnection;
            SqlDataAdapter myCommand;
            GetConnectionAndAdapterForStoredProcedure("proc_INV_GetAllMySendingInvoices", out myConnection, out myCommand);

            DataSet myData = new DataSet();
            myCommand.Fill(myData);


            myConnection.Close();

            return myData.Tables[0];
        }

        public static DataTable GetIssuedInvoicesForFirm(Guid id_Contact, NullableDateTime From, NullableDateTime To)
        {
            SqlConnection myConnection;
            SqlDataAdapter myCommand;
            GetConnectionAndAdapterForStoredProcedure("proc_INV_GetIssuedInvoices", out myConnection, out myCommand);
            SqlParameter p1 = new SqlParameter("@id_Contact", SqlDbType.UniqueIdentifier);
            p1.Value = id_Contact;
            myCommand.SelectCommand.Parameters.Add(p1);

            SqlParameter p2 = new SqlParameter("@DatumSplatnostiOd", SqlDbType.DateTime);
            // IsNull is checked first, so GetDateTime is read only for a set bound, and an unset
            // bound never reaches SQL as a date.
            if (From.IsNull)
                p2.Value = DBNull.Value;
            else
                p2.Value = From.GetDateTime;
            myCommand.SelectCommand.Parameters.Add(p2);

            SqlParameter p3 = new SqlParameter("@DatumSplatnostiDo", SqlDbType.DateTime);
            if (To.IsNull)
                p3.Value = DBNull.Value;
            else
                p3.Value = To.GetDateTime;
            myCommand.SelectCommand.Parameters.Add(p3);

            DataSet myData = new DataSet();
            myCommand.Fill(myData);


            myConnection.Close();

            return myData.Tables[0];
        }

        /// <summary>
        /// Takes the same parameters with the same null handling as GetIssuedInvoicesForFirm, but
        /// runs the sending-invoices procedure.
        /// </summary>
        public static DataTable GetSendingInvoicesForFirm(Guid id_Contact, NullableDateTime From, NullableDateTime To)
        {
            SqlConnection myConnection;
            SqlDataAdapter myCommand;
            GetConnectionAndAdapterForStoredProcedure("proc_INV_GetSendingInvoices", out myConnection, out myCommand);

            SqlParameter p1 = new SqlParameter("@id_Contact", SqlDbType.UniqueIdentifier);
            p1.Value = id_Contact;
            myCommand.SelectCommand.Parameters.Add(p1);

            SqlParameter p2 = new SqlParameter("@DatumSplatnostiOd", SqlDbType.DateTime);
            if (From.IsNull)
                p2.Value = DBNull.Value;
            else
                p2.Value = From.GetDateTime;
            myCommand.SelectCommand.Parameters.Add(p2);

            SqlParameter p3 = new SqlParameter("@DatumSplatnostiDo", SqlDbType.DateTime);
            if (To.IsNull)
                p3.Value = DBNull.Value;
            else
                p3.Value = To.GetDateTime;
            myCommand.SelectCommand.Parameters.Add(p3);

            DataSet myData = new DataSet();
            myCommand.Fill(myData);


            myConnection.Close();

            return myData.Tables[0];
        }

        /// <summary>
        /// Takes the same contact and date-range parameters, but runs the received-invoices
        /// procedure.
        /// </summary>
        public static DataTable GetReceivedInvoicesForFirm(Guid id_Contact, NullableDateTime From, NullableDateTime To)
        {
            SqlConnection myConnection;
            SqlDataAdapter myCommand;
           
            GetConnectionAndAdapterForStoredProcedure("proc_INV_GetReceivedInvoices", out myConnection, out myCommand);
            SqlParameter p1 = new SqlParameter("@id_Contact", SqlDbType.UniqueIdentifier);
            p1.Value = id_Contact;
            myCommand.SelectCommand.Parameters.Add(p1);

            SqlParameter p2 = new SqlParameter("@DatumSplatnostiOd", SqlDbType.DateTime);
            if (From.IsNull)
                p2.Value = DBNull.Value;
            else
                p2.Value = From.GetDateTime;
            myCommand.SelectCommand.Parameters.Add(p2);

            SqlParameter p3 = new SqlParameter("@DatumSplatnostiDo", SqlDbType.DateTime);
            if (To.IsNull)
                p3.Value = DBNull.Value;
            else
                p3.Value = To.GetDateTime;
            myCommand.SelectCommand.Parameters.Add(p3);

            DataSet myData = new DataSet();
            myCommand.Fill(myData);


            myConnection.Close();

            return myData.Tables[0];
        }

        /// <summary>
        /// Takes the same contact and date-range parameters, but runs the incoming-invoices
        /// procedure; the Incomming spelling matches the procedure name it calls.
        /// </summary>
        public static DataTable GetIncommingInvoicesForFirm(Guid id_Contact, NullableDateTime From, NullableDateTime To)
        {
            SqlConnection myConnection;
            SqlDataAdapter myCommand;

            GetConnectionAndAdapterForStoredProcedure("proc_INV_GetIncommingInvoices", out myConnection, out myCommand);
            SqlParameter p1 = new SqlParameter("@id_Contact", SqlDbType.UniqueIdentifier);
            p1.Value = id_Contact;
            myCommand.SelectCommand.Parameters.Add(p1);

            SqlParameter p2 = new SqlParameter("@DatumSplatnostiOd", SqlDbType.DateTime);
            if (From.IsNull)
                p2.Value = DBNull.Value;
            else
                p2.Value = From.GetDateTime;
            myCommand.SelectCommand.Parameters.Add(p2);

            SqlParameter p3 = new SqlParameter("@DatumSplatnostiDo", SqlDbType.DateTime);
            if (To.IsNull)
                p3.Value = DBNull.Value;
            else
                p3.Value = To.GetDateTime;
            myCommand.SelectCommand.Parameters.Add(p3);

            DataSet myData = new DataSet();
            myCommand.Fill(myData);


            myConnection.Close();

            return myData.Tables[0];
        }
       
    }
}

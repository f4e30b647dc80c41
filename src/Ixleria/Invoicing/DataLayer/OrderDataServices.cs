/*
 * Creates, updates and reads orders through stored procedures. CreateOrder and UpdateOrder both
 * use FillParameters for the order's fields and then add @IdOrder: on create it is an output that
 * returns the new key, and on update it is the input key of the row to change. The readers return
 * a DataTable, or for GetOrderById a single DataRow or null when the order is not found.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Ixleria.Invoicing.Entities;
using Ixleria.Torlafen.Contacts;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Invoicing.DataLayer
{
    public class OrderDataServices : DataLayerService
    {
        public static DataTable GetAllOrdersForExport(bool incoming)
        {
            SqlConnection myConnection;
            SqlDataAdapter myCommand;
            GetConnectionAndAdapterForStoredProcedure("proc_INV_GetAllOrdersForExport", out myConnection, out myCommand);
            myCommand.SelectCommand.Parameters.Add("@Incoming", SqlDbType.Bit).Value = incoming;

            DataTable myData = new DataTable();

            myCommand.Fill(myData);
            // Disposing the adapter after Fill does not affect the returned DataTable, which
            // already holds the rows.
            myCommand.Dispose();


            return myData;
        }

        /// <summary>
        /// Writes the order's fields back to the row identified by ord.Id.
        /// </summary>
        public static void UpdateOrder(Order ord)
        {
            SqlConnection myConnection = ASPNetPortal.Connections.Portal;
            SqlCommand myCommand = new SqlCommand("proc_INV_UpdateOrder", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;

            // FillParameters adds the shared fields and @IdOrder is appended afterwards. Stored
            // procedure parameters bind by name, so the order in which they are added does not
            // matter.
            FillParameters(ref myCommand, ord);
            myCommand.Parameters.Add(new SqlParameter("@IdOrder", SqlDbType.Int)).Value = ord.Id;

            // ExecuteNonQuery needs an open connection; the finally closes it even on failure.
            myConnection.Open();
            try
            {
                myCommand.ExecuteNonQuery();
            }
            finally
            {
                myConnection.Close();
            }
        }

        public static int CreateOrder(Order ord)
        {
            SqlConnection myConnection = ASPNetPortal.Connections.Portal;
            SqlCommand myCommand = new SqlCommand("proc_INV_CreateOrder", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;

            FillParameters(ref myCommand, ord);
            myCommand.Parameters.Add(new SqlParameter("@IdOrder", SqlDbType.Int));
            myCommand.Parameters["@IdOrder"].Direction = ParameterDirection.Output;

            myConnection.Open();
            try
            {
                myCommand.ExecuteNonQuery();
            }
            finally
            {
                myConnection.Close();
            }

            // The output value survives Close. It is parsed through its string form, so a DBNull
            // output gives an empty string, on which int.Parse throws FormatException.
            return int.Parse(myCommand.Parameters["@IdOrder"].Value.ToString());
        }

        /// <summary>
        /// Adds the order's columns to the command passed in. Null dates and a null IdOffer are
        /// left out rather than sent as DBNull. This works only if the procedure declares defaults
        /// for those parameters; otherwise SQL Server reports them as missing.
        /// </summary>
        public static void FillParameters(ref SqlCommand comm, Order ord)
        {
            comm.Parameters.Add(new SqlParameter("@id_Contact", SqlDbType.UniqueIdentifier)).Value = ord.IdContact;
            // Prefixing string.Empty turns a null Number, Description or IncomingInvoiceNumber
            // into an empty string.
            comm.Parameters.Add(new SqlParameter("@Number", SqlDbType.NVarChar, 50)).Value = string.Empty + ord.Number;
            comm.Parameters.Add(new SqlParameter("@Description", SqlDbType.NText)).Value = string.Empty + ord.Description;
            comm.Parameters.Add(new SqlParameter("@IncomingInvoiceNumber", SqlDbType.NVarChar, 50)).Value=string.Empty+ord.IncomingInvoiceNumber;
            if(!ord.AccomplishmentPromissed.IsNull)
                comm.Parameters.Add(new SqlParameter("@AccomplishmentPromissed", SqlDbType.DateTime)).Value = ord.AccomplishmentPromissed.GetDateTime;
            if (!ord.AccomplishedOn.IsNull)
                comm.Parameters.Add(new SqlParameter("@AccomplishedOn", SqlDbType.DateTime)).Value = ord.AccomplishedOn.GetDateTime;
            if(!ord.CreatedDateInMoney.IsNull)
                comm.Parameters.Add(new SqlParameter("@CreatedDateInMoney", SqlDbType.DateTime)).Value = ord.CreatedDateInMoney.GetDateTime;
            comm.Parameters.Add(new SqlParameter("@Price", SqlDbType.Decimal)).Value = ord.Price;
            comm.Parameters.Add(new SqlParameter("@IsIncoming", SqlDbType.Bit)).Value = ord.IsIncoming;
            if (!ord.IdOffer.IsNull)
                comm.Parameters.Add(new SqlParameter("@IdOffer", SqlDbType.Decimal)).Value = ord.IdOffer.ToDecimal();
        }

        public static DataTable GetOrdersForContactById(Guid idContact, bool incomingOrders)
        {
            SqlConnection myConnection;
            SqlDataAdapter myCommand;
            GetConnectionAndAdapterForStoredProcedure("proc_INV_GetOrdersForContactById", out myConnection, out myCommand);
            myCommand.SelectCommand.Parameters.Add("@id_Contact", SqlDbType.UniqueIdentifier).Value = idContact;
            myCommand.SelectCommand.Parameters.Add("@IncomingOrders", SqlDbType.Bit).Value = incomingOrders;

            DataTable myData = new DataTable();

            myCommand.Fill(myData);
            myCommand.Dispose();

            return myData;
        }

        /// <summary>
        /// Returns the first row for the id, or null when there is none, so callers must check for
        /// null.
        /// </summary>
        public static DataRow GetOrderById(int idOrder)
        {
            SqlConnection myConnection;
            SqlDataAdapter myCommand;
            GetConnectionAndAdapterForStoredProcedure("proc_INV_GetOrderById", out myConnection, out myCommand);
            myCommand.SelectCommand.Parameters.Add("@id_Order", SqlDbType.Int).Value = idOrder;
            
            DataTable myData = new DataTable();

            myCommand.Fill(myData);
            myCommand.Dispose();

            if (myData.Rows.Count > 0)
                return myData.Rows[0];
            else
                return null;
        }
    }
}

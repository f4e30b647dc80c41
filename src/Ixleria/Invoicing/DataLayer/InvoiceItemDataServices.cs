/*
 * Reads, deletes and inserts the items of one invoice through stored procedures, and each method
 * builds its own command on the portal connection. Items are keyed by the invoice id, so calling
 * DeleteAllItems and then CreateInvoiceItem once per item rewrites an invoice's item list.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Ixleria.Invoicing.Entities;

namespace Ixleria.Invoicing.DataLayer
{
	public class InvoiceItemDataServices
	{
		/// <summary>
		/// Returns every item row for the invoice; an invoice with no items yields an empty table,
		/// not null.
		/// </summary>
		public static DataTable GetItemsForInvoice(int id)
		{
			SqlConnection myConnection = ASPNetPortal.Connections.Portal;
			SqlDataAdapter myCommand = new SqlDataAdapter("proc_INV_GetItemsForInvoice", myConnection);
			myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;
			myCommand.SelectCommand.Parameters.Add(new SqlParameter("@Id", SqlDbType.Int)).Value = id;
			
			DataTable myData = new DataTable();
			
			myCommand.Fill(myData);
			
			return myData;
		}

        public static void DeleteAllItems(int idInvoice)
        {
            SqlConnection myConnection = ASPNetPortal.Connections.Portal;
            SqlCommand myCommand = new SqlCommand("proc_INV_DeleteAllInvoiceItems", myConnection);
            myCommand.CommandType=CommandType.StoredProcedure;
            myCommand.Parameters.Add(new SqlParameter("@id_Invoice", SqlDbType.Int)).Value = idInvoice;

            // ExecuteNonQuery needs an open connection; the finally closes it even if the
            // procedure fails.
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

        public static void CreateInvoiceItem(InvoiceItem ii,int idInvoice)
        {
            SqlConnection myConnection = ASPNetPortal.Connections.Portal;
            SqlCommand myCommand = new SqlCommand("proc_INV_CreateInvoiceItem", myConnection);
            myCommand.CommandType=CommandType.StoredProcedure;
            myCommand.Parameters.Add(new SqlParameter("@id_Invoice", SqlDbType.Int)).Value = idInvoice;
            // Size 50 caps what is sent: SqlClient truncates a longer Description to its first 50
            // characters rather than failing.
            myCommand.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar,50)).Value = ii.Description;
            myCommand.Parameters.Add(new SqlParameter("@Amount", SqlDbType.Decimal)).Value = ii.Amount;
            myCommand.Parameters.Add(new SqlParameter("@PriceForUnitWithoutVATRate",SqlDbType.Money)).Value=ii.PriceForUnitWithoutVATRate;
            // @VATRate and @Order are Decimal with no precision or scale set, so SqlClient infers
            // both from each value.
            myCommand.Parameters.Add(new SqlParameter("@VATRate", SqlDbType.Decimal)).Value=ii.VATRate;
            myCommand.Parameters.Add(new SqlParameter("@Order", SqlDbType.Decimal)).Value=ii.Order;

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
	}
}

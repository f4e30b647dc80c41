/*
 * Reads, deletes and inserts the items of one order through stored procedures, in the same way as
 * the invoice item methods but with extra fields for product number, unit, type of warrant and
 * store flag. Each method opens and closes its own command on the portal connection. Items are
 * keyed by the order id, so calling DeleteAllItems and then CreateOrderItem once per item rewrites
 * an order's item list.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Ixleria.Invoicing.Entities;

namespace Ixleria.Invoicing.DataLayer
{
	public class OrderItemDataServices
	{
		/// <summary>
		/// Returns every item row for the order; an order with no items yields an empty table, not
		/// null.
		/// </summary>
		public static DataTable GetItemsForOrder(int id)
		{
			SqlConnection myConnection = ASPNetPortal.Connections.Portal;
			SqlDataAdapter myCommand = new SqlDataAdapter("proc_INV_GetItemsForOrder", myConnection);
			myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;
			myCommand.SelectCommand.Parameters.Add(new SqlParameter("@Id", SqlDbType.Int)).Value = id;
			
			DataTable myData = new DataTable();
			
			myCommand.Fill(myData);
			
			return myData;
		}

        public static void DeleteAllItems(int idOrder)
        {
            SqlConnection myConnection = ASPNetPortal.Connections.Portal;
            SqlCommand myCommand = new SqlCommand("proc_INV_DeleteAllOrderItems", myConnection);
            myCommand.CommandType=CommandType.StoredProcedure;
            myCommand.Parameters.Add(new SqlParameter("@id_Order", SqlDbType.Int)).Value = idOrder;

            // ExecuteNonQuery needs an open connection; the finally closes it even when the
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

        public static void CreateOrderItem(OrderItem oi, int idOrder)
        {
            SqlConnection myConnection = ASPNetPortal.Connections.Portal;
            SqlCommand myCommand = new SqlCommand("proc_INV_CreateOrderItem", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            // @Order carries the item's own Order value and is sent as Int here, whereas invoice
            // items send it as Decimal. @id_Order is the parent order's key.
            myCommand.Parameters.Add(new SqlParameter("@Order", SqlDbType.Int)).Value = oi.Order;
            myCommand.Parameters.Add(new SqlParameter("@id_Order", SqlDbType.Int)).Value = idOrder;
            myCommand.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, 50)).Value = oi.Description;
            myCommand.Parameters.Add(new SqlParameter("@ProductNumber", SqlDbType.NVarChar, 50)).Value = oi.ProductNumber;
            myCommand.Parameters.Add(new SqlParameter("@PriceForUnitWithoutVATRate", SqlDbType.Money)).Value = oi.PriceForUnitWithoutVATRate;
            myCommand.Parameters.Add(new SqlParameter("@VATRate", SqlDbType.Decimal)).Value = oi.VATRate;
            myCommand.Parameters.Add(new SqlParameter("@Amount", SqlDbType.Decimal)).Value = oi.Amount;
            myCommand.Parameters.Add(new SqlParameter("@UnitOfAmount", SqlDbType.NVarChar, 50)).Value = oi.UnitOfAmount;
            myCommand.Parameters.Add(new SqlParameter("@TypeOfWarrant", SqlDbType.NVarChar, 50)).Value = oi.TypeOfWarrant;
            // A null Warrant is left out rather than sent as DBNull, so this works only if the
            // procedure declares a default for @Warrant.
            if(!oi.Warrant.IsNull)
                myCommand.Parameters.Add(new SqlParameter("@Warrant", SqlDbType.Decimal)).Value = oi.Warrant.ToDecimal();
            myCommand.Parameters.Add(new SqlParameter("@StoreItem", SqlDbType.Bit)).Value = oi.StoreItem;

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

using System.Data;
using System.Data.SqlClient;
using Talteria.CRM.Stock.Entities;

namespace Talteria.CRM.Stock.DataLayer
{
	/// <summary>
	/// The stock movements of delivery bills.
	/// </summary>
	public class TransactionsDB
	{
		/// <summary>
		/// Stores the movement for its bill on the caller's connection and transaction.
		/// </summary>
		public static void CreateTransaction(Transactions transaction, SqlConnection conn, SqlTransaction trans)
		{
			SqlCommand cmd=new SqlCommand("proc_STOCK_CreateTransaction", conn);
			cmd.CommandType=CommandType.StoredProcedure;
			cmd.Transaction=trans;
			cmd.Parameters.Add("@id_stock_DeliveryBill", SqlDbType.Int).Value=transaction.DeliveryBills.id;
			cmd.Parameters.Add("@id_stock_Product", SqlDbType.Int).Value=transaction.id_stock_Product;
			cmd.Parameters.Add("@Quantity", SqlDbType.Decimal).Value=transaction.Quantity;
			cmd.Parameters.Add("@id_stock_XType", SqlDbType.Int).Value=transaction.XType.id;
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// The movements of the bill, in the order they were made.
		/// </summary>
		public static Transactions[] GetTransactionsForDeliveryBill(DeliveryBills deliveryBill)
		{
			SqlDataAdapter da=new SqlDataAdapter("proc_STOCK_GetTransactionsForDeliveryBill", ASPNetPortal.Connections.Portal);
			da.SelectCommand.CommandType=CommandType.StoredProcedure;
			da.SelectCommand.Parameters.Add("@id_stock_DeliveryBill", SqlDbType.Int).Value=deliveryBill.id;

			DataTable dt=new DataTable();
			da.Fill(dt);
			Transactions[] answer=new Transactions[dt.Rows.Count];
			for(int i=0;i<answer.Length;i++)
				answer[i]=new Transactions(dt.Rows[i], deliveryBill, XTypesDB.GetXType((int)dt.Rows[i]["id_stock_XType"]));
			return answer;
		}
	}
}

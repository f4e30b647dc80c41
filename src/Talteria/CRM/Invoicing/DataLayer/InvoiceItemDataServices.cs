/*
 * Loads the line items of one invoice by running proc_INV_GetInvoiceItems with the id sent as
 * NVarChar, and returns the filled table, which has no rows when the procedure yields none.
 */
using System.Data;
using System.Data.SqlClient;
using ASPNetPortal;

namespace Talteria.CRM.Invoicing.DataLayer
{
	public class InvoiceItemDataServices
	{
		public static DataTable GetItemsForInvoice(string id)
		{
            SqlConnection connection = Connections.Portal;

			SqlDataAdapter adapter = new SqlDataAdapter("proc_INV_GetInvoiceItems",connection);
			adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
			adapter.SelectCommand.Parameters.Add(new SqlParameter("@Id",SqlDbType.NVarChar)).Value = id;

			DataTable dt = new DataTable();
			adapter.Fill(dt);
			return dt;
		}

	}
}

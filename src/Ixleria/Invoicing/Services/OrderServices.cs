using System.Data;
using Ixleria.Invoicing.Entities;
using Ixleria.Invoicing.DataLayer;

namespace Ixleria.Invoicing.Services
{
	public class OrderServices
	{
		/// <summary>
		/// The order of the id; null when there is none.
		/// </summary>
		public static Order GetOrderById(int id)
		{
			DataRow row = OrderDataServices.GetOrderById(id);
			return row == null ? null : new Order(row);
		}

		/// <summary>
		/// The incoming or the sent orders that go to Money S3.
		/// </summary>
		public static Order[] GetAllOrdersForExport(bool incoming)
		{
			DataTable dt = OrderDataServices.GetAllOrdersForExport(incoming);
			Order[] orders = new Order[dt.Rows.Count];
			for (int i = 0; i < orders.Length; i++)
				orders[i] = new Order(dt.Rows[i]);
			return orders;
		}
	}
}

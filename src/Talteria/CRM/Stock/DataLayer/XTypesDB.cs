using System.Data;
using System.Data.SqlClient;
using Talteria.CRM.Stock.Entities;

namespace Talteria.CRM.Stock.DataLayer
{
	/// <summary>
	/// The kinds of stock movements.
	/// </summary>
	public class XTypesDB
	{
		/// <summary>
		/// Reads the movement kind with this id through a stored procedure; an id with no row makes
		/// Rows[0] throw IndexOutOfRangeException.
		/// </summary>
		public static XTypes GetXType(int id)
		{
			SqlDataAdapter da=new SqlDataAdapter("proc_STOCK_GetXTypeByID", ASPNetPortal.Connections.Portal);
			da.SelectCommand.CommandType=CommandType.StoredProcedure;
			da.SelectCommand.Parameters.Add("@id", SqlDbType.Int).Value=id;

			DataTable dt=new DataTable();
			da.Fill(dt);
			return new XTypes(dt.Rows[0]);
		}
	}
}

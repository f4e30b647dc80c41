using System.Data;
using System.Data.SqlClient;
using System.Threading;
using Talteria.CRM.Stock.Entities;

namespace Talteria.CRM.Stock.DataLayer
{
	/// <summary>
	/// Summary description for DBStatusDB.
	/// </summary>
	public class DBStatusDB
	{
		public DBStatusDB()
		{
		}
		/// <summary>
		/// Get All dbStatus
		/// </summary>
		/// <returns>DBStatus[]</returns>
		public static DBStatus[] GetAllDBStatus()
		{
			// Lists every product status (those that ProductDB.GetActiveProducts takes), with names
			// localized to the LCID of the current thread's culture.
			SqlDataAdapter dbsql=new SqlDataAdapter("proc_STOCK_GetAllProductsStatus", ASPNetPortal.Connections.Portal);
			dbsql.SelectCommand.CommandType=CommandType.StoredProcedure;
			SqlParameter param=new SqlParameter("@LCID", SqlDbType.Int);
			param.Value=Thread.CurrentThread.CurrentCulture.LCID;

			dbsql.SelectCommand.Parameters.Add(param);
			
			DataTable dt=new DataTable();
			dbsql.Fill(dt);

			return DBStatus.InstancesFromTable(dt);
		}
		/// <summary>
		/// Get DBStatus by ID
		/// </summary>
		/// <returns>DBStatus</returns>
		public static DBStatus GetDBStatus(int id)
		{
			SqlDataAdapter da=new SqlDataAdapter("proc_STOCK_GetDBStatusByID", ASPNetPortal.Connections.Portal);
			da.SelectCommand.CommandType=CommandType.StoredProcedure;

			SqlParameter param=new SqlParameter("@id", SqlDbType.Int);
			param.Value=id;

			da.SelectCommand.Parameters.Add(param);

			DataTable dt=new DataTable();
			da.Fill(dt);

			// Expects at least one row; an unknown id fails here with an index error rather than
			// returning null.
			return new DBStatus(dt.Rows[0]);
		}
	
		
	}
}

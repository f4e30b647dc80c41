/*
 * Loads measurement units through stored procedures, passing the LCID of the current thread's
 * culture so the procedures can return names in that language.
 */
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using Talteria.CRM.Stock.Entities;

namespace Talteria.CRM.Stock.DataLayer
{
	/// <summary>
	/// Summary description for MeasurementUnitsDB.
	/// </summary>
	public class MeasurementUnitsDB
	{
		public MeasurementUnitsDB()
		{
		}
		/// <summary>
		/// Get All MeasurementUnits
		/// </summary>
		/// <returns>MeasurementUnits[]</returns>
		public static MeasurementUnits[] GetAllMeasurementUnits()
		{
			SqlDataAdapter dbsql=new SqlDataAdapter("GetMeasurementUnits", ASPNetPortal.Connections.Portal);
			dbsql.SelectCommand.CommandType=CommandType.StoredProcedure;
			// The LCID follows the thread's current culture, so callers on different cultures can
			// get different names for the same unit.
			SqlParameter param=new SqlParameter("@LCID", SqlDbType.Int);
			param.Value=Thread.CurrentThread.CurrentCulture.LCID;

			dbsql.SelectCommand.Parameters.Add(param);
			
			DataTable dt=new DataTable();
			dbsql.Fill(dt);

			return MeasurementUnits.InstancesFromTable(dt);
		}
		/// <summary>
		/// Get MeasurementUnits by ID
		/// </summary>
		/// <returns>MeasurementUnits</returns>
		public static MeasurementUnits GetMeasurementUnitsByID(int id)
		{
			// Looks up one unit by id in the current culture's language. Rows[0] throws if the
			// procedure returns no row, so an unknown id raises an exception rather than returning
			// null.
			SqlDataAdapter da=new SqlDataAdapter("GetMeasurementUnitsByID", ASPNetPortal.Connections.Portal);
			da.SelectCommand.CommandType=CommandType.StoredProcedure;

			SqlParameter param=new SqlParameter("@id", SqlDbType.Int);
			param.Value=id;

			da.SelectCommand.Parameters.Add(param);

			SqlParameter param1=new SqlParameter("@LCID", SqlDbType.Int);
			param1.Value=Thread.CurrentThread.CurrentCulture.LCID;

			da.SelectCommand.Parameters.Add(param1);

			DataTable dt=new DataTable();
			da.Fill(dt);

			return new MeasurementUnits(dt.Rows[0]);
		}
	
		
	}
}

/*
 * Returns every hour rate as the first result table of proc_CORE_GetAllHourRates, using the portal
 * connection.
 */
using System.Data;
using System.Data.SqlClient;

namespace Talteria.CRM.Core.DataLayer
{
    public class HourRateDataLayer
    {
        /// <summary>
        /// Returns all hour rates from database.
        /// </summary>
        /// <returns></returns>
        public static DataTable GetAllHourRates()
        {
            SqlConnection connection = ASPNetPortal.Connections.Portal;
            SqlDataAdapter adapter = new SqlDataAdapter("proc_CORE_GetAllHourRates", connection);
            adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

            DataSet ds = new DataSet();
            adapter.Fill(ds);

            // If the procedure returns no result set, Tables[0] throws.
            return ds.Tables[0];
        }
    }
}

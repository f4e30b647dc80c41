/*
 * Fetches one status-call-history row by id through proc_CC_StatusCallHistory. It returns null
 * when no result set or no row comes back, and only the first row when several do.
 */
using System.Data;
using System.Data.SqlClient;

using CallCentrum.Services;

namespace CallCentrum.DataLayer
{
    #region StatusCallHistory

    public class StatusCallHistoryDataLayer
    {
        public static DataRow GetStatusCallHistory(int id)
        {
            SqlConnection cn = new SqlConnection(CommonServices.ConnectionString);
            SqlDataAdapter da =
                new SqlDataAdapter("proc_CC_StatusCallHistory", cn);

            da.SelectCommand.CommandType = CommandType.StoredProcedure;

            da.SelectCommand.Parameters.Add(new SqlParameter("@Id", SqlDbType.Int)).Value = id;

            DataSet ds = new DataSet();
            da.Fill(ds);

            DataRow dr = null;

            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                dr = ds.Tables[0].Rows[0];

            return dr;
        }
    }

    #endregion
}

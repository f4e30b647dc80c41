/*
 * Looks up contact statuses through two stored procedures: one takes an id and returns a single
 * row, or null when nothing matches, and the other returns every status as a table. Each call
 * builds its own connection and lets SqlDataAdapter.Fill open and close it.
 */
using System.Data;
using System.Data.SqlClient;

using CallCentrum.Services;

namespace CallCentrum.DataLayer
{
    #region ContactStatus

    public class ContactStatusDataLayer
    {
        public static DataRow GetContactStatus(int idContactStatus)
        {
            SqlConnection cn = new SqlConnection(CommonServices.ConnectionString);
            SqlDataAdapter da = 
                new SqlDataAdapter("proc_CC_GetContactStatus", cn);

            da.SelectCommand.CommandType = CommandType.StoredProcedure;

            da.SelectCommand.Parameters.Add(new SqlParameter("@Id", SqlDbType.Int)).Value = idContactStatus;

            DataSet ds = new DataSet();
            da.Fill(ds);

            DataRow dr = null;

            // Both a missing result set and an empty one lead to null here, so callers must handle
            // a null row.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                dr = ds.Tables[0].Rows[0];

            return dr;
        }

        public static DataTable GetAllContactStatus()
        {
            SqlConnection cn = new SqlConnection(CommonServices.ConnectionString);
            SqlDataAdapter da =
                new SqlDataAdapter("proc_CC_GetAllContactStatus", cn);

            da.SelectCommand.CommandType = CommandType.StoredProcedure;

            DataSet ds = new DataSet();
            da.Fill(ds);

            return ds.Tables[0];
        }
    }
 
    #endregion
}

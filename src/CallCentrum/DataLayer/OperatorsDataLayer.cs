/*
 * Reads operators. One method returns a single value for an operator id as a string; the other
 * returns the list from proc_CC_GetCallCentrumOperators as a table.
 */
using System.Data;
using System.Data.SqlClient;

using CallCentrum.Services;

namespace CallCentrum.DataLayer
{
    #region Operators

    public class OperatorsDataLayer
    {
        /// <summary>
        /// ExecuteScalar returns null when there is no matching operator, in which case
        /// the empty start value is returned.
        /// </summary>
        public static string GetOperatorById(int id)
        {
            SqlConnection cn = new SqlConnection(CommonServices.ConnectionString);
            SqlCommand cmd = new SqlCommand("proc_CC_GetOperatorById", cn);

            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@Id", SqlDbType.Int)).Value = id;

            cn.Open();

            string result = string.Empty;

            try
            {
                // DBNull.Value also turns into an empty string through ToString, so a NULL column
                // and a missing row both come back empty; the value returned is whichever column
                // comes first in the procedure's result.
                result = (cmd.ExecuteScalar() ?? string.Empty).ToString();
            }
            finally
            {
                cn.Close();
            }

            return result;
        }

        /// <summary>
        /// No Open or Close is needed here, because the adapter opens and closes the connection
        /// during Fill.
        /// </summary>
        public static DataTable GetOperators()
        {
            SqlConnection cn = new SqlConnection(CommonServices.ConnectionString);
            SqlDataAdapter da 
                = new SqlDataAdapter("proc_CC_GetCallCentrumOperators", cn);

            da.SelectCommand.CommandType = CommandType.StoredProcedure;
            
            DataSet ds = new DataSet();
            da.Fill(ds);

            return ds.Tables[0];
        }
    }

    #endregion
}

/*
 * Reads and writes a question's selectable options through stored procedures, each call building
 * its own SqlConnection and keeping no state between calls. The two write methods open the
 * connection before a try and close it in finally around ExecuteNonQuery. The three read methods
 * let SqlDataAdapter.Fill open and close the connection, then return the first table of a new
 * DataSet.
 */
using System.Data;
using System.Data.SqlClient;

using CallCentrum.Services;
using CallCentrum.Entities;

namespace CallCentrum.DataLayer
{
    #region MultiSelectResponse

    /// <summary>
    /// Static stored-procedure access for the selectable options of a question.
    /// </summary>
    public class MultiSelectResponseDataLayer
    {
        /// <summary>
        /// Rewrites only the text of the option whose id is msr.Id; no other property of msr
        /// reaches the procedure.
        /// </summary>
        public static void UpdateResponseForQuestion(MultiSelectResponse msr)
        {
            SqlConnection cn = new SqlConnection(CommonServices.ConnectionString);
            SqlCommand cmd = new SqlCommand("proc_CC_UpdateResponseForQuestion", cn);

            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@Id", SqlDbType.Int)).Value = msr.Id;
            // Option text is limited to 64 characters.
            cmd.Parameters.Add(new SqlParameter("@Response", SqlDbType.VarChar, 64)).Value = msr.Response;

            // Opening outside the try means a failed Open propagates at once and Close is never
            // called on a connection that never opened.
            cn.Open();

            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                cn.Close();
            }
        }
        
        /// <summary>
        /// Creates options through the procedure from an id and a response number, both passed
        /// unchanged.
        /// </summary>
        public static void CreateResponseForQuestion(int id, int responseNumber)
        {
            SqlConnection cn = new SqlConnection(CommonServices.ConnectionString);
            SqlCommand cmd = new SqlCommand("proc_CC_CreateResponseForQuestion", cn);

            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@Id", SqlDbType.Int)).Value = id;
            cmd.Parameters.Add(new SqlParameter("@ResponseNumber", SqlDbType.Int)).Value = responseNumber;

            cn.Open();

            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                cn.Close();
            }
        }

        /// <summary>
        /// Returns every option for the question, including empty ones; the non-empty variants
        /// below filter in the database.
        /// </summary>
        public static DataTable GetResponsesForQuestion(int id)
        {
            SqlConnection cn = new SqlConnection(CommonServices.ConnectionString);
            SqlDataAdapter da = 
                new SqlDataAdapter("proc_CC_GetResponsesForQuestion", cn);

            da.SelectCommand.CommandType = CommandType.StoredProcedure;

            da.SelectCommand.Parameters.Add(new SqlParameter("@Id", SqlDbType.Int)).Value = id;

            // A new DataSet is filled on every call, so each caller gets its own table.
            DataSet ds = new DataSet();
            da.Fill(ds);

            // A result set with no rows gives an empty table, but a procedure that returns no
            // result set at all makes this indexer throw.
            return ds.Tables[0];
        }

        public static DataTable GetNonEmptyResponsesForQuestion(int id)
        {
            SqlConnection cn = new SqlConnection(CommonServices.ConnectionString);
            SqlDataAdapter da = 
                new SqlDataAdapter("proc_CC_GetNonEmptyResponsesForQuestion", cn);

            da.SelectCommand.CommandType = CommandType.StoredProcedure;

            da.SelectCommand.Parameters.Add(new SqlParameter("@Id", SqlDbType.Int)).Value = id;

            DataSet ds = new DataSet();
            da.Fill(ds);

            return ds.Tables[0];
        }

        /// <summary>
        /// Options for one question as seen by one contact in campaign; the procedure decides what
        /// counts as non-empty.
        /// </summary>
        public static DataTable GetNonEmptyResponsesForQuestionAndContact(int idQuestion, int idContactInCampaign)
        {
            SqlConnection cn = new SqlConnection(CommonServices.ConnectionString);
            SqlDataAdapter da = 
                new SqlDataAdapter("proc_CC_GetNonEmptyResponsesForQuestionAndContact", cn);

            da.SelectCommand.CommandType = CommandType.StoredProcedure;

            da.SelectCommand.Parameters.Add(new SqlParameter("@IdQuestion", SqlDbType.Int)).Value = idQuestion;
            // This procedure names the parameter @IdContactInCampaign, while the contact-response
            // procedures take the same id as @IdContInCamp, so each name must match its own
            // procedure.
            da.SelectCommand.Parameters.Add(new SqlParameter("@IdContactInCampaign", SqlDbType.Int)).Value = idContactInCampaign;

            DataSet ds = new DataSet();
            da.Fill(ds);

            return ds.Tables[0];
        }
    }
 
    #endregion
}

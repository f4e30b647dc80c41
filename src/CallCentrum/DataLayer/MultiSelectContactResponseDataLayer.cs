/*
 * Stores and reads a contact's answers to multi-select questions. Each save sends one response bit
 * for one IdMultiSelectResponse and one contact-in-campaign, so recording several options takes
 * one call per option. The read returns the stored responses for one question and one
 * contact-in-campaign as the first result table.
 */
using System.Data;
using System.Data.SqlClient;

using CallCentrum.Services;
using CallCentrum.Entities;

namespace CallCentrum.DataLayer
{
    #region MultiSelectContactResponse

    public class MultiSelectContactResponseDataLayer
    {
        public static void SaveMultiSelectContactResponse(MultiSelectContactResponse mscr)
        {
            SqlConnection cn = new SqlConnection(CommonServices.ConnectionString);
            SqlCommand cmd = new SqlCommand("proc_CC_SaveMultiSelectContactResponse", cn);

            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@IdMultiSelectResponse", SqlDbType.Int)).Value = mscr.IdMultiSelectResponse;
            cmd.Parameters.Add(new SqlParameter("@Response", SqlDbType.Bit)).Value = mscr.Response;
            // The entity's IdContactInCampaign is passed under the procedure's @IdContInCamp name.
            cmd.Parameters.Add(new SqlParameter("@IdContInCamp", SqlDbType.Int)).Value = mscr.IdContactInCampaign;
            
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
        /// Filters on both the question and the contact-in-campaign, so the answers of other
        /// contacts to the same question are not included.
        /// </summary>
        public static DataTable GetMultiSelectContactResponses(int idQuestion, int idContInCamp)
        {
            SqlConnection cn = new SqlConnection(CommonServices.ConnectionString);
            SqlDataAdapter da = new SqlDataAdapter("proc_CC_GetMultiSelectContactResponses", cn);

            da.SelectCommand.CommandType = CommandType.StoredProcedure;

            da.SelectCommand.Parameters.Add(new SqlParameter("@IdQuestion", SqlDbType.Int)).Value = idQuestion;
            da.SelectCommand.Parameters.Add(new SqlParameter("@IdContInCamp", SqlDbType.Int)).Value = idContInCamp;

            DataSet ds = new DataSet();
            da.Fill(ds);

            return ds.Tables[0];
        }
    }

    #endregion
}

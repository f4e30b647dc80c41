/*
 * Saves one answer to a form question for a contact-in-campaign and reads back all answers stored
 * for it. A response can carry a boolean, a number and two texts. The boolean and the number are
 * sent only when they hold a value, while both texts are always sent and capped at 256 characters
 * by their parameter sizes.
 */
using System.Data;
using System.Data.SqlClient;

using Ixleria.Torlafen.Activities.Shared;

using CallCentrum.Services;
using CallCentrum.Entities;

namespace CallCentrum.DataLayer
{
    #region Response

    public class ResponseDataLayer
    {
        public static void SaveResponse(Response r)
        {
            SqlConnection cn = new SqlConnection(CommonServices.ConnectionString);
            SqlCommand cmd = new SqlCommand("proc_CC_SaveResponse", cn);

            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@IdContInCamp", SqlDbType.Int)).Value = r.IdContInCamp;
            cmd.Parameters.Add(new SqlParameter("@IdQuestion", SqlDbType.Int)).Value = r.IdQuestion;

            // RespBoolean is checked for a null reference before IsNull, so a missing wrapper and
            // an empty one both leave @RespBoolean off the call.
            if (r.RespBoolean!=null)
                if (!r.RespBoolean.IsNull)
                    cmd.Parameters.Add(new SqlParameter("@RespBoolean", SqlDbType.Bit)).Value = r.RespBoolean.ToBoolean();
            
            // RespNumeric is not checked as a reference, so it must be set on the Response before
            // saving; only its IsNull decides whether the parameter is sent.
            if (!r.RespNumeric.IsNull)
                cmd.Parameters.Add(new SqlParameter("@RespNumeric", SqlDbType.Int)).Value = r.RespNumeric.ToInt();
            
            cmd.Parameters.Add(new SqlParameter("@RespText", SqlDbType.VarChar, 256)).Value = r.RespText;
            cmd.Parameters.Add(new SqlParameter("@EvalQuestion", SqlDbType.VarChar, 256)).Value = r.EvalQuestion;
            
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
        /// Returns every stored answer for the contact-in-campaign as the first result table.
        /// </summary>
        public static DataTable GetResponses(int idContactInCampaign)
        {
            SqlConnection cn = new SqlConnection(CommonServices.ConnectionString);
            SqlDataAdapter da = 
                new SqlDataAdapter("proc_CC_GetResponses", cn);

            da.SelectCommand.CommandType = CommandType.StoredProcedure;

            da.SelectCommand.Parameters.Add(new SqlParameter("@IdContInCamp", SqlDbType.Int)).Value = idContactInCampaign;

            DataSet ds = new DataSet();
            da.Fill(ds);

            return ds.Tables[0];
        }
    }

    #endregion
}

/*
 * Maintains the questions of a campaign form through stored procedures. The methods create form
 * questions for an id and a question number, update one question's text, flags and optional
 * BooleanTrue, BooleanFalse and NextStep values, and read the questions back, either all of them
 * or only the non-empty ones. Every method opens a fresh connection. Creation and updates run
 * ExecuteNonQuery with Open before the try and Close in the finally, while reads go through
 * SqlDataAdapter.Fill and return the first result table.
 */
using System.Data;
using System.Data.SqlClient;

using Ixleria.Torlafen.Activities.Shared;

using CallCentrum.Services;
using CallCentrum.Entities;

namespace CallCentrum.DataLayer
{
    #region FormQuestion

    public class FormQuestionDataLayer
    {
        /// <summary>
        /// The text and the four bit flags are always sent, and the question text is capped by the
        /// 2000-character parameter size.
        /// </summary>
        public static void UpdateFormQuestion(FormQuestion fq)
        {
            SqlConnection cn = new SqlConnection(CommonServices.ConnectionString);
            SqlCommand cmd = new SqlCommand("proc_CC_UpdateFormQuestion", cn);

            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@Id", SqlDbType.Int)).Value = fq.Id;
            cmd.Parameters.Add(new SqlParameter("@QuestText", SqlDbType.VarChar, 2000)).Value = fq.QuestText;
            cmd.Parameters.Add(new SqlParameter("@IsReport", SqlDbType.Bit)).Value = fq.IsReport;
            cmd.Parameters.Add(new SqlParameter("@BooleanVisible", SqlDbType.Bit)).Value = fq.BooleanVisible;
            cmd.Parameters.Add(new SqlParameter("@NumberVisible", SqlDbType.Bit)).Value = fq.NumberVisible;
            cmd.Parameters.Add(new SqlParameter("@TextVisible", SqlDbType.Bit)).Value = fq.TextVisible;

            // Each of these three optional ints is added only when it is set; when it is empty the
            // procedure's own default applies, and if the procedure declares none the call fails.
            if (!fq.BooleanTrue.IsNull)
                cmd.Parameters.Add(new SqlParameter("@BooleanTrue", SqlDbType.Int)).Value = fq.BooleanTrue.ToInt();

            if (!fq.BooleanFalse.IsNull)
                cmd.Parameters.Add(new SqlParameter("@BooleanFalse", SqlDbType.Int)).Value = fq.BooleanFalse.ToInt();

            if (!fq.NextStep.IsNull)
                cmd.Parameters.Add(new SqlParameter("@NextStep", SqlDbType.Int)).Value = fq.NextStep.ToInt();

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
        /// Sends the id and question number to proc_CC_CreateFormQuestion; the procedure decides
        /// what the id refers to and which rows result.
        /// </summary>
        public static void CreateCampaignForm(int id, int questNumber)
        {
            SqlConnection cn = new SqlConnection(CommonServices.ConnectionString);
            SqlCommand cmd = new SqlCommand("proc_CC_CreateFormQuestion", cn);

            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@Id", SqlDbType.Int)).Value = id;
            cmd.Parameters.Add(new SqlParameter("@QuestNumber", SqlDbType.Int)).Value = questNumber;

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
        /// The procedure decides which questions count as non-empty; this method only passes the id
        /// and returns the first result table.
        /// </summary>
        public static DataTable GetNonEmptyQuestionsForCampaign(int id)
        {
            SqlConnection cn = new SqlConnection(CommonServices.ConnectionString);
            SqlDataAdapter da = 
                new SqlDataAdapter("proc_CC_GetNonEmptyQuestionsForCampaign", cn);

            da.SelectCommand.CommandType = CommandType.StoredProcedure;

            da.SelectCommand.Parameters.Add(new SqlParameter("@Id", SqlDbType.Int)).Value = id;

            DataSet ds = new DataSet();
            da.Fill(ds);

            return ds.Tables[0];
        }

        /// <summary>
        /// Works like the non-empty query above, minus its filter, so every question the procedure
        /// returns for the id comes back.
        /// </summary>
        public static DataTable GetQuestionsForCampaign(int id)
        {
            SqlConnection cn = new SqlConnection(CommonServices.ConnectionString);
            SqlDataAdapter da = 
                new SqlDataAdapter("proc_CC_GetQuestionsForCampaign", cn);

            da.SelectCommand.CommandType = CommandType.StoredProcedure;

            da.SelectCommand.Parameters.Add(new SqlParameter("@Id", SqlDbType.Int)).Value = id;

            DataSet ds = new DataSet();
            da.Fill(ds);

            return ds.Tables[0];
        }
    }

    #endregion
}

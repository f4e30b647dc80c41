using System;

using System.Data;
using System.Data.SqlClient;

using CallCentrum.Services;
using CallCentrum.Entities;

namespace CallCentrum.DataLayer
{
    #region CallHistory

    /// <summary>
    /// Static wrappers over the proc_CC_ stored procedures of the calls to contacts in campaigns.
    /// </summary>
    public class CallHistoryDataLayer
    {
        /// <summary>
        /// Each command gets a new connection of its own, which Fill, Execute and GetNumberOfCalls
        /// close again.
        /// </summary>
        private static SqlCommand Procedure(string name)
        {
            return CampaignDataLayer.Procedure(name, new SqlConnection(CommonServices.ConnectionString));
        }

        private static DataTable Fill(SqlCommand cmd)
        {
            // Only the first result set is read; any further table the procedure returns is
            // dropped.
            return CampaignDataLayer.Fill(cmd).Tables[0];
        }

        private static DataRow FirstRow(SqlCommand cmd)
        {
            DataTable dt = Fill(cmd);
            // Null when the procedure returns no row; callers must check for it.
            return dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }

        /// <summary>
        /// Records the start of a call to the number; the call stays unfinished until CallEnd.
        /// </summary>
        public static void CallStart(int idContactInCampaign, string phoneNumber)
        {
            SqlCommand cmd = Procedure("proc_CC_CallStart");
            cmd.Parameters.Add(new SqlParameter("@IdContactInCampaign", SqlDbType.Int)).Value = idContactInCampaign;
            cmd.Parameters.Add(new SqlParameter("@PhoneNumber", SqlDbType.NVarChar, 50)).Value = phoneNumber;
            CampaignDataLayer.Execute(cmd);
        }

        /// <summary>
        /// id is the call's own row id, not the contact's. The status is stored as its int value,
        /// so renumbering EStatusCallHistory changes the meaning of stored rows.
        /// </summary>
        public static void CallEnd(int id, EStatusCallHistory status)
        {
            SqlCommand cmd = Procedure("proc_CC_CallEnd");
            cmd.Parameters.Add(new SqlParameter("@Id", SqlDbType.Int)).Value = id;
            cmd.Parameters.Add(new SqlParameter("@IdStatusCH", SqlDbType.Int)).Value = (int)status;
            CampaignDataLayer.Execute(cmd);
        }

        public static DataTable GetCallHistory(int idContactInCampaign)
        {
            SqlCommand cmd = Procedure("proc_CC_GetCallHistory");
            cmd.Parameters.Add(new SqlParameter("@IdContactInCampaign", SqlDbType.Int)).Value = idContactInCampaign;
            return Fill(cmd);
        }

        /// <summary>
        /// Null when the contact has no call (to this number).
        /// </summary>
        public static DataRow GetLastCall(int idContactInCampaign)
        {
            return GetLastCall(idContactInCampaign, null);
        }

        public static DataRow GetLastCall(int idContactInCampaign, string phoneNumber)
        {
            SqlCommand cmd = Procedure("proc_CC_GetLastCall");
            cmd.Parameters.Add(new SqlParameter("@IdContactInCampaign", SqlDbType.Int)).Value = idContactInCampaign;
            // A null number sends no @PhoneNumber at all, so the procedure's own default applies.
            if (phoneNumber != null)
                cmd.Parameters.Add(new SqlParameter("@PhoneNumber", SqlDbType.NVarChar, 50)).Value = phoneNumber;
            return FirstRow(cmd);
        }

        public static DataRow GetLastUnFinishedCall(int idContactInCampaign)
        {
            SqlCommand cmd = Procedure("proc_CC_GetLastUnFinishedCall");
            cmd.Parameters.Add(new SqlParameter("@IdContactInCampaign", SqlDbType.Int)).Value = idContactInCampaign;
            return FirstRow(cmd);
        }

        public static int GetNumberOfCalls(int idContactInCampaign)
        {
            SqlCommand cmd = Procedure("proc_CC_GetNumberOfCalls");
            cmd.Parameters.Add(new SqlParameter("@IdContactInCampaign", SqlDbType.Int)).Value = idContactInCampaign;
            // ExecuteScalar needs an open connection. The finally block closes it even when the
            // call fails.
            cmd.Connection.Open();
            try
            {
                // ExecuteScalar gives null when there is no row, which Convert.ToInt32 turns into
                // 0.
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
            finally
            {
                cmd.Connection.Close();
            }
        }
    }

    #endregion
}

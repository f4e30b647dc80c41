using System;

using System.Data;
using System.Data.SqlClient;

using Ixleria.Torlafen.Activities.Shared;

using CallCentrum.Services;
using CallCentrum.Entities;

namespace CallCentrum.DataLayer
{
    #region Campaign

    /// <summary>
    /// Static wrappers over the proc_CC_ stored procedures for call-centre campaigns.
    /// </summary>
    public class CampaignDataLayer
    {
        /// <summary>
        /// The caller owns the connection. It must be closed when passed, because Execute opens it
        /// and Open fails on an open connection.
        /// </summary>
        internal static SqlCommand Procedure(string name, SqlConnection cn)
        {
            SqlCommand cmd = new SqlCommand(name, cn);
            cmd.CommandType = CommandType.StoredProcedure;
            return cmd;
        }

        /// <summary>
        /// The adapter opens a closed connection and closes it after the fill, so callers need no
        /// Open or Close.
        /// </summary>
        internal static DataSet Fill(SqlCommand cmd)
        {
            DataSet ds = new DataSet();
            new SqlDataAdapter(cmd).Fill(ds);
            return ds;
        }

        /// <summary>
        /// The connection is closed in finally, even when the procedure fails.
        /// </summary>
        internal static void Execute(SqlCommand cmd)
        {
            cmd.Connection.Open();
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                cmd.Connection.Close();
            }
        }

        /// <summary>
        /// Shared by create and update, so both procedures always get the same data parameters.
        /// </summary>
        private static void AddCampaignData(SqlCommand cmd, Campaign c)
        {
            cmd.Parameters.Add(new SqlParameter("@Name", SqlDbType.NVarChar, 100)).Value = c.Name;
            cmd.Parameters.Add(new SqlParameter("@LookFor", SqlDbType.Bit)).Value = c.LookFor;
            // A null MaxCalls is sent as SQL NULL rather than a number.
            cmd.Parameters.Add(new SqlParameter("@MaxCalls", SqlDbType.Int)).Value = c.MaxCalls.IsNull ? (object)DBNull.Value : c.MaxCalls.ToInt();
        }

        /// <summary>
        /// The campaign's contacts with their state, calls and answers, one table for the export.
        /// </summary>
        public static DataSet CampaignExport(int id)
        {
            // The whole DataSet is returned, not just its first table.
            SqlCommand cmd = Procedure("proc_CC_CampaignExport", new SqlConnection(CommonServices.ConnectionString));
            cmd.Parameters.Add(new SqlParameter("@Id", SqlDbType.Int)).Value = id;
            return Fill(cmd);
        }

        public static void CreateCampaign(Campaign c)
        {
            SqlCommand cmd = Procedure("proc_CC_CreateCampaign", new SqlConnection(CommonServices.ConnectionString));
            AddCampaignData(cmd, c);
            Execute(cmd);
        }

        public static void UpdateCampaign(Campaign c)
        {
            SqlCommand cmd = Procedure("proc_CC_UpdateCampaign", new SqlConnection(CommonServices.ConnectionString));
            // Update sends the Id and then exactly the parameters that create sends.
            cmd.Parameters.Add(new SqlParameter("@Id", SqlDbType.Int)).Value = c.Id;
            AddCampaignData(cmd, c);
            Execute(cmd);
        }

        public static void DeleteCampaign(int id)
        {
            SqlCommand cmd = Procedure("proc_CC_DeleteCampaign", new SqlConnection(CommonServices.ConnectionString));
            cmd.Parameters.Add(new SqlParameter("@Id", SqlDbType.Int)).Value = id;
            Execute(cmd);
        }

        /// <summary>
        /// Null when there is no campaign of this id.
        /// </summary>
        public static DataRow GetCampaignById(int id)
        {
            SqlCommand cmd = Procedure("proc_CC_GetCampaignById", new SqlConnection(CommonServices.ConnectionString));
            cmd.Parameters.Add(new SqlParameter("@Id", SqlDbType.Int)).Value = id;
            DataTable dt = Fill(cmd).Tables[0];
            return dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }

        public static DataTable GetAllCampaigns(bool withClosed)
        {
            SqlCommand cmd = Procedure("proc_CC_GetAllCampaigns", new SqlConnection(CommonServices.ConnectionString));
            cmd.Parameters.Add(new SqlParameter("@WithClosed", SqlDbType.Bit)).Value = withClosed;
            return Fill(cmd).Tables[0];
        }

        /// <summary>
        /// Campaigns in which the operator has contacts; a null withFinished sends no filter.
        /// </summary>
        public static DataTable GetCampaignsForUser(int idOperator, NullableBoolean withFinished)
        {
            SqlCommand cmd = Procedure("proc_CC_GetCampaignsForUser", new SqlConnection(CommonServices.ConnectionString));
            cmd.Parameters.Add(new SqlParameter("@IdOperator", SqlDbType.Int)).Value = idOperator;
            // A null withFinished leaves @WithClosed out, so the procedure's default applies. A
            // set value is sent under that parameter name.
            if (!withFinished.IsNull)
                cmd.Parameters.Add(new SqlParameter("@WithClosed", SqlDbType.Bit)).Value = withFinished.ToBoolean();
            return Fill(cmd).Tables[0];
        }

        public static DataTable GetCampaignsForOwner(Guid idOwner, bool withClosed)
        {
            SqlCommand cmd = Procedure("proc_CC_GetCampaignsForOwner", new SqlConnection(CommonServices.ConnectionString));
            cmd.Parameters.Add(new SqlParameter("@IdOwner", SqlDbType.UniqueIdentifier)).Value = idOwner;
            cmd.Parameters.Add(new SqlParameter("@WithClosed", SqlDbType.Bit)).Value = withClosed;
            return Fill(cmd).Tables[0];
        }
    }

    #endregion
}

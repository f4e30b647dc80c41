/*
 * Reads and writes contact-in-campaign records through stored procedures, keeping no state between
 * calls: each public static method opens its own SqlConnection from
 * CommonServices.ConnectionString and calls one procedure. Writes and counts open the connection
 * themselves and close it in a finally block. Table reads pass the closed connection to
 * SqlDataAdapter.Fill, which opens and closes it around the query. Optional values held in the
 * shared nullable wrappers are tested with IsNull, and an empty one is left off the call so the
 * procedure's declared default applies.
 */
using System;

using System.Data;
using System.Data.SqlClient;

using Ixleria.Torlafen.Activities.Shared;

using CallCentrum.Services;
using CallCentrum.Entities;

namespace CallCentrum.DataLayer
{
    #region ContactInCampaign

    /// <summary>
    /// Every member is static, so callers need no instance and share nothing but the connection
    /// string.
    /// </summary>
    public class ContactInCampaignDataLayer
    {
        /// <summary>
        /// Sends the operator id together with one string of marked contacts; how that string is
        /// read is up to proc_CC_AssignContacts.
        /// </summary>
        public static void AssignContacts(string markedContacts, int idAssignOperator)
        {
            SqlConnection cn = new SqlConnection(CommonServices.ConnectionString);
            SqlCommand cmd = new SqlCommand("proc_CC_AssignContacts", cn);

            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@IdAssignOperator", SqlDbType.Int)).Value = idAssignOperator;
            // The parameter size is 4000, so a longer marked-contacts string is cut to that length
            // before it reaches the procedure.
            cmd.Parameters.Add(new SqlParameter("@MarkedContacts", SqlDbType.VarChar, 4000)).Value = markedContacts;

            // Open sits outside the try, so a failed open throws before there is anything to
            // close; once the connection is open, the finally closes it even when the procedure
            // raises an error.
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

        public static DataTable GetContactsByCriteria(ContactInCampaignSearchCriteria ccsc)
        {
            SqlConnection cn = new SqlConnection(CommonServices.ConnectionString);
            SqlDataAdapter da = new SqlDataAdapter("proc_CC_GetContactsByCriteria", cn);

            da.SelectCommand.CommandType = CommandType.StoredProcedure;

            da.SelectCommand.Parameters.Add(new SqlParameter("@FullText", SqlDbType.VarChar, 128)).Value = ccsc.FullText;

            if (!ccsc.IdContactState.IsNull)
                da.SelectCommand.Parameters.Add(new SqlParameter("@IdContactState", SqlDbType.Int)).Value = ccsc.IdContactState.ToInt();

            if (!ccsc.IdOperator.IsNull)
                da.SelectCommand.Parameters.Add(new SqlParameter("@IdOperator", SqlDbType.Int)).Value = ccsc.IdOperator.ToInt();

            if (!ccsc.IdCampaign.IsNull)
                da.SelectCommand.Parameters.Add(new SqlParameter("@IdCampaign", SqlDbType.Int)).Value = ccsc.IdCampaign.ToInt();
 
            DataSet ds = new DataSet();
            // Fill opens the closed connection, runs the query and closes it again, which is why
            // this method has no explicit Open or Close.
            da.Fill(ds);

            // Only the first result set is returned; if the procedure yields none, Tables[0]
            // throws instead of giving an empty table.
            return ds.Tables[0];
        }

        /// <summary>
        /// Follows the same fill-and-return-first-table path as the criteria search, but without
        /// parameters.
        /// </summary>
        public static DataTable GetLeads()
        {
            SqlConnection cn = new SqlConnection(CommonServices.ConnectionString);
            SqlDataAdapter da = new SqlDataAdapter("proc_CC_GetLeads", cn);

            da.SelectCommand.CommandType = CommandType.StoredProcedure;

            DataSet ds = new DataSet();
            da.Fill(ds);

            return ds.Tables[0];
        }

        /// <summary>
        /// Id, status, the Changed flag and the comment are always sent; validation, processed-by,
        /// question and back-call values are sent only when present, so the procedure's defaults
        /// cover the rest.
        /// </summary>
        public static void SaveContactInCampaign(ContactInCampaign cic)
        {
            SqlConnection cn = new SqlConnection(CommonServices.ConnectionString);
            SqlCommand cmd = new SqlCommand("proc_CC_SaveContactInCampaign", cn);

            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@Id", SqlDbType.Int)).Value = cic.Id;

            if (!cic.IdValidation.IsNull)
                cmd.Parameters.Add(new SqlParameter("@IdValidation", SqlDbType.Int)).Value = cic.IdValidation.ToInt();

            if (!cic.IdProcessedBy.IsNull)
                cmd.Parameters.Add(new SqlParameter("@IdProcessedBy", SqlDbType.Int)).Value = cic.IdProcessedBy.ToInt();

            if (!cic.IdQuestion.IsNull)
                cmd.Parameters.Add(new SqlParameter("@IdQuestion", SqlDbType.Int)).Value = cic.IdQuestion.ToInt();

            cmd.Parameters.Add(new SqlParameter("@IdContactStatus", SqlDbType.Int)).Value = cic.IdContactStatus;

            cmd.Parameters.Add(new SqlParameter("@Changed", SqlDbType.Bit)).Value = cic.Changed;
            // The operator comment is capped by the 500-character parameter size.
            cmd.Parameters.Add(new SqlParameter("@OperatorComment", SqlDbType.VarChar, 500)).Value = cic.OperatorComment;

            if (!cic.BackCall.IsNull)
                cmd.Parameters.Add(new SqlParameter("@BackCall", SqlDbType.DateTime)).Value = cic.BackCall.GetDateTime;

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
        /// Changes only the status of one contact-in-campaign row, chosen by its id, through a
        /// procedure separate from the full save above.
        /// </summary>
        public static void ChangeContactStatus(int idContactInCampaign, int idContactStatus)
        {
            SqlConnection cn = new SqlConnection(CommonServices.ConnectionString);
            SqlCommand cmd =
                new SqlCommand("proc_CC_ChangeStatusForContactInCampaign", cn);

            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@Id", SqlDbType.Int)).Value = idContactInCampaign;
            cmd.Parameters.Add(new SqlParameter("@IdContactStatus", SqlDbType.Int)).Value = idContactStatus;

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

        #region "new contacts in campaign getters"

        /// <summary>
        /// The four getters in this region share one shape: campaign id and user id go in, the
        /// first result table comes out. Only the procedure differs, and it decides which of the
        /// campaign's contacts the user gets.
        /// </summary>
        public static DataTable GetOpenContactInCampaign(int idCampaign, int idUser)
        {
            SqlConnection cn = new SqlConnection(CommonServices.ConnectionString);
            SqlDataAdapter da = new SqlDataAdapter("proc_CC_GetOpenContactInCampaign", cn);

            da.SelectCommand.CommandType = CommandType.StoredProcedure;

            da.SelectCommand.Parameters.Add(new SqlParameter("@IdCampaign", SqlDbType.Int)).Value = idCampaign;
            da.SelectCommand.Parameters.Add(new SqlParameter("@IdUser", SqlDbType.Int)).Value = idUser;

            DataSet ds = new DataSet();
            da.Fill(ds);

            return ds.Tables[0];
        }

        public static DataTable GetBackCallContactInCampaign(int idCampaign, int idUser)
        {
            SqlConnection cn = new SqlConnection(CommonServices.ConnectionString);
            SqlDataAdapter da = 
                new SqlDataAdapter("proc_CC_GetBackCallContactInCampaign", cn);

            da.SelectCommand.CommandType = CommandType.StoredProcedure;

            da.SelectCommand.Parameters.Add(new SqlParameter("@IdCampaign", SqlDbType.Int)).Value = idCampaign;
            da.SelectCommand.Parameters.Add(new SqlParameter("@IdUser", SqlDbType.Int)).Value = idUser;

            DataSet ds = new DataSet();
            da.Fill(ds);

            return ds.Tables[0];
        }

        public static DataTable GetContactInCampaignForValidation(int idCampaign, int idUser)
        {
            SqlConnection cn = new SqlConnection(CommonServices.ConnectionString);
            SqlDataAdapter da = 
                new SqlDataAdapter("proc_CC_GetContactInCampaignForValidation", cn);

            da.SelectCommand.CommandType = CommandType.StoredProcedure;

            da.SelectCommand.Parameters.Add(new SqlParameter("@IdCampaign", SqlDbType.Int)).Value = idCampaign;
            da.SelectCommand.Parameters.Add(new SqlParameter("@IdUser", SqlDbType.Int)).Value = idUser;

            DataSet ds = new DataSet();
            da.Fill(ds);

            return ds.Tables[0];
        }

        //proc_CC_GetAllContactInCampaign
        public static DataTable GetAllContactInCampaign(int idCampaign, int idUser)
        {
            SqlConnection cn = new SqlConnection(CommonServices.ConnectionString);
            SqlDataAdapter da =
                new SqlDataAdapter("proc_CC_GetAllContactInCampaign", cn);

            da.SelectCommand.CommandType = CommandType.StoredProcedure;

            da.SelectCommand.Parameters.Add(new SqlParameter("@IdCampaign", SqlDbType.Int)).Value = idCampaign;
            da.SelectCommand.Parameters.Add(new SqlParameter("@IdUser", SqlDbType.Int)).Value = idUser;

            DataSet ds = new DataSet();
            da.Fill(ds);

            return ds.Tables[0];
        }

        /// <summary>
        /// ExecuteScalar gives the first column of the first row, and its text is parsed as an int:
        /// a count of 42 comes back as "42" and then as 42.
        /// </summary>
        public static int GetNumberOfContactsInCampaign(int idCampaign, int idUser)
        {
            SqlConnection cn = new SqlConnection(CommonServices.ConnectionString);
            SqlCommand cmd = new SqlCommand("proc_CC_GetNumberOfContactsInCampaign", cn);

            cmd.CommandType = CommandType.StoredProcedure;
            
            cmd.Parameters.Add(new SqlParameter("@IdCampaign", SqlDbType.Int)).Value = idCampaign;
            cmd.Parameters.Add(new SqlParameter("@IdUser", SqlDbType.Int)).Value = idUser;
            
            cn.Open();

            int result = -1;

            try
            {
                // If no row comes back, ExecuteScalar yields null and ToString throws; a NULL
                // column gives an empty string that int.Parse rejects, so in neither case is a
                // number returned.
                result = int.Parse(cmd.ExecuteScalar().ToString());
            }
            finally
            {
                cn.Close();
            }

            return result;
        }

        /// <summary>
        /// Uses the same scalar-to-int path as the total count above, against the open-contacts
        /// procedure.
        /// </summary>
        public static int GetNumberOfOpenContactsInCampaign(int idCampaign, int idUser)
        {
            SqlConnection cn = new SqlConnection(CommonServices.ConnectionString);
            SqlCommand cmd = new SqlCommand("proc_CC_GetNumberOfOpenContactsInCampaign", cn);

            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@IdCampaign", SqlDbType.Int)).Value = idCampaign;
            cmd.Parameters.Add(new SqlParameter("@IdUser", SqlDbType.Int)).Value = idUser;

            cn.Open();

            int result = -1;

            try
            {
                result = int.Parse(cmd.ExecuteScalar().ToString());
            }
            finally
            {
                cn.Close();
            }

            return result;
        }

        #endregion

        /// <summary>
        /// Unlike the table getters, this one checks that a table and a row came back and returns
        /// null when the id matches nothing; if several rows come back, only the first is used.
        /// </summary>
        public static DataRow GetContactInCampaignById(int id)
        {
            SqlConnection cn = new SqlConnection(CommonServices.ConnectionString);
            SqlDataAdapter da = 
                new SqlDataAdapter("proc_CC_GetContactInCampaignById", cn);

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

/*
 * Reads the active home pages and home-page records through stored procedures, and reads and saves
 * each user's chosen home page. Every method takes a connection from
 * ASPNetPortal.Connections.Portal and runs a single procedure call.
 */
using System.Data;
using System.Data.SqlClient;

namespace Talteria.CRM.Core.DataLayer
{
    /// <summary>
    /// Data access layer for HomePage entities
    /// </summary>
    public class HomePageDataLayer
    {
        /// <summary>
        /// Get all active homepages
        /// </summary>
        /// <returns>DataTable with active homepages</returns>
        public static DataTable GetAllActiveHomePages()
        {
            SqlConnection connection = ASPNetPortal.Connections.Portal;

            SqlDataAdapter adapter = new SqlDataAdapter("GetAllActiveHomePages", connection);
            adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

            DataSet ds = new DataSet();
            adapter.Fill(ds);

            // If the procedure returns no result set, Tables[0] throws instead of returning an
            // empty table.
            return ds.Tables[0];
        }

        /// <summary>
        /// Gets homepage by its id
        /// </summary>
        /// <param name="id">Id</param>
        /// <returns>DataRow with selected homepage</returns>
        public static DataRow GetHomePageById(int id)
        {
            SqlConnection connection = ASPNetPortal.Connections.Portal;

            SqlDataAdapter adapter = new SqlDataAdapter("GetHomePageById", connection);
            adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

            // The id is sent as an Int parameter.
            adapter.SelectCommand.Parameters.Add(
                new SqlParameter("@Id", SqlDbType.Int)).Value = id;

            DataSet ds = new DataSet();
            adapter.Fill(ds);

            DataRow row = null;

            // Returns null when there is no result set or no matching row, so callers must check
            // before reading columns.
            if (ds.Tables.Count > 0 &&
                ds.Tables[0].Rows.Count > 0)
            {
                row = ds.Tables[0].Rows[0];
            }

            return row;
        }

        /// <summary>
        /// Gets homepage identifier for selected user
        /// </summary>
        /// <param name="idUser">User identifier</param>
        /// <returns>Datarow with associated homepage identifier</returns>
        public static DataRow GetUserHomePageByUserId(int idUser)
        {
            SqlConnection connection = ASPNetPortal.Connections.Portal;

            SqlDataAdapter adapter = new SqlDataAdapter("GetUserHomePageByIdUser", connection);
            adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

            // The int user id is sent as text through an NVarChar(100) parameter.
            adapter.SelectCommand.Parameters.Add(
                new SqlParameter("@idUser", SqlDbType.NVarChar, 100)).Value = idUser;

            DataSet ds = new DataSet();
            adapter.Fill(ds);

            DataRow row = null;

            if (ds.Tables.Count > 0 &&
                ds.Tables[0].Rows.Count > 0)
            {
                row = ds.Tables[0].Rows[0];
            }

            return row;
        }

        /// <summary>
        /// Saves homepage for selected user
        /// </summary>
        /// <param name="idUser">User identifier</param>
        /// <param name="idHomePage">Homepage identifier</param>
        public static void SaveHomePageForUser(int idUser, int idHomePage)
        {
            SqlConnection connection = ASPNetPortal.Connections.Portal;

            SqlCommand cmd = new SqlCommand("SaveHomePageForUser", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            // Both ids are ints sent through NVarChar(100) parameters, so the procedure receives
            // them as text.
            cmd.Parameters.Add(new SqlParameter("@idUser", SqlDbType.NVarChar, 100)).Value = idUser;
            cmd.Parameters.Add(new SqlParameter("@idHomePage", SqlDbType.NVarChar, 100)).Value = idHomePage;

            // The connection is opened explicitly for ExecuteNonQuery, and the finally closes it
            // even when the procedure fails.
            connection.Open();
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }
        }
    }
}

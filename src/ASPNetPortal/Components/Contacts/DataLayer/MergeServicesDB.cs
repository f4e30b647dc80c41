/*
 * Runs one stored procedure with the ids of a deleted contact and a changed contact, on the
 * connection given by Connections.Portal, and keeps no state between calls.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ASPNetPortal;

namespace ASPNetPortal.Components.Contacts.DataLayer
{
    public class MergeServicesDB
    {
        public MergeServicesDB()
        {
        }

        /// <summary>
        /// The deleted contact's id goes first and the changed contact's id second. The procedure
        /// matches them by parameter name, so swapped arguments would swap their roles without
        /// raising an error.
        /// </summary>
        public static void AssignRecordsToFirm(Guid idDeletedContact, Guid idChangedContact)
        {
            SqlConnection myConnection = Connections.Portal;
            SqlCommand cmd = new SqlCommand("sp_AssignRecordsToFirm", myConnection);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter param = new SqlParameter("@idDeletedContact", SqlDbType.UniqueIdentifier, 1000);
            param.Value = idDeletedContact;
            cmd.Parameters.Add(param);

            SqlParameter param2 = new SqlParameter("@idChangedContact", SqlDbType.UniqueIdentifier, 1000);
            param2.Value = idChangedContact;
            cmd.Parameters.Add(param2);

            // The connection is opened only after both parameters are set. ExecuteNonQuery returns
            // nothing useful here, so the caller learns of a failure only through an exception.
            myConnection.Open();
            cmd.ExecuteNonQuery();
            myConnection.Close();

        }
    }
}

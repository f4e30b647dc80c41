using System;
using System.Collections;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using System.Net.Mail;
using ASPNetPortal;

namespace Talteria.CRM.Core.DataLayer
{
    public class Security
    {
        private static int _AdminTabId = -1;

        // Retrun number of users for each subsystem in HashTable
        // hash_key = subsystem name, hash_value = number of users
        public static Hashtable GetNumberUsedSubsystems()
        {
            Hashtable hash = new Hashtable();

            DataTable dt = SecurityDB.GetNumberUsedSubsystems();

            foreach (DataRow row in dt.Rows)
            {
                // Keys are lower-cased subsystem names; a duplicate name after lower-casing makes
                // Hashtable.Add throw.
                hash.Add(row[0].ToString().ToLower(), int.Parse(row[1].ToString()));
            }

            return hash;
        }

        /// <summary>
        /// Holds the tabid for the administration
        /// </summary>
        public static int AdminTabId
        {
            get
            {
                // Cached after the first lookup; -1 marks it as not loaded, and the cache is not
                // locked, so concurrent first calls may each query.
                if (_AdminTabId != -1) 
                    return _AdminTabId;

                _AdminTabId = SecurityDB.GetAdminTabId();

                return _AdminTabId;
            }
        }

        /// <summary>
        /// Refresh the Userids table
        /// </summary>
        internal static int RefreshUserIds(Hashtable UserIds)
        {
            UsersDB usersDB = new UsersDB();
            DataTable users = usersDB.GetAllUsers();
            DataRowCollection rows = users.Rows;

            // Locks the shared table so concurrent refreshes do not add the same key twice;
            // entries are only added, never removed or updated.
            lock (UserIds)
            {
                foreach (DataRow row in rows)
                {
                    // A DBNull email makes this cast throw.
                    string email = (string)row["Email"];
                    int userId = (int)row["UserId"];

                    if (!ASPNetPortal.Functions.IsEmptyString(email))
                    {
                        // Emails are keyed in lower case, so lookups must lower-case as well; the
                        // first user with a given email wins.
                        email = email.ToLower();
                        if (!UserIds.Contains(email))
                            UserIds.Add(email, userId);
                    }
                }
            }

            return UserIds.Count;
        }

        /// <summary>
        /// Returns the field of the user based on its name
        /// </summary>
        /// <param name="userId">Holds the user Id</param>
        /// <param name="Name">Holds the Fieldname</param>
        internal static string GetUserField(int userId, string Name)
        {
            SqlConnection conn = Connections.Portal;

            SqlDataAdapter da = new SqlDataAdapter("GetUserFieldByExternalId", conn);
            da.SelectCommand.CommandType = CommandType.StoredProcedure;

            SqlParameter helpParam = new SqlParameter("@ExternalId", SqlDbType.NVarChar, 50);
            helpParam.Value = userId.ToString();
            da.SelectCommand.Parameters.Add(helpParam);

            DataSet ds = new DataSet();
            da.Fill(ds);

            conn.Close();

            DataTable tblTemp = ds.Tables[0];

            if (tblTemp.Rows.Count == 0)
                return null;

            // Throws if the field is DBNull or not a string.
            return (string)tblTemp.Rows[0][Name];
        }

        /// <summary>
        /// Adds an User to this subsystem without rights
        /// If the user already exists then it is returned
        /// </summary>
        internal static void AddUser(string UserEmail)
        {
            AddUser(UserEmail, false);
        }

        /// <summary>
        /// Adds an User to this subsystem with rights if it's necessary
        /// If the user already exists then it is returned
        /// </summary>
        internal static void AddUser(string UserEmail, bool withSubsystem)
        {
            UsersDB user = new UsersDB();

            // The email serves as both the user name and the second argument, with "internal" as
            // the third; the "All users" cache is then flushed so lists include the new user.
            user.AddUser(UserEmail, UserEmail, "internal", withSubsystem);
            UsersDB.FlushUsersByRoleCache("All users");
        }
    }

}

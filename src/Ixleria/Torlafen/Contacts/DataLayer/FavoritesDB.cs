#region Using Directives

using System;
using System.Data;
using System.Data.SqlClient;
using ASPNetPortal;

#endregion Using Directives

namespace Ixleria.Torlafen.Contacts.DataLayer
{
    public class FavoritesDB
    {

        /// <summary>
        /// Gets all contacts that are not in the favorites of the given user.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <returns></returns>
        public DataSet GetAllContactsNotInFavorites(string userId)
        {
            // The TorlafenContacts connection is used here rather than Portal; a null connection is
            // reported at once instead of failing inside Fill.
            SqlConnection myConnection = Connections.TorlafenContacts;
            if (myConnection == null)
                throw new Exception("DataAccessLayerError: Cannot open DB connection.");

            SqlDataAdapter sdaContacts = new SqlDataAdapter("sp_GetAllContactsNotInFavorites", myConnection);
            sdaContacts.SelectCommand.CommandType = CommandType.StoredProcedure;

            // Add parameters
            SqlParameter paramStartDate = new SqlParameter("@UserId", SqlDbType.NVarChar, 100);
            paramStartDate.Value = userId;
            sdaContacts.SelectCommand.Parameters.Add(paramStartDate);


            DataSet localDataSet = new DataSet();
            // Fill opens and closes the connection itself, because it was closed on entry.
            sdaContacts.Fill(localDataSet);

            return localDataSet;
        }
    }
}

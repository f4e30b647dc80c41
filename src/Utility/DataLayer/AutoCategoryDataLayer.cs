/*
 * Reads and writes automatic contact categories through stored procedures, and each static method
 * opens its own connection from CommonServices.ConnectionString. One method reads the categories
 * of a contact into a DataTable. The others create a category, link a contact to a category, and
 * clear a category's links. Category ids travel as strings of up to 250 characters, and contacts
 * are identified by Guid.
 */
using System;

using System.Data;

using System.Data.SqlClient;

using Utility.Entities;

using Utility.Services;

namespace Utility.DataLayer
{
    public class AutoCategoryDataLayer
    {
        /// <summary>
        /// Returns the rows of a new DataTable. Fill opens and closes the closed connection itself,
        /// so no explicit Open is needed. A contact with no categories gives an empty collection,
        /// and errors are not caught here.
        /// </summary>
        public static DataRowCollection GetAutoCategoryForContact(Guid id)
        {
            SqlConnection objSqlConnection = new SqlConnection(CommonServices.ConnectionString);

            SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter("proc_UTL_GetAutoCategoryForContact", objSqlConnection);

            objSqlDataAdapter.SelectCommand.CommandType = CommandType.StoredProcedure;

            objSqlDataAdapter.SelectCommand.Parameters.Add(new SqlParameter("@Id", SqlDbType.UniqueIdentifier)).Value = id;

            DataTable objDataTable = new DataTable();

            objSqlDataAdapter.Fill(objDataTable);

            return objDataTable.Rows;
        }

        public static void CreateAutoCategory(AutoCategory ac)
        {
            SqlConnection objSqlConnection = new SqlConnection(CommonServices.ConnectionString);

            SqlCommand objSqlCommand = new SqlCommand("proc_UTL_CreateAutoCategory", objSqlConnection);

            objSqlCommand.CommandType = CommandType.StoredProcedure;

            // Id is sent as NVarChar(250), the same type and size that SetAutoCategory and
            // DeleteAllAutoCategory use for the category id, so all three calls pass matching
            // keys.
            objSqlCommand.Parameters.Add(new SqlParameter("@Id", SqlDbType.NVarChar, 250)).Value = ac.Id;

            objSqlCommand.Parameters.Add(new SqlParameter("@Color", SqlDbType.NVarChar, 50)).Value = ac.Color;

            objSqlCommand.Parameters.Add(new SqlParameter("@Name", SqlDbType.NVarChar, 50)).Value = ac.Name;

            objSqlCommand.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, 500)).Value = ac.Description;

            // The finally closes the connection even when ExecuteNonQuery throws, and the
            // exception still reaches the caller.
            try
            {
                objSqlConnection.Open();

                objSqlCommand.ExecuteNonQuery();
            }

            finally
            {
                objSqlConnection.Close();
            }
        }

        /// <summary>
        /// Links one contact to one category id. UpdateAutoCategory calls this once per contact
        /// returned by a plugin, after that category's old links have been deleted.
        /// </summary>
        public static void SetAutoCategory(Guid idContact, string idCategory)
        {
            SqlConnection objSqlConnection = new SqlConnection(CommonServices.ConnectionString);

            SqlCommand objSqlCommand = new SqlCommand("proc_UTL_SetAutoCategory", objSqlConnection);

            objSqlCommand.CommandType = CommandType.StoredProcedure;

            objSqlCommand.Parameters.Add(new SqlParameter("@IdContact", SqlDbType.UniqueIdentifier)).Value = idContact;

            objSqlCommand.Parameters.Add(new SqlParameter("@IdCategory", SqlDbType.NVarChar, 250)).Value = idCategory;

            try
            {
                objSqlConnection.Open();

                objSqlCommand.ExecuteNonQuery();
            }

            finally
            {
                objSqlConnection.Close();
            }
        }

        /// <summary>
        /// UpdateAutoCategory calls this after the category row is written and before the contacts
        /// are linked again, so each refresh starts from no links for that id.
        /// </summary>
        public static void DeleteAllAutoCategory(string id)
        {
            SqlConnection objSqlConnection = new SqlConnection(CommonServices.ConnectionString);

            SqlCommand objSqlCommand = new SqlCommand("proc_UTL_DeleteAllAutoCategory", objSqlConnection);

            objSqlCommand.CommandType = CommandType.StoredProcedure;

            objSqlCommand.Parameters.Add(new SqlParameter("@Id", SqlDbType.NVarChar, 250)).Value = id;

            try
            {
                objSqlConnection.Open();

                objSqlCommand.ExecuteNonQuery();
            }

            finally
            {
                objSqlConnection.Close();
            }
        }
    }
}

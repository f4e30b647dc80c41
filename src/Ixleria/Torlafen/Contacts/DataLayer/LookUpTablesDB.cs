/*
 * Reads lookup values such as titles, districts, contact categories and salutations from the
 * TorlafenContacts connection, and edits salutations. Read methods fill DataSets or DataTables
 * through adapters. Write methods open a connection inside a using block and run one procedure.
 * GetAllDistricts keeps its table in a static field shared by every instance, so after the first
 * call it never touches the database again.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ASPNetPortal;
using Ixleria.Torlafen.Contacts.Business;
using Ixleria.Torlafen.Contacts.Support;
using System.Collections;

namespace Ixleria.Torlafen.Contacts.DataLayer
{
    public class LookUpTablesDB
    {
        #region constructor


        public LookUpTablesDB()
        {
        }
	    #endregion
	
	
        /// <summary>
        /// Works with any procedure whose result has one title column and one Guid id column, named
        /// by the caller. An unknown column name throws an ArgumentException while the rows are
        /// read.
        /// </summary>
        public TitleWithId[] GetValuesForTitleWithId( string storedProcedureName, string titleDataColumnName, string idDataColumnName)
        {			
            SqlConnection myConnection = Connections.TorlafenContacts;

            SqlDataAdapter myCommand = new SqlDataAdapter(storedProcedureName, myConnection);
            myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;
            DataTable titlesTable = new DataTable();
            myCommand.Fill(titlesTable);


            // The list is sized to the row count, so one TitleWithId is added per row, in the
            // order the procedure returned them.
            ArrayList result = new ArrayList(titlesTable.Rows.Count);
            foreach (DataRow titleRow in titlesTable.Rows)
            {
                NullableGuid idTitle = NullableGuid.Null;
                // A database null id becomes NullableGuid.Null instead of failing the Guid cast. A
                // non-null value must be a Guid, or the cast throws.
                if (titleRow[idDataColumnName] != DBNull.Value)
                    idTitle = new NullableGuid((Guid)titleRow[idDataColumnName]);

                // A database null title becomes an empty string through DBNull's ToString.
                result.Add(new TitleWithId(titleRow[titleDataColumnName].ToString(), new NullableGuid(idTitle)));
            }

            // ToArray with the element type builds a typed TitleWithId array from the untyped
            // list.
            return (TitleWithId[])result.ToArray(typeof(TitleWithId));
        }
        
        /// <summary>
        /// Shared by all instances and never reset in this class, so districts added later stay
        /// invisible until the process restarts.
        /// </summary>
        static DataTable GetAllDistrictsCache = null;
        static readonly object GetAllDistrictsLock = new object();
        public DataTable GetAllDistricts()
        {
            // The table is loaded once under a lock and shared only after it is filled.
            lock (GetAllDistrictsLock)
            {
                // The null check happens inside the lock, so two threads calling at once still run
                // the procedure only once. The field is assigned only after Fill completes, so no
                // caller sees a half-filled table.
                if (GetAllDistrictsCache == null)
                {
                    SqlConnection myConnection = Connections.TorlafenContacts;
                    SqlDataAdapter myCommand = new SqlDataAdapter ("proc_CON_GetDistricts", myConnection);
                    myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;
                    DataTable districts = new DataTable();
                    myCommand.Fill(districts);
                    GetAllDistrictsCache = districts;
                }
            }
            // Every caller receives the same DataTable instance. A change one caller makes to it
            // is seen by all later callers.
            return GetAllDistrictsCache;
        }

        /// <summary>
        /// Returns the whole DataSet, so callers pick the table they need from it.
        /// </summary>
        public DataSet GetContactCategories()
        {
            SqlConnection myConnection = Connections.TorlafenContacts;
            SqlDataAdapter myCommand = new SqlDataAdapter ("proc_CON_GetContactCategories", myConnection);
            myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;
            DataSet titlesTable = new DataSet();
            myCommand.Fill(titlesTable);
            return titlesTable;
        }

        #region Salutation
        /// <summary>
        /// The salutation name parameter holds 20 characters, so longer names are cut off. The same
        /// limit applies in UpdateSalutation.
        /// </summary>
        public void AddSalutation(string SalutationName)
        {
            using (SqlConnection myConnection = Connections.TorlafenContacts)
            {
                SqlCommand myCommand = new SqlCommand("AddSalutation", myConnection);
                myCommand.CommandType = CommandType.StoredProcedure;

                SqlParameter parameterSalutationName = new SqlParameter("@SalutationName", SqlDbType.NVarChar, 20);
                parameterSalutationName.Value = SalutationName;
                myCommand.Parameters.Add(parameterSalutationName);

                myConnection.Open();
                myCommand.ExecuteNonQuery();
            }

        }
        /// <summary>
        /// The row to change is chosen by idSalutation, and only its name is replaced.
        /// </summary>
        public void UpdateSalutation(string SalutationName, Guid idSalutation)
        {
            using (SqlConnection myConnection = Connections.TorlafenContacts)
            {
                SqlCommand myCommand = new SqlCommand("UpdateSalutation", myConnection);
                myCommand.CommandType = CommandType.StoredProcedure;

                SqlParameter parameterSalutationName = new SqlParameter("@SalutationName", SqlDbType.NVarChar, 20);
                parameterSalutationName.Value = SalutationName;
                myCommand.Parameters.Add(parameterSalutationName);

                SqlParameter paramIDSalutation = new SqlParameter("@IDSalutation", SqlDbType.UniqueIdentifier);
                paramIDSalutation.Value = idSalutation;
                myCommand.Parameters.Add(paramIDSalutation);

                myConnection.Open();
                myCommand.ExecuteNonQuery();
            }

        }
        public void DeleteSalutation(Guid idSalutation)
        {
            using (SqlConnection myConnection = Connections.TorlafenContacts)
            {
                SqlCommand myCommand = new SqlCommand("DeleteSalutation", myConnection);
                myCommand.CommandType = CommandType.StoredProcedure;

                SqlParameter paramIDSalutation = new SqlParameter("@IDSalutation", SqlDbType.UniqueIdentifier);
                paramIDSalutation.Value = idSalutation;
                myCommand.Parameters.Add(paramIDSalutation);

                myConnection.Open();
                myCommand.ExecuteNonQuery();
            }

        }
        /// <summary>
        /// No using block is needed here, because Fill opens and closes the connection itself.
        /// </summary>
        public DataSet GetAllSalutations()
        {
            SqlConnection myConnection = Connections.TorlafenContacts;


            SqlDataAdapter myCommand = new SqlDataAdapter("GetSalutations", myConnection);
            myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;
            DataSet titlesTable = new DataSet();
            myCommand.Fill(titlesTable);

            return titlesTable;
        }
        #endregion

    }
}

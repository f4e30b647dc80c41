/*
 * Runs contact stored procedures against the portal database. The two
 * GetSuperiorHQForPersonWithData overloads use a connection and transaction supplied by the caller
 * and return the first result row or null. The three-argument overload calls a different procedure
 * from the four-argument one. DeleteContactPersonalData takes its own connection from the portal
 * settings and disposes of it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Pharma.Entities;

namespace Pharma.DataLayer
{
    public class ContactsDB
    {
        
        /// <summary>
        /// All other members are static, so this empty constructor is not needed to use them.
        /// </summary>
        public ContactsDB()
        {
        }

        /// <summary>
        /// The caller owns conn and tra: this method neither commits nor disposes of them. Fill
        /// opens a closed connection itself and closes it again afterwards.
        /// </summary>
        public static DataRow GetSuperiorHQForPersonWithData(SqlConnection conn, SqlTransaction tra, Guid personPrimaryKey, Guid HQPrimaryKey)
        {
            
            if (conn == null)
                throw new Exception("DataAccessLayerError: Cannot open DB connection.");

            SqlDataAdapter da = new SqlDataAdapter("proc_CON_PHARMA_GetSuperiorHQForPerson", conn);
            da.SelectCommand.CommandType = CommandType.StoredProcedure;
            da.SelectCommand.Transaction = tra;
            // The timeout is 9999 seconds, so a slow procedure is waited on for almost three
            // hours.
            da.SelectCommand.CommandTimeout = 9999;
                            
            SqlParameter para = new SqlParameter("@IdPerson", SqlDbType.UniqueIdentifier);
            para.Value = personPrimaryKey;
            da.SelectCommand.Parameters.Add(para);

            para = new SqlParameter("@IdHQ", SqlDbType.UniqueIdentifier);
            para.Value = HQPrimaryKey;
            da.SelectCommand.Parameters.Add(para);

            DataTable dt = new DataTable();
            da.Fill(dt);

            // Only the first row is returned. Null means the procedure returned no row, so callers
            // must check for it.
            if (dt.Rows.Count > 0)
                return dt.Rows[0];
            else
                return null;
                                
        }

        /// <summary>
        /// Shares its name with the four-argument overload but calls
        /// proc_CON_PHARMA_GetLabourForPerson, with only the person id.
        /// </summary>
        public static DataRow GetSuperiorHQForPersonWithData(SqlConnection conn, SqlTransaction tra, Guid personPrimaryKey)
        {

            if (conn == null)
                throw new Exception("DataAccessLayerError: Cannot open DB connection.");

            SqlDataAdapter da = new SqlDataAdapter("proc_CON_PHARMA_GetLabourForPerson", conn);
            da.SelectCommand.CommandType = CommandType.StoredProcedure;
            da.SelectCommand.Transaction = tra;
            da.SelectCommand.CommandTimeout = 9999;

            SqlParameter para = new SqlParameter("@IdPerson", SqlDbType.UniqueIdentifier);
            para.Value = personPrimaryKey;
            da.SelectCommand.Parameters.Add(para);
            
            DataTable dt = new DataTable();
            da.Fill(dt);

            if (dt.Rows.Count > 0)
                return dt.Rows[0];
            else
                return null;
        }

        public static void DeleteContactPersonalData(Guid idContact, int modifiedByUserId)
        {
            // The using block disposes of the connection after the call. The connection is opened
            // just before the command runs.
            using (SqlConnection cnn = ASPNetPortal.Connections.Portal)
            {
                SqlCommand cmd = new SqlCommand("proc_CON_DeleteContactPersonalData", cnn);
                cmd.CommandType = CommandType.StoredProcedure;
                
                SqlParameter parIdContact = new SqlParameter("@idContact", SqlDbType.UniqueIdentifier, 1000);
                parIdContact.Value = idContact;
                cmd.Parameters.Add(parIdContact);

                SqlParameter parModifiedBy = new SqlParameter("@ModifiedBy", SqlDbType.Int);
                parModifiedBy.Value = modifiedByUserId;
                cmd.Parameters.Add(parModifiedBy);

                cnn.Open();
                cmd.ExecuteNonQuery();
            }
        }
    }
}

/*
 * Wraps the person category stored procedures: two list reads, a lookup of one row by its
 * one-character code, an existence check, and create, update and delete writes. The reads go
 * through SqlDataAdapter.Fill, which opens and closes the connection itself. The writes and the
 * existence check open the connection explicitly and close it in a finally block, so a failing
 * procedure still releases it. No state is kept between calls, so they can be made in any order.
 */
using System.Data;
using System.Data.SqlClient;
using ASPNetPortal;
using Contacts.publicentities;


namespace Contacts.datalayer
{
    /// <summary>
    /// Same layout as FirmCategoryDataLayer, for person categories against the
    /// proc_CON_*PersonCategory procedures.
    /// </summary>
    public class PersonCategoryDataLayer
    {
        public static DataTable GetAllPersonCategories()
        {
            SqlConnection conn = Connections.Portal;
            SqlDataAdapter sda = new SqlDataAdapter("proc_CON_GetPersonCategories", conn);
            sda.SelectCommand.CommandType = CommandType.StoredProcedure;

            DataSet ds = new DataSet();
            // Fill opens the connection when it is closed and closes it again afterwards, which is
            // why no Open or Close appears in the read methods.
            sda.Fill(ds);

            // Assumes a result set is always returned; with none, Tables[0] throws.
            return ds.Tables[0];

        }

        public static DataTable GetAllActivePersonCategories()
        {
            SqlConnection conn = Connections.Portal;
            SqlDataAdapter sda = new SqlDataAdapter("proc_CON_GetAllActivePersonCategories", conn);
            sda.SelectCommand.CommandType = CommandType.StoredProcedure;

            DataSet ds = new DataSet();
            // Which rows count as active is decided by the procedure; this method returns its
            // first result set unchanged.
            sda.Fill(ds);

            return ds.Tables[0];
        }
        public static DataRow GetPersonCategoryByCode(string code)
        {
            SqlConnection conn = Connections.Portal;
            SqlDataAdapter sda = new SqlDataAdapter("proc_CON_GetPersonCategoryById", conn);
            sda.SelectCommand.CommandType = CommandType.StoredProcedure;
            // The procedure name says Id, but the lookup is by the one-character code.
            sda.SelectCommand.Parameters.Add(new SqlParameter("@Code", SqlDbType.NVarChar, 1)).Value = code;


            DataSet ds = new DataSet();
            sda.Fill(ds);

            DataRow result = null;


            // Unlike the list methods, a missing result set or an empty one yields null instead of
            // throwing, so callers must check for null.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                result = ds.Tables[0].Rows[0];

            return result;


        }

        /// <summary>
        /// oldCode locates the existing row, so its code can change in the same call.
        /// </summary>
        public static void UpdatePersonCategory(PersonCategory pc, string oldCode)
        {
            SqlConnection conn = Connections.Portal;
            SqlCommand command = new SqlCommand("proc_CON_UpdatePersonCategory", conn);
            command.CommandType = CommandType.StoredProcedure;


            // Both codes are cut to one character by the parameter size; renaming category A to B
            // passes Code "B" and OldCode "A".
            command.Parameters.Add(new SqlParameter("@Code", SqlDbType.NVarChar, 1)).Value = pc.Code;
            command.Parameters.Add(new SqlParameter("@OldCode", SqlDbType.NVarChar, 1)).Value = oldCode;
            // A Description longer than 200 characters or a Color longer than 50 is truncated by
            // the parameter size instead of being rejected.
            command.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, 200)).Value = pc.Description;
            command.Parameters.Add(new SqlParameter("@Color", SqlDbType.NVarChar, 50)).Value = pc.Color;
            command.Parameters.Add(new SqlParameter("@IsActive", SqlDbType.Bit)).Value = pc.IsActive;
            // Open sits outside the try; if it throws, the finally is skipped, which is harmless
            // because no connection was opened.
            conn.Open();
            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }

        public static void CreatePersonCategory(PersonCategory pc)
        {
            SqlConnection conn = Connections.Portal;
            SqlCommand command = new SqlCommand("proc_CON_CreatePersonCategory", conn);
            command.CommandType = CommandType.StoredProcedure;


            // Same parameters as the update minus OldCode; any rejection of a duplicate code would
            // come from the procedure, and PersonCategoryExists can be called first to avoid it.
            command.Parameters.Add(new SqlParameter("@Code", SqlDbType.NVarChar, 1)).Value = pc.Code;
            command.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, 200)).Value = pc.Description;
            command.Parameters.Add(new SqlParameter("@Color", SqlDbType.NVarChar, 50)).Value = pc.Color;
            command.Parameters.Add(new SqlParameter("@IsActive", SqlDbType.Bit)).Value = pc.IsActive;
            conn.Open();

            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }

        public static bool PersonCategoryExists(string code)
        {
            SqlConnection conn = Connections.Portal;
            SqlCommand command = new SqlCommand("proc_CON_PersonCategoryExists", conn);
            command.CommandType = CommandType.StoredProcedure;

            command.Parameters.Add(new SqlParameter("@Code", SqlDbType.NVarChar, 1)).Value = code;

            conn.Open();
            // res is read only after a successful parse, because an exception in the try skips the
            // return; a scalar of 3 becomes "3", parses to 3, and returns true.
            int res = 0;
            try
            {
                // A count above zero means the code is taken; a null scalar makes ToString throw.
                res = int.Parse(command.ExecuteScalar().ToString());
            }
            finally
            {
                conn.Close();
            }

            return res > 0;

        }

        /// <summary>
        /// Any restriction on deleting a category still in use would be enforced by the procedure;
        /// nothing here checks for it.
        /// </summary>
        public static void DeletePersonCategory(string code)
        {
            SqlConnection conn = Connections.Portal;
            SqlCommand command = new SqlCommand("proc_CON_DeletePersonCategory", conn);
            command.CommandType = CommandType.StoredProcedure;

            // The parameter size truncates the code, so passing "AB" deletes category "A".
            command.Parameters.Add(new SqlParameter("@Code", SqlDbType.NVarChar, 1)).Value = code;

            conn.Open();

            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }

        }



    }
}

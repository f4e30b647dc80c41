/*
 * Static data access for user fields, where most methods run one stored procedure on
 * Connections.Portal and return a scalar, a first row, a first table or null. Calls through
 * ExecuteScalar and ExecuteNonQuery open and close the connection themselves, while the
 * adapter-based calls leave that to Fill. The first three Load overloads chain down to the
 * four-parameter one, filling in sub type 0 and the default placement type.
 * GetLookUpRowByColumnNameAndPrimaryKey builds on GetLookUpTablesByColumnName and filters the
 * lookup table in memory with DataTable.Select instead of in SQL.
 */
using System;
using System.Data.SqlClient;
using System.Data;

using Ixleria.Torlafen.Activities.Shared;
using Ixleria.Core.Customization;
using ASPNetPortal;
namespace Ixleria.Core.Customization.UserFields
{

	public class UserFieldsDB
	{
        #region Select

        /// <summary>
        /// Returns the raw scalar for one entity and column. The result is null when the procedure
        /// returns no row, and DBNull when the first cell holds a database null, so callers must
        /// handle both. The connection is closed in the finally block even when the query throws.
        /// </summary>
        public static object GetUserValueForEntity(IKeyEntity ke, string columnName)
        {
            SqlConnection conn = Connections.Portal;
            SqlCommand cmd = new SqlCommand("proc_UF_GetUserValueForEntity", conn);
            cmd.CommandType = CommandType.StoredProcedure;

            // The entity is identified by its PrimaryId and ExternalType together.
            cmd.Parameters.Add(new SqlParameter("@ExternalId", SqlDbType.NVarChar, 255)).Value = ke.PrimaryId;
            cmd.Parameters.Add(new SqlParameter("@ExternalType", SqlDbType.Int)).Value = ke.ExternalType;
            cmd.Parameters.Add(new SqlParameter("@ColumnName", SqlDbType.NVarChar, 255)).Value = columnName;

            conn.Open();
            object o = null;
            try
            {
                o = cmd.ExecuteScalar();
            }
            finally
            {
                
                conn.Close();
            }

            return o;
        }

        public static DataRow Load(int ExternalType, string ExternalId)
        {
            // Shortest overload: sub type 0, then the next overload adds the placement type.
            return Load(ExternalType, ExternalId, 0);
        }

        public static DataRow Load(int ExternalType, string ExternalId, int ExternalSubType)
        {
            // default(PlacementTypes) is the enum's zero value.
            return Load(ExternalType, ExternalId, ExternalSubType, default(PlacementTypes));
        }

        /// <summary>
        /// Returns the first row of the first result set, or null when there is no set or the set
        /// is empty. Only that row is kept, so any further rows are dropped.
        /// </summary>
        public static DataRow Load(int ExternalType, string ExternalId, int ExternalSubType, PlacementTypes placementType)
        {
            SqlConnection conn = Connections.Portal;
            SqlDataAdapter adapter = new SqlDataAdapter("proc_UF_GetUserFieldsByExternalTypeAndExternalId", conn);
            SqlCommand command = adapter.SelectCommand;
            command.CommandType = CommandType.StoredProcedure;
            
            SqlParameter paramExternalType = new SqlParameter("@ExternalType", SqlDbType.Int, 4);
            paramExternalType.Value = ExternalType;
            command.Parameters.Add(paramExternalType);

            SqlParameter paramExternalID = new SqlParameter("@ExternalId", SqlDbType.NVarChar, 50);
            paramExternalID.Value = ExternalId;
            command.Parameters.Add(paramExternalID);

            SqlParameter paramExternallSubType = new SqlParameter("@ExternalSubType", SqlDbType.Int, 4);
            paramExternallSubType.Value = ExternalSubType;
            command.Parameters.Add(paramExternallSubType);

            SqlParameter paramPlacementType = new SqlParameter("@PlacementType", SqlDbType.Int, 4);
            paramPlacementType.Value = placementType;
            command.Parameters.Add(paramPlacementType);

            DataSet ds = new DataSet();

            // Fill opens and closes the connection itself when it is not already open, which is
            // why no Open call appears here.
            adapter.Fill(ds);

            // Check if there are lines returned
            DataRow dr;
            // Both checks are needed: a procedure with no result set leaves Tables empty, and an
            // empty set leaves Rows empty.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                dr = ds.Tables[0].Rows[0];
            }
            else
            {
                dr = null;
            }
            return dr;
        }

        /// <summary>
        /// Calls the same procedure as the other Load overloads but sends a column name and the
        /// custom-fields bit instead of sub type and placement type. It likewise returns the first
        /// row or null.
        /// </summary>
        public static DataRow Load(int ExternalType, string ExternalId, string columnName, bool withCustomUserFields)
        {
            SqlConnection conn = Connections.Portal;
            SqlDataAdapter adapter = new SqlDataAdapter("proc_UF_GetUserFieldsByExternalTypeAndExternalId", conn);
            SqlCommand command = adapter.SelectCommand;
            command.CommandType = CommandType.StoredProcedure;

            SqlParameter paramExternalType = new SqlParameter("@ExternalType", SqlDbType.Int, 4);
            paramExternalType.Value = ExternalType;
            command.Parameters.Add(paramExternalType);

            SqlParameter paramExternalID = new SqlParameter("@ExternalId", SqlDbType.NVarChar, 50);
            paramExternalID.Value = ExternalId;
            command.Parameters.Add(paramExternalID);

            SqlParameter paramColumnName = new SqlParameter("@ColumnName", SqlDbType.NVarChar, 50);
            paramColumnName.Value = columnName;
            command.Parameters.Add(paramColumnName);


            SqlParameter paramWithCustomUserFields = new SqlParameter("@WithCustomUserFields", SqlDbType.Bit);
            paramWithCustomUserFields.Value = withCustomUserFields;
            command.Parameters.Add(paramWithCustomUserFields);

            



            DataSet ds = new DataSet();

            adapter.Fill(ds);

            // Check if there are lines returned
            DataRow dr;
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                dr = ds.Tables[0].Rows[0];
            }
            else
            {
                dr = null;
            }
            return dr;
        }
        
        #endregion

        #region Update

        /// <summary>
        /// Writes one column's value for the entity identified by ExternalType and ExternalId. The
        /// value goes in as NVarChar up to 4000 characters.
        /// </summary>
        public static void Update(int ExternalType, string ExternalId, string ColumnName,string NewValue)
        {
            SqlConnection conn = Connections.Portal;
            SqlCommand cmd = new SqlCommand("proc_UF_UpdateUserFieldById", conn);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter param = new SqlParameter ("@ExternalType", SqlDbType.Int,4);
            param.Value = ExternalType;
            cmd.Parameters.Add(param);

            param = new SqlParameter("@ExternalId", SqlDbType.NVarChar, 4000);
            param.Value = ExternalId;
            cmd.Parameters.Add(param);

            param = new SqlParameter("@ColumnName", SqlDbType.NVarChar, 4000);
            param.Value = ColumnName;
            cmd.Parameters.Add(param);
            param = new SqlParameter("@NewValue", SqlDbType.NVarChar, 4000);
            // An empty or null value is sent as DBNull, so clearing a field stores a database null
            // and not an empty string. Any other value has each single quote doubled before
            // sending, so O'Neil reaches the procedure as O''Neil.
            if (NewValue == string.Empty || NewValue == null)
                param.Value = DBNull.Value;
            else
                param.Value = NewValue.Replace("'", "''");

            cmd.Parameters.Add(param);
            conn.Open();

            cmd.ExecuteNonQuery();

            conn.Close();
        }

        #endregion



        /// <summary>
        /// Returns the editor control path stored for the column as text. A database null becomes
        /// an empty string through DBNull's ToString.
        /// </summary>
        public static string GetEditorForColumnName(string ColumnName)
        {
            SqlConnection conn = Connections.Portal;

            SqlCommand cmd = new SqlCommand("proc_UF_GetPathControlByColumnName", conn);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;

            SqlParameter param = new SqlParameter("@ColumnName", System.Data.SqlDbType.NVarChar, 50);
            param.Value = ColumnName;
            cmd.Parameters.Add(param);
            conn.Open();
            string sControl = cmd.ExecuteScalar().ToString();
            conn.Close();
            return sControl;
        }

        
        /// <summary>
        /// Same pattern as GetEditorForColumnName, but it runs the search-editor procedure.
        /// </summary>
        public static string GetEditorForColumnNameSearch(string ColumnName)
        {
            SqlConnection conn = Connections.Portal;

            SqlCommand cmd = new SqlCommand("proc_UF_GetPathControlSearchByColumnName", conn);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;

            SqlParameter param = new SqlParameter("@ColumnName", System.Data.SqlDbType.NVarChar, 50);
            param.Value = ColumnName;
            cmd.Parameters.Add(param);
            conn.Open();
            string sControl = cmd.ExecuteScalar().ToString();
            conn.Close();
            return sControl;
        }

        /// <summary>
        /// Indexes the first row of the first table without any check. Unlike Load, an empty result
        /// raises an exception instead of returning null.
        /// </summary>
        public static DataRow GetColumnPropertiesByColumnName(string ColumnName)
        {
            SqlConnection conn = Connections.Portal;
            SqlDataAdapter adapter = new SqlDataAdapter("proc_UF_GetColumnPropertiesByColumnName", conn);
            SqlCommand command = adapter.SelectCommand;
            command.CommandType = CommandType.StoredProcedure;

            SqlParameter paramColumnName = new SqlParameter("@ColumnName", SqlDbType.NVarChar, 50);
            paramColumnName.Value=ColumnName;
            command.Parameters.Add(paramColumnName);

            DataSet ds = new DataSet();

            adapter.Fill(ds);

            return ds.Tables[0].Rows[0];
        }


        /// <summary>
        /// Returns the whole first result set, which may have no rows, or null only when no result
        /// set comes back. UserField.Text relies on column 0 being the key and column 1 the label.
        /// </summary>
        public static DataTable GetLookUpTablesByColumnName(string ColumnName)
        {
            SqlConnection conn = Connections.Portal;
            SqlDataAdapter adapter = new SqlDataAdapter("proc_UF_GetLookUpTablesByColumnName", conn);
            SqlCommand command = adapter.SelectCommand;
            command.CommandType = CommandType.StoredProcedure;

            SqlParameter paramColumnName = new SqlParameter("@ColumnName", SqlDbType.NVarChar, 50);
            paramColumnName.Value=ColumnName;
            command.Parameters.Add(paramColumnName);

            DataSet ds = new DataSet();

            adapter.Fill(ds);

            // Check if there are lines returned
			DataTable dt;
            if (ds.Tables.Count > 0)
            {
                dt= ds.Tables[0];
            }
            else
            {
				dt= null;
            }
			return dt;
        }

        /// <summary>
        /// Takes no parameters and returns the first table of column properties for search, or null
        /// when none comes back.
        /// </summary>
        public static DataTable GetColumnsForSearch()
        {
            SqlConnection conn = Connections.Portal;
            SqlDataAdapter adapter = new SqlDataAdapter("proc_UF_GetColumnsPropertiesForSearch", conn);
            SqlCommand command = adapter.SelectCommand;
            command.CommandType = CommandType.StoredProcedure;

            DataSet ds = new DataSet();

            adapter.Fill(ds);

            // Check if there are lines returned
            DataTable dt;
            if (ds.Tables.Count > 0)
            {
                dt = ds.Tables[0];
            }
            else
            {
                dt = null;
            }
            return dt;
        }
        /// <summary>
        /// Resolves a stored value to one row of the column's lookup table. An integer key column
        /// means the value may hold several keys separated by ';', and the result is a new one-row
        /// table with the original value and all labels joined. Any other key type is matched as
        /// one quoted string. Any exception, such as a missing key column or no match, makes the
        /// whole result null.
        /// </summary>
        public static DataRow GetLookUpRowByColumnNameAndPrimaryKey(string ColumnName, string PrimaryKeyColumn, string PrimaryKeyValue)
        {
            DataTable dt = GetLookUpTablesByColumnName(ColumnName);
            DataRow dr;

            if (dt != null)
            {
                try
                {
                    // Example: PrimaryKeyValue '3;5;' with labels 'Red' and 'Blue' gives the row
                    // ('3;5;', 'Red, Blue, '). The empty piece after the last ';' is skipped by
                    // the length test.
                    if (dt.Columns[PrimaryKeyColumn].DataType == typeof(int))
                    {
                        // this is a multictrl or a listbox
                        string strLabels = string.Empty;
                        string[] vals = PrimaryKeyValue.Split(';');
                        foreach (string value in vals)
                        {
                            if (value.Length > 0)
                            {
                                // Each piece goes into the filter expression unquoted, and the
                                // label is read from column 1 of the first match. A key with no
                                // match makes found[0] throw, and the catch turns that into null
                                // for the whole value.
                                DataRow[] found = dt.Select(PrimaryKeyColumn + " = " + value);
                                strLabels += found[0][1].ToString() + ", ";
                            }
                        }
                        DataTable dtConcat = new DataTable();
                        dtConcat.Columns.Add("id_Item");
                        dtConcat.Columns.Add("value");
                        DataRow drConcat = dtConcat.NewRow();
                        drConcat[0] = PrimaryKeyValue;
                        drConcat[1] = strLabels;
                        dtConcat.Rows.Add(drConcat);
                        return dtConcat.Rows[0];
                    }
                    else
                    {
                        // Quotes are doubled to fit the Select filter syntax, and a null value is
                        // matched as an empty string.
                        DataRow[] found = dt.Select(PrimaryKeyColumn + " = '" + (PrimaryKeyValue ?? string.Empty).Replace("'", "''") + "'");
                        dr = found[0];
                    }
                }
                catch (Exception)
                {
                    dr = null;
                }
            }
            else
            {
                dr = null;
            }
            return dr;
        }

        /// <summary>
        /// Returns the single cell of a one-row result as a decimal, and 0 when the result has zero
        /// rows or more than one. The using block disposes the connection when the method leaves.
        /// </summary>
        public static decimal GetExpectedReceipt(string ExternalID)
        {
            using (SqlConnection conn = Connections.Portal)
            {


                SqlDataAdapter adapter = new SqlDataAdapter("proc_UF_GetExpectedReceipt", conn);
                SqlCommand command = adapter.SelectCommand;
                command.CommandType = CommandType.StoredProcedure;
                // add the parameter

                SqlParameter paramExternalID = new SqlParameter("@ExternalId", SqlDbType.NVarChar, 50);
                paramExternalID.Value = ExternalID;
                command.Parameters.Add(paramExternalID);

                DataSet ds = new DataSet();

                adapter.Fill(ds);

                // Check if there are lines returned
                DataRowCollection rows = ds.Tables[0].Rows;
                if (rows.Count == 1)
                {
                    object o = rows[0][0];
                    return Convert.ToDecimal(o);
                }
                else
                {
                    return 0;
                }
            }

        }


        /// <summary>
        /// Returns the first result set for the external type. Tables[0] is indexed without a
        /// check, so a procedure that returns no set raises an exception instead of returning null.
        /// </summary>
        public static DataTable  GetColumnsByExternalType(int externalType)
        {
            using (SqlConnection conn = Connections.Portal)
            {


                SqlDataAdapter adapter = new SqlDataAdapter("proc_UF_GetColumnsByExternalType", conn);
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                SqlParameter paramExternalType = new SqlParameter("@ExternalType", SqlDbType.Int);
                paramExternalType.Value = externalType;
                adapter.SelectCommand.Parameters.Add(paramExternalType);

                DataSet ds = new DataSet();
                adapter.Fill(ds);
                return ds.Tables[0];
            }
        }
	}
}

/*
 * Administers the portal database as a whole: it wipes all data, lists, makes, verifies and
 * restores disk backups, exports and re-imports configuration tables, and adds configuration keys.
 * Most methods take their connection from ASPNetPortal.Connections.Portal and open and close it
 * around a single statement. RestoreDatabase and ImportConfig build their own SqlConnection from
 * the connection string. DatabaseConnection parses the connection string so the database name can
 * be read or, for the restore, switched. QuoteIdentifier bracket-quotes the table and column names
 * that ImportConfig and GetConfigTableItems write into SQL text.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.IO;
using TALTERIA.CRM.Core;
using Talteria.CRM.Core.Entities;
using System.Data;
using System.Xml;

namespace Talteria.CRM.Core.DataLayer
{
    /// <summary>
    /// All members are static and the class keeps no fields, so no state carries from one call to
    /// the next.
    /// </summary>
    public class DatabaseSettingsDataLayer
    {
        /// <summary>
        /// Runs proc_ADMIN_DeleteAllData six times on one opened connection. Any exception from the
        /// first five runs is discarded and the loop goes on. Only an error from the sixth run
        /// reaches the caller, and the finally closes the connection in either case.
        /// </summary>
        public static void DeleteDatabase()
        {
            SqlConnection connection = ASPNetPortal.Connections.Portal;

            SqlCommand cmd = new SqlCommand("proc_ADMIN_DeleteAllData", connection);
            cmd.CommandType = CommandType.StoredProcedure;

            connection.Open();

            for (int i = 0; i < 5; ++i)
            {
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch { }

            }

            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Reads the physical file of every backup that msdb records for the current database.
        /// DISTINCT makes a file shared by several backup sets appear once. Returns null, not an
        /// empty array, when msdb has no backup for this database.
        /// </summary>
        public static Backup[] GetBackups()
        {
            SqlConnection connection = ASPNetPortal.Connections.Portal;

            // The portal connection string is parsed only to get the database name for the @dbName
            // filter.
            DatabaseConnection conn = new DatabaseConnection();
            conn.SetConnectionString(connection.ConnectionString);

            string sqlQuery = @"SELECT DISTINCT F.[physical_name] 
                     FROM [msdb].[dbo].[backupset] S JOIN [msdb].[dbo].[backupfile] F 
                     ON S.[backup_set_id] = F.[backup_set_id] 
                     WHERE S.[database_name] = @dbName";

            Backup[] bkps = null;
            connection.Open();
            try
            {
                using (SqlDataAdapter adapter = new SqlDataAdapter(sqlQuery, connection))
                {
                    adapter.SelectCommand.Parameters.Add("@dbName", conn.Database);
                    DataSet dsTable = new DataSet();
                    adapter.Fill(dsTable);

                    if (dsTable.Tables[0].Rows.Count != 0)
                    {
                        bkps = new Backup[dsTable.Tables[0].Rows.Count];

                        for (int i = 0; i < dsTable.Tables[0].Rows.Count; i++)
                        {
                            string sPath = dsTable.Tables[0].Rows[i][0] as string;
                            // FileInfo only wraps the path, so a backup file that msdb lists but
                            // that is no longer on disk still produces an entry.
                            bkps[i] = new Backup(new FileInfo(sPath));
                        }

                        // A Backup built with a null file is passed as the IComparer, so Backup
                        // defines the order. Array.Reverse then turns that ascending order into
                        // descending.
                        Array.Sort(bkps, new Backup(null));
                        Array.Reverse(bkps);
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return bkps;
        }


        /// <summary>
        /// Create database backup
        /// </summary>
        public static void BackupDatabase(string filePath)
        {
            SqlConnection connection = ASPNetPortal.Connections.Portal;

            DatabaseConnection conn = new DatabaseConnection();
            conn.SetConnectionString(connection.ConnectionString);

            // The database name is written into the text inside brackets, while the target path
            // travels as @filePath. NOINIT appends this backup to whatever the file already holds
            // instead of overwriting it. STATS = 10 makes the server report progress every 10
            // percent.
            string sqlQuery = string.Format(@"
                       BACKUP DATABASE [{0}] 
                       TO  DISK = @filePath WITH  NOINIT ,  NOUNLOAD ,  
                       NAME = N'CRMTalteria backup',  NOSKIP ,  STATS = 10,  NOFORMAT",
                                                     conn.Database);

            SqlCommand command = new SqlCommand(sqlQuery, connection);
            // The path parameter is NVarChar of length 4000, so a longer path is cut to that size
            // before it reaches the server.
            command.Parameters.Add(new SqlParameter("@filePath", SqlDbType.NVarChar, 4000)).Value = filePath;
            connection.Open();
            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Verify given database backup
        /// </summary>
        public static void VerifyBackup(string backupFile)
        {
            SqlConnection connection = ASPNetPortal.Connections.Portal;

            DatabaseConnection conn = new DatabaseConnection();
            conn.SetConnectionString(connection.ConnectionString);

            // VERIFYONLY checks that the backup is complete and readable without restoring
            // anything. A bad file surfaces as a SqlException from ExecuteNonQuery.
            string sqlQuery = @"RESTORE VERIFYONLY FROM DISK = @backupFile";

            SqlCommand command = new SqlCommand(sqlQuery, connection);
            command.Parameters.Add(new SqlParameter("@backupFile", SqlDbType.NVarChar, 4000)).Value = backupFile;
            connection.Open();
            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Restore database from file
        /// </summary>
        public static void RestoreDatabase(string fromFile)
        {
            // Reads the raw connection string rather than the Portal connection, so the database
            // name can be swapped before connecting.
            string connections = ASPNetPortal.Connections.ConnectionString;
            DatabaseConnection conn = new DatabaseConnection();
            conn.SetConnectionString(connections);
            string database = conn.Database;

            // close connections to DB and execute RESTORE on [Master]
            conn.Database = "Master";

            // One batch runs on Master: it kills every session using the target database and then
            // restores over it. RESTORE needs exclusive use of the database.
            StringBuilder sqlQuery = new StringBuilder();
            // kill all connections to database
            sqlQuery.Append("DECLARE @spid AS int;");
            sqlQuery.Append("DECLARE @sql AS nvarchar( 100 );");
            sqlQuery.Append("DECLARE @restore AS nvarchar( 300 );");
            sqlQuery.Append("DECLARE UserCursor CURSOR LOCAL FORWARD_ONLY FOR ");
            // The batch's own session is on Master, so its dbid does not match and it is never in
            // the list it kills.
            sqlQuery.Append("SELECT spid FROM master..sysprocesses WHERE dbid = db_id( @database );");
            sqlQuery.Append("OPEN UserCursor;");
            sqlQuery.Append("FETCH NEXT FROM UserCursor INTO @spid;");
            sqlQuery.Append("WHILE @@FETCH_STATUS = 0 ");
            sqlQuery.Append("BEGIN ");
            // KILL takes a constant, not a variable, so each session id is spliced into a small
            // dynamic statement. varchar(5) holds ids up to 99999.
            sqlQuery.Append("SET @sql = 'KILL ' + convert( varchar(5), @spid );");
            sqlQuery.Append("exec( @sql );");
            sqlQuery.Append("FETCH NEXT FROM UserCursor INTO @spid;");
            sqlQuery.Append("END ");
            sqlQuery.Append("CLOSE UserCursor;");
            sqlQuery.Append("DEALLOCATE UserCursor;");
            // restore sources
            sqlQuery.AppendFormat("RESTORE DATABASE [{0}] FROM DISK = @fromFile WITH NOUNLOAD,REPLACE;",
                                  database);

            // Connects to Master using the modified connection string. REPLACE in the batch
            // overwrites the existing database of the same name.
            SqlConnection connection = new SqlConnection(conn.GetConnectionString());
            SqlCommand command = new SqlCommand(sqlQuery.ToString(), connection);
            // NVarChar of length 128 matches the length of a SQL Server object name, which db_id
            // expects.
            command.Parameters.Add(new SqlParameter("@database", SqlDbType.NVarChar, 128)).Value = database;
            command.Parameters.Add(new SqlParameter("@fromFile", SqlDbType.NVarChar, 4000)).Value = fromFile;
            connection.Open();
            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Returns true when proc_CORE_GetIdentityColumns yields at least one row for the table.
        /// Fill opens and closes the connection itself when it finds it closed.
        /// </summary>
        public static bool HasTableIdentityColumns(string table)
        {
            SqlConnection conn = ASPNetPortal.Connections.Portal;
            SqlDataAdapter da = new SqlDataAdapter("proc_CORE_GetIdentityColumns", conn);
            da.SelectCommand.CommandType = CommandType.StoredProcedure;
            da.SelectCommand.Parameters.Add(new SqlParameter("@Table", SqlDbType.NVarChar, 100)).Value = table;

            DataTable dt = new DataTable();
            da.Fill(dt);
            return dt.Rows.Count > 0;
        }

        /// <summary>
        /// Replaces the contents of configuration tables with rows from XML, all inside one
        /// transaction. The children of doc.FirstChild are table elements, each with a Name
        /// attribute. Each child of a table element is a row whose attributes are column-value
        /// pairs. Tables are processed in document order: delete everything, insert the rows, then
        /// move to the next table.
        /// </summary>
        public static void ImportConfig(XmlDocument doc)
        {
            string connections = ASPNetPortal.Connections.ConnectionString;

            SqlConnection myConnection = new SqlConnection(connections);
            myConnection.Open();

            // Start a local transaction.
            SqlTransaction myTrans =
                myConnection.BeginTransaction();

            // Create and assign a command to the transaction
            SqlCommand myCommand = new SqlCommand();
            myCommand.Connection = myConnection;
            myCommand.Transaction = myTrans;
            // The timeout is in seconds, so 999999 is about eleven and a half days. The same
            // command object is reused for every statement of the import.
            myCommand.CommandTimeout = 999999;

            try
            {
                foreach (XmlNode xmlTable in doc.FirstChild.ChildNodes)
                {
                    string name = xmlTable.Attributes["Name"].Value;
                    // This lookup goes through its own adapter, not through myCommand, so it is
                    // not part of myTrans.
                    bool hasIdentityColumn = HasTableIdentityColumns(name);

                    // Every existing row is deleted before the import, inside the transaction, so
                    // a failure later restores them.
                    string deleteQuery = string.Format("DELETE FROM {0}", QuoteIdentifier(name));
                    myCommand.CommandText = deleteQuery;
                    myCommand.ExecuteNonQuery();

                    if (hasIdentityColumn)
                    {
                        // IDENTITY_INSERT must be on before explicit values can be inserted into
                        // an identity column.
                        string identityInsertQuery = string.Format("SET IDENTITY_INSERT {0} ON", QuoteIdentifier(name));
                        myCommand.CommandText = identityInsertQuery;
                        myCommand.ExecuteNonQuery();
                    }

                    foreach (XmlNode row in xmlTable.ChildNodes)
                    {
                        string columns = string.Empty;
                        string values = string.Empty;

                        // Example: <r Id="5" Nm="O'Neil"/> yields ( [Id], [Nm] ) and ( '5',
                        // 'O''Neil' ). Every value is sent as a quoted string literal and the
                        // server converts it to the column's type.
                        for (int i = 0; i < row.Attributes.Count; i++)
                        {
                            columns += QuoteIdentifier(row.Attributes[i].Name);
                            values += "'" + row.Attributes[i].Value.Replace("'", "''") + "'";

                            if (i + 1 < row.Attributes.Count)
                            {
                                columns += ", ";
                                values += ", ";
                            }
                        }

                        string sqlQuery = string.Format("INSERT INTO {0} ( {1} ) VALUES ( {2} )", QuoteIdentifier(name), columns, values);
                        myCommand.CommandText = sqlQuery;
                        myCommand.ExecuteNonQuery();
                    }

                    // It is switched off again because a session can have IDENTITY_INSERT on for
                    // only one table at a time, and the next table may need it.
                    if (hasIdentityColumn)
                    {
                        string identityInsertQuery = string.Format("SET IDENTITY_INSERT {0} OFF", QuoteIdentifier(name));
                        myCommand.CommandText = identityInsertQuery;
                        myCommand.ExecuteNonQuery();
                    }
                }

                myTrans.Commit();
            }
            catch (Exception e)
            {
                // Rollback undoes the deletes and inserts of every table processed so far, and the
                // exception is then passed on to the caller.
                myTrans.Rollback();
                throw e;
            }
            finally
            {
                myConnection.Close();
            }
        }

        /// <summary>
        /// Returns the rows of the first result set of proc_CORE_GetConfigTables. The rows stay
        /// usable because they keep their DataTable alive.
        /// </summary>
        public static DataRowCollection GetConfigTables()
        {
            SqlConnection conn = ASPNetPortal.Connections.Portal;

            SqlDataAdapter da = new SqlDataAdapter("proc_CORE_GetConfigTables", conn);
            da.SelectCommand.CommandType = CommandType.StoredProcedure;

            DataTable dt = new DataTable();
            da.Fill(dt);

            return dt.Rows;
        }

        public static DataRowCollection GetConfigTableItems(string tableName)
        {
            using (SqlConnection conn = ASPNetPortal.Connections.Portal)
            {
                // FOR XML AUTO returns the table as XML text in a single column, which can span
                // several rows. Callers must join the rows in order to get the whole fragment. The
                // using disposes the Portal connection after Fill.
                string query = "SELECT * FROM " + QuoteIdentifier(tableName) + " FOR XML AUTO";
                SqlDataAdapter da = new SqlDataAdapter(query, conn);
                DataTable dt = new DataTable();
                da.Fill(dt);
                return dt.Rows;
            }
        }

        /// <summary>
        /// Wraps a name in brackets and doubles any closing bracket inside it, so the name cannot
        /// end the identifier early. Example: a]b becomes [a]]b].
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Adds new key to CONFIG table
        /// </summary>
        public static void AddKey(string key, string keyValue)
        {
            SqlConnection conn = ASPNetPortal.Connections.Portal;

            SqlCommand cmd = new SqlCommand("proc_CONFIG_AddKey", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            // Both parameters are NVarChar of length 450, so key or value text longer than that is
            // cut to 450 characters before it is sent.
            cmd.Parameters.Add(new SqlParameter("@key", SqlDbType.NVarChar, 450)).Value = key;
            cmd.Parameters.Add(new SqlParameter("@value", SqlDbType.NVarChar, 450)).Value = keyValue;

            conn.Open();
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }
    }
}

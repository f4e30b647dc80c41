// Part of the SQL Server stand-in: the database admin statements of the CRM (DatabaseSettingsDataLayer)
// that MariaDB has no counterpart for. BACKUP DATABASE writes a mariadb-dump file and records it in
// msdb.backupset/backupfile (the file in backupfile.physical_name, where the code's query reads it); RESTORE VERIFYONLY checks that the file
// is a whole dump; RESTORE DATABASE (in the batch on master, behind the cursor that KILLs the sessions of
// the database) makes the database afresh and loads the dump with the mariadb client; SELECT ... FOR XML
// AUTO gives one element per row, its non-null columns as attributes, in rows of 2033 characters of one
// column; SET IDENTITY_INSERT does nothing (MariaDB takes explicit ids into AUTO_INCREMENT columns).
// KILL is not done: each session of the stand-in holds a MariaDB connection of its own, which works on
// as before once the database is loaded again.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using MySqlConnector;

namespace SqlServerStub
{
    public partial class Session
    {
        const string Disk = @"\s+(TO|FROM)\s+DISK\s*=\s*(?<file>@\w+|N?'([^']|'')*')";
        static readonly Regex BackupDb = new Regex(@"^\s*BACKUP\s+DATABASE\s+\[?(?<db>[^\]\s]+)\]?" + Disk, RegexOptions.IgnoreCase);
        static readonly Regex VerifyOnly = new Regex(@"^\s*RESTORE\s+VERIFYONLY" + Disk, RegexOptions.IgnoreCase);
        static readonly Regex RestoreDb = new Regex(@"\bRESTORE\s+DATABASE\s+\[?(?<db>[^\]\s]+)\]?" + Disk, RegexOptions.IgnoreCase);
        static readonly Regex ForXmlAuto = new Regex(@"^(?<select>\s*SELECT\s.*\bFROM\s+(\[?dbo\]?\.)?\[?(?<table>[^\]\s]+)\]?.*?)\s+FOR\s+XML\s+AUTO\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        static readonly Regex IdentityInsert = new Regex(@"^\s*SET\s+IDENTITY_INSERT\s+\S+\s+(ON|OFF)\s*;?\s*$", RegexOptions.IgnoreCase);

        // The msdb tables that BACKUP DATABASE fills, in the names and columns of SQL Server's msdb.
        public static void CreateMsdb()
        {
            using (MySqlConnection c = new MySqlConnection(Program.MariaDb))
            {
                c.Open();
                new MySqlCommand("CREATE DATABASE IF NOT EXISTS msdb; " +
                    "CREATE TABLE IF NOT EXISTS msdb.backupset (backup_set_id INT AUTO_INCREMENT PRIMARY KEY, " +
                    "database_name VARCHAR(128) NOT NULL, backup_finish_date DATETIME(3) NOT NULL); " +
                    "CREATE TABLE IF NOT EXISTS msdb.backupfile (backup_set_id INT NOT NULL, physical_name VARCHAR(260) NOT NULL)", c).ExecuteNonQuery();
            }
        }

        // Answers the statement when it is one of the admin statements above.
        bool RunAdmin(string sql, List<Param> values, TdsWriter w, bool inProc)
        {
            Match m;
            try
            {
                if ((m = BackupDb.Match(sql)).Success)
                {
                    string file = Value(m, values);
                    RunTool("mariadb-dump", "--routines --single-transaction --result-file=" + Quote(file) + " " + Quote(m.Groups["db"].Value), null);
                    Verify(file);
                    using (MySqlCommand cmd = new MySqlCommand("INSERT INTO msdb.backupset (database_name, backup_finish_date) VALUES (@db, NOW(3)); " +
                        "INSERT INTO msdb.backupfile (backup_set_id, physical_name) VALUES (LAST_INSERT_ID(), @file)", db))
                    {
                        cmd.Parameters.AddWithValue("@file", Path.GetFullPath(file));
                        cmd.Parameters.AddWithValue("@db", m.Groups["db"].Value);
                        cmd.ExecuteNonQuery();
                    }
                }
                else if ((m = VerifyOnly.Match(sql)).Success) Verify(Value(m, values));
                else if ((m = RestoreDb.Match(sql)).Success)
                {
                    string file = Value(m, values), name = m.Groups["db"].Value.Replace("`", "");
                    Verify(file);
                    Execute("DROP DATABASE IF EXISTS `" + name + "`");
                    Execute("CREATE DATABASE `" + name + "`");
                    RunTool("mariadb", Quote(name), file);
                }
                else if ((m = ForXmlAuto.Match(sql)).Success) ForXml(m, values, w, inProc ? 0xFF : 0xFD);
                else if (!IdentityInsert.IsMatch(sql)) return false;
            }
            catch (Exception e)
            {
                Failed(e, w, inProc);
                return true;
            }
            if (inProc) { w.Byte(0x79); w.Int(0); }
            w.Done(inProc ? 0xFE : 0xFD, 0, Other, 0);
            return true;
        }

        static string Value(Match m, List<Param> values)
        {
            string file = m.Groups["file"].Value;
            if (!file.StartsWith("@")) return file.Substring(file.IndexOf('\'') + 1).TrimEnd('\'').Replace("''", "'");
            foreach (Param p in values)
                if (p.Name != null && string.Equals(p.Name.TrimStart('@'), file.Substring(1), StringComparison.OrdinalIgnoreCase))
                    return Convert.ToString(p.Value);
            throw new ArgumentException("Must declare the scalar variable \"" + file + "\".");
        }

        // A backup is a file that mariadb-dump wrote to the end.
        static void Verify(string file)
        {
            if (!File.Exists(file)) throw new IOException("Cannot open backup device '" + file + "'. Operating system error 2(The system cannot find the file specified.).");
            string text = File.ReadAllText(file);
            string head = text.Substring(0, Math.Min(text.Length, 1000)), tail = text.Substring(Math.Max(0, text.Length - 200));
            if ((head.IndexOf("-- MariaDB dump") < 0 && head.IndexOf("-- MySQL dump") < 0) || tail.IndexOf("-- Dump completed") < 0)
                throw new IOException("The media family on device '" + file + "' is incorrectly formed. SQL Server cannot process this media family.");
        }

        static string Quote(string s)
        {
            return "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }

        // Runs a MariaDB client tool against the server of the stand-in's settings, the input file on stdin.
        static void RunTool(string tool, string arguments, string input)
        {
            MySqlConnectionStringBuilder cs = new MySqlConnectionStringBuilder(Program.MariaDb);
            ProcessStartInfo start = new ProcessStartInfo(tool, "--no-defaults --host=" + Quote(cs.Server) + " --port=" + cs.Port +
                " --user=" + Quote(cs.UserID) + " --default-character-set=utf8mb4 " + arguments);
            start.UseShellExecute = false;
            start.RedirectStandardInput = input != null;
            start.RedirectStandardError = true;
            start.EnvironmentVariables["MYSQL_PWD"] = cs.Password;
            using (Process p = Process.Start(start))
            {
                string error = null;
                p.ErrorDataReceived += delegate(object sender, DataReceivedEventArgs e) { if (e.Data != null) error += e.Data + "\n"; };
                p.BeginErrorReadLine();
                if (input != null)
                {
                    try { using (FileStream f = File.OpenRead(input)) f.CopyTo(p.StandardInput.BaseStream); p.StandardInput.Close(); }
                    catch (IOException) { }
                }
                p.WaitForExit();
                if (p.ExitCode != 0) throw new IOException(tool + " failed: " + error);
            }
        }

        // SELECT ... FOR XML AUTO as SQL Server gives it: the XML text in rows of one nvarchar column.
        void ForXml(Match m, List<Param> values, TdsWriter w, int doneToken)
        {
            StringBuilder xml = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            settings.NewLineHandling = NewLineHandling.Entitize;
            using (MySqlCommand cmd = new MySqlCommand(SqlRewriter.Rewrite(m.Groups["select"].Value), db, transaction))
            {
                AddParameters(cmd, values);
                using (MySqlDataReader reader = cmd.ExecuteReader())
                using (XmlWriter x = XmlWriter.Create(xml, settings))
                    while (reader.Read())
                    {
                        x.WriteStartElement(XmlConvert.EncodeLocalName(m.Groups["table"].Value));
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            object v = reader.GetValue(i);
                            if (v is DBNull) continue;
                            string s = v is DateTime ? ((DateTime)v).ToString(((DateTime)v).Millisecond == 0 ? "yyyy-MM-ddTHH:mm:ss" : "yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture)
                                : v is bool ? ((bool)v ? "1" : "0") : v is byte[] ? Convert.ToBase64String((byte[])v) : Convert.ToString(v, CultureInfo.InvariantCulture);
                            x.WriteAttributeString(XmlConvert.EncodeLocalName(reader.GetName(i)), s);
                        }
                        x.WriteEndElement();
                    }
            }
            TdsType type = new TdsType(TdsType.NVarChar, 4066);
            type.Collation = TdsType.DefaultCollation;
            w.ColMetadata(new TdsType[] { type }, new string[] { "XML_F52E2B61-18A1-11d1-B105-00805F49916B" });
            int count = 0;
            for (int at = 0; at < xml.Length; at += 2033, count++)
            {
                w.Byte(0xD1);
                w.Value(type, xml.ToString(at, Math.Min(2033, xml.Length - at)));
            }
            w.Done(doneToken, DoneMore | DoneCount, Select, count);
        }
    }
}

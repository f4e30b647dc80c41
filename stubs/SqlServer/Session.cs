// Part of the SQL Server stand-in: one client connection (PRELOGIN, LOGIN7, SQL batches, RPC calls,
// transaction requests), each call handed on to a MariaDB connection of its own.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net.Sockets;
using System.Text;
using MySqlConnector;

namespace SqlServerStub
{
    // A parameter of an RPC call, or an argument of a procedure call written as text.
    public class Param
    {
        public string Name;       // with @, or null for a positional argument
        public TdsType Type;
        public object Value;
        public string Literal;    // SQL text of an argument of a text call, used instead of Value
        public bool Output;
        public int Ordinal;
    }

    public partial class Session
    {
        const int Select = 0xC1, Other = 0xC5;
        const int DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttn = 0x20;

        readonly TcpClient client;
        readonly NetworkStream stream;
        MySqlConnection db;
        MySqlTransaction transaction;
        long transactionId;
        int packetSize = 4096;

        public Session(TcpClient client)
        {
            this.client = client;
            stream = client.GetStream();
        }

        public void Run()
        {
            try
            {
                while (true)
                {
                    int type, status;
                    byte[] message = ReadMessage(out type, out status);
                    if (message == null) break;
                    TdsWriter w = new TdsWriter();
                    if ((status & 0x08) != 0)
                    {
                        // reset of a pooled connection
                        if (transaction != null) { transaction.Rollback(); transaction = null; }
                        w.EnvChange(18, new byte[0], new byte[0]);
                    }
                    try
                    {
                        switch (type)
                        {
                            case 0x12: PreLogin(w); break;
                            case 0x10: if (!Login(message, w)) { Send(w); return; } break;
                            case 0x01: Batch(message, w); break;
                            case 0x03: Rpc(message, w); break;
                            case 0x0E: TransactionRequest(message, w); break;
                            case 0x06: w.Done(0xFD, DoneAttn, 0, 0); break;
                            default: throw new NotSupportedException("TDS message type " + type + " is not supported by the stand-in");
                        }
                    }
                    catch (Exception e) when (!(e is IOException) && db != null)
                    {
                        Console.WriteLine(e);
                        w = new TdsWriter();
                        w.Error(50000, e.Message, 16);
                        w.Done(0xFD, DoneError, 0, 0);
                    }
                    Send(w);
                }
            }
            catch (IOException) { }
            catch (Exception e) { Console.WriteLine(e); }
            finally
            {
                if (db != null) db.Dispose();
                client.Close();
            }
        }

        byte[] ReadMessage(out int type, out int status)
        {
            MemoryStream ms = new MemoryStream();
            byte[] header = new byte[8];
            type = status = 0;
            while (true)
            {
                if (!ReadFully(header, 8)) return null;
                type = header[0];
                status |= header[1];
                int length = (header[2] << 8) | header[3];
                byte[] body = new byte[length - 8];
                if (!ReadFully(body, body.Length)) return null;
                ms.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0) return ms.ToArray();
            }
        }

        bool ReadFully(byte[] b, int n)
        {
            int read = 0;
            while (read < n)
            {
                int r = stream.Read(b, read, n - read);
                if (r <= 0) return false;
                read += r;
            }
            return true;
        }

        void Send(TdsWriter w)
        {
            byte[] data = w.Buffer.ToArray();
            int max = packetSize - 8;
            int pos = 0;
            byte packetId = 1;
            do
            {
                int n = Math.Min(max, data.Length - pos);
                byte[] packet = new byte[n + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(pos + n >= data.Length ? 0x01 : 0x00);
                packet[2] = (byte)((n + 8) >> 8);
                packet[3] = (byte)(n + 8);
                packet[6] = packetId++;
                Buffer.BlockCopy(data, pos, packet, 8, n);
                stream.Write(packet, 0, packet.Length);
                pos += n;
            } while (pos < data.Length);
            stream.Flush();
        }

        void PreLogin(TdsWriter w)
        {
            // options VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS (off)
            byte[][] values = { new byte[] { 11, 0, 0x0C, 0x38, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            int offset = values.Length * 5 + 1;
            for (int i = 0; i < values.Length; i++)
            {
                w.Byte(i);
                w.Byte(offset >> 8); w.Byte(offset);
                w.Byte(values[i].Length >> 8); w.Byte(values[i].Length);
                offset += values[i].Length;
            }
            w.Byte(0xFF);
            foreach (byte[] v in values) w.Bytes(v);
        }

        bool Login(byte[] m, TdsWriter w)
        {
            TdsReader r = new TdsReader(m, 8);
            packetSize = Math.Max(512, Math.Min(32767, r.Int()));
            r.Pos = 68;
            int at = r.UShort(), chars = r.UShort();
            r.Pos = at;
            string database = r.Unicode(chars);
            try
            {
                MySqlConnectionStringBuilder cs = new MySqlConnectionStringBuilder(Program.MariaDb);
                // An empty name or master keeps the database of the connection string, where SQL
                // Server would open master itself.
                if (database.Length > 0 && !database.Equals("master", StringComparison.OrdinalIgnoreCase)) cs.Database = database;
                db = new MySqlConnection(cs.ConnectionString);
                db.Open();
                Execute("SET SESSION sql_mode = '" + Program.SqlMode.Replace("'", "") + "'");
            }
            catch (Exception e)
            {
                w.Error(4060, "Cannot open database \"" + database + "\" requested by the login: " + e.Message, 14);
                w.Done(0xFD, DoneError, 0, 0);
                return false;
            }
            w.EnvChange(1, database, "master");
            w.EnvChange(7, TdsType.DefaultCollation, new byte[0]);
            w.EnvChange(2, "us_english", "");
            w.EnvChange(4, packetSize.ToString(), "4096");
            string program = "Microsoft SQL Server";
            w.Byte(0xAD);
            w.UShort(1 + 4 + 1 + program.Length * 2 + 4);
            w.Byte(1);
            w.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            w.BVarChar(program);
            w.Bytes(new byte[] { 11, 0, 0x0C, 0x38 });
            w.Done(0xFD, 0, 0, 0);
            return true;
        }

        void Execute(string sql)
        {
            using (MySqlCommand cmd = new MySqlCommand(sql, db, transaction)) cmd.ExecuteNonQuery();
        }

        void Batch(byte[] m, TdsWriter w)
        {
            TdsReader r = new TdsReader(m, 0);
            r.SkipAllHeaders();
            string sql = r.Unicode((m.Length - r.Pos) / 2);
            RunText(sql, new List<Param>(), w, false);
        }

        void Rpc(byte[] m, TdsWriter w)
        {
            TdsReader r = new TdsReader(m, 0);
            r.SkipAllHeaders();
            int nameLength = r.UShort();
            string name;
            if (nameLength == 0xFFFF)
            {
                int procId = r.UShort();
                // Only procedure id 10 (sp_executesql) is served. SQL Server also takes other ids,
                // such as those of sp_prepare and sp_execute, which give an error here.
                name = procId == 10 ? "sp_executesql" : "#" + procId;
            }
            else name = r.Unicode(nameLength);
            r.UShort();     // option flags
            List<Param> args = new List<Param>();
            while (!r.AtEnd && r.Pos < m.Length)
            {
                byte b = m[r.Pos];
                if (b == 0x80 || b == 0xFF || b == 0xFE) break;   // batch flag: one call only
                Param p = new Param();
                p.Ordinal = args.Count;
                p.Name = r.BVarChar();
                p.Output = (r.Byte() & 0x01) != 0;
                p.Type = r.TypeInfo();
                p.Value = r.Value(p.Type);
                if (p.Name.Length == 0) p.Name = null;
                args.Add(p);
            }
            if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                string sql = args.Count > 0 ? Convert.ToString(args[0].Value) : "";
                // The second argument, the parameter declaration, is skipped. Parameters take the
                // types their values carry, not the declared types SQL Server would apply.
                List<Param> values = args.Count > 2 ? args.GetRange(2, args.Count - 2) : new List<Param>();
                RunText(sql, values, w, true);
            }
            else if (name.StartsWith("#"))
            {
                w.Error(50000, "RPC procedure id " + name.Substring(1) + " is not supported by the stand-in", 16);
                w.Done(0xFE, DoneError, 0, 0);
            }
            else CallProcedure(SqlRewriter.ProcedureName(name), args, args, w, true);
        }

        void TransactionRequest(byte[] m, TdsWriter w)
        {
            TdsReader r = new TdsReader(m, 0);
            r.SkipAllHeaders();
            int request = r.UShort();
            try
            {
                if (request == 5)
                {
                    int level = r.Byte();
                    string[] levels = { null, "READ UNCOMMITTED", "READ COMMITTED", "REPEATABLE READ", "SERIALIZABLE", "REPEATABLE READ" };
                    IsolationLevel[] isolation = { IsolationLevel.ReadCommitted, IsolationLevel.ReadUncommitted, IsolationLevel.ReadCommitted,
                        IsolationLevel.RepeatableRead, IsolationLevel.Serializable, IsolationLevel.Snapshot };
                    // A second begin rolls back and replaces the open transaction, where SQL
                    // Server nests it inside the first.
                    if (transaction != null) { transaction.Rollback(); transaction = null; }
                    transaction = level > 0 && level < levels.Length ? db.BeginTransaction(isolation[level]) : db.BeginTransaction();
                    transactionId++;
                    w.EnvChange(8, BitConverter.GetBytes(transactionId), new byte[0]);
                }
                else if (request == 7 || request == 8)
                {
                    if (transaction != null)
                    {
                        if (request == 7) transaction.Commit(); else transaction.Rollback();
                        transaction = null;
                    }
                    w.EnvChange(request == 7 ? 9 : 10, new byte[0], BitConverter.GetBytes(transactionId));
                }
                else if (request != 9)
                    throw new NotSupportedException("transaction request " + request + " is not supported by the stand-in");
                w.Done(0xFD, 0, 0, 0);
            }
            catch (Exception e)
            {
                w.Error(e is MySqlException ? ((MySqlException)e).Number : 50000, e.Message, 16);
                w.Done(0xFD, DoneError, 0, 0);
            }
        }

        // Runs SQL text, from a batch or from sp_executesql, with the given named parameters.
        void RunText(string sql, List<Param> values, TdsWriter w, bool inProc)
        {
            string procedure;
            List<Param> callArgs;
            if (RunAdmin(sql, values, w, inProc)) return;
            if (Procedural.IsProcedural(sql))
                sql = Procedural.ToBlock(sql);
            else if (SqlRewriter.ParseCall(sql, out procedure, out callArgs))
            {
                CallProcedure(procedure, callArgs, values, w, inProc);
                return;
            }
            int doneToken = inProc ? 0xFF : 0xFD;
            long affected = -1;
            try
            {
                using (MySqlCommand cmd = new MySqlCommand(sql.StartsWith("BEGIN NOT ATOMIC") ? sql : SqlRewriter.Rewrite(sql), db, transaction))
                {
                    AddParameters(cmd, values);
                    affected = ReadResults(cmd, w, doneToken);
                }
            }
            catch (Exception e)
            {
                Failed(e, w, inProc);
                return;
            }
            if (inProc)
            {
                w.Byte(0x79); w.Int(0);
                w.Done(0xFE, affected >= 0 ? DoneCount : 0, Other, Math.Max(0, affected));
            }
            else w.Done(0xFD, affected >= 0 ? DoneCount : 0, Other, Math.Max(0, affected));
        }

        // Calls procedure P as CALL P(...): arguments matched by name to P's parameters (in order when
        // unnamed), NULL for those left out, OUT and INOUT parameters read back as RETURNVALUE tokens.
        void CallProcedure(string name, List<Param> args, List<Param> values, TdsWriter w, bool inProc)
        {
            long affected = -1;
            List<Param> outputs = new List<Param>();
            List<string> outVars = new List<string>();
            try
            {
                List<string> names = new List<string>();
                List<string> modes = new List<string>();
                using (MySqlCommand info = new MySqlCommand("SELECT PARAMETER_NAME, PARAMETER_MODE FROM information_schema.PARAMETERS " +
                    "WHERE SPECIFIC_SCHEMA = DATABASE() AND SPECIFIC_NAME = @name AND ROUTINE_TYPE = 'PROCEDURE' AND ORDINAL_POSITION > 0 " +
                    "ORDER BY ORDINAL_POSITION", db, transaction))
                {
                    info.Parameters.AddWithValue("@name", name);
                    using (MySqlDataReader reader = info.ExecuteReader())
                        while (reader.Read()) { names.Add(reader.GetString(0)); modes.Add(reader.GetString(1)); }
                }
                using (MySqlCommand cmd = new MySqlCommand("", db, transaction))
                {
                    StringBuilder set = new StringBuilder();
                    StringBuilder call = new StringBuilder("CALL `" + name.Replace("`", "") + "`(");
                    for (int i = 0; i < names.Count; i++)
                    {
                        Param arg = null;
                        foreach (Param a in args)
                            if (a.Name != null ? string.Equals(a.Name.TrimStart('@'), names[i], StringComparison.OrdinalIgnoreCase) : a.Ordinal == i)
                                arg = a;
                        string value = "NULL";
                        if (arg != null && arg.Literal != null) value = arg.Literal;
                        else if (arg != null)
                        {
                            value = "@_p" + i;
                            cmd.Parameters.AddWithValue(value, ToMySql(arg.Value));
                        }
                        if (i > 0) call.Append(", ");
                        if (modes[i] == "IN") call.Append(value);
                        else
                        {
                            string variable = "@_o" + i;
                            set.Append(set.Length == 0 ? "SET " : ", ").Append(variable).Append(" = ").Append(value);
                            call.Append(variable);
                            if (arg != null && arg.Output && arg.Type != null) { outputs.Add(arg); outVars.Add(variable); }
                        }
                    }
                    call.Append(")");
                    cmd.CommandText = (set.Length > 0 ? set + "; " : "") + call;
                    AddParameters(cmd, values);
                    affected = ReadResults(cmd, w, 0xFF);
                }
                // The return status is always 0 here, while SQL Server sends the value the
                // procedure returns.
                w.Byte(0x79); w.Int(0);
                if (outputs.Count > 0)
                {
                    using (MySqlCommand get = new MySqlCommand("SELECT " + string.Join(", ", outVars.ToArray()), db, transaction))
                    using (MySqlDataReader reader = get.ExecuteReader())
                    {
                        reader.Read();
                        for (int i = 0; i < outputs.Count; i++)
                            w.ReturnValue(outputs[i].Ordinal, outputs[i].Name, outputs[i].Type.ForReturn(), reader.GetValue(i));
                    }
                }
            }
            catch (Exception e)
            {
                Failed(e, w, inProc);
                return;
            }
            w.Done(inProc ? 0xFE : 0xFD, affected >= 0 ? DoneCount : 0, Other, Math.Max(0, affected));
        }

        void Failed(Exception e, TdsWriter w, bool inProc)
        {
            MySqlException me = e as MySqlException;
            if (me == null) Console.WriteLine(e);
            w.Error(me != null ? me.Number : 50000, e.Message, 16);
            if (inProc) { w.Byte(0x79); w.Int(-6); }
            w.Done(inProc ? 0xFE : 0xFD, DoneError, 0, 0);
        }

        static void AddParameters(MySqlCommand cmd, List<Param> values)
        {
            foreach (Param p in values)
                if (p.Name != null && !cmd.Parameters.Contains(p.Name))
                    cmd.Parameters.AddWithValue(p.Name.StartsWith("@") ? p.Name : "@" + p.Name, ToMySql(p.Value));
        }

        static object ToMySql(object v)
        {
            if (v == null) return DBNull.Value;
            if (v is Guid) return v.ToString();
            return v;
        }

        // Sends each result set of the command as COLMETADATA and ROW tokens with a DONE token behind;
        // gives the number of rows the statements changed, or -1.
        static long ReadResults(MySqlCommand cmd, TdsWriter w, int doneToken)
        {
            using (MySqlDataReader reader = cmd.ExecuteReader())
            {
                do
                {
                    if (reader.FieldCount == 0) continue;
                    DataTable schema = reader.GetSchemaTable();
                    TdsType[] types = new TdsType[reader.FieldCount];
                    string[] names = new string[reader.FieldCount];
                    for (int i = 0; i < types.Length; i++)
                    {
                        DataRow c = schema.Rows[i];
                        names[i] = reader.GetName(i);
                        types[i] = TdsType.ForColumn(reader.GetFieldType(i), Number(c["ColumnSize"]), (int)Number(c["NumericPrecision"]), (int)Number(c["NumericScale"]));
                    }
                    List<object[]> rows = new List<object[]>();
                    while (reader.Read())
                    {
                        object[] row = new object[types.Length];
                        reader.GetValues(row);
                        rows.Add(row);
                    }
                    // a BIGINT expression (COUNT(*) and the like) or a whole DECIMAL one (SUM of an int column) goes back as
                    // int, as SQL Server gives it, when its values fit
                    for (int i = 0; i < types.Length; i++)
                    {
                        bool whole = reader.GetFieldType(i) == typeof(long) || reader.GetFieldType(i) == typeof(decimal) && Number(schema.Rows[i]["NumericScale"]) == 0;
                        if (!whole || Convert.ToString(schema.Rows[i]["BaseTableName"]).Length > 0) continue;
                        bool fits = true;
                        foreach (object[] row in rows)
                            if ((row[i] is long || row[i] is decimal) && (Convert.ToDecimal(row[i]) > int.MaxValue || Convert.ToDecimal(row[i]) < int.MinValue)) fits = false;
                        if (fits) types[i] = new TdsType(TdsType.IntN, 4);
                    }
                    w.ColMetadata(types, names);
                    foreach (object[] row in rows)
                    {
                        w.Byte(0xD1);
                        for (int i = 0; i < types.Length; i++) w.Value(types[i], row[i]);
                    }
                    w.Done(doneToken, DoneMore | DoneCount, Select, rows.Count);
                } while (reader.NextResult());
                return reader.RecordsAffected;
            }
        }

        static long Number(object o)
        {
            return o == null || o is DBNull ? -1 : Convert.ToInt64(o);
        }
    }
}

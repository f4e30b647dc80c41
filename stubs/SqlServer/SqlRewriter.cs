// Part of the SQL Server stand-in: rewrites the T-SQL that the program's inline SQL uses into
// MariaDB SQL (run under sql_mode MSSQL, which already takes [name] quoting), and recognises
// procedure calls written as text ("EXEC p 1, 'a'" or, as FastSQL sends them, "p 1, 'a'").
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStub
{
    public static class SqlRewriter
    {
        static readonly Regex Dbo = new Regex(@"(\[dbo\]|\bdbo)\s*\.\s*(?=[\[\w])", RegexOptions.IgnoreCase);
        // database..object: the object in the database's default schema
        static readonly Regex DefaultSchema = new Regex(@"(?<=[\]\w])\s*\.\s*\.\s*(?=[\[\w])");
        static readonly Regex GetDate = new Regex(@"\bGETDATE\s*\(\s*\)", RegexOptions.IgnoreCase);
        static readonly Regex IsNull = new Regex(@"\bISNULL\s*\(", RegexOptions.IgnoreCase);
        static readonly Regex ConvertCall = new Regex(@"\bCONVERT\s*\(\s*(?<type>n?varchar|n?char|n?text|int|bigint|smallint|bit|uniqueidentifier|datetime|date|decimal|money|float)\s*(\(\s*(?<len>\d+|max)\s*(,\s*\d+\s*)?\))?\s*,", RegexOptions.IgnoreCase);
        static readonly Regex SetOption = new Regex(@"\bSET\s+(NOCOUNT|NO_BROWSETABLE|XACT_ABORT|ANSI_NULLS|QUOTED_IDENTIFIER|ARITHABORT)\s+(ON|OFF)\s*;?", RegexOptions.IgnoreCase);
        static readonly Regex Top = new Regex(@"\bTOP\s*(\(\s*(?<n>\d+|@\w+)\s*\)|(?<n>\d+))(\s+PERCENT)?\s*", RegexOptions.IgnoreCase);
        static readonly Regex Call = new Regex(@"^\s*(EXEC(UTE)?\s+)?(?<name>(\[?\w+\]?\s*\.\s*)*\[?\w+\]?)(?<rest>(\s.*)?)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        static readonly Regex Argument = new Regex(@"^\s*((?<name>@\w+)\s*=\s*)?(?<value>N?'([^']|'')*'|[-+]?\d+(\.\d+)?|NULL|@\w+|0x[0-9a-f]*)\s*(OUT(PUT)?)?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        static readonly string[] Keywords = { "SELECT", "INSERT", "UPDATE", "DELETE", "SET", "DECLARE", "IF", "BEGIN", "WHILE", "WITH",
            "CREATE", "ALTER", "DROP", "TRUNCATE", "CALL", "USE", "SHOW", "COMMIT", "ROLLBACK", "PRINT", "RETURN", "MERGE", "REPLACE",
            "START", "DO", "VALUES", "TABLE", "LOCK", "UNLOCK", "GRANT", "DESCRIBE", "EXPLAIN", "SAVE", "RAISERROR", "BACKUP", "RESTORE", "DBCC" };

        // The MariaDB procedure name of a called name: no [dbo]. or database prefix, no brackets.
        public static string ProcedureName(string name)
        {
            string[] parts = name.Split('.');
            return parts[parts.Length - 1].Trim().Trim('[', ']');
        }

        // Recognises a text batch that is one procedure call, with its arguments as SQL literals.
        public static bool ParseCall(string sql, out string procedure, out List<Param> args)
        {
            procedure = null;
            args = new List<Param>();
            string text = SetOption.Replace(sql, " ").Trim().TrimEnd(';').Trim();
            Match m = Call.Match(text);
            if (!m.Success) return false;
            bool exec = m.Groups[1].Length > 0;
            string name = ProcedureName(m.Groups["name"].Value);
            if (!exec && Array.IndexOf(Keywords, name.ToUpperInvariant()) >= 0) return false;
            foreach (string part in SplitTopLevel(m.Groups["rest"].Value, ','))
            {
                if (part.Trim().Length == 0 && args.Count == 0 && m.Groups["rest"].Value.Trim().Length == 0) break;
                Match a = Argument.Match(part);
                if (!a.Success) return false;
                Param p = new Param();
                p.Ordinal = args.Count;
                if (a.Groups["name"].Success) p.Name = a.Groups["name"].Value;
                p.Literal = a.Groups["value"].Value;
                args.Add(p);
            }
            procedure = name;
            return true;
        }

        public static string Rewrite(string sql)
        {
            sql = SetOption.Replace(sql, " ");
            sql = Dbo.Replace(sql, "");
            sql = DefaultSchema.Replace(sql, ".");
            sql = GetDate.Replace(sql, "NOW(3)");
            sql = IsNull.Replace(sql, "IFNULL(");
            sql = RewriteConvert(sql);
            // TOP n: LIMIT n at the end of the same SELECT (the end of the statement or of its brackets)
            int from = 0;
            while (true)
            {
                Match m = Top.Match(sql, from);
                if (!m.Success) break;
                from = m.Index + 1;
                if (InString(sql, m.Index)) continue;
                int depth = 0, end = m.Index;
                bool quoted = false;
                for (; end < sql.Length; end++)
                {
                    char c = sql[end];
                    if (c == '\'') quoted = !quoted;
                    if (quoted) continue;
                    if (c == '(') depth++;
                    else if (c == ')' && --depth < 0) break;
                    else if (c == ';' && depth == 0) break;
                }
                // With PERCENT, TOP is dropped and no LIMIT is added, so every row comes back,
                // where SQL Server returns that share of the rows.
                string limit = m.Value.IndexOf("PERCENT", StringComparison.OrdinalIgnoreCase) >= 0 ? "" : " LIMIT " + m.Groups["n"].Value;
                string before = sql.Substring(0, m.Index), middle = sql.Substring(m.Index + m.Length, end - m.Index - m.Length);
                sql = before + middle.TrimEnd() + limit + (end < sql.Length ? " " : "") + sql.Substring(end);
            }
            return sql;
        }

        // T-SQL CONVERT(type, expression[, style]) as CAST(expression AS the MariaDB type)
        static string RewriteConvert(string sql)
        {
            int from = 0;
            while (true)
            {
                Match m = ConvertCall.Match(sql, from);
                if (!m.Success) return sql;
                from = m.Index + 1;
                if (InString(sql, m.Index)) continue;
                int depth = 0, end = m.Index + m.Length, comma = -1;
                bool quoted = false;
                for (; end < sql.Length; end++)
                {
                    char c = sql[end];
                    if (c == '\'') quoted = !quoted;
                    if (quoted) continue;
                    if (c == '(') depth++;
                    else if (c == ')' && --depth < 0) break;
                    else if (c == ',' && depth == 0 && comma < 0) comma = end;
                }
                if (end >= sql.Length) return sql;
                // Text after the first top-level comma, the style argument, is dropped. SQL Server
                // uses it to format dates and numbers.
                string expression = sql.Substring(m.Index + m.Length, (comma < 0 ? end : comma) - m.Index - m.Length);
                string type = m.Groups["type"].Value.ToLowerInvariant(), length = m.Groups["len"].Value;
                string target = type.EndsWith("char") || type.EndsWith("text") ? (length.Length > 0 && length != "max" ? "CHAR(" + length + ")" : "CHAR")
                    : type == "uniqueidentifier" ? "CHAR(36)" : type == "datetime" ? "DATETIME(3)" : type == "date" ? "DATE"
                    : type == "decimal" || type == "money" ? "DECIMAL(19,4)" : type == "float" ? "DOUBLE" : "SIGNED";
                sql = sql.Substring(0, m.Index) + "CAST(" + expression + " AS " + target + ")" + sql.Substring(end + 1);
            }
        }

        static bool InString(string sql, int index)
        {
            bool quoted = false;
            for (int i = 0; i < index; i++) if (sql[i] == '\'') quoted = !quoted;
            return quoted;
        }

        static List<string> SplitTopLevel(string s, char separator)
        {
            List<string> parts = new List<string>();
            StringBuilder current = new StringBuilder();
            bool quoted = false;
            int depth = 0;
            foreach (char c in s)
            {
                if (c == '\'') quoted = !quoted;
                if (!quoted && c == '(') depth++;
                if (!quoted && c == ')') depth--;
                if (!quoted && depth == 0 && c == separator) { parts.Add(current.ToString()); current.Length = 0; }
                else current.Append(c);
            }
            parts.Add(current.ToString());
            return parts;
        }
    }
}

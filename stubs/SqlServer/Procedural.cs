// Part of the SQL Server stand-in: a T-SQL batch with control flow (BEGIN TRAN ... IF @@ERROR <> 0
// ROLLBACK ELSE COMMIT, DECLARE @x, SELECT @x = ..., IF EXISTS(...) BEGIN ... END, EXEC(@sql), EXEC proc
// args) becomes one MariaDB anonymous block (BEGIN NOT ATOMIC ... END): statements are found by their
// first keywords, the T-SQL forms written the MariaDB way. An error leaves the block (and rolls back
// the transaction it began), so @@ERROR reads 0 where the batch gets to it.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStub
{
    public static class Procedural
    {
        static readonly Regex Marker = new Regex(@"^\s*(IF\s|DECLARE\s+@|BEGIN\s+TRAN)|\n\s*(DECLARE\s+@|BEGIN\s+TRAN)", RegexOptions.IgnoreCase);
        static readonly string[] Starts = { "IF", "ELSE", "BEGIN", "END", "DECLARE", "SET", "EXEC", "EXECUTE", "UPDATE", "DELETE", "INSERT",
            "CREATE", "DROP", "COMMIT", "ROLLBACK", "SELECT" };

        public static bool IsProcedural(string sql)
        {
            return Marker.IsMatch(sql);
        }

        public static string ToBlock(string sql)
        {
            List<string> statements = Split(sql);
            StringBuilder body = new StringBuilder();
            int i = 0;
            bool transaction = false;
            while (i < statements.Count)
                body.Append(Statement(statements, ref i, ref transaction));
            return "BEGIN NOT ATOMIC\n" + (transaction ? "DECLARE EXIT HANDLER FOR SQLEXCEPTION BEGIN ROLLBACK; RESIGNAL; END;\n" : "") + body + "END";
        }

        // one statement, or IF with its statement or block (and ELSE), or a BEGIN ... END block
        static string Statement(List<string> statements, ref int i, ref bool transaction)
        {
            string s = statements[i++].Trim();
            string word = FirstWord(s);
            if (word == "IF")
            {
                string condition = SqlRewriter.Rewrite(Regex.Replace(s.Substring(2), @"@@ERROR", "0", RegexOptions.IgnoreCase));
                string then = Statement(statements, ref i, ref transaction);
                string otherwise = "";
                if (i < statements.Count && FirstWord(statements[i]) == "ELSE")
                {
                    string rest = statements[i].Trim().Substring(4).Trim();
                    if (rest.Length > 0) statements[i] = rest; else i++;
                    otherwise = "ELSE\n" + Statement(statements, ref i, ref transaction);
                }
                return "IF " + condition + " THEN\n" + then + otherwise + "END IF;\n";
            }
            if (word == "BEGIN" && !Regex.IsMatch(s, @"^BEGIN\s+TRAN", RegexOptions.IgnoreCase))
            {
                StringBuilder block = new StringBuilder();
                string rest = s.Substring(5).Trim();
                if (rest.Length > 0) statements.Insert(i, rest);
                while (i < statements.Count && FirstWord(statements[i]) != "END")
                    block.Append(Statement(statements, ref i, ref transaction));
                i++;
                return block.Length == 0 ? "DO 0;\n" : block.ToString();
            }
            if (Regex.IsMatch(s, @"^BEGIN\s+TRAN", RegexOptions.IgnoreCase)) { transaction = true; return "START TRANSACTION;\n"; }
            if (word == "COMMIT") return "COMMIT;\n";
            if (word == "ROLLBACK") return "ROLLBACK;\n";
            if (word == "DECLARE") return "";
            Match m = Regex.Match(s, @"^SELECT\s+(@\w+)\s*=\s*(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (m.Success) return "SET " + m.Groups[1].Value + " = (SELECT " + SqlRewriter.Rewrite(m.Groups[2].Value) + ");\n";
            m = Regex.Match(s, @"^SET\s+(@\w+)\s*=\s*(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (m.Success) return "SET " + m.Groups[1].Value + " = " + Concatenation(m.Groups[2].Value) + ";\n";
            m = Regex.Match(s, @"^EXEC(UTE)?\s*\(\s*(@\w+)\s*\)$", RegexOptions.IgnoreCase);
            if (m.Success) return "EXECUTE IMMEDIATE " + m.Groups[2].Value + ";\n";
            string procedure;
            List<Param> args;
            if ((word == "EXEC" || word == "EXECUTE") && SqlRewriter.ParseCall(s, out procedure, out args))
            {
                List<string> literals = new List<string>();
                foreach (Param a in args) literals.Add(a.Literal);
                return "CALL `" + procedure + "`(" + string.Join(", ", literals.ToArray()) + ");\n";
            }
            return SqlRewriter.Rewrite(s) + ";\n";
        }

        // a T-SQL string expression joined by + (N'...' + QUOTENAME(@x)) as CONCAT; dbo. left out of the
        // SQL text it builds, as the stand-in leaves it out of SQL it runs
        static string Concatenation(string expression)
        {
            List<string> parts = new List<string>();
            StringBuilder part = new StringBuilder();
            bool quoted = false, text = false;
            int depth = 0;
            foreach (char c in expression)
            {
                if (c == '\'') { quoted = !quoted; text = true; }
                if (!quoted && c == '(') depth++;
                if (!quoted && c == ')') depth--;
                if (!quoted && depth == 0 && c == '+') { parts.Add(part.ToString().Trim()); part.Length = 0; }
                else part.Append(c);
            }
            parts.Add(part.ToString().Trim());
            if (!text && !Regex.IsMatch(expression, @"\bQUOTENAME\s*\(", RegexOptions.IgnoreCase)) return SqlRewriter.Rewrite(expression);
            for (int i = 0; i < parts.Count; i++)
            {
                string p = Regex.Replace(parts[i], @"^N'", "'");
                p = Regex.Replace(p, @"\bdbo\s*\.(?=\s*'?$)", "", RegexOptions.IgnoreCase);
                p = Regex.Replace(p, @"\bQUOTENAME\s*\((.*)\)$", "CONCAT('[', REPLACE($1, ']', ']]'), ']')", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                parts[i] = SqlRewriter.Rewrite(p);
            }
            return "CONCAT(" + string.Join(", ", parts.ToArray()) + ")";
        }

        static string FirstWord(string s)
        {
            Match m = Regex.Match(s.TrimStart(), @"^\w+");
            return m.Success ? m.Value.ToUpperInvariant() : "";
        }

        // the statements of the batch: a statement begins with one of the Starts words outside strings and
        // brackets, except the SELECT of INSERT ... SELECT and CREATE VIEW ... AS SELECT, the SET of an
        // UPDATE, the IF of DROP ... IF EXISTS and the ELSE and END of a CASE
        static List<string> Split(string sql)
        {
            List<string> statements = new List<string>();
            StringBuilder current = new StringBuilder();
            string first = "", previous = "";
            bool quoted = false, selectGoesOn = false;
            int depth = 0, cases = 0;
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'') quoted = !quoted;
                if (!quoted && c == '(') depth++;
                if (!quoted && c == ')') depth--;
                bool wordStart = !quoted && depth == 0 && char.IsLetter(c)
                    && (i == 0 || !char.IsLetterOrDigit(sql[i - 1]) && "@_[.".IndexOf(sql[i - 1]) < 0);
                if (!wordStart)
                {
                    current.Append(c);
                    continue;
                }
                string word = Regex.Match(sql.Substring(i), @"^\w+").Value;
                string upper = word.ToUpperInvariant();
                if (upper == "CASE") cases++;
                bool inCase = cases > 0 && (upper == "ELSE" || upper == "END");
                if (upper == "END" && cases > 0) cases--;
                bool start = Array.IndexOf(Starts, upper) >= 0 && !inCase
                    && !(upper == "SELECT" && selectGoesOn) && !(upper == "SET" && first == "UPDATE") && !(upper == "IF" && (first == "DROP" || first == "CREATE"));
                if (start)
                {
                    if (current.ToString().Trim().Length > 0) statements.Add(current.ToString());
                    current.Length = 0;
                    first = upper;
                    selectGoesOn = upper == "INSERT" || upper == "CREATE";
                }
                else if (upper == "SELECT" || upper == "VALUES")
                    selectGoesOn = false;
                previous = upper;
                current.Append(word);
                i += word.Length - 1;
            }
            if (current.ToString().Trim().Length > 0) statements.Add(current.ToString());
            return statements;
        }
    }
}

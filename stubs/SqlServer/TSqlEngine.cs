// Stand-in for SQL Server's query engine, which can't be had here: each batch of T-SQL is split into its
// statements, each statement is rewritten into SQLite's dialect and run on the database's SQLite file
// (Mono.Data.Sqlite). Text columns compare without regard to case, datetime values are kept as ISO text and
// read in under the session's SET DATEFORMAT, and each result column carries the SQL Server type it has.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    public enum TokKind { Word, Quoted, Number, String, Param, Op }

    public class Tok
    {
        public TokKind Kind;
        public string Text;

        public Tok(TokKind kind, string text) { Kind = kind; Text = text; }

        public bool Is(string word) { return Kind == TokKind.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase); }
        public bool IsOp(string op) { return Kind == TokKind.Op && Text == op; }
    }

    // A parenthesised part of a statement
    public class Grp
    {
        public List<object> Items = new List<object>();

        public Grp(IEnumerable<object> items) { Items.AddRange(items); }
    }

    public class SqlError : Exception
    {
        public int Number;

        public SqlError(int number, string message) : base(message) { Number = number; }
    }

    // One column of a result: its name, its SQL Server type ("int", "tinyint", "nvarchar", …) and its values
    public class ResultColumn
    {
        public string Name;
        public string Type;
    }

    public class StatementResult
    {
        public List<ResultColumn> Columns;   // null when the statement returns no rows
        public List<object[]> Rows = new List<object[]>();
        public long RowCount = -1;           // -1 when the statement counts no rows
        public int Command;                  // the TDS code of the statement: 0xC1 SELECT, 0xC3 INSERT, 0xC4 DELETE, 0xC5 UPDATE
    }

    public class Session : IDisposable
    {
        public string DateFormat = "mdy";
        public SqliteConnection Connection;
        public Database Database;

        public void Reset() { DateFormat = "mdy"; }

        public void Dispose() { Connection.Dispose(); }
    }

    // One database: its SQLite file and the declared types of its columns
    public class Database
    {
        public string Name;
        public string Path;
        public object Lock = new object();
        public Dictionary<string, Dictionary<string, string>> Tables = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
        public Dictionary<string, string> ColumnTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public void ReadColumns(SqliteConnection cn)
        {
            using (SqliteCommand cm = new SqliteCommand("SELECT m.name, p.name, p.type FROM main.sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.type = 'table'", cn))
            using (SqliteDataReader r = cm.ExecuteReader())
            {
                while (r.Read())
                {
                    string strTable = r.GetString(0), strColumn = r.GetString(1), strType = TSqlEngine.SqlServerType(r.GetString(2));
                    if (!Tables.ContainsKey(strTable))
                        Tables[strTable] = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    Tables[strTable][strColumn] = strType;
                    ColumnTypes[strColumn] = strType;
                }
            }
        }
    }

    public static class TSqlEngine
    {
        private static readonly HashSet<string> Starters = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
            "SELECT", "INSERT", "UPDATE", "DELETE", "SET", "IF", "BEGIN", "CREATE", "DROP", "ALTER", "DECLARE", "EXEC", "EXECUTE", "PRINT", "RETURN", "TRUNCATE" };
        private static readonly string[] Comparisons = { "=", "<", ">", "<=", ">=", "<>", "!=" };

        static TSqlEngine()
        {
            SqliteFunction.RegisterFunction(typeof(GetDateFunction));
            SqliteFunction.RegisterFunction(typeof(LeftFunction));
            SqliteFunction.RegisterFunction(typeof(DateFunction));
            SqliteFunction.RegisterFunction(typeof(FloatFunction));
            SqliteFunction.RegisterFunction(typeof(ObjectIdFunction));
            SqliteFunction.RegisterFunction(typeof(ObjectPropertyFunction));
        }

        #region Sessions

        public static Session Open(Database db)
        {
            SqliteConnection cn = new SqliteConnection("Data Source=" + db.Path + ";Version=3;");
            cn.Open();
            // These two views stand in for INFORMATION_SCHEMA.COLUMNS and sysobjects. The first
            // has only three columns and gives SQLite's declared type as DATA_TYPE, such as
            // nvarchar(50), where SQL Server gives the bare type name. sysobjects lists tables
            // only and uses the table name as the id instead of a number.
            using (SqliteCommand cm = new SqliteCommand("PRAGMA busy_timeout = 10000;" +
                "CREATE TEMP VIEW INFORMATION_SCHEMA_COLUMNS AS SELECT m.name COLLATE NOCASE AS TABLE_NAME, p.name COLLATE NOCASE AS COLUMN_NAME, p.type AS DATA_TYPE FROM main.sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.type = 'table';" +
                "CREATE TEMP VIEW sysobjects AS SELECT name COLLATE NOCASE AS id, name COLLATE NOCASE AS name, 'U' AS xtype FROM main.sqlite_master WHERE type = 'table';", cn))
            {
                cm.ExecuteNonQuery();
            }
            lock (db.Lock)
            {
                if (db.Tables.Count == 0)
                    db.ReadColumns(cn);
            }
            return new Session { Connection = cn, Database = db };
        }

        // Creates a missing database file from the schema and, when there is one, its sample data
        public static void Create(string strPath, params string[] scripts)
        {
            string strTemp = strPath + ".new";
            File.Delete(strTemp);
            using (Session ses = Open(new Database { Path = strTemp }))
            {
                foreach (string strScript in scripts)
                {
                    ses.Database.Tables.Clear();
                    ses.Database.ReadColumns(ses.Connection);
                    Run(ses, File.ReadAllText(strScript), null);
                }
            }
            File.Move(strTemp, strPath);
        }

        #endregion

        #region Tokens and statements

        public static List<Tok> Tokenize(string sql)
        {
            List<Tok> toks = new List<Tok>();
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
                {
                    while (i < sql.Length && sql[i] != '\n') i++;
                    continue;
                }
                if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*')
                {
                    int end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = end < 0 ? sql.Length : end + 2;
                    continue;
                }
                if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < sql.Length && sql[i + 1] == '\''))
                {
                    if (c != '\'') i++;
                    StringBuilder text = new StringBuilder();
                    i++;
                    while (true)
                    {
                        if (i >= sql.Length) throw new SqlError(105, "Unclosed quotation mark after the character string '" + text + "'.");
                        if (sql[i] == '\'')
                        {
                            if (i + 1 < sql.Length && sql[i + 1] == '\'') { text.Append('\''); i += 2; continue; }
                            i++;
                            break;
                        }
                        text.Append(sql[i++]);
                    }
                    toks.Add(new Tok(TokKind.String, text.ToString()));
                    continue;
                }
                // The identifier ends at the first closing bracket or quote. SQL Server reads ]]
                // or "" inside as one escaped character.
                if (c == '[' || c == '"')
                {
                    char close = c == '[' ? ']' : '"';
                    int end = sql.IndexOf(close, i + 1);
                    if (end < 0) throw new SqlError(105, "Unclosed quotation mark.");
                    toks.Add(new Tok(TokKind.Quoted, sql.Substring(i + 1, end - i - 1)));
                    i = end + 1;
                    continue;
                }
                int start = i;
                // Only digits and dots make a number here. Exponent forms such as 1E5 and binary
                // literals such as 0x1F, which SQL Server accepts, split into separate tokens.
                if (char.IsDigit(c) || (c == '.' && i + 1 < sql.Length && char.IsDigit(sql[i + 1])))
                {
                    while (i < sql.Length && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                    toks.Add(new Tok(TokKind.Number, sql.Substring(start, i - start)));
                    continue;
                }
                if (char.IsLetter(c) || c == '_' || c == '#' || c == '@')
                {
                    i++;
                    while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '#' || sql[i] == '$' || sql[i] == '@')) i++;
                    toks.Add(new Tok(c == '@' ? TokKind.Param : TokKind.Word, sql.Substring(start, i - start)));
                    continue;
                }
                string two = i + 1 < sql.Length ? sql.Substring(i, 2) : "";
                if (two == "<=" || two == ">=" || two == "<>" || two == "!=")
                {
                    toks.Add(new Tok(TokKind.Op, two));
                    i += 2;
                    continue;
                }
                toks.Add(new Tok(TokKind.Op, c.ToString()));
                i++;
            }
            return toks;
        }

        // Groups the tokens by their parentheses
        public static List<object> Nest(List<Tok> toks)
        {
            Stack<List<object>> open = new Stack<List<object>>();
            List<object> current = new List<object>();
            foreach (Tok tok in toks)
            {
                if (tok.IsOp("("))
                {
                    open.Push(current);
                    current = new List<object>();
                }
                else if (tok.IsOp(")"))
                {
                    if (open.Count == 0) throw new SqlError(102, "Incorrect syntax near ')'.");
                    Grp grp = new Grp(current);
                    current = open.Pop();
                    current.Add(grp);
                }
                else
                    current.Add(tok);
            }
            if (open.Count > 0) throw new SqlError(102, "Incorrect syntax near '('.");
            return current;
        }

        private static bool IsWord(List<object> nodes, int i, string word)
        {
            return i >= 0 && i < nodes.Count && nodes[i] is Tok tok && tok.Is(word);
        }

        // A statement: its nodes, or for IF its condition and branches, or for BEGIN … END its statements
        public class Stmt
        {
            public List<object> Nodes;
            public List<object> Condition;
            public List<Stmt> Then, Else, Block;
        }

        public static List<Stmt> Parse(List<object> nodes, ref int i, bool bUntilEnd)
        {
            List<Stmt> stmts = new List<Stmt>();
            while (i < nodes.Count)
            {
                if (nodes[i] is Tok semi && semi.IsOp(";")) { i++; continue; }
                if (bUntilEnd && IsWord(nodes, i, "END")) { i++; return stmts; }
                stmts.Add(ParseOne(nodes, ref i));
            }
            if (bUntilEnd) throw new SqlError(102, "Incorrect syntax: BEGIN without END.");
            return stmts;
        }

        private static Stmt ParseOne(List<object> nodes, ref int i)
        {
            if (IsWord(nodes, i, "IF"))
            {
                int start = ++i;
                while (i < nodes.Count && !(nodes[i] is Tok t && t.Kind == TokKind.Word && Starters.Contains(t.Text))) i++;
                Stmt stmtIf = new Stmt { Condition = nodes.GetRange(start, i - start), Then = new List<Stmt> { ParseOne(nodes, ref i) } };
                if (IsWord(nodes, i, "ELSE"))
                {
                    i++;
                    stmtIf.Else = new List<Stmt> { ParseOne(nodes, ref i) };
                }
                return stmtIf;
            }
            if (IsWord(nodes, i, "BEGIN") && !IsWord(nodes, i + 1, "TRAN") && !IsWord(nodes, i + 1, "TRANSACTION"))
            {
                i++;
                return new Stmt { Block = Parse(nodes, ref i, true) };
            }
            int first = i++;
            int intCase = 0;
            bool bSelectOrValues = false, bSet = false;
            while (i < nodes.Count)
            {
                Tok tok = nodes[i] as Tok;
                if (tok != null && tok.IsOp(";")) break;
                if (tok != null && tok.Kind == TokKind.Word)
                {
                    if (tok.Is("CASE")) intCase++;
                    else if (tok.Is("END") && intCase-- == 0) break;
                    else if (tok.Is("ELSE") && intCase == 0) break;
                    else if (tok.Is("VALUES")) bSelectOrValues = true;
                    else if (Starters.Contains(tok.Text))
                    {
                        if (tok.Is("SELECT") && (IsWord(nodes, i - 1, "UNION") || IsWord(nodes, i - 1, "ALL") || IsWord(nodes, i - 1, "EXCEPT") || IsWord(nodes, i - 1, "INTERSECT")))
                        { }
                        else if (tok.Is("SELECT") && IsWord(nodes, first, "INSERT") && !bSelectOrValues)
                            bSelectOrValues = true;
                        else if (tok.Is("SET") && IsWord(nodes, first, "UPDATE") && !bSet)
                            bSet = true;
                        else
                            break;
                    }
                }
                i++;
            }
            return new Stmt { Nodes = nodes.GetRange(first, i - first) };
        }

        #endregion

        #region Running

        // Runs a batch; each statement adds its result, and an error stops the batch
        public static List<StatementResult> Run(Session ses, string sql, Dictionary<string, object> parameters)
        {
            List<Tok> toks = Tokenize(sql);
            int i = 0;
            List<Stmt> stmts = Parse(Nest(toks), ref i, false);
            List<StatementResult> results = new List<StatementResult>();
            lock (ses.Database.Lock)
            {
                // An error ends the whole batch here, and statements already run keep their
                // effects. In SQL Server an error such as a duplicate key ends only its own
                // statement, and the batch goes on.
                foreach (Stmt stmt in stmts)
                    Run(ses, stmt, parameters ?? new Dictionary<string, object>(), results);
            }
            return results;
        }

        private static void Run(Session ses, Stmt stmt, Dictionary<string, object> parameters, List<StatementResult> results)
        {
            if (stmt.Block != null)
            {
                foreach (Stmt inner in stmt.Block) Run(ses, inner, parameters, results);
                return;
            }
            if (stmt.Condition != null)
            {
                List<object> test = new List<object> { new Tok(TokKind.Word, "SELECT"), new Tok(TokKind.Word, "CASE"), new Tok(TokKind.Word, "WHEN") };
                test.AddRange(stmt.Condition);
                test.AddRange(Tokenize("THEN 1 ELSE 0 END"));
                StatementResult res = Execute(ses, test, parameters, true);
                List<Stmt> branch = Convert.ToInt64(res.Rows[0][0]) == 1 ? stmt.Then : stmt.Else;
                if (branch != null)
                    foreach (Stmt inner in branch) Run(ses, inner, parameters, results);
                return;
            }
            List<object> nodes = stmt.Nodes;
            if (IsWord(nodes, 0, "SET"))
            {
                // Any other SET, such as SET NOCOUNT ON or an assignment to a variable, is
                // accepted here and does nothing.
                if (IsWord(nodes, 1, "DATEFORMAT") && nodes.Count > 2)
                {
                    string strFormat = ((Tok)nodes[2]).Text.ToLowerInvariant();
                    if (strFormat != "dmy" && strFormat != "mdy" && strFormat != "ymd" && strFormat != "ydm" && strFormat != "myd" && strFormat != "dym")
                        throw new SqlError(2741, "SET DATEFORMAT date order '" + strFormat + "' is invalid.");
                    ses.DateFormat = strFormat;
                }
                results.Add(new StatementResult());
                return;
            }
            bool bQuery = IsWord(nodes, 0, "SELECT");
            StatementResult result = Execute(ses, nodes, parameters, bQuery);
            result.Command = bQuery ? 0xC1 : IsWord(nodes, 0, "INSERT") ? 0xC3 : IsWord(nodes, 0, "DELETE") ? 0xC4 : IsWord(nodes, 0, "UPDATE") ? 0xC5 : 0;
            if (result.Command == 0)
                result.RowCount = -1;
            results.Add(result);
        }

        private static StatementResult Execute(Session ses, List<object> nodes, Dictionary<string, object> parameters, bool bQuery)
        {
            HashSet<string> used = new HashSet<string>();
            string strSQL = Emit(Rewrite(nodes, ses), used);
            StatementResult result = new StatementResult();
            try
            {
                using (SqliteCommand cm = new SqliteCommand(strSQL, ses.Connection))
                {
                    foreach (string strName in used)
                    {
                        object value = parameters.Where(p => string.Equals(p.Key, strName, StringComparison.OrdinalIgnoreCase)).Select(p => p.Value).FirstOrDefault();
                        if (value == null && !parameters.Keys.Any(k => string.Equals(k, strName, StringComparison.OrdinalIgnoreCase)))
                            throw new SqlError(137, "Must declare the scalar variable \"" + strName + "\".");
                        cm.Parameters.Add(new SqliteParameter(strName.ToLowerInvariant(), value is DateTime dt ? IsoDate(dt) : value ?? DBNull.Value));
                    }
                    if (!bQuery)
                    {
                        result.RowCount = cm.ExecuteNonQuery();
                        return result;
                    }
                    using (SqliteDataReader r = cm.ExecuteReader())
                    {
                        result.Columns = new List<ResultColumn>();
                        for (int c = 0; c < r.FieldCount; c++)
                            result.Columns.Add(new ResultColumn { Name = r.GetName(c), Type = r.GetDataTypeName(c) });
                        while (r.Read())
                        {
                            object[] row = new object[r.FieldCount];
                            for (int c = 0; c < r.FieldCount; c++)
                                row[c] = r.IsDBNull(c) ? null : r.GetValue(c);
                            result.Rows.Add(row);
                        }
                    }
                    TypeColumns(ses.Database, result);
                    result.RowCount = result.Rows.Count;
                    return result;
                }
            }
            catch (SqliteException ex)
            {
                throw Translate(ex);
            }
        }

        // A column taken from a table keeps that column's type; an expression takes the type of the table column
        // that its alias names, else the type of its values
        private static void TypeColumns(Database db, StatementResult result)
        {
            for (int c = 0; c < result.Columns.Count; c++)
            {
                ResultColumn col = result.Columns[c];
                string strType = col.Type != "" ? SqlServerType(col.Type) : db.ColumnTypes.ContainsKey(col.Name) ? db.ColumnTypes[col.Name] : null;
                if (strType == null)
                {
                    object value = result.Rows.Select(r => r[c]).FirstOrDefault(v => v != null);
                    strType = value is long || value is int ? "int" : value is double ? "float" : value is DateTime ? "datetime" : "nvarchar";
                }
                if (strType == "int" && result.Rows.Any(r => r[c] is long l && (l > int.MaxValue || l < int.MinValue)))
                    strType = "bigint";
                col.Type = strType;
                foreach (object[] row in result.Rows)
                    row[c] = ToType(row[c], strType);
            }
        }

        public static string SqlServerType(string strDeclared)
        {
            string strType = strDeclared.ToLowerInvariant();
            int paren = strType.IndexOf('(');
            if (paren >= 0) strType = strType.Substring(0, paren);
            strType = strType.Trim();
            switch (strType)
            {
                case "tinyint": case "smallint": case "bigint": case "bit": case "float": case "datetime": return strType;
                case "int": case "integer": return "int";
                // decimal, numeric and money become float, losing the exact precision that SQL
                // Server keeps. Every unlisted type, including char, varchar, uniqueidentifier and
                // varbinary, is reported as nvarchar.
                case "real": case "double": case "decimal": case "numeric": case "money": return "float";
                case "date": case "smalldatetime": case "datetime2": return "datetime";
                default: return "nvarchar";
            }
        }

        private static object ToType(object value, string strType)
        {
            if (value == null) return null;
            switch (strType)
            {
                case "tinyint": return Convert.ToByte(value);
                case "smallint": return Convert.ToInt16(value);
                case "int": return Convert.ToInt32(value);
                case "bigint": return Convert.ToInt64(value);
                case "bit": return Convert.ToInt64(value) != 0;
                case "float": return Convert.ToDouble(value);
                case "datetime": return value is DateTime ? value : ParseDate(value, "mdy");
                default: return value is DateTime dt ? IsoDate(dt) : Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        private static SqlError Translate(SqliteException ex)
        {
            string strMessage = ex.Message;
            int at = strMessage.IndexOf("no such table: ", StringComparison.Ordinal);
            if (at >= 0) return new SqlError(208, "Invalid object name '" + strMessage.Substring(at + 15).Trim() + "'.");
            at = strMessage.IndexOf("no such column: ", StringComparison.Ordinal);
            if (at >= 0) return new SqlError(207, "Invalid column name '" + strMessage.Substring(at + 16).Trim() + "'.");
            if (strMessage.Contains("UNIQUE constraint failed")) return new SqlError(2627, "Violation of UNIQUE KEY constraint. Cannot insert duplicate key. (" + strMessage + ")");
            if (strMessage.Contains("NOT NULL constraint failed")) return new SqlError(515, "Cannot insert the value NULL into a column. (" + strMessage + ")");
            if (strMessage.Contains("syntax error")) return new SqlError(102, "Incorrect syntax. (" + strMessage + ")");
            return new SqlError(50000, strMessage);
        }

        #endregion

        #region Rewriting T-SQL into SQLite

        private static List<object> Rewrite(List<object> source, Session ses)
        {
            List<object> nodes = source.Select(n => n is Grp g ? new Grp(Rewrite(g.Items, ses)) : n).ToList();
            Tok Word(string text) { return new Tok(TokKind.Word, text); }
            Tok Format() { return new Tok(TokKind.String, ses.DateFormat); }
            for (int i = 0; i < nodes.Count; i++)
            {
                Tok tok = nodes[i] as Tok;
                if (tok == null) continue;
                Grp next = i + 1 < nodes.Count ? nodes[i + 1] as Grp : null;
                if (tok.Is("WITH") && next != null && next.Items.Count == 1 && next.Items[0] is Tok hint && hint.Is("NOLOCK"))
                {
                    nodes.RemoveRange(i--, 2);
                }
                else if ((tok.Is("dbo") || (tok.Kind == TokKind.Quoted && tok.Text.Equals("dbo", StringComparison.OrdinalIgnoreCase))) && i + 1 < nodes.Count && nodes[i + 1] is Tok dot && dot.IsOp("."))
                {
                    nodes.RemoveRange(i--, 2);
                }
                else if (tok.Is("INFORMATION_SCHEMA") && i + 2 < nodes.Count && nodes[i + 2] is Tok view)
                {
                    nodes.RemoveRange(i, 3);
                    nodes.Insert(i, Word("INFORMATION_SCHEMA_" + view.Text));
                }
                else if (tok.Is("SYSOBJECTS"))
                {
                    nodes[i] = Word("sysobjects");
                }
                else if (next != null && (tok.Is("ISNULL") || tok.Is("GETDATE") || tok.Is("LEFT") || tok.Is("SCOPE_IDENTITY")))
                {
                    // SCOPE_IDENTITY becomes last_insert_rowid. That counts the connection's
                    // latest insert into any table, not only identity inserts in the current
                    // scope, and gives 0 rather than NULL when nothing has been inserted.
                    nodes[i] = Word(tok.Is("ISNULL") ? "IFNULL" : tok.Is("GETDATE") ? "TSQL_GETDATE" : tok.Is("LEFT") ? "TSQL_LEFT" : "LAST_INSERT_ROWID");
                }
                else if (tok.Is("CAST") && next != null)
                {
                    int intAs = next.Items.FindLastIndex(n => n is Tok t && t.Is("AS"));
                    if (intAs < 0) throw new SqlError(102, "Incorrect syntax near 'CAST'.");
                    List<object> inner = next.Items.GetRange(0, intAs);
                    string strType = SqlServerType(((Tok)next.Items[intAs + 1]).Text);
                    // A CAST to a date type keeps the time of day, because TSQL_DATE returns a
                    // full datetime, unlike SQL Server's date. A CAST to text drops the length, so
                    // CAST('abcdef' AS nvarchar(3)) stays 'abcdef' instead of 'abc'. A CAST to an
                    // integer type uses SQLite's rules, which give 0 for non-numeric text instead
                    // of a conversion error.
                    if (strType == "datetime" || strType == "float")
                    {
                        nodes[i] = Word(strType == "datetime" ? "TSQL_DATE" : "TSQL_FLOAT");
                        inner.Add(new Tok(TokKind.Op, ","));
                        inner.Add(Format());
                    }
                    else
                        inner.AddRange(new object[] { Word("AS"), Word(strType == "nvarchar" ? "TEXT" : "INTEGER") });
                    nodes[i + 1] = new Grp(inner);
                }
                else if (tok.Is("DELETE") && i == 0 && !IsWord(nodes, 1, "FROM"))
                {
                    nodes.Insert(1, Word("FROM"));
                }
                else if (tok.Is("TOP") && (IsWord(nodes, i - 1, "SELECT") || IsWord(nodes, i - 1, "DISTINCT")) && IsWord(nodes, 0, "SELECT"))
                {
                    // TOP becomes a LIMIT at the very end of the statement. In a UNION it
                    // therefore limits the whole result, not only the first SELECT as in SQL
                    // Server. A TOP in INSERT … SELECT is not rewritten, since that statement does
                    // not start with SELECT.
                    object count = nodes[i + 1];
                    nodes.RemoveRange(i--, 2);
                    nodes.Add(Word("LIMIT"));
                    nodes.Add(count);
                }
            }
            if (IsWord(nodes, 0, "CREATE") && IsWord(nodes, 1, "TABLE") && nodes.Count > 3 && nodes[3] is Grp columns)
                nodes[3] = CreateColumns(columns);
            MarkDates(nodes, ses);
            return nodes;
        }

        // An IDENTITY column becomes SQLite's INTEGER PRIMARY KEY AUTOINCREMENT, and text columns compare without regard to case
        private static Grp CreateColumns(Grp columns)
        {
            List<object> items = new List<object>();
            // Text columns get COLLATE NOCASE. Unlike SQL Server's case-insensitive collations, it
            // folds only ASCII letters and does not ignore trailing spaces, so 'ab' and 'ab '
            // differ here.
            foreach (List<object> column in Split(columns.Items))
            {
                int intIdentity = column.FindIndex(n => n is Tok t && t.Is("IDENTITY"));
                if (intIdentity > 0)
                {
                    // IDENTITY's seed and increment are dropped, so numbering always starts at 1
                    // and steps by 1 whatever IDENTITY(seed, increment) says.
                    column.RemoveRange(intIdentity, intIdentity + 1 < column.Count && column[intIdentity + 1] is Grp ? 2 : 1);
                    column[1] = new Tok(TokKind.Word, "INTEGER");
                    int intKey = column.FindIndex(n => n is Tok t && t.Is("KEY"));
                    if (intKey < 0)
                        column.AddRange(Tokenize("PRIMARY KEY AUTOINCREMENT"));
                    else
                        column.Insert(intKey + 1, new Tok(TokKind.Word, "AUTOINCREMENT"));
                }
                else if (column.Count > 1 && column[1] is Tok type && type.Kind == TokKind.Word && SqlServerType(type.Text) == "nvarchar" && !type.Is("CONSTRAINT") && !type.Is("KEY"))
                    column.InsertRange(column.Count > 2 && column[2] is Grp ? 3 : 2, Tokenize("COLLATE NOCASE"));
                if (items.Count > 0) items.Add(new Tok(TokKind.Op, ","));
                items.AddRange(column);
            }
            return new Grp(items);
        }

        // Date strings and parameters are read in under the session's DATEFORMAT where they meet a datetime column:
        // compared with one, or inserted into one
        private static void MarkDates(List<object> nodes, Session ses)
        {
            Database db = ses.Database;
            bool IsValue(int i) { return i >= 0 && i < nodes.Count && nodes[i] is Tok t && (t.Kind == TokKind.String || t.Kind == TokKind.Param); }
            bool IsDateBefore(int i)
            {
                if (i < 0) return false;
                if (nodes[i] is Tok t) return (t.Kind == TokKind.Word || t.Kind == TokKind.Quoted) && db.ColumnTypes.TryGetValue(t.Text, out string s) && s == "datetime";
                return IsWord(nodes, i - 1, "TSQL_DATE") || IsWord(nodes, i - 1, "TSQL_GETDATE");
            }
            bool IsDateAfter(int i)
            {
                while (i + 2 < nodes.Count && nodes[i + 1] is Tok dot && dot.IsOp(".")) i += 2;
                if (IsWord(nodes, i, "TSQL_DATE") || IsWord(nodes, i, "TSQL_GETDATE")) return true;
                return i < nodes.Count && IsDateBefore(i);
            }
            if (IsWord(nodes, 0, "INSERT"))
            {
                int t = IsWord(nodes, 1, "INTO") ? 2 : 1;
                Dictionary<string, string> columns;
                if (t + 1 < nodes.Count && nodes[t] is Tok table && nodes[t + 1] is Grp names && db.Tables.TryGetValue(table.Text, out columns))
                {
                    List<string> lstNames = Split(names.Items).Select(n => n.Count == 1 && n[0] is Tok c ? c.Text : "").ToList();
                    bool IsDateColumn(int c) { return c < lstNames.Count && columns.TryGetValue(lstNames[c], out string s) && s == "datetime"; }
                    if (IsWord(nodes, t + 2, "VALUES"))
                    {
                        foreach (Grp row in nodes.Skip(t + 3).OfType<Grp>())
                            MarkValues(row.Items, IsDateColumn, ses);
                    }
                    else if (IsWord(nodes, t + 2, "SELECT"))
                    {
                        int end = nodes.FindIndex(t + 3, n => n is Tok f && f.Is("FROM"));
                        List<object> items = nodes.GetRange(t + 3, (end < 0 ? nodes.Count : end) - t - 3);
                        nodes.RemoveRange(t + 3, items.Count);
                        MarkValues(items, IsDateColumn, ses);
                        nodes.InsertRange(t + 3, items);
                    }
                }
            }
            List<int> marks = new List<int>();
            for (int i = 0; i < nodes.Count; i++)
            {
                // Only these operators mark a date. A string in BETWEEN or IN against a datetime
                // column is therefore compared as text with the stored ISO values.
                if (nodes[i] is Tok op && op.Kind == TokKind.Op && Comparisons.Contains(op.Text))
                {
                    if (IsValue(i + 1) && IsDateBefore(i - 1)) marks.Add(i + 1);
                    if (IsValue(i - 1) && IsDateAfter(i + 1)) marks.Add(i - 1);
                }
            }
            foreach (int i in marks.Distinct().OrderByDescending(m => m))
                Wrap(nodes, i, ses);
        }

        private static void MarkValues(List<object> items, Func<int, bool> isDateColumn, Session ses)
        {
            List<List<object>> values = Split(items);
            int at = 0;
            List<int> marks = new List<int>();
            for (int v = 0; v < values.Count; v++)
            {
                if (isDateColumn(v) && values[v].Count == 1 && values[v][0] is Tok t && (t.Kind == TokKind.String || t.Kind == TokKind.Param))
                    marks.Add(at);
                at += values[v].Count + 1;
            }
            foreach (int i in marks.OrderByDescending(m => m))
                Wrap(items, i, ses);
        }

        private static void Wrap(List<object> nodes, int i, Session ses)
        {
            Grp args = new Grp(new object[] { nodes[i], new Tok(TokKind.Op, ","), new Tok(TokKind.String, ses.DateFormat) });
            nodes[i] = new Tok(TokKind.Word, "TSQL_DATE");
            nodes.Insert(i + 1, args);
        }

        private static List<List<object>> Split(List<object> items)
        {
            List<List<object>> parts = new List<List<object>> { new List<object>() };
            foreach (object item in items)
            {
                if (item is Tok t && t.IsOp(",")) parts.Add(new List<object>());
                else parts[parts.Count - 1].Add(item);
            }
            return parts;
        }

        private static string Emit(List<object> nodes, HashSet<string> used)
        {
            StringBuilder sql = new StringBuilder();
            foreach (object node in nodes)
            {
                if (sql.Length > 0) sql.Append(' ');
                if (node is Grp grp)
                {
                    sql.Append('(').Append(Emit(grp.Items, used)).Append(')');
                    continue;
                }
                Tok tok = (Tok)node;
                switch (tok.Kind)
                {
                    case TokKind.String: sql.Append('\'').Append(tok.Text.Replace("'", "''")).Append('\''); break;
                    case TokKind.Quoted: sql.Append('"').Append(tok.Text.Replace("\"", "\"\"")).Append('"'); break;
                    case TokKind.Param:
                        used.Add(tok.Text);
                        sql.Append(tok.Text.ToLowerInvariant());
                        break;
                    default: sql.Append(tok.Text); break;
                }
            }
            return sql.ToString();
        }

        #endregion

        #region Dates

        public static string IsoDate(DateTime dt) { return dt.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture); }

        private static readonly DateTime BaseDate = new DateTime(1900, 1, 1);

        // Reads a value as SQL Server reads a string or number into a datetime
        public static DateTime ParseDate(object value, string strFormat)
        {
            if (value is DateTime dt) return dt;
            if (value is long || value is double || value is int)
                return BaseDate.AddDays(Convert.ToDouble(value));
            string strValue = Convert.ToString(value, CultureInfo.InvariantCulture).Trim();
            // The ISO forms are tried first under every DATEFORMAT, so '2024-05-06' is always 6
            // May 2024, whereas SQL Server's datetime reads it as 5 June under dmy or ydm. No
            // format here accepts a two-digit year.
            string[] iso = { "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyyMMdd", "yyyyMMdd HH:mm:ss.FFF" };
            string[] times = { "", " H:mm", " H:mm:ss", " H:mm:ss.FFF", " h:mm tt", " h:mm:ss tt" };
            // The order is taken from the first letter only, so myd is read as month/day/year, dym
            // as day/month/year and ydm as year/month/day.
            string strOrder = strFormat.StartsWith("d") ? "d/M/yyyy" : strFormat.StartsWith("y") ? "yyyy/M/d" : "M/d/yyyy";
            List<string> formats = new List<string>(iso);
            foreach (string strDate in new[] { strOrder, strOrder.Replace('/', '-'), strOrder.Replace('/', '.'), "d MMM yyyy", "MMM d yyyy", "d MMMM yyyy", "MMMM d yyyy", "MMM d, yyyy" })
                formats.AddRange(times.Select(t => strDate + t));
            if (DateTime.TryParseExact(strValue, formats.ToArray(), CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out dt))
                return dt;
            throw new SqlError(241, "Conversion failed when converting date and/or time from character string.");
        }

        #endregion

        #region Functions that SQLite lacks

        [SqliteFunction(Name = "TSQL_GETDATE", Arguments = 0, FuncType = FunctionType.Scalar)]
        private class GetDateFunction : SqliteFunction
        {
            public override object Invoke(object[] args) { return IsoDate(DateTime.Now); }
        }

        [SqliteFunction(Name = "TSQL_LEFT", Arguments = 2, FuncType = FunctionType.Scalar)]
        private class LeftFunction : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (args[0] == null || args[0] is DBNull) return null;
                string strValue = Convert.ToString(args[0], CultureInfo.InvariantCulture);
                // A negative length gives an empty string here, where SQL Server's LEFT raises an
                // invalid length error.
                return strValue.Substring(0, Math.Min(strValue.Length, Math.Max(0, Convert.ToInt32(args[1]))));
            }
        }

        [SqliteFunction(Name = "TSQL_DATE", Arguments = 2, FuncType = FunctionType.Scalar)]
        private class DateFunction : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (args[0] == null || args[0] is DBNull) return null;
                return IsoDate(ParseDate(args[0], args[1].ToString()));
            }
        }

        [SqliteFunction(Name = "TSQL_FLOAT", Arguments = 2, FuncType = FunctionType.Scalar)]
        private class FloatFunction : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (args[0] == null || args[0] is DBNull) return null;
                if (args[0] is long || args[0] is double) return Convert.ToDouble(args[0]);
                return (ParseDate(args[0], args[1].ToString()) - BaseDate).TotalDays;
            }
        }

        [SqliteFunction(Name = "OBJECT_ID", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class ObjectIdFunction : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                string strName = Convert.ToString(args[0]).Replace("[", "").Replace("]", "");
                // This returns the name itself, minus any dbo. prefix, for any name, so a table
                // that does not exist still gets a non-null id. SQL Server returns an integer id,
                // or NULL when there is no such object.
                return strName.StartsWith("dbo.", StringComparison.OrdinalIgnoreCase) ? strName.Substring(4) : strName;
            }
        }

        [SqliteFunction(Name = "OBJECTPROPERTY", Arguments = 2, FuncType = FunctionType.Scalar)]
        private class ObjectPropertyFunction : SqliteFunction
        {
            // sysobjects holds the tables only, so every id that it gives is a user table
            public override object Invoke(object[] args)
            {
                // Any other property name gives 0, where SQL Server gives NULL for a property it
                // does not know.
                return string.Equals(Convert.ToString(args[1]), "IsUserTable", StringComparison.OrdinalIgnoreCase) && args[0] != null && !(args[0] is DBNull) ? 1 : 0;
            }
        }

        #endregion
    }
}

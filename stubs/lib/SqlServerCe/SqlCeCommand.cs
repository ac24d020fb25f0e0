// Stand-in for System.Data.SqlServerCe (Microsoft SQL Server Compact): commands, parameters and readers over
// Mono.Data.Sqlite. Before running, the SQL Server Compact dialect that DatabaseAccessorSqlCe emits is mapped to
// SQLite (see SqlCeDialect). Parameter types (SqlDbType) are ignored: SQLite binds by the value's type.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeCommand : DbCommand
    {
        private readonly SqlCeParameterCollection parameters = new SqlCeParameterCollection();

        public SqlCeCommand()
        {
            CommandText = string.Empty;
            UpdatedRowSource = UpdateRowSource.Both;
        }

        public SqlCeCommand(string commandText) : this()
        {
            CommandText = commandText;
        }

        public SqlCeCommand(string commandText, SqlCeConnection connection) : this(commandText)
        {
            Connection = connection;
        }

        public SqlCeCommand(string commandText, SqlCeConnection connection, SqlCeTransaction transaction) : this(commandText, connection)
        {
            Transaction = transaction;
        }

        public override string CommandText { get; set; }

        public override int CommandTimeout { get; set; }

        /// <summary>
        /// CommandType starts at 0 here, not at Text as in SQL Server Compact, and nothing in this
        /// stub reads it, so a TableDirect command still runs CommandText as SQL.
        /// </summary>
        public override CommandType CommandType { get; set; }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        public new SqlCeConnection Connection { get; set; }

        public new SqlCeTransaction Transaction { get; set; }

        public new SqlCeParameterCollection Parameters { get { return parameters; } }

        protected override DbConnection DbConnection
        {
            get { return Connection; }
            set { Connection = (SqlCeConnection)value; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return Transaction; }
            set { Transaction = (SqlCeTransaction)value; }
        }

        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }

        public override void Cancel()
        {
        }

        /// <summary>
        /// Prepare does nothing in this stub, unlike SQL Server Compact, which prepares the command
        /// on the data source.
        /// </summary>
        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return new SqlCeParameter();
        }

        public override int ExecuteNonQuery()
        {
            string sql = SqlCeDialect.Translate(CommandText);
            // A statement that SqlCeDialect drops is never sent to the database, unlike SQL Server
            // Compact, which runs it. Here ExecuteNonQuery gives -1 for it, and ExecuteScalar
            // gives null.
            if (sql == null)
            {
                return -1;
            }
            lock (Connection.SyncRoot)
            {
                using (SqliteCommand command = CreateInner(sql))
                {
                    return command.ExecuteNonQuery();
                }
            }
        }

        public override object ExecuteScalar()
        {
            string sql = SqlCeDialect.Translate(CommandText);
            if (sql == null)
            {
                return null;
            }
            lock (Connection.SyncRoot)
            {
                using (SqliteCommand command = CreateInner(sql))
                {
                    return command.ExecuteScalar();
                }
            }
        }

        public new SqlCeDataReader ExecuteReader()
        {
            return new SqlCeDataReader(ExecuteDbDataReader(CommandBehavior.Default));
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            lock (Connection.SyncRoot)
            {
                // A dropped statement still yields a reader. "SELECT 0 WHERE 0" runs in its place
                // and returns no rows.
                return CreateInner(SqlCeDialect.Translate(CommandText) ?? "SELECT 0 WHERE 0").ExecuteReader(behavior);
            }
        }

        private SqliteCommand CreateInner(string sql)
        {
            SqliteCommand command = new SqliteCommand(sql, Connection.Inner);
            if (Transaction != null && Transaction.Inner != null)
            {
                command.Transaction = Transaction.Inner;
            }
            foreach (SqlCeParameter parameter in parameters)
            {
                command.Parameters.Add(new SqliteParameter(parameter.ParameterName, parameter.Value ?? DBNull.Value));
            }
            return command;
        }
    }

    public sealed class SqlCeParameter : DbParameter
    {
        public SqlCeParameter()
        {
            Direction = ParameterDirection.Input;
            SourceVersion = DataRowVersion.Current;
            SourceColumn = string.Empty;
        }

        public SqlDbType SqlDbType { get; set; }

        public override DbType DbType { get; set; }

        public override ParameterDirection Direction { get; set; }

        public override bool IsNullable { get; set; }

        public override string ParameterName { get; set; }

        public override int Size { get; set; }

        public override string SourceColumn { get; set; }

        public override bool SourceColumnNullMapping { get; set; }

        public override DataRowVersion SourceVersion { get; set; }

        public override object Value { get; set; }

        public override void ResetDbType()
        {
            DbType = DbType.Object;
        }
    }

    public sealed class SqlCeParameterCollection : DbParameterCollection
    {
        private readonly List<SqlCeParameter> list = new List<SqlCeParameter>();

        public SqlCeParameter Add(string parameterName, SqlDbType type)
        {
            return Add(parameterName, type, 0, string.Empty);
        }

        public SqlCeParameter Add(string parameterName, SqlDbType type, int size, string sourceColumn)
        {
            SqlCeParameter parameter = new SqlCeParameter { ParameterName = parameterName, SqlDbType = type, Size = size, SourceColumn = sourceColumn };
            list.Add(parameter);
            return parameter;
        }

        public override int Count { get { return list.Count; } }

        public override object SyncRoot { get { return ((ICollection)list).SyncRoot; } }

        public override int Add(object value) { list.Add((SqlCeParameter)value); return list.Count - 1; }

        public override void AddRange(Array values) { foreach (object value in values) { Add(value); } }

        public override void Clear() { list.Clear(); }

        public override bool Contains(object value) { return list.Contains(value as SqlCeParameter); }

        public override bool Contains(string value) { return IndexOf(value) >= 0; }

        public override void CopyTo(Array array, int index) { ((ICollection)list).CopyTo(array, index); }

        public override IEnumerator GetEnumerator() { return list.GetEnumerator(); }

        public override int IndexOf(object value) { return list.IndexOf(value as SqlCeParameter); }

        public override int IndexOf(string parameterName) { return list.FindIndex(p => p.ParameterName == parameterName); }

        public override void Insert(int index, object value) { list.Insert(index, (SqlCeParameter)value); }

        public override void Remove(object value) { list.Remove(value as SqlCeParameter); }

        public override void RemoveAt(int index) { list.RemoveAt(index); }

        public override void RemoveAt(string parameterName) { list.RemoveAt(IndexOf(parameterName)); }

        protected override DbParameter GetParameter(int index) { return list[index]; }

        protected override DbParameter GetParameter(string parameterName) { return list[IndexOf(parameterName)]; }

        protected override void SetParameter(int index, DbParameter value) { list[index] = (SqlCeParameter)value; }

        protected override void SetParameter(string parameterName, DbParameter value) { list[IndexOf(parameterName)] = (SqlCeParameter)value; }
    }

    /// <summary>
    /// Unlike SQL Server Compact's SqlCeDataReader, which derives from DbDataReader, this one only
    /// wraps the SQLite reader. It offers just the two indexers, Read, Close and Dispose.
    /// </summary>
    public sealed class SqlCeDataReader : IDisposable
    {
        private readonly DbDataReader inner;

        internal SqlCeDataReader(DbDataReader inner)
        {
            this.inner = inner;
        }

        public object this[int index] { get { return inner[index]; } }

        public object this[string name] { get { return inner[name]; } }

        public bool Read()
        {
            return inner.Read();
        }

        public void Close()
        {
            inner.Close();
        }

        public void Dispose()
        {
            inner.Dispose();
        }
    }

    /// <summary>
    /// Maps the SQL Server Compact statements that DatabaseAccessorSqlCe builds to SQLite. Returns null for statements that have no
    /// SQLite counterpart and nothing to do (IDENTITY_INSERT, identity reseed, dropping a primary key).
    /// </summary>
    internal static class SqlCeDialect
    {
        private const RegexOptions Opt = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;
        private static readonly Regex NoOp = new Regex(@"^\s*(SET\s+IDENTITY_INSERT\b|ALTER\s+TABLE\s+\S+\s+ALTER\s+COLUMN\s+\S+\s+IDENTITY\b|ALTER\s+TABLE\s+\S+\s+DROP\s+CONSTRAINT\s+\[?PK_)", Opt);
        private static readonly Regex DropConstraint = new Regex(@"^\s*ALTER\s+TABLE\s+\S+\s+DROP\s+CONSTRAINT\s+(\[?[^\]\s]+\]?)\s*$", Opt);
        private static readonly Regex Identity = new Regex(@"\[(?<c>[^\]]+)\]\s+(?<t>\w+(\(\w+\))?)(?<rest>[^,]*?)\s+IDENTITY\s*\(\s*-?\d+\s*,\s*-?\d+\s*\)", Opt);
        private static readonly Regex PrimaryKey = new Regex(@"CONSTRAINT\s+\[PK_[^\]]*\]\s+PRIMARY\s+KEY\s*\(\s*\[(?<c>[^\]]+)\]\s*\)\s*(,\s*)?", Opt);
        private static readonly Regex BitDefault = new Regex(@"(\bbit\b[^,]*?\bDEFAULT\s+)'(?<v>True|False)'", Opt);
        private static readonly Regex AddColumn = new Regex(@"^\s*ALTER\s+TABLE\s+(?<t>\S+)\s+ADD\s+(?<c>\[[^\]]+\])(?<def>.*)$", Opt | RegexOptions.Singleline);
        private static readonly Regex Unique = new Regex(@"\s+CONSTRAINT\s+(?<n>\S+)\s+UNIQUE", Opt);

        internal static string Translate(string sql)
        {
            if (NoOp.IsMatch(sql))
            {
                return null;
            }
            Match drop = DropConstraint.Match(sql);
            if (drop.Success)
            {
                return "DROP INDEX IF EXISTS " + drop.Groups[1].Value;
            }
            sql = sql.Replace("@@IDENTITY", "last_insert_rowid()")
                .Replace("INFORMATION_SCHEMA.TABLES", "(SELECT name AS TABLE_NAME, 'TABLE' AS TABLE_TYPE FROM sqlite_master WHERE type='table' AND name NOT LIKE 'sqlite%')")
                .Replace("INFORMATION_SCHEMA.COLUMNS", "(SELECT m.name AS TABLE_NAME, c.name AS COLUMN_NAME FROM sqlite_master m, pragma_table_info(m.name) c WHERE m.type='table')");
            sql = BitDefault.Replace(sql, m => m.Groups[1].Value + (m.Groups["v"].Value.Equals("True", StringComparison.OrdinalIgnoreCase) ? "1" : "0"));

            if (Regex.IsMatch(sql, @"^\s*CREATE\s+TABLE\b", Opt))
            {
                // An identity column that alone is the primary key becomes SQLite's INTEGER PRIMARY KEY AUTOINCREMENT;
                // any other identity column loses its identity (SQLite has no such column).
                Match pk = PrimaryKey.Match(sql);
                bool moved = false;
                sql = Identity.Replace(sql, m =>
                {
                    if (pk.Success && pk.Groups["c"].Value == m.Groups["c"].Value)
                    {
                        moved = true;
                        return "[" + m.Groups["c"].Value + "] INTEGER PRIMARY KEY AUTOINCREMENT" + m.Groups["rest"].Value;
                    }
                    return "[" + m.Groups["c"].Value + "] " + m.Groups["t"].Value + m.Groups["rest"].Value;
                });
                if (moved)
                {
                    sql = Regex.Replace(PrimaryKey.Replace(sql, string.Empty), @",\s*\)\s*$", ")");
                }
                return sql;
            }

            Match add = AddColumn.Match(sql);
            if (add.Success)
            {
                // SQLite cannot add a UNIQUE, IDENTITY or NOT NULL-without-default column: the uniqueness becomes an
                // index of the constraint's name, NOT NULL is kept only with a default.
                string def = Regex.Replace(add.Groups["def"].Value, @"\s+IDENTITY\s*\(\s*-?\d+\s*,\s*-?\d+\s*\)", string.Empty, Opt);
                Match unique = Unique.Match(def);
                def = Unique.Replace(def, string.Empty);
                if (!Regex.IsMatch(def, @"\bDEFAULT\b", Opt))
                {
                    def = Regex.Replace(def, @"\s+NOT\s+NULL", string.Empty, Opt);
                }
                sql = "ALTER TABLE " + add.Groups["t"].Value + " ADD " + add.Groups["c"].Value + def;
                if (unique.Success)
                {
                    sql += "; CREATE UNIQUE INDEX " + unique.Groups["n"].Value + " ON " + add.Groups["t"].Value + " (" + add.Groups["c"].Value + ")";
                }
            }
            return sql;
        }
    }
}

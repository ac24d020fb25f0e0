// Stand-in for System.Data.SqlServerCe (Microsoft SQL Server Compact), which has no build for Mono or Linux.
// It keeps the database in a SQLite file through Mono.Data.Sqlite. Only the members that DatabaseAccessorSqlCe
// and ConfigDatabaseAction call are here. Password and encryption options are accepted and dropped (SQLite here
// has no encryption); Open creates a missing folder and database file. Work on one connection is serialized, and a
// transaction holds the connection's lock from BeginTransaction until Commit, Rollback or Dispose.
using System.Data.Common;
using System.IO;
using System.Threading;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnectionStringBuilder : DbConnectionStringBuilder
    {
        public SqlCeConnectionStringBuilder(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string DataSource
        {
            get { return Get("Data Source"); }
            set { this["Data Source"] = value; }
        }

        public string Password
        {
            get { return ContainsKey("pwd") ? Get("pwd") : Get("Password"); }
            set { Remove("pwd"); this["Password"] = value; }
        }

        public string EncryptionMode
        {
            get { return Get("Encryption Mode"); }
            set { this["Encryption Mode"] = value; }
        }

        public int AutoshrinkThreshold
        {
            get { string v = Get("Autoshrink Threshold"); return v.Length == 0 ? 60 : int.Parse(v); }
            set { this["Autoshrink Threshold"] = value; }
        }

        private string Get(string key)
        {
            object value;
            return TryGetValue(key, out value) ? Convert.ToString(value) : string.Empty;
        }

        /// <summary>SQLite connection string for the same file: only the data source is kept.</summary>
        internal string ToSqlite()
        {
            string path = DataSource.Replace('\\', Path.DirectorySeparatorChar);
            // SQLite's rollback journal keeps the database in this one file, as SQL Server Compact does (WAL would leave
            // -wal/-shm files beside it whenever a process ends with connections open).
            // Enlist=N: Mono's WCF client leaves an ambient transaction on its calling thread, which would hold a
            // connection opened there in a transaction (and its write lock) that nothing completes.
            return "Data Source=" + path + ";Version=3;Default Timeout=60;Enlist=N";
        }
    }

    public sealed class SqlCeEngine : IDisposable
    {
        private readonly SqlCeConnectionStringBuilder builder;

        public SqlCeEngine(string connectionString)
        {
            builder = new SqlCeConnectionStringBuilder(connectionString);
        }

        public void CreateDatabase()
        {
            string path = builder.DataSource.Replace('\\', Path.DirectorySeparatorChar);
            if (File.Exists(path))
            {
                throw new InvalidOperationException("The database file already exists: " + path);
            }
            SqliteConnection.CreateFile(path);
        }

        public void Dispose()
        {
        }
    }

    public sealed class SqlCeConnection : DbConnection
    {
        private readonly SqliteConnection inner;
        private string connectionString;
        internal readonly object SyncRoot = new object();

        public SqlCeConnection(string connectionString)
        {
            this.connectionString = connectionString;
            inner = new SqliteConnection(new SqlCeConnectionStringBuilder(connectionString).ToSqlite());
        }

        internal SqliteConnection Inner { get { return inner; } }

        public override string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value; inner.ConnectionString = new SqlCeConnectionStringBuilder(value).ToSqlite(); }
        }

        public override string Database { get { return string.Empty; } }

        public override string DataSource { get { return new SqlCeConnectionStringBuilder(connectionString).DataSource; } }

        public override string ServerVersion { get { return inner.ServerVersion; } }

        public override ConnectionState State { get { return inner.State; } }

        public override void Open()
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(DataSource.Replace('\\', Path.DirectorySeparatorChar)));
            Directory.CreateDirectory(folder);
            inner.Open();
        }

        public override void Close()
        {
            inner.Close();
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException("SQL Server Compact has one database per file.");
        }

        public new SqlCeTransaction BeginTransaction()
        {
            return (SqlCeTransaction)BeginDbTransaction(IsolationLevel.Unspecified);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            Monitor.Enter(SyncRoot);
            try
            {
                return new SqlCeTransaction(this, inner.BeginTransaction());
            }
            catch
            {
                Monitor.Exit(SyncRoot);
                throw;
            }
        }

        protected override DbCommand CreateDbCommand()
        {
            return new SqlCeCommand(string.Empty, this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    public sealed class SqlCeTransaction : DbTransaction
    {
        private readonly SqlCeConnection connection;
        private SqliteTransaction inner;

        internal SqlCeTransaction(SqlCeConnection connection, SqliteTransaction inner)
        {
            this.connection = connection;
            this.inner = inner;
        }

        internal SqliteTransaction Inner { get { return inner; } }

        public override IsolationLevel IsolationLevel { get { return inner == null ? IsolationLevel.Unspecified : inner.IsolationLevel; } }

        protected override DbConnection DbConnection { get { return connection; } }

        public override void Commit()
        {
            End(true);
        }

        public override void Rollback()
        {
            End(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && inner != null)
            {
                End(false);
            }
            base.Dispose(disposing);
        }

        private void End(bool commit)
        {
            if (inner == null)
            {
                throw new InvalidOperationException("The transaction has already been committed or rolled back.");
            }
            if (commit)
            {
                // A failed commit leaves the transaction open for the caller's Rollback.
                inner.Commit();
            }
            SqliteTransaction done = inner;
            inner = null;
            try
            {
                if (!commit) { done.Rollback(); }
            }
            finally
            {
                Monitor.Exit(connection.SyncRoot);
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using Ralmevex.Valronia.Biz.Common.WinService;
using Ralmevex.Valronia.Biz.DatabaseAccess;

namespace Ralmevex.Valronia.Biz.Common.DB
{
    /// <summary>
    /// Creates, deletes and tests the service database (DBType "SqlServerCe" or "SqlClient") for
    /// ServiceController.exe and the database settings page. Creating, checking and dropping go
    /// through DatabaseAccess; the tables are created and extended by the components at start.
    /// </summary>
    public class DBManager
    {
        private readonly string _dbType;

        /// <summary>
        /// Connection string with the password in plain text.
        /// </summary>
        private readonly string _connectionString;

        private readonly bool _newDB;

        /// <summary>
        /// From the service configuration (ServiceController.InitConfig): DBType, connectionString
        /// (password already decrypted) and newDB.
        /// </summary>
        public DBManager(Dictionary<string, string> serviceConfig)
        {
            _dbType = serviceConfig["DBType"];
            _connectionString = serviceConfig["connectionString"];
            _newDB = "true".Equals(serviceConfig["newDB"], StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// From the database settings page: FileName, EncryptType, Password (SqlServerCe) or
        /// ServerName, AuthenticationType, UserName, UserPassword, DatabaseName; passwords in plain text.
        /// </summary>
        public DBManager(string dbType, Dictionary<string, string> cfg)
        {
            _dbType = dbType;
            DbConnectionStringBuilder cb = new DbConnectionStringBuilder();
            if (dbType.Equals("SqlServerCe", StringComparison.OrdinalIgnoreCase))
            {
                cb["Data Source"] = cfg["FileName"];
                if (!"UNENCRYPTED".Equals(cfg["EncryptType"], StringComparison.CurrentCultureIgnoreCase))
                {
                    cb["password"] = cfg["Password"];
                }
            }
            else
            {
                cb["Data Source"] = cfg["ServerName"];
                if (cfg["AuthenticationType"].ToLowerInvariant().Equals("windows"))
                {
                    cb["Integrated Security"] = "True";
                }
                else
                {
                    cb["uid"] = cfg["UserName"];
                    cb["password"] = cfg["UserPassword"];
                }
                cb["database"] = cfg["DatabaseName"];
            }
            _connectionString = cb.ConnectionString;
        }

        /// <summary>
        /// Creates the database when it does not exist yet; an existing database is kept (also
        /// when newDB is set) and its tables are brought up to date by the components at start.
        /// </summary>
        public void ConvertDB()
        {
            IDatabaseAccess access = new DatabaseAccessImpl();
            string connectStr = StoredConnectionString();
            if (!access.ExistsDatabase(connectStr, _dbType))
            {
                access.CreateDatabase(connectStr, _dbType);
            }
            else if (_newDB)
            {
                ServiceManager.WriteLog("DBManager::ConvertDB ==> the new database exists already and is kept.");
            }
        }

        /// <summary>
        /// Drops the database (SQL Server) or deletes the database file (SQL Server Compact).
        /// </summary>
        public void DeleteDB()
        {
            IDatabaseAccess access = new DatabaseAccessImpl();
            access.DropDatabase(StoredConnectionString(), _dbType);
        }

        /// <summary>
        /// Opens and closes a connection. Returns an empty string on success, else the error message.
        /// </summary>
        public string CheckConnection()
        {
            try
            {
                DbConnection connection = _dbType.Equals("SqlServerCe", StringComparison.OrdinalIgnoreCase)
                    ? (DbConnection)new SqlCeConnection(_connectionString)
                    : new SqlConnection(_connectionString);
                using (connection)
                {
                    connection.Open();
                    connection.Close();
                }
                return string.Empty;
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        /// <summary>
        /// DatabaseAccess expects the password encrypted, as it is stored in the configuration.
        /// </summary>
        private string StoredConnectionString()
        {
            DbConnectionStringBuilder cb = new DbConnectionStringBuilder();
            cb.ConnectionString = _connectionString;
            object password;
            if (cb.TryGetValue("password", out password) && !string.IsNullOrEmpty((string)password))
            {
                cb["password"] = GaiaServiceController.ServiceController.EncryptedPasswordData((string)password);
            }
            return cb.ConnectionString;
        }
    }
}

/*
 * Sets up the SqlCe database connection for the service. DatabaseManagerFactory returns
 * DatabaseManager.GetInstance(). ServiceDatabaseManager.CreateConnector takes that manager's
 * SqlManager and picks the .sdf location from SystemConfigPaths. It copies a seed database from
 * the Config folder when the file is missing, builds the connection string and runs a test query.
 * It then stores the server ID as a config value. Failures are recorded and logged rather than
 * thrown, and the shared SqlManager is returned either way.
 */
using DBManager;
using DBManager.Connector;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;

namespace Ralmevex.Valronia.Biz.Service.StaticValue.Config
{
    public class DatabaseManagerFactory
    {
        public static IDatabaseManager Create()
        {
            return DatabaseManager.GetInstance();
        }
    }

    
    public class ServiceDatabaseManager
    {
        /// <summary>
        /// Holds the most recent setup failure; a later successful call does not clear it.
        /// </summary>
        private static Exception databaseException;

        /// <summary>
        /// Shared by every call. Each CreateConnector call reassigns and configures this static
        /// field, and every caller receives the same reference.
        /// </summary>
        private static SqlManager sqlManager;

        public static SqlManager CreateConnector(string filePath, string dataSource, string connectString)
        {
            try
            {
                // 存取資料庫的物件Instance
                sqlManager = DatabaseManagerFactory.Create().GetSqlManager();

                //SqlCe.dll指定存取的DB
                sqlManager.SetConnectType("SqlCe");

                // ToSQLCeFilePath reads DBConfig.xml on each access and throws a GaiaException
                // when no SqlCe path is configured. That exception is handled by the catch below.
                if (SystemConfigPaths.ToSQLCeFilePath == null)
                {
                    string basePath = Path.Combine(SystemConfigPaths.ToRootPath, @"Biz");
                    if (!Directory.Exists(basePath))
                    {
                        Directory.CreateDirectory(basePath);
                    }
                    // The database file takes the name of PrinterConstant.KAKIN_DATABASE_BASE plus
                    // ".sdf" and sits in a Biz folder under Gaia.AbsPath. A missing file is seeded
                    // from the relative Config folder, which resolves against the process's
                    // current directory.
                    string filepath = Path.Combine(basePath, CombineDatabaseName(PrinterConstant.KAKIN_DATABASE_BASE));
                    if (!File.Exists(filepath))
                    {
                        string demoDataPath = Path.Combine("Config", CombineDatabaseName(PrinterConstant.KAKIN_DATABASE_BASE));
                        File.Copy(demoDataPath, filepath, true);
                    }
                    sqlManager.BasePath = basePath; //Store proc cannot access server by absolute path, so we need constrct the 
                    // connection string by ourself.
                    sqlManager.DatabaseSQLName = (PrinterConstant.KAKIN_DATABASE_BASE + ".sdf"); //Database Name
                }
                else
                {
                    string filePath1 = SystemConfigPaths.ToSQLCeFilePath;
                    string filepath = Path.Combine(filePath1, CombineDatabaseName(PrinterConstant.KAKIN_DATABASE_BASE));
                    string newFilePath = Path.Combine(SystemConfigPaths.ToRootPath, @"Biz");
                    sqlManager.BasePath = newFilePath;                            //Store proc cannot access server by absolute path, so we need constrct the 
                    // connection string by ourself.
                    sqlManager.DatabaseSQLName = (PrinterConstant.KAKIN_DATABASE_BASE + "_" + dataSource + ".sdf");//Database Name

                    // In this branch the file name carries a dataSource suffix. If the base name
                    // were "X", dataSource "A" would give X_A.sdf, while a null dataSource gives
                    // X_.sdf, because concatenating null adds nothing.
                    string filepath2 = Path.Combine(sqlManager.BasePath, sqlManager.DatabaseSQLName);
                    if (!File.Exists(filepath2))
                    {
                        // CreateDirectory does nothing when the folder already exists. The copy,
                        // which does not overwrite, runs only after the target file was found
                        // missing.
                        Directory.CreateDirectory(newFilePath);
                        string dataBasePath = Path.Combine("Config", CombineDatabaseName(PrinterConstant.KAKIN_DATABASE_BASE));
                        File.Copy(dataBasePath, filepath2);
                    }
                    
                  
                }
                // A null connectString leaves the Password= clause empty; otherwise its text is
                // appended as the password.
                if (connectString == null)
                {
                    sqlManager.ConnectionString = (@"Data Source=" + Path.Combine(sqlManager.BasePath, sqlManager.DatabaseSQLName) + ";Password="); //Unlimit Database storage
                }
                else
                {
                    sqlManager.ConnectionString = (@"Data Source=" + Path.Combine(sqlManager.BasePath, sqlManager.DatabaseSQLName) + ";Password=" + connectString); //Unlimit Database storage
                }


                sqlManager.RegisterDataBaseAccess();

                SqlConnection sqlConnection = sqlManager.GetConnection();



                // Test the connection string is correct.
                sqlManager.ExecuteNonQuery(0, CommandType.Text, "select 1;");



                // Reached only after the test query succeeded. It records this service's ServerID
                // in the database's config values.
                sqlManager.SetConfigValue(PrinterConstant.KAKIN_KEY_SERVERID, ServiceRuntime.ServerID);



            }
            catch (Exception e)
            {
                // The error is logged, not rethrown. The caller still gets sqlManager, which may
                // be only partly configured, or null if the first GetSqlManager call failed.
                databaseException = e;
                GaiaException exception = new GaiaException("Service has some errors: " + databaseException.Message, GaiaError.POLICY_CONFIG_NOT_FOUND, GaiaLevel.SERIOUS);
                exception.Logger();
            }
            return sqlManager;
        }

        private static string CombineDatabaseName(string name)
        {
            return name + ".sdf";
        }

    }

}

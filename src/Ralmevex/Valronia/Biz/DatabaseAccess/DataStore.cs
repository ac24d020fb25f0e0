/*
 * Keeps an in-memory registry of table formats and routes work on them to a database accessor. The
 * accessor is picked by a type string: either the SQL Server Compact variant or the SQL client
 * variant. The constructors fix the connection string, the user-file path and the type. The
 * accessor is built either in the constructor or by the first operation that needs it, and is then
 * shared through one field. Most table operations first look the given format up in the registry
 * and refuse unregistered ones, then pass the format's DataSet to the accessor. The export methods
 * merge the database DataSet with the user file's DataSet and write XML or an XML schema under a
 * random name.
 */
using System;
using System.IO;
using System.Data;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System.Security.Cryptography;

namespace Ralmevex.Valronia.Biz.DatabaseAccess
{
    /// <summary>
    /// データベースを操作するクラスです。
    /// </summary>
    /// <!--CREATED _   0.0-->
    public class DataStore : IDataStore, IDisposable
    {
        /// <summary>
        /// ユーザーテーブルフォーマット情報のコレクションを取得または設定します。
        /// </summary>
        /// <!--CREATED _   0.0-->
        private List<AbstractUserTableFormat> userTableFormatCollection;

        /// <summary>
        /// ユーザーテーブルを操作するクラスです。
        /// </summary>
        /// <!--CREATED _   0.0-->
        private AbstractDatabaseAccessor databaseAccessor;

        /// <summary>
        /// ユーザーファイルを操作するクラスです。
        /// </summary>
        /// <!--CREATED _   1.0-->
        private DataFileAccessor dataFileAccessor;

        /// <summary>
        /// Dispose済みフラグ
        /// </summary>
        private bool disposed;

        /// <summary>
        /// データベース接続情報を取得または設定します。
        /// </summary>
        /// <!--CREATED _   0.0-->
        private string databaseConnectStr = string.Empty;

        /// <summary>
        /// ユーザーファイルのパスを取得または設定します。
        /// </summary>
        /// <!--CREATED _   1.0-->
        private string databaseOutputFile = string.Empty;

        /// <summary>
        /// データベースのタイプを取得または設定します。
        /// </summary>
        /// <!--CREATED _   1.0-->
        private string databaseType = string.Empty;


        #region "Construct"

        /// <summary>
        /// DataStoreクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <!--CREATED _   0.0-->
        public DataStore()
        {
            // Any exception while creating the registry list becomes a critical ControlError
            // GaiaException. Unlike the Add and Remove wrappers further down, the original
            // exception is not attached here.
            try
            {
                this.userTableFormatCollection = new List<AbstractUserTableFormat>();
                this.userTableFormatCollection.Clear();
            }
            catch (Exception)
            {
                throw new GaiaException(
                    "Error - userTableFormatCollection", GaiaError.ControlError, GaiaLevel.Critical);
            }

            // This constructor takes all three settings from Settings.Default and builds no
            // accessor. The accessor stays null until DBConnectCheck or an operation method
            // creates it with its connect flag set to true.
            this.databaseAccessor = null;
            this.databaseConnectStr = Settings.Default.DefaultDatabaseConnect;
            this.databaseOutputFile = Settings.Default.DefaultLocalFilePath;
            this.databaseType = Settings.Default.DefaultDatabaseType;
        }

        /// <summary>
        /// DataStoreクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="connectStr">データベース接続情報</param>
        /// <param name="outputFile">ユーザーファイルのパス</param>
        /// <param name="type">プロパイダ種類</param>
        /// <param name="alertEventHandlerList">例外通知用イベントリスト</param>
        /// <param name="doConnect">false:ClearAllPools用(interface未作成)</param>
        /// <!--CREATED _   0.0-->
        public DataStore(
            string connectStr,
            string outputFile,
            string type,
            Dictionary<string, IDBErrorEventHandler> alertEventHandlerList,
            bool doConnect)
        {
            // Same registry setup as the parameterless constructor, with the same critical
            // ControlError on failure.
            try
            {
                this.userTableFormatCollection = new List<AbstractUserTableFormat>();
                this.userTableFormatCollection.Clear();
            }
            catch (Exception)
            {
                throw new GaiaException(
                    "Error - userTableFormatCollection", GaiaError.ControlError, GaiaLevel.Critical);
            }

            // The accessor starts null, so a type that matches neither known value leaves it null
            // instead of failing here.
            this.databaseAccessor = null;

            // Each argument replaces its field only when it is non-empty. An empty argument leaves
            // the field at its initializer value string.Empty, not at the Settings.Default value
            // that the parameterless constructor would use.
            if (connectStr.Length != 0)
            {
                this.databaseConnectStr = connectStr;
            }

            if (outputFile.Length != 0)
            {
                this.databaseOutputFile = outputFile;
            }

            if (type.Length != 0)
            {
                this.databaseType = type;
            }

            // The handler dictionary is stored as given, null included. It is later handed to
            // accessors and table formats, and one overload of ReadDBRelationDataSet iterates it
            // behind a null guard.
            this.AlertEventHandlerList = alertEventHandlerList;

            // The type is compared case-insensitively under the current culture against the two
            // resource names. A type matching neither leaves the accessor null here without error,
            // whereas the lazy creation in the operation methods throws Invalid DatabaseType for
            // the same value. doConnect is passed unchanged to the chosen accessor's constructor.
            if (!(this.databaseConnectStr == null))
            {
                try
                {
                    if (this.databaseType.Equals(Resources.DBTYPE_SQLSERVERCE, StringComparison.CurrentCultureIgnoreCase))
                    {
                        this.databaseAccessor = new DatabaseAccessorSqlCe(this.databaseConnectStr, this.AlertEventHandlerList, doConnect);
                    }
                    else if (this.databaseType.Equals(Resources.DBTYPE_SQLCLIENT, StringComparison.CurrentCultureIgnoreCase))
                    {
                        this.databaseAccessor = new DatabaseAccessorSql(this.databaseConnectStr, this.AlertEventHandlerList, doConnect);
                    }
                    else
                    {
                        this.databaseAccessor = null;
                    }
                }
                catch (GaiaException ex)
                {
                    // A GaiaException from the accessor constructor propagates unchanged. Other
                    // exception types are not caught by this block.
                    throw;
                }
            }
            else
            {
                this.databaseAccessor = null;
            }
        }

        #endregion

        #region "Properties"

        /// <summary>
        /// 例外通知用イベントリストを取得または設定します。
        /// </summary>
        /// <!--CREATED _   1.0-->
        internal Dictionary<string, IDBErrorEventHandler> AlertEventHandlerList { get; set; }

        #endregion

        #region "Method"

        #region "Implementation of IDataStore"

        /// <summary>
        /// ユーザーテーブルフォーマット情報を【新規作成】し、【すでに登録されている】ユーザーテーブルフォーマット情報に加える。
        /// </summary>
        /// <param name="formatID">Tableフォーマット情報のID</param>
        /// <returns>作成したAbstractUserTableFormat型オブジェクトです。</returns>
        /// <!--CREATED _   0.0-->
        public AbstractUserTableFormat CreateUserTableFormat(string formatID)
        {
            // Null and empty IDs are rejected before the registry is scanned.
            if (formatID == null
                || formatID.Length == 0)
            {
                throw new GaiaException(
                    "Error - formatID", GaiaError.UnexpectedValue, GaiaLevel.Fatal);
            }

            // The duplicate check compares TableFormatID with string ==, which is ordinal and
            // case-sensitive, so "Orders" and "orders" can both be registered. The foreach casts
            // every entry to UserTableFormat, which matches what both Create overloads add.
            foreach (UserTableFormat userTableFormat in this.userTableFormatCollection)
            {
                if (userTableFormat.TableFormatID == formatID)
                {
                    throw new GaiaException(
                        "Error - formatID exists", GaiaError.UnexpectedValue, GaiaLevel.Fatal);
                }
            }

            // The format is built with an empty file path and shares this store's handler list.
            var newUserTableFormat = new UserTableFormat(formatID, string.Empty, this.AlertEventHandlerList);
            try
            {
                // The format is added only after every check has passed, so a rejected call leaves
                // the registry unchanged. The returned object is the registered instance itself,
                // so later calls that pass it back are matched by Equals in GetRegistedFormat.
                this.userTableFormatCollection.Add(newUserTableFormat);
            }
            catch (Exception ex)
            {
                throw new GaiaException(
                    "Exception - userTableFormatCollection.Add", ex, GaiaError.UnexpectedValue, GaiaLevel.Error);
            }

            return newUserTableFormat;
        }


        /// <summary>
        /// ユーザーテーブルフォーマット情報を【新規作成】し、【すでに登録されている】ユーザーテーブルフォーマット情報に加える。
        /// </summary>
        /// <param name="formatID">Tableフォーマット情報のID</param>
        /// <param name="filePath">読込Xmlフォーマットのパス</param>
        /// <returns>作成したAbstractUserTableFormat型オブジェクトです。</returns>
        /// <!--CREATED _   0.0-->
        public AbstractUserTableFormat CreateUserTableFormat(string formatID, string filePath)
        {
            // The ID is validated first, then the path, then the file's existence, and only then
            // duplicates. A duplicate ID with a missing file therefore reports File not found, not
            // formatID exists.
            if (formatID == null
                || formatID.Length == 0)
            {
                throw new GaiaException(
                    "Error - formatID", GaiaError.UnexpectedValue, GaiaLevel.Fatal);
            }

            if (filePath == null
                || filePath.Length == 0)
            {
                throw new GaiaException(
                    "Error - filePath", GaiaError.UnexpectedValue, GaiaLevel.Fatal);
            }

            // Existence is tested only at registration. The path is then passed to the new format
            // unchanged.
            if (File.Exists(filePath) == false)
            {
                throw new GaiaException(
                        "Error - File not found", GaiaError.UnexpectedValue, GaiaLevel.Fatal);
            }

            foreach (UserTableFormat userTableFormat in this.userTableFormatCollection)
            {
                if (userTableFormat.TableFormatID == formatID)
                {
                    throw new GaiaException(
                        "Error - formatID exists", GaiaError.UnexpectedValue, GaiaLevel.Fatal);
                }
            }

            // Same registration as the one-argument overload, except that the format receives the
            // checked file path.
            var newUserTableFormat = new UserTableFormat(formatID, filePath, this.AlertEventHandlerList);
            try
            {
                this.userTableFormatCollection.Add(newUserTableFormat);
            }
            catch (Exception ex)
            {
                throw new GaiaException(
                    "Exception - userTableFormatCollection.Add", ex, GaiaError.UnexpectedValue, GaiaLevel.Error);
            }

            return newUserTableFormat;
        }


        /// <summary>
        /// データベース接続情報を検証します。
        /// </summary>
        /// <!--CREATED _   0.0-->
        public void DBConnectCheck()
        {
            // An empty connection string is rejected first, even when an accessor already exists.
            // If an accessor exists, the method does nothing more and neither re-checks nor
            // reconnects it.
            if (this.databaseConnectStr.Length == 0)
            {
                throw new GaiaException(
                    "Error - dbConnectStr", GaiaError.SystemError, GaiaLevel.Error);
            }

            // The accessor is created with the connect flag true and kept for later calls. An
            // unknown type throws a SystemError here, while the operation methods report the same
            // case as UnexpectedValue.
            if (this.databaseAccessor == null)
            {
                if (this.databaseType.Equals(Resources.DBTYPE_SQLSERVERCE, StringComparison.CurrentCultureIgnoreCase))
                {
                    this.databaseAccessor = new DatabaseAccessorSqlCe(this.databaseConnectStr, this.AlertEventHandlerList, true);
                }
                else if (this.databaseType.Equals(Resources.DBTYPE_SQLCLIENT, StringComparison.CurrentCultureIgnoreCase))
                {
                    this.databaseAccessor = new DatabaseAccessorSql(this.databaseConnectStr, this.AlertEventHandlerList, true);
                }
                else
                {
                    throw new GaiaException(
                        "Error - Invalid DatabaseType", GaiaError.SystemError, GaiaLevel.Fatal);
                }
            }
        }


        /// <summary>
        /// すでに登録されているユーザーテーブルフォーマットを取得する。
        /// </summary>
        /// <param name="formatID">Tableフォーマット情報のID</param>
        /// <returns>AbstractUserTableFormat型オブジェクトです。</returns>
        /// <!--CREATED _   0.0-->
        public AbstractUserTableFormat GetUserTableFormat(string formatID)
        {
            // Lookup is by ID using ordinal, case-sensitive ==, and returns the first match. A
            // missing ID throws instead of returning null, unlike GetRegistedFormat.
            if (formatID == null
                || formatID.Length == 0)
            {
                throw new GaiaException(
                    "Error - formatID", GaiaError.UnexpectedValue, GaiaLevel.Fatal);
            }

            foreach (UserTableFormat userTableFormat in this.userTableFormatCollection)
            {
                if (userTableFormat.TableFormatID == formatID)
                {
                    return userTableFormat;
                }
            }

            throw new GaiaException(
                    "Error - formatID exists", GaiaError.UnexpectedValue, GaiaLevel.Fatal);
        }


        /// <summary>
        /// 引数で指定したユーザーテーブルフォーマットのDataRecordListを取得する。
        /// </summary>
        /// <param name="userTableFormat">ユーザーテーブルフォーマット</param>
        /// <returns>DataRecordList型オブジェクトです。</returns>
        /// <!--CREATED _   0.0-->
        public IDataRecordList GetDataRecordList(AbstractUserTableFormat userTableFormat)
        {
            // A null argument is rejected explicitly only in this method. The other methods that
            // take a format let GetRegistedFormat's null result stand for both null and
            // unregistered input.
            if (userTableFormat == null)
            {
                throw new GaiaException(
                    "Error - userTableFormat", GaiaError.UnexpectedValue, GaiaLevel.Fatal);
            }

            UserTableFormat registedUserTableFormat =
                (UserTableFormat)userTableFormat;

            DataRecordList dataRecordList;
            // Only a format that equals a registry entry is read from. Anything else ends in the
            // not-found exception below.
            UserTableFormat targetUserTableFormat = this.GetRegistedFormat(userTableFormat);
            if (targetUserTableFormat != null)
            {
                dataRecordList = targetUserTableFormat.GetDataRecordList();
                return dataRecordList;
            }

            throw new GaiaException(
                    "Error - not found userTableFormat", GaiaError.UnexpectedValue, GaiaLevel.Fatal);
        }


        /// <summary>
        /// ユーザーテーブルフォーマットを削除する。
        /// </summary>
        /// <param name="userTableFormat">ユーザーテーブルフォーマット</param>
        /// <returns>削除ステータス</returns>
        /// <!--CREATED _   0.0-->
        public bool DeleteUserTableFormat(AbstractUserTableFormat userTableFormat)
        {
            // Matching uses the registered entry's Equals, so the removed entry may be a different
            // object from the argument if Equals accepts both. The argument, not the found entry,
            // is the one disposed.
            UserTableFormat targetUserTableFormat = this.GetRegistedFormat(userTableFormat);

            if (targetUserTableFormat != null)
            {
                Boolean dResult = false;
                try
                {
                    // Remove runs before Dispose, so the entry is already out of the registry if
                    // Dispose fails. An exception from either step is wrapped in a GaiaException
                    // that carries the original.
                    dResult = this.userTableFormatCollection.Remove(targetUserTableFormat);
                    userTableFormat.Dispose();
                    return dResult;
                }
                catch (Exception ex)
                {
                    throw new GaiaException(
                        "Exception - userTableFormatCollection.Remove", ex, GaiaError.UnexpectedValue, GaiaLevel.Error);
                }
            }
            else
            {
                // An unregistered format returns false and is not disposed.
                return false;
            }
        }


        /// <summary>
        /// ユーザーテーブルフォーマットのコレクションをクリアする
        /// </summary>
        /// <!--CREATED _   0.0-->
        public void ClearUserTableFormatCollection()
        {
            try
            {
                // Clear drops all entries without disposing them. Formats already handed out stop
                // working with every method that requires registration.
                this.userTableFormatCollection.Clear();
            }
            catch (Exception ex)
            {
                throw new GaiaException(
                    "Exception - userTableFormatCollection.Clear", ex, GaiaError.UnexpectedValue, GaiaLevel.Error);
            }
        }


        /// <summary>
        /// Xmlスキーマファイル出力メソッド
        /// </summary>
        /// <param name="tableFormat">ユーザーテーブルフォーマットです。</param>
        /// <param name="folderPath">出力先フォルダのパスです。</param>
        /// <returns>出力先のXmlスキーマファイルのパスです。</returns>
        /// <!--CREATED _   0.0-->
        public string GetXmlSchemaFile(AbstractUserTableFormat tableFormat, string folderPath)
        {
            // Delegates to the registered entry and passes the folder path unchanged. An
            // unregistered format throws a fatal not-found error.
            UserTableFormat targetUserTableFormat = this.GetRegistedFormat(tableFormat);

            if (targetUserTableFormat != null)
            {
                return targetUserTableFormat.GetXmlSchemaFile(folderPath);
            }
            else
            {
                throw new GaiaException(
                    "Error - not found userTableFormat", GaiaError.UnexpectedValue, GaiaLevel.Fatal);
            }
        }


        /// <summary>
        /// XMLファイル出力メソッド
        /// </summary>
        /// <param name="tableFormat">ユーザーテーブルフォーマットです。</param>
        /// <param name="folderPath">出力先フォルダのパスです。このパスの直下にXMLファイルが保存されます。</param>
        /// <returns>出力先のXMLファイルのパスです。</returns>
        /// <!--CREATED _   0.0-->
        public string GetXmlFile(AbstractUserTableFormat tableFormat, string folderPath)
        {
            // No registry lookup is made here. The call goes straight to the passed format, so an
            // unregistered format is accepted as well.
            return tableFormat.GetXmlFile(folderPath);
        }


        /// <summary>
        /// データベースのスキーマ情報をXMLスキーマファイルに出力するメソッド
        /// ※このメソッドを使用するに当たって、事前にデータベース接続を行っておく必要があります。
        /// </summary>
        /// <param name="folderPath">出力先フォルダのパスです。</param>
        /// <returns>出力先のXmlスキーマファイルのパスです。</returns>
        /// <!--CREATED _   1.0-->
        public string GetDBXmlSchemaFile(string folderPath)
        {
            try
            {
                // CreateDirectory also succeeds when the folder already exists, so this step both
                // prepares the target and validates the path. A bad or inaccessible path becomes a
                // fatal SystemError before any database work starts.
                Directory.CreateDirectory(folderPath);
            }
            catch (Exception ex)
            {
                throw new GaiaException(
                    "Exception - folderPath is not correct", ex, GaiaError.SystemError, GaiaLevel.Fatal);
            }

            // Same lazy accessor creation as the operation methods, with the connect flag true, so
            // a store built by the parameterless constructor can export without a prior
            // DBConnectCheck.
            if (this.databaseAccessor == null)
            {
                if (this.databaseType.Equals(Resources.DBTYPE_SQLSERVERCE, StringComparison.CurrentCultureIgnoreCase))
                {
                    this.databaseAccessor = new DatabaseAccessorSqlCe(this.databaseConnectStr, this.AlertEventHandlerList, true);
                }
                else if (this.databaseType.Equals(Resources.DBTYPE_SQLCLIENT, StringComparison.CurrentCultureIgnoreCase))
                {
                    this.databaseAccessor = new DatabaseAccessorSql(this.databaseConnectStr, this.AlertEventHandlerList, true);
                }
                else
                {
                    throw new GaiaException(
                    "Error - Invalid DatabaseType", GaiaError.SystemError, GaiaLevel.Fatal);
                }
            }

            // データベースのデータセットをデータベースから取得する
            DataSet dbDataSet = this.databaseAccessor.GetDBDataSet();

            // The user-file accessor is built only here and in GetDBXmlFile, on first use, from
            // the path fixed at construction. Later exports reuse it.
            if (this.dataFileAccessor == null)
            {
                this.dataFileAccessor = new DataFileAccessor(this.databaseOutputFile, this.AlertEventHandlerList);
            }

            // ユーザーファイルのデータセットをユーザーファイルから取得する
            DataSet dfDataSet = this.dataFileAccessor.GetDFDataSet();

            string fileName;
            string filePath;
            try
            {
                // Two random bytes give 65,536 possible names. BitConverter.ToString writes each
                // byte as two uppercase hex digits joined by hyphens, so bytes 0x1A and 0x2B give
                // "1A-2B" and the file "Database_S1A-2B.xml". The loop draws again while a file of
                // that name exists in the folder. The S prefix keeps schema files apart from the X
                // files of GetDBXmlFile.
                using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
                {
                    byte[] secByte = null;
                    do
                    {
                        secByte = new Byte[2];
                        rng.GetBytes(secByte);
                        fileName = BitConverter.ToString(secByte);
                        fileName = "Database_S" + fileName + ".xml";
                    }
                    while (File.Exists(Path.Combine(folderPath, fileName)) == true);
                }
                // The returned path is built from the same folder and name that the loop tested.
                // The merge below adds the user file's tables and rows into the database DataSet,
                // and that combined DataSet is the one written.
                filePath = Path.Combine(folderPath, fileName);

                // データベースのデータセットにユーザーファイルのデータセットをマージする
                dbDataSet.Merge(dfDataSet);

                // Xmlスキーマファイルに出力する
                dbDataSet.WriteXmlSchema(filePath);
            }
            catch (Exception ex)
            {
                // Any failure in naming, merging or writing becomes a ControlError GaiaException
                // with the cause attached. Failures in GetDBDataSet and GetDFDataSet above happen
                // outside this try and are not wrapped here.
                throw new GaiaException(
                    "Exception - WriteXmlSchema", ex, GaiaError.ControlError, GaiaLevel.Error);
            }

            return filePath;
        }


        /// <summary>
        /// データベースのスキーマ情報＋データをXMLファイルに出力するメソッド
        /// ※このメソッドを使用するに当たって、事前にデータベース接続を行っておく必要があります。
        /// </summary>
        /// <param name="folderPath">出力先フォルダのパスです。</param>
        /// <returns>出力先のXMLファイルのパスです。</returns>
        /// <!--CREATED _   1.0-->
        public string GetDBXmlFile(string folderPath)
        {
            try
            {
                // Same folder preparation as GetDBXmlSchemaFile: an unusable path fails fatally
                // before any database access.
                Directory.CreateDirectory(folderPath);
            }
            catch (Exception ex)
            {
                throw new GaiaException(
                    "Exception - folderPath is not correct", ex, GaiaError.SystemError, GaiaLevel.Fatal);
            }

            // Lazy accessor creation identical to the schema export.
            if (this.databaseAccessor == null)
            {
                if (this.databaseType.Equals(Resources.DBTYPE_SQLSERVERCE, StringComparison.CurrentCultureIgnoreCase))
                {
                    this.databaseAccessor = new DatabaseAccessorSqlCe(this.databaseConnectStr, this.AlertEventHandlerList, true);
                }
                else if (this.databaseType.Equals(Resources.DBTYPE_SQLCLIENT, StringComparison.CurrentCultureIgnoreCase))
                {
                    this.databaseAccessor = new DatabaseAccessorSql(this.databaseConnectStr, this.AlertEventHandlerList, true);
                }
                else
                {
                    throw new GaiaException(
                    "Error - Invalid DatabaseType", GaiaError.SystemError, GaiaLevel.Fatal);
                }
            }

            // データベースのデータセットをデータベースから取得する
            DataSet dbDataSet = this.databaseAccessor.GetDBDataSet();

            // Shares the same lazily created user-file accessor with the schema export, so
            // whichever export runs first creates it.
            if (this.dataFileAccessor == null)
            {
                this.dataFileAccessor = new DataFileAccessor(this.databaseOutputFile, this.AlertEventHandlerList);
            }

            // ユーザーファイルのデータセットをユーザーファイルから取得する
            DataSet dfDataSet = this.dataFileAccessor.GetDFDataSet();

            string fileName;
            string filePath;
            try
            {
                // Same random naming as the schema export, with the X prefix. For example, bytes
                // 0x00 and 0xFF give "Database_X00-FF.xml".
                using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
                {
                    byte[] secByte = null;
                    do
                    {
                        secByte = new Byte[2];
                        rng.GetBytes(secByte);
                        fileName = BitConverter.ToString(secByte);
                        fileName = "Database_X" + fileName + ".xml";
                    }
                    while (File.Exists(Path.Combine(folderPath, fileName)) == true);
                }
                // After the merge, WriteXml(string) writes the combined data without an inline
                // schema, which is what separates this output from the schema-only file of
                // GetDBXmlSchemaFile.
                filePath = Path.Combine(folderPath, fileName);

                // データベースのデータセットにユーザーファイルのデータセットをマージする
                dbDataSet.Merge(dfDataSet);

                // XMLファイルに出力する
                dbDataSet.WriteXml(filePath);
            }
            catch (Exception ex)
            {
                // As in the schema export, only naming, merge and write failures are wrapped here,
                // as ControlError.
                throw new GaiaException(
                    "Exception - WriteXml", ex, GaiaError.ControlError, GaiaLevel.Error);
            }

            return filePath;
        }


        /// <summary>
        /// DataSetをデータベースに書き込む
        /// </summary>
        /// <param name="userTableFormat">ユーザーテーブルフォーマット</param>
        /// <!--CREATED _   0.0-->
        public void WriteDBDataSet(AbstractUserTableFormat userTableFormat)
        {
            // Shorthand that writes with insertIdentity set to false.
            WriteDBDataSet(userTableFormat, false);
        }


        /// <summary>
        /// DataSetをデータベースに書き込む
        /// </summary>
        /// <param name="userTableFormat">ユーザーテーブルフォーマット</param>
        /// <param name="insertIdentity">IDENTITY_INSERT設定</param>
        /// <!--CREATED _   0.0-->
        public void WriteDBDataSet(AbstractUserTableFormat userTableFormat, bool insertIdentity)
        {
            // The registry lookup only gates the call. The DataSet itself is taken from the
            // argument, not from the found entry.
            UserTableFormat targetUserTableFormat = this.GetRegistedFormat(userTableFormat);

            if (targetUserTableFormat != null)
            {
                AbstractDataSet dataSet = userTableFormat.GetAbstractDataSet();

                // With no accessor yet, one is built with the connect flag true and kept in the
                // field, and the write runs inside the same try. GaiaExceptions from either step
                // propagate unchanged.
                if (this.databaseAccessor == null)
                {
                    try
                    {
                        if (this.databaseType.Equals(Resources.DBTYPE_SQLSERVERCE, StringComparison.CurrentCultureIgnoreCase))
                        {
                            this.databaseAccessor = new DatabaseAccessorSqlCe(this.databaseConnectStr, this.AlertEventHandlerList, true);
                        }
                        else if (this.databaseType.Equals(Resources.DBTYPE_SQLCLIENT, StringComparison.CurrentCultureIgnoreCase))
                        {
                            this.databaseAccessor = new DatabaseAccessorSql(this.databaseConnectStr, this.AlertEventHandlerList, true);
                        }
                        else
                        {
                            throw new GaiaException(
                            "Error - Invalid DatabaseType", GaiaError.UnexpectedValue, GaiaLevel.Fatal);
                        }

                        // The accessor receives the plain DataSet taken from the AbstractDataSet,
                        // together with insertIdentity unchanged.
                        this.databaseAccessor.WriteDBDataSet(dataSet.GetDataSet(), insertIdentity);
                    }
                    catch (GaiaException ex)
                    {
                        throw;
                    }
                }
                else
                {
                    // An existing accessor is reused as it is. Exceptions from this call are not
                    // caught here.
                    this.databaseAccessor.WriteDBDataSet(dataSet.GetDataSet(), insertIdentity);
                }
            }
            else
            {
                throw new GaiaException(
                    "Error - not found userTableFormat", GaiaError.UnexpectedValue, GaiaLevel.Fatal);
            }
        }


        /// <summary>
        /// DataSetに単一テーブルデータを読み込む
        /// </summary>
        /// <param name="userTableFormat">ユーザーテーブルフォーマット</param>
        /// <!--CREATED _   0.0-->
        public void ReadDBDataSet(AbstractUserTableFormat userTableFormat)
        {
            // Same gatekeeping as WriteDBDataSet: only registered formats reach the accessor.
            UserTableFormat targetUserTableFormat = this.GetRegistedFormat(userTableFormat);

            if (targetUserTableFormat != null)
            {
                AbstractDataSet dataSet = userTableFormat.GetAbstractDataSet();

                // The lazy creation and the read share one try. An unknown type throws
                // UnexpectedValue before anything is read.
                if (this.databaseAccessor == null)
                {
                    try
                    {
                        if (this.databaseType.Equals(Resources.DBTYPE_SQLSERVERCE, StringComparison.CurrentCultureIgnoreCase))
                        {
                            this.databaseAccessor = new DatabaseAccessorSqlCe(this.databaseConnectStr, this.AlertEventHandlerList, true);
                        }
                        else if (this.databaseType.Equals(Resources.DBTYPE_SQLCLIENT, StringComparison.CurrentCultureIgnoreCase))
                        {
                            this.databaseAccessor = new DatabaseAccessorSql(this.databaseConnectStr, this.AlertEventHandlerList, true);
                        }
                        else
                        {
                            throw new GaiaException(
                            "Error - Invalid DatabaseType", GaiaError.UnexpectedValue, GaiaLevel.Fatal);
                        }

                        this.databaseAccessor.ReadDBDataSet(dataSet.GetDataSet());
                    }
                    catch (GaiaException ex)
                    {
                        throw;
                    }
                }
                else
                {
                    this.databaseAccessor.ReadDBDataSet(dataSet.GetDataSet());
                }
            }
            else
            {
                throw new GaiaException(
                    "Error - not found userTableFormat", GaiaError.UnexpectedValue, GaiaLevel.Fatal);
            }
        }


        /// <summary>
        /// DataSetに親テーブル複数行と紐づく子テーブルデータ読込
        /// </summary>
        /// <param name="userTableFormat">ユーザーテーブルフォーマット</param>
        /// <param name="dstTableName">(子)テーブル名</param>
        /// <!-- COPY _  0.9 -->
        public void ReadDBRelationDataSet(AbstractUserTableFormat userTableFormat, string dstTableName)
        {
            // The table name is checked only after the registry lookup, so an unregistered format
            // reports not found even when the name is blank. Null, empty and whitespace-only names
            // are all rejected, at Error level rather than Fatal.
            UserTableFormat targetUserTableFormat = this.GetRegistedFormat(userTableFormat);

            if (targetUserTableFormat != null)
            {
                if (String.IsNullOrWhiteSpace(dstTableName))
                {
                    throw new GaiaException(
                        "Error - invalid TableName", GaiaError.UnexpectedValue, GaiaLevel.Error);
                }

                AbstractDataSet dataSet = userTableFormat.GetAbstractDataSet();

                // Lazy creation as in the other operations. The child table name is passed to the
                // accessor unchanged.
                if (this.databaseAccessor == null)
                {
                    try
                    {
                        if (this.databaseType.Equals(Resources.DBTYPE_SQLSERVERCE, StringComparison.CurrentCultureIgnoreCase))
                        {
                            this.databaseAccessor = new DatabaseAccessorSqlCe(this.databaseConnectStr, this.AlertEventHandlerList, true);
                        }
                        else if (this.databaseType.Equals(Resources.DBTYPE_SQLCLIENT, StringComparison.CurrentCultureIgnoreCase))
                        {
                            this.databaseAccessor = new DatabaseAccessorSql(this.databaseConnectStr, this.AlertEventHandlerList, true);
                        }
                        else
                        {
                            throw new GaiaException(
                            "Error - Invalid DatabaseType", GaiaError.UnexpectedValue, GaiaLevel.Fatal);
                        }

                        this.databaseAccessor.ReadDBRelationDataSet(dataSet.GetDataSet(), dstTableName);
                    }
                    catch (GaiaException ex)
                    {
                        throw;
                    }
                }
                else
                {
                    this.databaseAccessor.ReadDBRelationDataSet(dataSet.GetDataSet(), dstTableName);
                }
            }
            else
            {
                throw new GaiaException(
                    "Error - not found userTableFormat", GaiaError.UnexpectedValue, GaiaLevel.Fatal);
            }
        }


        /// <summary>
        /// DataSetに親テーブル一行と紐づく子テーブルデータ読込(追加where指定可能)
        /// </summary>
        /// <param name="userTableFormat">ユーザーテーブルフォーマット</param>
        /// <param name="dstTableName">(子)テーブル名</param>
        /// <param name="subWhere">WHERE句(free)</param>
        /// <!--CREATED _ 0.8 -->
        public void ReadDBRelationDataSet(AbstractUserTableFormat userTableFormat, string dstTableName, string subWhere)
        {
            // Same checks as the two-argument overload. subWhere is not validated here and is
            // passed to the accessor as given.
            UserTableFormat targetUserTableFormat = this.GetRegistedFormat(userTableFormat);

            if (targetUserTableFormat != null)
            {
                if (String.IsNullOrWhiteSpace(dstTableName))
                {
                    throw new GaiaException(
                        "Error - invalid TableName", GaiaError.UnexpectedValue, GaiaLevel.Error);
                }

                AbstractDataSet dataSet = userTableFormat.GetAbstractDataSet();

                // This branch differs from the other overload only in how it handles errors, in
                // the catch below.
                if (this.databaseAccessor == null)
                {
                    try
                    {
                        if (this.databaseType.Equals(Resources.DBTYPE_SQLSERVERCE, StringComparison.CurrentCultureIgnoreCase))
                        {
                            this.databaseAccessor = new DatabaseAccessorSqlCe(this.databaseConnectStr, this.AlertEventHandlerList, true);
                        }
                        else if (this.databaseType.Equals(Resources.DBTYPE_SQLCLIENT, StringComparison.CurrentCultureIgnoreCase))
                        {
                            this.databaseAccessor = new DatabaseAccessorSql(this.databaseConnectStr, this.AlertEventHandlerList, true);
                        }
                        else
                        {
                            throw new GaiaException(
                            "Error - Invalid DatabaseType", GaiaError.UnexpectedValue, GaiaLevel.Fatal);
                        }

                        this.databaseAccessor.ReadDBRelationDataSet(dataSet.GetDataSet(), dstTableName, subWhere);
                    }
                    catch (GaiaException ex)
                    {
                        // Only in this overload, a GaiaException from creating the accessor or
                        // from the read is first reported to every handler through Send, then
                        // rethrown unchanged. A null handler list is replaced by an empty
                        // dictionary, so the loop does nothing. Errors from the branch with an
                        // existing accessor are not reported this way.
                        foreach (IDBErrorEventHandler alertEvent in (this.AlertEventHandlerList ?? new Dictionary<string, IDBErrorEventHandler>()).Values)
                        {
                            alertEvent.Send("Exception - new DataStore", "conect");
                        }
                        throw;
                    }
                }
                else
                {
                    this.databaseAccessor.ReadDBRelationDataSet(dataSet.GetDataSet(), dstTableName, subWhere);
                }
            }
            else
            {
                throw new GaiaException(
                    "Error - not found userTableFormat", GaiaError.UnexpectedValue, GaiaLevel.Fatal);
            }
        }


        /// <summary>
        /// カラムを追加
        /// </summary>
        /// <param name="userTableFormat">ユーザーテーブルフォーマット</param>
        /// <!--CREATED _   0.0-->
        public void AlterTableAddColumn(AbstractUserTableFormat userTableFormat)
        {
            // Same lookup, lazy creation and pass-through as WriteDBDataSet. The accessor receives
            // the format's DataSet for the column change.
            UserTableFormat targetUserTableFormat = this.GetRegistedFormat(userTableFormat);

            if (targetUserTableFormat != null)
            {
                AbstractDataSet dataSet = userTableFormat.GetAbstractDataSet();

                if (this.databaseAccessor == null)
                {
                    try
                    {
                        if (this.databaseType.Equals(Resources.DBTYPE_SQLSERVERCE, StringComparison.CurrentCultureIgnoreCase))
                        {
                            this.databaseAccessor = new DatabaseAccessorSqlCe(this.databaseConnectStr, this.AlertEventHandlerList, true);
                        }
                        else if (this.databaseType.Equals(Resources.DBTYPE_SQLCLIENT, StringComparison.CurrentCultureIgnoreCase))
                        {
                            this.databaseAccessor = new DatabaseAccessorSql(this.databaseConnectStr, this.AlertEventHandlerList, true);
                        }
                        else
                        {
                            throw new GaiaException(
                            "Error - Invalid DatabaseType", GaiaError.UnexpectedValue, GaiaLevel.Fatal);
                        }

                        this.databaseAccessor.AlterTableAddColumn(dataSet.GetDataSet());
                    }
                    catch (GaiaException ex)
                    {
                        throw;
                    }
                }
                else
                {
                    this.databaseAccessor.AlterTableAddColumn(dataSet.GetDataSet());
                }
            }
            else
            {
                throw new GaiaException(
                    "Error - not found userTableFormat", GaiaError.UnexpectedValue, GaiaLevel.Fatal);
            }
        }


        /// <summary>
        /// カラムを削除
        /// </summary>
        /// <param name="userTableFormat">ユーザーテーブルフォーマット</param>
        /// <!--CREATED _   0.0-->
        public void AlterTableDropColumn(AbstractUserTableFormat userTableFormat)
        {
            // Mirrors AlterTableAddColumn, calling the accessor's drop-column operation with the
            // format's DataSet.
            UserTableFormat targetUserTableFormat = this.GetRegistedFormat(userTableFormat);

            if (targetUserTableFormat != null)
            {
                AbstractDataSet dataSet = userTableFormat.GetAbstractDataSet();

                if (this.databaseAccessor == null)
                {
                    try
                    {
                        if (this.databaseType.Equals(Resources.DBTYPE_SQLSERVERCE, StringComparison.CurrentCultureIgnoreCase))
                        {
                            this.databaseAccessor = new DatabaseAccessorSqlCe(this.databaseConnectStr, this.AlertEventHandlerList, true);
                        }
                        else if (this.databaseType.Equals(Resources.DBTYPE_SQLCLIENT, StringComparison.CurrentCultureIgnoreCase))
                        {
                            this.databaseAccessor = new DatabaseAccessorSql(this.databaseConnectStr, this.AlertEventHandlerList, true);
                        }
                        else
                        {
                            throw new GaiaException(
                            "Error - Invalid DatabaseType", GaiaError.UnexpectedValue, GaiaLevel.Fatal);
                        }

                        this.databaseAccessor.AlterTableDropColumn(dataSet.GetDataSet());
                    }
                    catch (GaiaException ex)
                    {
                        throw;
                    }
                }
                else
                {
                    this.databaseAccessor.AlterTableDropColumn(dataSet.GetDataSet());
                }
            }
            else
            {
                throw new GaiaException(
                    "Error - not found userTableFormat", GaiaError.UnexpectedValue, GaiaLevel.Fatal);
            }
        }


        /// <summary>
        /// テーブルを削除
        /// </summary>
        /// <param name="userTableFormat">ユーザーテーブルフォーマット</param>
        /// <!--CREATED _   0.0-->
        public void DropTable(AbstractUserTableFormat userTableFormat)
        {
            // Same flow again. The accessor's DropTable receives the format's DataSet, and the
            // registry entry itself stays in place.
            UserTableFormat targetUserTableFormat = this.GetRegistedFormat(userTableFormat);

            if (targetUserTableFormat != null)
            {
                AbstractDataSet dataSet = userTableFormat.GetAbstractDataSet();

                if (this.databaseAccessor == null)
                {
                    try
                    {
                        if (this.databaseType.Equals(Resources.DBTYPE_SQLSERVERCE, StringComparison.CurrentCultureIgnoreCase))
                        {
                            this.databaseAccessor = new DatabaseAccessorSqlCe(this.databaseConnectStr, this.AlertEventHandlerList, true);
                        }
                        else if (this.databaseType.Equals(Resources.DBTYPE_SQLCLIENT, StringComparison.CurrentCultureIgnoreCase))
                        {
                            this.databaseAccessor = new DatabaseAccessorSql(this.databaseConnectStr, this.AlertEventHandlerList, true);
                        }
                        else
                        {
                            throw new GaiaException(
                            "Error - Invalid DatabaseType", GaiaError.UnexpectedValue, GaiaLevel.Fatal);
                        }

                        this.databaseAccessor.DropTable(dataSet.GetDataSet());
                    }
                    catch (GaiaException ex)
                    {
                        throw;
                    }
                }
                else
                {
                    this.databaseAccessor.DropTable(dataSet.GetDataSet());
                }
            }
            else
            {
                throw new GaiaException(
                    "Error - not found userTableFormat", GaiaError.UnexpectedValue, GaiaLevel.Fatal);
            }
        }


        /// <summary>
        /// データベースにSQLファイルを実行する。
        /// </summary>
        /// <param name="filePath">実行するSQLファイルのパス</param>
        /// <!--CREATED _   0.0-->
        public void ExecuteDBSqlFile(string filePath)
        {
            // A missing file throws a SystemError before any accessor is touched.
            if (File.Exists(filePath))
            {
                // Unlike the other operations, this one builds a new accessor on every call and
                // assigns it to the field regardless of any existing one. Later operations then
                // use the accessor created here.
                if (this.databaseType.Equals(Resources.DBTYPE_SQLSERVERCE, StringComparison.CurrentCultureIgnoreCase))
                {
                    this.databaseAccessor = new DatabaseAccessorSqlCe(this.databaseConnectStr, this.AlertEventHandlerList, true);
                }
                else if (this.databaseType.Equals(Resources.DBTYPE_SQLCLIENT, StringComparison.CurrentCultureIgnoreCase))
                {
                    this.databaseAccessor = new DatabaseAccessorSql(this.databaseConnectStr, this.AlertEventHandlerList, true);
                }
                else
                {
                    throw new GaiaException(
                    "Error - Invalid DatabaseType", GaiaError.UnexpectedValue, GaiaLevel.Fatal);
                }

                this.databaseAccessor.ExecuteDBSqlFile(filePath);
            }
            else
            {
                throw new GaiaException(
                    "file - not exists", GaiaError.SystemError, GaiaLevel.Error);
            }
        }

        /// <summary>
        /// ConnectionPoolクリアを行う。
        /// </summary>
        /// <!--CREATED _   0.0-->
        public void ClearAllPools()
        {
            // An empty connection string throws even when the type is not SQL client. For any
            // other type, the method then returns without doing anything.
            if (this.databaseConnectStr.Length == 0)
            {
                throw new GaiaException(
                    "Error - dbConnectStr", GaiaError.SystemError, GaiaLevel.Error);
            }

            if (this.databaseType.Equals(Resources.DBTYPE_SQLCLIENT, StringComparison.CurrentCultureIgnoreCase))
            {
                if (this.databaseAccessor == null)
                {
                    try
                    {
                        // The accessor is created with the connect flag false, matching what the
                        // constructor's doConnect parameter describes for pool clearing.
                        this.databaseAccessor = new DatabaseAccessorSql(this.databaseConnectStr, this.AlertEventHandlerList, false);
                    }
                    catch (GaiaException ex)
                    {
                        throw;
                    }
                    catch (Exception ex)
                    {
                        throw new GaiaException(
                            "Exception - ClearAllPools:", ex, GaiaError.UnexpectedValue, GaiaLevel.Error);
                    }
                }

                try
                {
                    // The accessor is disposed right after the pools are cleared. GaiaExceptions
                    // pass through and any other exception is wrapped as UnexpectedValue.
                    this.databaseAccessor.ClearAllPools();
                    this.databaseAccessor.Dispose();
                }
                catch (GaiaException ex)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new GaiaException(
                        "Exception - ClearAllPools:", ex, GaiaError.UnexpectedValue, GaiaLevel.Error);
                }
            }
        }

        /// <summary>
        /// ConnectionPoolクリアを行う。
        /// </summary>
        /// <!--CREATED _   0.0-->
        public void ClearPools()
        {
            // Same flow as ClearAllPools, except that the accessor's ClearPool is called. The
            // wrapping messages still read ClearAllPools.
            if (this.databaseConnectStr.Length == 0)
            {
                throw new GaiaException(
                    "Error - dbConnectStr", GaiaError.SystemError, GaiaLevel.Error);
            }

            if (this.databaseType.Equals(Resources.DBTYPE_SQLCLIENT, StringComparison.CurrentCultureIgnoreCase))
            {
                if (this.databaseAccessor == null)
                {
                    try
                    {
                        this.databaseAccessor = new DatabaseAccessorSql(this.databaseConnectStr, this.AlertEventHandlerList, false);
                    }
                    catch (GaiaException ex)
                    {
                        throw;
                    }
                    catch (Exception ex)
                    {
                        throw new GaiaException(
                            "Exception - ClearAllPools:", ex, GaiaError.UnexpectedValue, GaiaLevel.Error);
                    }
                }

                try
                {
                    this.databaseAccessor.ClearPool();
                    this.databaseAccessor.Dispose();
                }
                catch (GaiaException ex)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new GaiaException(
                        "Exception - ClearAllPools:", ex, GaiaError.UnexpectedValue, GaiaLevel.Error);
                }
            }
        }

        /// <summary>
        /// Dbのオープン
        /// </summary>
        /// <returns>オープンステータス</returns>
        /// <!--CREATED _   0.0-->
        public ConnectionState Open()
        {
            // Open never creates the accessor. It must already exist from the constructor with a
            // known type, from DBConnectCheck, or from an earlier operation; otherwise a fatal
            // SystemError is thrown.
            if (databaseAccessor == null)
            {
                throw new GaiaException(
                    "Exception - Open", GaiaError.SystemError, GaiaLevel.Fatal);
            }

            try
            {
                // The accessor's ConnectionState is returned as is. GaiaExceptions propagate
                // unchanged and any other exception becomes a fatal ControlError.
                return this.databaseAccessor.Open();
            }
            catch (GaiaException ex)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new GaiaException(
                    "Exception - Open", ex, GaiaError.ControlError, GaiaLevel.Fatal);
            }
        }


        /// <summary>
        /// Dbのクローズ
        /// </summary>
        /// <returns>クローズステータス</returns>
        /// <!--CREATED _   0.0-->
        public ConnectionState Close()
        {
            // Close has the same precondition as Open: an accessor must already exist, or a fatal
            // SystemError is thrown.
            if (databaseAccessor == null)
            {
                throw new GaiaException(
                    "Exception - Close", GaiaError.SystemError, GaiaLevel.Fatal);
            }

            try
            {
                // Same error mapping as Open, returning the accessor's resulting state.
                return this.databaseAccessor.Close();
            }
            catch (GaiaException ex)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new GaiaException(
                    "Exception - Close", ex, GaiaError.ControlError, GaiaLevel.Fatal);
            }
        }


        /// <summary>
        /// Disposeメソッド
        /// </summary>
        public void Dispose()
        {
            // Runs the managed release path and then suppresses finalization for this instance.
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        #endregion

        #region "Implementation of SqlCe Other Database"

        /// <summary>
        /// データベースを作成する
        /// </summary>
        /// <!--CREATED _   0.0-->
        internal void CreateDatabase()
        {
            // These three methods call static members of the accessor classes. No accessor
            // instance is created or stored, so they do not depend on a prior connection.
            if (this.databaseType.Equals(Resources.DBTYPE_SQLSERVERCE, StringComparison.CurrentCultureIgnoreCase))
            {
                DatabaseAccessorSqlCe.CreateDatabase(this.databaseConnectStr, this.AlertEventHandlerList);
            }
            else if (this.databaseType.Equals(Resources.DBTYPE_SQLCLIENT, StringComparison.CurrentCultureIgnoreCase))
            {
                DatabaseAccessorSql.CreateDatabase(this.databaseConnectStr, this.AlertEventHandlerList);
            }
            else
            {
                throw new GaiaException(
                    "Error - Invalid DatabaseType", GaiaError.UnexpectedValue, GaiaLevel.Fatal);
            }
        }


        /// <summary>
        /// 指定するデータベースがあるかどうか
        /// </summary>
        /// <returns>true:ある false:ない</returns>
        /// <!--CREATED _   0.0-->
        internal Boolean ExistsDatabase()
        {
            // The Compact variant receives only the connection string, while the SQL client
            // variant also receives the handler list.
            if (this.databaseType.Equals(Resources.DBTYPE_SQLSERVERCE, StringComparison.CurrentCultureIgnoreCase))
            {
                return DatabaseAccessorSqlCe.ExistsDatabase(this.databaseConnectStr);
            }
            else if (this.databaseType.Equals(Resources.DBTYPE_SQLCLIENT, StringComparison.CurrentCultureIgnoreCase))
            {
                return DatabaseAccessorSql.ExistsDatabase(this.databaseConnectStr, this.AlertEventHandlerList);
            }
            else
            {
                throw new GaiaException(
                    "Error - Invalid DatabaseType", GaiaError.UnexpectedValue, GaiaLevel.Fatal);
            }
        }


        /// <summary>
        /// データベースを削除
        /// </summary>
        /// <!--CREATED _   0.0-->
        internal void DropDatabase()
        {
            // Same dispatch as CreateDatabase. An unknown type throws UnexpectedValue.
            if (this.databaseType.Equals(Resources.DBTYPE_SQLSERVERCE, StringComparison.CurrentCultureIgnoreCase))
            {
                DatabaseAccessorSqlCe.DropDatabase(this.databaseConnectStr, this.AlertEventHandlerList);
            }
            else if (this.databaseType.Equals(Resources.DBTYPE_SQLCLIENT, StringComparison.CurrentCultureIgnoreCase))
            {
                DatabaseAccessorSql.DropDatabase(this.databaseConnectStr, this.AlertEventHandlerList);
            }
            else
            {
                throw new GaiaException(
                    "Error - Invalid DatabaseType", GaiaError.UnexpectedValue, GaiaLevel.Fatal);
            }
        }

        #endregion

        #region "Implementation of Private"

        /// <summary>
        /// Disposeメソッド
        /// </summary>
        /// <param name="disposing">マネージ リソースとアンマネージ リソースの両方を解放する場合には true。アンマネージ リソースだけを解放する場合は false。</param>
        protected virtual void Dispose(bool disposing)
        {
            // The disposed flag stops the accessor from being disposed twice. The flag is set even
            // when disposing is false, so a later call with true no longer disposes the accessor.
            if (!this.disposed)
            {
                if (disposing && this.databaseAccessor != null)
                {
                    this.databaseAccessor.Dispose();
                }
            }
            this.disposed = true;
        }


        /// <summary>
        /// 引数で指定したユーザーテーブルフォーマットが登録されているユーザーフォーマットかどうか
        /// </summary>
        /// <param name="userTableFormat">ユーザーテーブルフォーマット</param>
        /// <returns>登録されているUserTableFormatクラスのオブジェクト</returns>
        /// <!--CREATED _   0.0-->
        private UserTableFormat GetRegistedFormat(AbstractUserTableFormat userTableFormat)
        {
            // Linear search that returns the first entry whose Equals accepts the argument, or
            // null if none does. Callers treat null as not registered.
            foreach (UserTableFormat registedUserTableFormat in this.userTableFormatCollection)
            {
                if (registedUserTableFormat.Equals(userTableFormat))
                {
                    return registedUserTableFormat;
                }
            }

            return null;
        }

        #endregion

        #endregion
    }
}

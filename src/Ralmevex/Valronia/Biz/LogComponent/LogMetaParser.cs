/*
 * Singleton that scans the xml\Log folder under the "Gaia.AbsPath" system setting for *.xml files.
 * It turns each file into a LogMeta and registers and writes a table format for it in a data
 * store. GetMeta finds nothing until Init has run, which LogComponent does during its second
 * initialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.Log;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System.IO;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using Ralmevex.Valronia.Biz.DatabaseAccess;

namespace Ralmevex.Valronia.Biz.LogComponent
{
    public class LogMetaParser
    {
        private static volatile LogMetaParser instance;
        private static readonly object instanceLocker = new object();

        /// <summary>
        /// Init appends to this list. Running it again, as a second full lifecycle does, adds
        /// duplicates, and GetMeta returns the first match.
        /// </summary>
        private List<LogMeta> metas = new List<LogMeta>();
        private IDataStore _dataStore;
        private AbstractUserTableFormat table;

        private IDatabaseAccess dataBaseAccess;

        private LogMetaParser() { }
        public static LogMetaParser GetInstance()
        {
            if (instance == null)
            {
                lock (instanceLocker)
                {
                    if (instance == null)
                    {
                        instance = new LogMetaParser();
                    }
                }
            }

            return instance;
        }

        public LogMeta GetMeta(string meta)
        {
            // The name match is exact and case-sensitive. If no meta has that name, the result is
            // null.
            return metas.FirstOrDefault(metaInstance => metaInstance.Name.Equals(meta));
        }

       

        /// <summary>
        /// Realse函数
        /// </summary>
        internal void Release()
        {
            metas = null;
            instance = null;
        }

        /// <summary>
        /// 初始化logメタ情報
        /// </summary>
        internal void Init()
        {
            // ディレクトリ取得
            string logParaPath = Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), @"xml\Log");

            if (logParaPath == null)
            {
                throw new GaiaException("\"Log.DB.XML.Folder\" is not exist", GaiaError.NotFoundData, GaiaLevel.Fatal);
            }

            // 設定されたディレクトリからちゃんとデータベースを設定
            DirectoryInfo dir = new DirectoryInfo(logParaPath);

            DatabaseAccessFactory instance = DatabaseAccessFactory.Instance;
            dataBaseAccess = instance.DatabaseAccess;
            _dataStore = dataBaseAccess.CreateDataStore();

            // 指定されたディレクトリ内の全ファイル情報を取得する
            foreach (FileInfo fileInfo in dir.GetFiles("*.xml"))
            {
                metas.Add(new LogMeta(fileInfo));
                // The table name drops only ".xml". For a file "a.b.xml" the table is "a.b", while
                // LogMeta.Name is "a".
                table = _dataStore.CreateUserTableFormat(fileInfo.Name.Replace(".xml", ""), Path.Combine(fileInfo.DirectoryName + @"\", fileInfo.Name));
                _dataStore.WriteDBDataSet(table);
            }
        }
    }
    
    public class LogMeta
    {
        public LogMeta(FileInfo fileInfo)
        {
            FileInfo = fileInfo;
            // Everything from the first dot on is removed, so "a.b.xml" gives "a" and "x.xml"
            // gives "x".
            Name = Regex.Replace(fileInfo.Name, @"\..*", string.Empty);
            FileName = fileInfo.FullName;
        }

        public string Name { get; private set; }
        public string FileName { get; private set; }
        public FileInfo FileInfo { get; set; }
    }
}

/*
 * Appends timestamped lines to a size-capped debug log under the configured application root, and
 * moves full files into numbered backups. The constructor reads the size limits and the minimum
 * level from system settings once. Each AddDebugLog overload then takes a process-wide lock, asks
 * GetLogFile for the current file path and appends one line. Before each write, GetLogFile creates
 * the folder, wipes it when its total size passes a limit, and moves a full file into a free
 * numbered slot or over the oldest backup. Write failures come back as -1, but a rejected message
 * throws before any of this.
 */
using System.Globalization;

#region

using System;
using System.IO;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.Log;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

#endregion

namespace Ralmevex.Valronia.Biz.Log
{
    /// <summary>
    /// Values the AddDebugLog overloads return, converted to int: Success gives 0 and Failed gives
    /// -1.
    /// </summary>
    public enum LoggerResult
    {
        Success = 0,
        Failed = -1
    }

    /// <summary>
    /// The numeric order matters: AddDebugLog(message, level) drops any message whose level is
    /// below the configured one, so a setting of Warn keeps Warn and Error lines and drops Info.
    /// </summary>
    public enum DebugLogLevel
    {
        Info = 0,
        Warn = 1,
        Error = 2
    }

    public enum InitializeLevel
    {
        None = 0,
        FirstStart = 1,
        SecondStart = 2,
        FirstEnd = 3,
        SecondEnd = 4
    }

    /// <summary>
    ///   向Debug日志文件添加日志信息
    /// </summary>
    public class DebugLogger : IDebugLogger
    {
        /// <summary>
        /// Names of system settings read by the constructor.
        /// </summary>
        private const string DEBUGLOGFILEMAXSIZE = "DebugLogFileMaxSize";
        private const string DEBUGLOGFILEMAXNUM = "DebugLogFileMaxNum";
        private const string DEBUGLOGLEVEL = "DebugLogLevel";
        private const string FIRSTLOGFILEINDEX = "1";
        /// <summary>
        /// Static, so every DebugLogger instance in the process shares it; writes, and the moves
        /// and deletions in GetLogFile, never overlap across instances.
        /// </summary>
        private static readonly object mainLock = new object();
        private readonly string filePath;
        /// <summary>
        /// Kept as the raw setting text and parsed on every GetLogFile call, falling back to
        /// 10485760 bytes when it is not a number.
        /// </summary>
        private readonly string _totalDebugLogFileMaxSize;
        private readonly string fileName;
        /// <summary>
        /// Byte limit for the live file, compared against FileInfo.Length before each write.
        /// </summary>
        private readonly int fileMaxSize;
        /// <summary>
        /// How many numbered backups, name + "1" up to name + fileMaxNum, a full file may move
        /// into.
        /// </summary>
        private readonly int fileMaxNum;
        /// <summary>
        /// Minimum level for the level-taking overload; the other two overloads ignore it.
        /// </summary>
        private readonly DebugLogLevel logLevel;

        /// <summary>
        ///   初始化对象
        /// </summary>
        public DebugLogger()
        {
            // The limits and level are read once here, so later setting changes apply only to
            // loggers created afterwards. int.Parse throws when a size or count setting is missing
            // or not a number, and Enum.Parse ignores case, so "warn" becomes Warn; either failure
            // makes the constructor throw. Debug files live in "log\debug" under the Gaia.AbsPath
            // setting.
            var systemMonitorFactory = SystemMonitorFactory.GetInstance();
            var systemMonitorComponent= systemMonitorFactory.GetSystemMonitorComponent();
            systemMonitorComponent.GetSystemEditor();
            filePath = Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"),"log\\debug");
            // The default file name used by the overloads that take no file name.
            fileName = "Debug";
            fileMaxSize = int.Parse(GetSystemInfo(DEBUGLOGFILEMAXSIZE));
            fileMaxNum = int.Parse(GetSystemInfo(DEBUGLOGFILEMAXNUM));
            logLevel = (DebugLogLevel)Enum.Parse(typeof(DebugLogLevel), GetSystemInfo(DEBUGLOGLEVEL), true);
            _totalDebugLogFileMaxSize = SettingFactory.GetInstance().GetComponent().GetSystemSetting("TotalDebugLogFileMaxSize");
        }

        #region IDebugLogger 成员

        /// <summary>
        ///   向日志文件中写入日志
        /// </summary>
        /// <param name="fileName"> 日志文件名 </param>
        /// <param name="message"> 日志信息 </param>
        /// <returns> 成功返回0 否则返回-1 </returns>
        public int AddDebugLog(string fileName, string message)
        {
            lock (mainLock)
            {
                // Checked before the try, so this exception reaches the caller instead of becoming
                // -1.
                if (string.IsNullOrEmpty(message))
                {
                    throw new GaiaException("Message is null or empty", GaiaError.FrameworkErr, GaiaLevel.Fatal); // 抛出框架错误
                }
                try
                {
                    // Folder cleanup or backup moves happen here before the file is opened, all
                    // under the lock.
                    string debugLogFile = GetLogFile(fileName);

                    #region 写入debug日志

                    FileStream fs = null;
                    try
                    {
                        // OpenOrCreate opens at position 0, so the Seek below is what turns this
                        // into an append; without it new text would overwrite the start of the
                        // file.
                        fs = new FileStream(debugLogFile, FileMode.OpenOrCreate);
                        using (var sw = new StreamWriter(fs))
                        {
                            // The StreamWriter now owns the stream and disposes it; clearing fs
                            // stops the finally block from disposing it a second time, while fs
                            // stays set and is disposed there if the StreamWriter constructor
                            // throws.
                            fs = null;
                            sw.BaseStream.Seek(0, SeekOrigin.End);
                            // Each line is the local time in the current culture's format, a space
                            // and the message, ended by a bare "\n".
                            sw.Write("{0} {1}\n", DateTime.Now.ToString(CultureInfo.CurrentCulture), message);
                            sw.Flush();
                        }
                    }
                    finally
                    {
                        if (fs != null)
                        {
                            fs.Dispose();
                        }
                    }
                    #endregion

                    return Convert.ToInt16(LoggerResult.Success);
                }
                catch
                {
                    // Any exception from GetLogFile, including its configuration errors, or from
                    // the write itself is caught and reported as -1.
                    return Convert.ToInt16(LoggerResult.Failed);
                }
            }
        }

        /// <summary>
        ///   向日志文件中写入日志
        /// </summary>
        /// <param name="message"> 日志信息 </param>
        /// <returns> 成功返回0 否则返回-1 </returns>
        public int AddDebugLog(string message)
        {
            // Same as the named overload but always writes to the default file name.
            lock (mainLock)
            {
                if (string.IsNullOrEmpty(message))
                {
                    throw new GaiaException("Message is null or empty", GaiaError.FrameworkErr, GaiaLevel.Fatal); // 抛出框架错误
                }

                try
                {
                    string debugLogFile = GetLogFile();

                    #region 写入debug日志

                    FileStream fs = null;
                    try
                    {
                        fs = new FileStream(debugLogFile, FileMode.OpenOrCreate);
                        using (var sw = new StreamWriter(fs))
                        {
                            fs = null;
                            sw.BaseStream.Seek(0, SeekOrigin.End);
                            sw.Write("{0} {1}\n", DateTime.Now.ToString(CultureInfo.CurrentCulture), message);
                            sw.Flush();
                        }
                    }
                    finally
                    {
                        if (fs != null)
                        {
                            fs.Dispose();
                        }
                    }
                    #endregion

                    return Convert.ToInt16(LoggerResult.Success);
                }
                catch
                {
                    return Convert.ToInt16(LoggerResult.Failed);
                }
            }
        }

        public int AddDebugLog(string message, DebugLogLevel level)
        {
            lock (mainLock)
            {
                // Only null is rejected here, so an empty string is still written as a line
                // holding just the time and level.
                if (message == null)
                {
                    throw new GaiaException("Message is null or empty", GaiaError.FrameworkErr, GaiaLevel.Fatal); // 抛出框架错误
                }
                // Example: with the setting at Warn, an Info message returns -1 without touching
                // the file, the same code a write failure returns.
                if(level<logLevel)
                    return Convert.ToInt16(LoggerResult.Failed); // 不打印调试信息
                try
                {
                    string debugLogFile = GetLogFile();

                    #region 写入debug日志

                    FileStream fs = null;
                    try
                    {
                        fs = new FileStream(debugLogFile, FileMode.OpenOrCreate);
                        using (var sw = new StreamWriter(fs))
                        {
                            fs = null;
                            sw.BaseStream.Seek(0, SeekOrigin.End);
                            // The level is written by its enum name between the time and the
                            // message, such as "... Error disk full".
                            sw.Write("{0} {1} {2}\n", DateTime.Now.ToString(CultureInfo.CurrentCulture), level, message);
                            sw.Flush();
                        }
                    }
                    finally
                    {
                        if (fs != null)
                        {
                            fs.Dispose();
                        }
                    }
                    #endregion

                    return Convert.ToInt16(LoggerResult.Success);
                }
                catch
                {
                    return Convert.ToInt16(LoggerResult.Failed);
                }
            }
        }

        #endregion

        /// <summary>
        ///   获得日志文件名
        /// </summary>
        /// <returns> 日志文件名 </returns>
        private string GetLogFile(string fileName)
        {
            // These throws happen inside AddDebugLog's try, so callers see -1, not the exception.
            if (string.IsNullOrEmpty(filePath))
            {
                throw new GaiaException("LogFilePath is null or empty", GaiaError.ConfigurationErr, GaiaLevel.Fatal); // 抛出框架错误
            }

            // This checks the parameter, which hides the fileName field, so a null or empty name
            // from the caller ends here.
            if (string.IsNullOrEmpty(fileName))
            {
                throw new GaiaException("LogFileName is null or empty", GaiaError.ConfigurationErr, GaiaLevel.Fatal); // 抛出框架错误
            }
            
            // absPath is used below only to test that the monitor log folder exists; it is neither
            // created nor measured.
            string absPath = Path.Combine(GetSystemInfo("Gaia.AbsPath"), GetSystemInfo("SystemMonitor.Log.Path"));  // 获得日志文件的存放路径

            #region 判断日志路径是否存在，如果不存在就创建一个

            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }
            #endregion

            #region 判断日志目录的大小是否大于最大日志文件的总容量--默认10M即10485760Bytes

            long dirSize;
            // Example: a setting of "5242880" caps the folder at 5 MB; an empty or non-numeric
            // setting gives 10485760 bytes (10 × 1024 × 1024).
            if (!long.TryParse(_totalDebugLogFileMaxSize, out dirSize))
            {
                dirSize = 10485760;
            }
            // When the whole debug folder, subfolders included, grows past the cap, it is deleted
            // recursively, which removes every log and backup in it, not just this file's.
            if (Directory.Exists(absPath) && FileSize(filePath) > dirSize)
            {
                var dir = new DirectoryInfo(filePath);
                dir.Delete(true);
            }

            #endregion

            // Recreates the folder the deletion above may have removed, so File.Create below has a
            // place to write.
            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }

            #region 返回日志文件名
            var logFileName = filePath + "\\" + fileName;
            // A missing file is created empty and used as is.
            if (!FileExists(logFileName))
            {
                File.Create(logFileName).Close();
                return logFileName;
            }
            // Under the size limit the current file is reused and appended to.
            if (new FileInfo(logFileName).Length < fileMaxSize)
            {
                return logFileName;
            }
            int i;
            // Example: with fileMaxNum 3, a full Debug while Debug1 and Debug2 exist is moved to
            // Debug3 and a new empty Debug is created; the first free suffix wins, not the
            // highest.
            for (i = 1; i <= fileMaxNum; i++)
            {
                if (!FileExists(logFileName + i))
                {
                    File.Move(logFileName, logFileName + i);
                    File.Create(logFileName).Close();
                    return logFileName;
                }
            }
            // Reached only when every slot 1 through fileMaxNum is taken; the slot holding the
            // earliest-created backup is emptied and the full file takes its place.
            string tmpLogFile = GetLastFile(fileName);
            File.Delete(tmpLogFile);
            File.Move(logFileName, tmpLogFile);
            File.Create(logFileName).Close();
            return logFileName;
            #endregion
        }

        /// <summary>
        /// Same as the named overload but for the default "Debug" file.
        /// </summary>
        private string GetLogFile()
        {
            if (string.IsNullOrEmpty(filePath))
            {
                throw new GaiaException("LogFilePath is null or empty", GaiaError.ConfigurationErr, GaiaLevel.Fatal); // 抛出框架错误
            }

            if (string.IsNullOrEmpty(fileName))
            {
                throw new GaiaException("LogFileName is null or empty", GaiaError.ConfigurationErr, GaiaLevel.Fatal); // 抛出框架错误
            }

            string absPath = Path.Combine(GetSystemInfo("Gaia.AbsPath"), GetSystemInfo("SystemMonitor.Log.Path"));  // 获得日志文件的存放路径

            #region 判断日志路径是否存在，如果不存在就创建一个

            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }

            #endregion

            #region 判断日志目录的大小是否大于最大日志文件的总容量--默认10M即10485760Bytes

            long dirSize;
            if (string.IsNullOrEmpty(_totalDebugLogFileMaxSize) || !long.TryParse(_totalDebugLogFileMaxSize, out dirSize))
            {
                dirSize = 10485760;
            }
            // absPath is only tested for existence; the size measured and the folder deleted are
            // both filePath, which is recreated just after.
            if (Directory.Exists(absPath) && FileSize(filePath) > dirSize)
            {
                var dir = new DirectoryInfo(filePath);
                dir.Delete(true);
            }

            #endregion

            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }

            #region 返回日志文件名
            var logFileName = filePath + "\\" + fileName;
            if (!FileExists(logFileName))
            {
                File.Create(logFileName).Close();
                return logFileName;
            }
            if (new FileInfo(logFileName).Length < fileMaxSize)
            {
                return logFileName;
            }
            int i;
            for (i = 1; i <= fileMaxNum; i++)
            {
                if (!FileExists(logFileName + i))
                {
                    File.Move(logFileName, logFileName + i);
                    File.Create(logFileName).Close();
                    return logFileName;
                }
            }
            string tmpLogFile = GetLastFile();
            File.Delete(tmpLogFile);
            File.Move(logFileName, tmpLogFile);
            File.Create(logFileName).Close();
            return logFileName;

            #endregion
        }

        /// <summary>
        ///   判断文件是否存在
        /// </summary>
        /// <param name="fileName"> 日志文件名 </param>
        /// <returns> 文件存在返回true 否则返回false </returns>
        private bool FileExists(string fileName)
        {
            // FileInfo.Exists is false for a directory, so a folder with the log's name counts as
            // missing.
            var fileInfo = new FileInfo(fileName);
            return fileInfo.Exists;
        }

        /// <summary>
        ///   获取系统信息
        /// </summary>
        /// <param name="infoName"> 信息名字 </param>
        /// <returns> 系统信息 </returns>
        private string GetSystemInfo(string infoName)
        {
            // Read from the settings component on each call, with no caching here.
            return SettingFactory.GetInstance().GetComponent().GetSystemSetting(infoName);
        }

        /// <summary>
        ///   获得创建时间最久的文件
        /// </summary>
        /// <returns> 具有相同文件名但是创建时间不同的文件路径和文件名 </returns>
        private string GetLastFile()
        {
            // Scans backups 1 to fileMaxNum and keeps the one with the earliest CreationTime.
            // Example: with fileMaxNum 3 and creation times Debug1 at 5, Debug2 at 2 and Debug3 at
            // 8, the first pass switches to Debug2 because 5 is later than 2, then keeps it
            // because 8 is later; later passes find nothing earlier, so Debug2 is returned. Ties
            // keep the lower suffix.
            string logFileName = filePath + "\\" + fileName;
            string retvalFile = logFileName + "1";
            for (int i = 1; i < fileMaxNum; i++)
            {
                var tmpFile = new FileInfo(retvalFile);
                for (int j = i + 1; j <= fileMaxNum; j++)
                {
                    if (DateTime.Compare(tmpFile.CreationTime, new FileInfo(logFileName + j).CreationTime) > 0)
                    {
                        retvalFile = logFileName + j;
                        tmpFile = new FileInfo(retvalFile);
                    }
                }
            }
            return retvalFile;
        }

        /// <summary>
        ///   获得创建时间最久的文件
        /// </summary>
        /// <param name="fileName"> 日志文件名 </param>
        /// <returns> 具有相同文件名但是创建时间不同的文件路径和文件名 </returns>
        private string GetLastFile(string fileName)
        {
            // Same search for a caller-given file name; with fileMaxNum 1 or less the loops do not
            // run and suffix 1 is returned.
            string logFileName = filePath + "\\" + fileName;
            string retvalFile = logFileName + "1";
            for (int i = 1; i < fileMaxNum; i++)
            {
                var tmpFile = new FileInfo(retvalFile);
                for (int j = i + 1; j <= fileMaxNum; j++)
                {
                    if (DateTime.Compare(tmpFile.CreationTime, new FileInfo(logFileName + j).CreationTime) > 0)
                    {
                        retvalFile = logFileName + j;
                        tmpFile = new FileInfo(retvalFile);
                    }
                }
            }
            return retvalFile;
        }

        /// <summary>
        /// 获取文件的大小
        /// </summary>
        public static long FileSize(string filePath)
        {

            //判断文件是否存在
            if (!File.Exists(filePath))
            {
                //取得目录下的所有文件和子目录
                string[] fileSystemEntries = Directory.GetFileSystemEntries(filePath);

                // A path that is not a file is taken as a directory and its entries are summed
                // recursively; a folder holding Debug at 300 bytes and a subfolder with Debug1 at
                // 700 bytes gives 1000. Directory.GetFileSystemEntries throws for a path that does
                // not exist.
                return fileSystemEntries.Sum(s1 => FileSize(s1));

            }
            // A path that exists as a file returns its own length.
            var fileInfo = new FileInfo(filePath);


            return fileInfo.Length;
        }

    }
}

/*
 * Appends text lines to log files under a folder formed from the Gaia.AbsPath and
 * SystemMonitor.Log.Path settings of the system editor. It also shuts the system down through the
 * factory's SystemController. Each writer runs under one static lock and reads
 * TotalDebugLogFileMaxSize as a byte limit, using 10485760 (10 MiB) when the setting is empty or
 * unparseable. Before writing, each writer deletes the whole log folder if FileSize reports it
 * over that limit. WriteLogByte and the three-argument WriteLog also move a single file over 10 MB
 * aside as a back copy, and WriteLogByTime starts a new file each day. Failures inside a write are
 * caught and dropped.
 */
using System;
using System.Linq;
using System.IO;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.SystemMonitor
{
    /// <summary>
    /// This class is used to provide the system monitor services General Behavior.
    /// </summary>
    public class SystemMonitorImpl : ISystemMonitor
    {
        /// <summary>
        /// Static, so all instances and all four writers share it; writes within one process are
        /// serialized, while other processes are not held back.
        /// </summary>
        private static volatile object _fileLock = new object();

        /// <summary>
        /// This method is used to provide the system state is shutdown.
        /// All behaviors and changed data will be not executed and changed.
        /// </summary>
        public void SystemShutdown()
        {
            // GetSystemMonitorComponent creates a SystemController if none is cached; if
            // GetSystemMonitorComponent(string) cached a component of another type, this cast
            // throws InvalidCastException.
            SystemMonitorFactory factory = SystemMonitorFactory.GetInstance();
            SystemController  controller = (SystemController)factory.GetSystemMonitorComponent();

            // Release runs only for an initialized controller; otherwise a PreCondition error at
            // level High is thrown, and its constructor logs it because the empty message is not
            // "No Error".
            if (controller.IsInitialize)
            {
                controller.Release();
            }
            else
            {
                throw new GaiaException(string.Empty, GaiaError.PreCondition, GaiaLevel.High);
            }
        }

        /// <summary>
        /// This method is used to Provide user to write log, All log will be write through default method.
        /// </summary>
        /// <param name="address">The address of write log.</param>
        /// <param name="logFileName">The name of log file.</param>
        /// <param name="strFuncName">The name of strategy function being executed.</param>
        /// <param name="message">The content of write message.</param>
        public void WriteLog(string address, string logFileName, string strFuncName, string message)
        {
            FileStream fs = null;
            // The config lookups and the size check also run inside the lock, so one writer's
            // folder deletion cannot interleave with another writer's open file in this process.
            lock (_fileLock)
            {
                try
                {
                    // Path.Combine returns the second part alone if SystemMonitor.Log.Path is
                    // rooted; if either lookup yields null, the chained call throws and the catch
                    // drops this entry.
                    string absLogPath = Path.Combine(SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("Gaia.AbsPath").GetSystemConfigValue(),
                        SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("SystemMonitor.Log.Path").GetSystemConfigValue());

                    string totalLogSize = SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("TotalDebugLogFileMaxSize").GetSystemConfigValue();

                    if (string.IsNullOrEmpty(totalLogSize))
                    {
                        totalLogSize = "10485760";
                    }

                    long maxlogSize;
                    // An empty setting and an unparseable one both fall back to 10485760 bytes.
                    // For example, "abc" fails TryParse and gets the default, while "0" parses and
                    // deletes the folder whenever it holds any byte.
                    if (!long.TryParse(totalLogSize, out maxlogSize))
                    {
                        maxlogSize = 10485760;
                    }

                    // The limit covers the whole log folder with every subfolder and file, and it
                    // is checked before this entry is written; when it is exceeded, all existing
                    // logs, back copies included, are removed at once.
                    if (Directory.Exists(absLogPath) && SystemMonitorImpl.FileSize(absLogPath) > maxlogSize)
                    {
                        DirectoryInfo logDirectory = new DirectoryInfo(absLogPath);
                        // Delete(true) removes the folder and everything under it; if a file
                        // inside cannot be deleted, the thrown exception drops this entry through
                        // the catch.
                        logDirectory.Delete(true);

                    }

                    if (!Directory.Exists(absLogPath))
                    {
                        // Recreated here after a deletion or on first use.
                        Directory.CreateDirectory(absLogPath);
                    }

                    // The layout is <log folder>\<logFileName>\<address>.txt; this overload has no
                    // back-copy step, so the file grows until the folder limit wipes it.
                    string absLogFileNamePath = absLogPath + "\\" + logFileName + "";

                    if (!Directory.Exists(absLogFileNamePath))
                    {
                        Directory.CreateDirectory(absLogFileNamePath);
                    }

                    string strPath = absLogFileNamePath + "\\" + address + ".txt";
                    // OpenOrCreate plus the seek to the end appends to an existing file instead of
                    // overwriting it.
                    fs = new FileStream(strPath, FileMode.OpenOrCreate);

                    using (StreamWriter sw = new StreamWriter(fs))
                    {
                        // The writer now owns the stream and disposes it, so clearing fs keeps the
                        // catch and finally from closing it a second time; fs stays set only if
                        // opening worked but a step before this failed.
                        fs = null;
                        sw.BaseStream.Seek(0, SeekOrigin.End);
                        // Each entry is the local time in the current culture's default format, a
                        // colon, its milliseconds, then the function name and the message
                        // separated by commas, ending in CRLF.
                        sw.Write("{0}:{1},{2},{3}\r\n", DateTime.Now, DateTime.Now.Millisecond, strFuncName, message);
                        sw.Flush();
                        sw.Close();
                    }
                }
                catch (Exception)
                {
                    if (fs != null)
                    {
                        fs.Dispose();
                    }

                    // Recreating the base folder lets a later call proceed after the folder was
                    // deleted or never existed; any error in this attempt is ignored, and the
                    // failed entry is lost.
                    try
                    {
                        string absLogPath = Path.Combine(SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("Gaia.AbsPath").GetSystemConfigValue(),
                            SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("SystemMonitor.Log.Path").GetSystemConfigValue());
                        if (!Directory.Exists(absLogPath))
                        {
                            Directory.CreateDirectory(absLogPath);
                        }
                    }
                    catch (Exception) //NOSONAR
                    {
                    }
                }
                finally
                {
                    if (fs != null)
                    {
                        fs.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// This method is used to Provide user to write log (Byte Array), All log will be write through default method.
        /// </summary>
        /// <param name="address">The address of write log.</param>
        /// <param name="logFileName">The name of log file.</param>
        /// <param name="strFuncName">The name of strategy function being executed.</param>
        /// <param name="message">The content of write message (Byte Array).</param>
        public void WriteLogByte(string address, string logFileName, string strFuncName, byte[] message)
        {
            FileStream fs = null;
            lock (_fileLock)
            {
                try
                {
                    string absLogPath = Path.Combine(SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("Gaia.AbsPath").GetSystemConfigValue(),
                        SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("SystemMonitor.Log.Path").GetSystemConfigValue());

                    string absLogFileNamePath = absLogPath + "\\" + logFileName + "";

                    if (!Directory.Exists(absLogFileNamePath))
                    {
                        Directory.CreateDirectory(absLogFileNamePath);
                    }

                    string totalLogSize = SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("TotalDebugLogFileMaxSize").GetSystemConfigValue();

                    if (string.IsNullOrEmpty(totalLogSize))
                    {
                        totalLogSize = "10485760";
                    }

                    long maxlogSize;
                    if (!long.TryParse(totalLogSize, out maxlogSize))
                    {
                        maxlogSize = 10485760;
                    }

                    if (Directory.Exists(absLogPath) && SystemMonitorImpl.FileSize(absLogPath) > maxlogSize)
                    {
                        DirectoryInfo logDirectory = new DirectoryInfo(absLogPath);
                        logDirectory.Delete(true);

                    }

                    if (!Directory.Exists(absLogPath))
                    {
                        Directory.CreateDirectory(absLogPath);
                    }

                    // The subfolder was first created before the size check; if that check deleted
                    // the log folder, the subfolder went with it, so it is created again here.
                    if (!Directory.Exists(absLogFileNamePath))
                    {
                        Directory.CreateDirectory(absLogFileNamePath);
                    }

                    string strPath = absLogFileNamePath + "\\" + address + ".txt";
                    // Strips the four-character ".txt" and adds "back.txt", so
                    // C:\logs\app\dev1.txt gives C:\logs\app\dev1back.txt.
                    string strPathBack = strPath.Substring(0, strPath.Length - 4) + "back.txt";

                    // The file is opened even when it is about to be rolled, so this entry lands
                    // in the file that is then moved to the back copy.
                    fs = new FileStream(strPath, FileMode.OpenOrCreate);
                    // The size in KB is taken before the write and rounded to two decimals:
                    // 10485761 bytes gives 10240.00, which is not over 10 * 1024, while 10485770
                    // bytes gives 10240.01 and the file is moved after this write.
                    double size = Math.Round(fs.Length / 1024d, 2);

                    using (StreamWriter sw = new StreamWriter(fs))
                    {
                        fs = null;
                        sw.BaseStream.Seek(0, SeekOrigin.End);
                        // Bytes are written as decimal numbers, each followed by a comma, so {1,
                        // 255} becomes "1,255,"; an empty array writes an empty field.
                        string content = message.Aggregate(string.Empty, (current, t) => current + (t + ","));
                        sw.Write("{0}:{1},{2},{3}\r\n", DateTime.Now, DateTime.Now.Millisecond, strFuncName, content);
                        sw.Flush();
                        sw.Close();
                    }

                    if (size > 10 * 1024) //当前日志文件大于10M，进行备份，覆盖原有备份文件
                    {
                        if (File.Exists(strPathBack))
                        {
                            // Deleting first is needed because File.Move throws when the target
                            // already exists.
                            File.Delete(strPathBack);
                        }
                        // After the move, the next write recreates <address>.txt empty, so at most
                        // one current file and one back file exist per name.
                        File.Move(strPath, strPath.Substring(0, strPath.Length - 4) + "back.txt");

                    }
                }
                catch (Exception)
                {
                    if (fs != null)
                    {
                        fs.Dispose();
                    }

                    try
                    {
                        string absLogPath = Path.Combine(SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("Gaia.AbsPath").GetSystemConfigValue(),
                            SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("SystemMonitor.Log.Path").GetSystemConfigValue());
                        if (!Directory.Exists(absLogPath))
                        {
                            Directory.CreateDirectory(absLogPath);
                        }
                    }
                    catch (Exception) //NOSONAR
                    {
                    }
                }
                finally
                {
                    if (fs != null)
                    {
                        fs.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Provide user to write log, All log will be write through default method.
        /// </summary>
        /// <param name="logFileName">The name of log file.</param>
        /// <param name="strFuncName">The name of strategy function being executed.</param>
        /// <param name="message">The content of write message.</param>
        public void WriteLog(string logFileName, string strFuncName, string message)
        {
            lock (_fileLock)
            {
                FileStream fs=null;
                try
                {
                    string absLogPath = Path.Combine(SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("Gaia.AbsPath").GetSystemConfigValue(), 
                        SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("SystemMonitor.Log.Path").GetSystemConfigValue());

                    string maxlog = SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("TotalDebugLogFileMaxSize").GetSystemConfigValue();

                    if (string.IsNullOrEmpty(maxlog))
                    {
                        maxlog = "10485760";
                    }

                    long maxlogSize;

                    if (!long.TryParse(maxlog, out maxlogSize))
                    {
                        maxlogSize = 10485760;
                    }

                    if (Directory.Exists(absLogPath) && SystemMonitorImpl.FileSize(absLogPath) > maxlogSize)
                    {
                        DirectoryInfo logDirectory = new DirectoryInfo(absLogPath);
                        logDirectory.Delete(true);

                    }

                    if (!Directory.Exists(absLogPath))
                    {
                        Directory.CreateDirectory(absLogPath);
                    }

                    // Here the file sits directly in the log folder as <logFileName>.txt, not in a
                    // subfolder.
                    string strPath = absLogPath + "\\" + logFileName + ".txt";
                    string strPathBack = strPath.Substring(0, strPath.Length - 4) + "back.txt";

                    fs = new FileStream(strPath, FileMode.OpenOrCreate);
                    double size = Math.Round(fs.Length / 1024d, 2);

                    using (StreamWriter sw = new StreamWriter(fs))
                    {
                        fs = null;
                        sw.BaseStream.Seek(0, SeekOrigin.End);
                        sw.Write("{0}:{1},{2},{3}\r\n", DateTime.Now, DateTime.Now.Millisecond, strFuncName, message);
                        sw.Flush();
                        sw.Close();
                    }

                    if (size > 10 * 1024) //当前日志文件大于10M，进行备份，覆盖原有备份文件
                    {
                        if (File.Exists(strPathBack))
                        {
                            File.Delete(strPathBack);
                        }
                        File.Move(strPath, strPath.Substring(0, strPath.Length - 4) + "back.txt");

                    }
                }
                catch
                {
                    try
                    {
                        string absLogPath = Path.Combine(SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("Gaia.AbsPath").GetSystemConfigValue(),
                            SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("SystemMonitor.Log.Path").GetSystemConfigValue());
                        if (!Directory.Exists(absLogPath))
                        {
                            Directory.CreateDirectory(absLogPath);
                        }
                    }
                    catch (Exception) //NOSONAR
                    {
                    }
                }
                finally
                {
                    if (fs != null)
                    {
                        fs.Dispose();
                        fs.Close();
                    }
                }
            }
        }

        /// <summary>
        /// This method is used to Provide user to write log, All log will be write through default method.
        /// </summary>
        /// <param name="logFileName">The name of log file.</param>
        /// <param name="strFuncName">The name of strategy function being executed.</param>
        /// <param name="message">The content of write message.</param>
        public void WriteLogByTime(string logFileName, string strFuncName, string message)
        {
            lock (_fileLock)
            {
                FileStream fs =null;
                try
                {
                    string absLogPath = Path.Combine(SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("Gaia.AbsPath").GetSystemConfigValue(),
                        SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("SystemMonitor.Log.Path").GetSystemConfigValue());

                    string strSize = SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("TotalDebugLogFileMaxSize").GetSystemConfigValue();

                    long maxlogSize;
                    // TryParse runs only for a non-empty string, and both failure cases fall back
                    // to 10485760 bytes.
                    if (string.IsNullOrEmpty(strSize) || !long.TryParse(strSize, out maxlogSize))
                    {
                        maxlogSize = 10485760;
                    }

                    if (Directory.Exists(absLogPath) && SystemMonitorImpl.FileSize(absLogPath) > maxlogSize)
                    {
                        DirectoryInfo logDirectory = new DirectoryInfo(absLogPath);
                        logDirectory.Delete(true);

                    }

                    // The base log folder is not created separately here; CreateDirectory also
                    // creates any missing parents of logDir.
                    string logDir = absLogPath + "\\" + logFileName;

                    if (!Directory.Exists(logDir))
                    {
                        Directory.CreateDirectory(logDir);
                    }

                    DateTime now = DateTime.Now;
                    // One file per day is named year_month_day_logFileName.txt without zero
                    // padding, so month 3, day 5 gives ..._3_5_app.txt; there is no back copy, and
                    // earlier days' files stay until the folder limit removes them.
                    string todayLogPath = logDir + "\\" + now.Year + "_" + now.Month + "_" + now.Day + "_" + logFileName + ".txt";
                    fs = new FileStream(todayLogPath, FileMode.OpenOrCreate);

                    using (StreamWriter sw = new StreamWriter(fs))
                    {
                        fs = null;
                        sw.BaseStream.Seek(0, SeekOrigin.End);
                        sw.Write("{0}:{1},{2},{3}\r\n", DateTime.Now, DateTime.Now.Millisecond, strFuncName, message);
                        sw.Flush();
                        sw.Close();
                    }
                }
                catch
                {
                    try
                    {
                        string absLogPath = Path.Combine(SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("Gaia.AbsPath").GetSystemConfigValue(),
                            SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("SystemMonitor.Log.Path").GetSystemConfigValue());
                        if (!Directory.Exists(absLogPath))
                        {
                            Directory.CreateDirectory(absLogPath);
                        }
                    }
                    catch (Exception) //NOSONAR
                    {
                    }
                }
                finally
                {
                    if (fs != null)
                    {
                        fs.Dispose();
                        fs.Close();
                    }
                }
            }
        }
       

        /// <summary>
        /// 取得文件大小
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <returns>文件大小</returns>
        public static long FileSize(string filePath)
        {
            long size = 0;                                                              //文件大小，初始化0

            // Any path that is not an existing file is treated as a directory; a path that does
            // not exist makes GetFileSystemEntries throw DirectoryNotFoundException, so callers
            // check Directory.Exists first.
            if (!File.Exists(filePath))                                                 //判断是否为文件,不是文件
            {
                string[] fileSystemEntries = Directory.GetFileSystemEntries(filePath);  //获取所有文件及文件夹
                // Recurses into each entry, so a folder holding a 10-byte file and a subfolder
                // with a 5-byte file returns 15.
                size += fileSystemEntries.Sum(s1 => FileSize(s1));                      //文件大小 + 递归所有文件夹的所有文件大小
            }
            else                                                                        //是文件,不用遍历
            {
                FileInfo fileInfo = new FileInfo(filePath);     //构造FileInfo
                // Length is in bytes, the same unit as TotalDebugLogFileMaxSize.
                return fileInfo.Length;                             //返回文件大小
            }
            return size;                                        //返回大小
        }
        
    }
}

/*
 * Writes log lines and XML snapshots to files under a folder built from the Gaia.AbsPath and
 * SystemMonitor.Log.Path configuration values, which are read through SystemMonitorFactory on
 * every call. The instance Write methods, reached through the lazily created singleton from
 * GetLogger, prefix a timestamp and pass the text on to WriteLog2Level. The four static writers
 * all hold _fileLock, read TotalDebugLogFileMaxSize, and measure the whole log folder with
 * FileSize. When the folder is over that limit they delete it recursively, and only then write
 * their own file. A failure inside a static writer is caught; the entry is lost and the catch only
 * tries to create the base log folder.
 */
using System;
using System.Linq;
using System.IO;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.SystemMonitor
{
    /// <summary>
    /// LOG工場　
    /// <para>作成時間：2014-11-15</para>
    /// </summary>
    public class Log
    {
        /// <summary>
        /// Privateコンストラカター
        /// <para>作成時間：2014-11-13</para>
        /// </summary>
        private Log()
        {
            
        }
         
        /// <summary>
        /// LOGオブジェクトごとに作成する
        /// <para>作成時間：2014-11-06</para>
        /// </summary>
        /// <returns></returns>
        private static Log _log;
         /// <summary>
         /// ロックーオブジェクトーForシングルトン呼出し
         /// <para>作成時間：2014-11-13</para>
         /// </summary>
        private static readonly object Locker = new object();

        /// <summary>
        /// ファイルパス
        /// </summary>
        private string filePath;

        /// <summary>
        /// LOGオブジェクトを取る
        /// <para>作成時間：2014-11-13</para>
        /// </summary>
        /// <returns></returns>
        public static Log GetLogger()
        {
            // The first check skips the lock once the instance exists. The second check, inside
            // the lock, stops two threads that both saw null from each creating an instance.
            if (_log == null)
            {
                lock (Locker)
                {
                    if (_log == null)
                        _log = new Log();
                }
            }
            return _log;
        }

        /// <summary>
        /// 例外をログファイルに書く
        /// <para>作成時間：2014-11-05</para>
        /// </summary>
        /// <param name="e"></param>
        public void Write(GaiaException e)
        {
            // WriteLocker is taken here and _fileLock inside Record, so both Write overloads nest
            // the two locks in that order.
            lock(WriteLocker)
            {
            DateTime time = DateTime.Now;
            // InvariantCulture keeps the timestamp layout the same whatever the machine's culture.
            // The error message, error and level follow, separated by single spaces, and
            // WriteLog2Level puts its own timestamp in front of the whole string.
            string msg = time.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + e.GetErrorMsg() + " " + e.GetError() + " " + e.GetLevel();
            Record(msg);
            }
        }
         /// <summary>
         /// ロックーオブジェクトーForシングルトン呼出し
         /// <para>作成時間：2014-11-13</para>
         /// </summary>
        private static readonly object WriteLocker = new object();

        /// <summary>
        /// 文字列をログファイルに書く
        /// <para>作成時間：2014-11-05</para>
        /// </summary>
        /// <param name="errorMessage"></param>
        public void Write(string errorMessage)
        {
            lock (WriteLocker)
            {
            DateTime time = DateTime.Now;
            // Same layout as the exception overload, with only the caller's text after the
            // timestamp.
            string msg = time.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + errorMessage;
            Record(msg);
            }
        }

        /// <summary>
        /// 文字列をログファイルに書く
        /// <para>作成時間：2014-11-05</para>
        /// </summary>
        /// <param name="errorMessage"></param>
        private void Record(string errorMessage)
        {
            // WriteLog2Level uses logFileName both as the subfolder and as the file name, so every
            // instance write lands in StartLog\StartLog.txt under the configured log folder,
            // tagged StartComponent-->.
            Ralmevex.Valronia.Biz.SystemMonitor.Log.WriteLog2Level("StartLog", "StartComponent-->", errorMessage);
        }

        /// <summary>
        /// Shared by all four static writers, so within one process their size checks, folder
        /// deletions and file writes never overlap. It gives no protection against other processes
        /// writing the same files.
        /// </summary>
        private static volatile object _fileLock = new object();

        /// <summary>
        /// 按天方式由系統輸出訊息
        /// 由于系統的訊息寫入格式有特殊性，需要預先確認格式所以專門輸出一份
        /// <para>作成時間：2012/11/06</para>
        /// </summary>
        /// <param name="logFileName"></param>
        /// <param name="strFuncName"></param>
        /// <param name="message"></param>
        public static void WriteLogByTime(string logFileName, string strFuncName, string message)
        {
            // Appends one line to a per-day file. Both the subfolder and the base file name come
            // from logFileName, and a new file starts whenever the local date changes.
            lock (_fileLock)
            {
                FileStream fs = null;
                try
                {
                    //輸出文件目錄
                    string folder = Path.Combine(
                        SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("Gaia.AbsPath").GetSystemConfigValue(), 
                        SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("SystemMonitor.Log.Path").GetSystemConfigValue());
                    //生成的文件大小超過上限時，下次檔案從新生次
                    string strDebugMaxValue = SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("TotalDebugLogFileMaxSize").GetSystemConfigValue();
                    long debugmaxsize;
                    // A missing or non-numeric TotalDebugLogFileMaxSize falls back to 10485760
                    // bytes, which is 10 × 1024 × 1024.
                    if(string.IsNullOrEmpty(strDebugMaxValue) || !long.TryParse(strDebugMaxValue, out debugmaxsize)) //如果沒有設置，則給一個默認值
                    {
                        debugmaxsize = 10485760;
                    }
                    if (Directory.Exists(folder))
                    {
                        // The size is the sum of every file in every subfolder, so the other
                        // writers' files count too. Once the total is over the limit the whole
                        // folder is removed, not just this writer's files.
                        if (FileSize(folder) > debugmaxsize)
                        {
                            DirectoryInfo d = new DirectoryInfo(folder);
                            d.Delete(true);
                        }
                    }
                    // A literal backslash is the separator, giving folder\logFileName on Windows
                    // paths.
                    string ssFilePath = folder + @"\" + logFileName;
                    //如果目錄不存在則創建，ログフォルダを作る
                    if (!Directory.Exists(ssFilePath))
                    {
                        // CreateDirectory also creates every missing parent, which rebuilds the
                        // base folder after the deletion above.
                        Directory.CreateDirectory(ssFilePath);
                    }
                    DateTime now = DateTime.Now;
                    // Year, month and day are not zero-padded, so month 3 and day 5 give a name
                    // containing _3_5_ rather than _03_05_, and the names do not sort by date as
                    // plain text.
                    string path = Path.Combine(
                    ssFilePath, 
                    now.Year+"_"+now.Month+ "_"+now.Day+"_"+logFileName + ".txt");
                    //打開文件
                    fs = new FileStream(path, FileMode.OpenOrCreate);
                    // OpenOrCreate keeps the existing content, and the seek below moves to the
                    // end, so each call appends instead of overwriting from the start.
                    StreamWriter sw = new StreamWriter(fs);
                    // From here the writer owns the stream, so fs is cleared to keep finally from
                    // disposing it. If the StreamWriter cannot be created, fs is still set and
                    // finally releases the handle.
                    fs = null;//いつもここまで来ました、sw.Dispose  
                    //追加コンテンツの終わりに書き込みデータ
                    sw.BaseStream.Seek(0, SeekOrigin.End);
                    // Each line is timestamp:milliseconds,function,message followed by CRLF. The
                    // timestamp here uses the current culture's format, unlike the invariant one
                    // in Write, and DateTime.Now is read separately for each of the two parts.
                    sw.Write("{0}:{1},{2},{3}\r\n", System.DateTime.Now, System.DateTime.Now.Millisecond, strFuncName, message);
                    //バッファクリア、完全データのストリームに書き込みバッファデータを書き込み 
                    sw.Flush();
                    //クローズ重要、閉じるのStreamWriterオブジェクトは自身が呼び出しオブジェクトのクローズ方法を閉じるのStreamWriter .BaseStream
                    sw.Close();
                }
                catch
                {
                     //出力先のログファイルが存在しない
                     try
                     {
                         // Reached on any failure above. The entry is dropped; this only makes
                         // sure the base log folder exists for the next call, and any further
                         // error is ignored.
                         var dir = Path.Combine(
                            SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("Gaia.AbsPath").GetSystemConfigValue(), 
                            SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("SystemMonitor.Log.Path").GetSystemConfigValue());
                         if (!Directory.Exists(dir))
                         {
                             Directory.CreateDirectory(dir);
                         }
                     }
                     catch (Exception err2)
                     {
                     }
                }
                finally
                {
                    // fs is non-null only when the failure came after the file was opened but
                    // before the StreamWriter took it over.
                    if (fs != null)
                    {
                        fs.Dispose();
                        fs.Close();
                    }
                }
            } 
        }

        /// <summary>
        /// 系統ウィンドウのログエントリを表示する
        /// <para>作成時間：2012/12/05</para>
        /// </summary>
        /// <param name="logFileName"></param>
        /// <param name="strFuncName"></param>
        /// <param name="message"></param>
        public static void WriteLog2Level(string logFileName, string strFuncName, string message)
        {
            // Same steps as WriteLogByTime but with no date prefix, so every entry for one
            // logFileName accumulates in folder\logFileName\logFileName.txt until the folder-wide
            // size limit deletes it.
            lock (_fileLock)
            {
                FileStream fs = null;
                try
                {
                    //輸出文件目錄
                    string folder = Path.Combine(
                    SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("Gaia.AbsPath").GetSystemConfigValue(), 
                    SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("SystemMonitor.Log.Path").GetSystemConfigValue());
                    //生成的文件大小超過上限時，下次檔案從新生次
                    string strDebugMaxValue = SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("TotalDebugLogFileMaxSize").GetSystemConfigValue();
                    long debugmaxsize;
                    if (string.IsNullOrEmpty(strDebugMaxValue) || !long.TryParse(strDebugMaxValue, out debugmaxsize)) //如果沒有設置，則給一個默認值
                    {
                        debugmaxsize = 10485760;
                    }
                    if (Directory.Exists(folder))
                    {
                        if (FileSize(folder) > debugmaxsize)
                        {
                            DirectoryInfo d = new DirectoryInfo(folder);
                            d.Delete(true);
                        }
                    }
                    string ssFilePath = folder + @"\" + logFileName;
                    //如果目錄不存在則創建，ログフォルダを作る
                    if (!Directory.Exists(ssFilePath))
                    {
                        Directory.CreateDirectory(ssFilePath);
                    }
                    DateTime now = DateTime.Now;
                    string path = Path.Combine(
                    ssFilePath, 
                    logFileName + ".txt");
                    //打開文件
                    fs = new FileStream(path, FileMode.OpenOrCreate);
                    StreamWriter sw = new StreamWriter(fs);
                    fs = null;//いつもここまで来ました、sw.Dispose  
                    //追加コンテンツの終わりに書き込みデータ
                    sw.BaseStream.Seek(0, SeekOrigin.End);
                    sw.Write("{0}:{1},{2},{3}\r\n", System.DateTime.Now, System.DateTime.Now.Millisecond, strFuncName, message);
                    //バッファクリア、完全データのストリームに書き込みバッファデータを書き込み 
                    sw.Flush();
                    //クローズ重要、閉じるのStreamWriterオブジェクトは自身が呼び出しオブジェクトのクローズ方法を閉じるのStreamWriter .BaseStream
                    sw.Close();
                }
                catch
                {
                    //出力先のログファイルが存在しない
                    try
                    {
                        var dir = Path.Combine(
                           SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("Gaia.AbsPath").GetSystemConfigValue(), 
                           SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("SystemMonitor.Log.Path").GetSystemConfigValue());
                        if (!Directory.Exists(dir))
                        {
                            Directory.CreateDirectory(dir);
                        }
                    }
                    catch (Exception err2)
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
        /// XML內容寫到指定的XML文本  
        /// </summary>
        /// <param name="forderName">訂單ID</param>
        /// <param name="logFileName">終端ID</param>
        /// <param name="xmlInfo">収納を支払うXML情報</param>
        /// <param name="message"></param>
        public static void WriteLogXml(string forderName, string logFileName, string xmlInfo, string message)
        {
            // Saves xmlInfo as its own XML file in folder\forderName, one file per call, instead
            // of appending lines.
            lock (_fileLock)
            {
                XmlDocument xmldoc = null;
                try
                {
                    //輸出文件目錄
                    string folder = Path.Combine(
                    SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("Gaia.AbsPath").GetSystemConfigValue(), 
                    SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("SystemMonitor.Log.Path").GetSystemConfigValue());
                    //生成的文件大小超過上限時，下次檔案從新生次
                    string strDebugMaxValue = SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("TotalDebugLogFileMaxSize").GetSystemConfigValue();
                    long debugmaxsize;
                    if (string.IsNullOrEmpty(strDebugMaxValue) || !long.TryParse(strDebugMaxValue, out debugmaxsize)) //如果沒有設置，則給一個默認值
                    {
                        debugmaxsize = 10485760;
                    }
                    if (Directory.Exists(folder))
                    {
                        if (FileSize(folder) > debugmaxsize)
                        {
                            DirectoryInfo d = new DirectoryInfo(folder);
                            d.Delete(true);
                        }
                    }
                    // Recreates the base folder when it was just deleted or never existed, before
                    // the subfolder path is derived from it.
                    if (!Directory.Exists(folder))
                    {
                        Directory.CreateDirectory(folder);
                    }
                    string ssFilePath = folder + @"\" + forderName;
                    //終端IDFOLDER生成とファイルネーム ,con
                    DateTime now = DateTime.Now;
                    // hh is the 12-hour clock with no AM/PM mark, so saves at 01:00 and 13:00 on
                    // the same day both carry 010000. Two saves in the same second with the same
                    // logFileName and message get the same path, and the later one replaces the
                    // earlier. Because message becomes part of the file name, characters not
                    // allowed in names make Save fail and the snapshot is dropped.
                    string path = ssFilePath+ @"\" + now.ToString("yyyyMMdd_hhmmss") +"_"+ logFileName+"_"+ message + ".xml";
                    //フォルダ存在する場合はFolderを作成する
                    if (!Directory.Exists(ssFilePath))
                    {
                        //ログフォルダを作る
                        Directory.CreateDirectory(ssFilePath);
                    }
                    xmldoc = new XmlDocument();
                    // With no resolver, LoadXml does not fetch external DTDs or entities named in
                    // xmlInfo.
                    xmldoc.XmlResolver = null;
                    // Malformed xmlInfo throws here and goes to the catch, so no file is written.
                    xmldoc.LoadXml(xmlInfo);  //XMLStringIF
                    xmldoc.Save(path);
                }
                catch
                {
                    //出力先のログファイルが存在しない
                    try
                    {
                        var dir = Path.Combine(
                           SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("Gaia.AbsPath").GetSystemConfigValue(), 
                           SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("SystemMonitor.Log.Path").GetSystemConfigValue());
                        if (!Directory.Exists(dir))
                        {
                            Directory.CreateDirectory(dir);
                        }
                    }
                    catch (Exception err2)
                    {
                    }
                }
                finally
                {
                   
                }
            }
        }

        /// <summary>
        /// コンテンツを指定されたテキストファイルに書く
        /// <para>作成時間：2014-11-13</para>
        /// </summary>
        /// <param name="logFileName"></param>
        /// <param name="strFuncName"></param>
        /// <param name="message"></param>
        public static void WriteLog(string logFileName, string strFuncName, string message)
        {
            // Appends to logFileName.txt directly in the base log folder and keeps a single
            // earlier file beside it as logFileNameback.txt.
            lock (_fileLock)
            {
                FileStream fs = null;
                try
                {
                    //輸出文件目錄
                    string folder = Path.Combine(
                        SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("Gaia.AbsPath").GetSystemConfigValue(), 
                        SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("SystemMonitor.Log.Path").GetSystemConfigValue());
                    //生成的文件大小超過上限時，下次檔案從新生次
                    string strDebugMaxValue = SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("TotalDebugLogFileMaxSize").GetSystemConfigValue();
                    long debugmaxsize;
                    if (string.IsNullOrEmpty(strDebugMaxValue) || !long.TryParse(strDebugMaxValue, out debugmaxsize)) //如果沒有設置，則給一個默認值
                    {
                        debugmaxsize = 10485760;
                    }
                    if (Directory.Exists(folder))
                    {
                        if (FileSize(folder) > debugmaxsize)
                        {
                            DirectoryInfo d = new DirectoryInfo(folder);
                            d.Delete(true);
                        }
                    }
                    if (!Directory.Exists(folder))
                    {
                        Directory.CreateDirectory(folder);
                    }
                    string ssFilePath = folder + @"\" + logFileName + ".txt";
                    // Drops the four characters of .txt and adds back.txt, so Run.txt becomes
                    // Runback.txt.
                    string prevFilePath = ssFilePath.Substring(0, ssFilePath.Length - 4) + "back.txt";
                    //打开文件
                    fs = new FileStream(ssFilePath, FileMode.OpenOrCreate);
                    // The size in kilobytes is taken before this line is written and rounded to
                    // two places; a file of 10486000 bytes gives 10240.23.
                    double size = Math.Round(((double)fs.Length) / 1024, 2);
                    StreamWriter sw = new StreamWriter(fs);
                    fs = null;//いつもここまで来ました、sw.Dispose  
                    //追加コンテンツの終わりに書き込みデータ
                    sw.BaseStream.Seek(0, SeekOrigin.End);
                    sw.Write("{0}:{1},{2},{3}\r\n", System.DateTime.Now, System.DateTime.Now.Millisecond, strFuncName, message);
                    //バッファクリア、完全データのストリームに書き込みバッファデータを書き込み 
                    sw.Flush();
                    //クローズ重要、閉じるのStreamWriterオブジェクトは自身が呼び出しオブジェクトのクローズ方法を閉じるのStreamWriter .BaseStream
                    sw.Close();
                    // Above 10 × 1024 KB, that is more than 10485760 bytes, the file is moved to
                    // the back name after this write, and the next call starts a fresh file. With
                    // the default folder limit of 10485760 bytes, a file this large makes the
                    // folder check above delete everything first. So this branch runs only when
                    // TotalDebugLogFileMaxSize is set higher.
                    if (size > 10 * 1024)
                    {
                        if (File.Exists(prevFilePath))
                        {
                            File.Delete(prevFilePath);
                        }
                        // The target is the same path as prevFilePath. It is deleted first because
                        // File.Move throws when the destination already exists.
                        File.Move(ssFilePath, ssFilePath.Substring(0, ssFilePath.Length - 4) + "back.txt");
                    }
                }
                catch
                {
                    //出力先のログファイルが存在しない
                    try
                    {
                        var dir = Path.Combine(
                            SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("Gaia.AbsPath").GetSystemConfigValue(), 
                            SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("SystemMonitor.Log.Path").GetSystemConfigValue());
                        if (!Directory.Exists(dir))
                        {
                            Directory.CreateDirectory(dir);
                        }
                    }
                    catch (Exception err2)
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
        /// ファイルサイズを計算する
        /// <para>作成時間：2014-11-13</para>
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static long FileSize(string filePath)
        {
            //定義一個FileInfo對像，是爲了利用它的Length屬性來計算文件大小
            long size = 0;
            //判斷當前路徑所指向的是文件還是文件夾
            if (!File.Exists(filePath))   //文件夾
            {
                // Any path that is not an existing file is read as a directory. Its entries
                // include files and subfolders, each summed by recursion, so an empty folder gives
                // 0. A path that is neither a file nor a folder throws, which is why the writers
                // check Directory.Exists first.
                string[] fileList = Directory.GetFileSystemEntries(filePath);
                //遍歷文件夾
                size += fileList.Sum(s1 => FileSize(s1));
            }
            else  //文件
            {
                // The byte length of a single file ends the recursion.
                FileInfo fileInfo = new FileInfo(filePath);
                return fileInfo.Length;
            }
            return size;
        }
    }
}

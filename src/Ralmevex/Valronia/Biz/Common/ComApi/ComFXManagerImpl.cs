/*
 * Wraps PluginAPI calls for a device address: PIN registration and lookup, job log start, stop,
 * status, version and fetch, access-control support, duplex mode and ACL password registration,
 * all behind one lazily built shared instance. Most wrappers call one PluginAPI function and treat
 * a zero return as failure. On failure they read the last Win32 error, turn it into a JA_ name
 * with GetFxErrorCode and log it through Logger, then throw a GaiaException for listed codes, map
 * a few harmless codes to 1, or return the zero. Each PIN and user-ID wrapper then calls
 * PluginAPI.RegistPassword with the same address and password and logs its outcome without
 * returning it. GetFxJobLog has the DLL write the log to a fixed file, reads it back, then deletes
 * or renames it according to a system setting, all under one static lock.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.ComApi;

namespace Ralmevex.Valronia.Biz.Common.ComApi
{
    /// <summary>
    /// Only GetInstance can create an instance, because the constructor is private. Apart from
    /// statics, the one instance field is the cached monitor reference, so callers sharing the
    /// instance share nothing else.
    /// </summary>
    public class ComFXManagerImpl : IComFXManager
    {
        #region private Const Fileds

        //FX Kernel32File Path
        private const string KERNEL32PATH = "Kernel32.dll";

        #region FX API Error Code

        //FX API Error Code
        private const uint JA_ALREADYREGIST = 0x20000200;

        /// <summary>
        /// StartFxJobLog maps this code to a result of 1, so starting a job log that is already
        /// running reads as success. Elsewhere it only gets a name in GetFxErrorCode.
        /// </summary>
        private const uint JA_ALREADYSTARTED = 0x20000201;

        /// <summary>
        /// Only SetFxPin and SetFxUserIDUserName throw on this code; every other wrapper handles it
        /// like any unlisted code.
        /// </summary>
        private const uint JA_BADPARAMETER = 0x20000202;

        private const uint JA_BADVERSION = 0x20000203;

        /// <summary>
        /// StartFxJobLog, EndFxJobLog, InfoFxJobLog, SupportFxAccessControl and SetFxDuplexMode
        /// throw on this code. For the last three it is the only code that raises an exception.
        /// </summary>
        private const uint JA_CONNECTERR = 0x20000205;

        private const uint JA_NOLOG = 0x2000020A;

        private const uint JA_NOSUPPORT = 0x2000020B;

        /// <summary>
        /// DeleteFxPin maps this code to 1, so deleting a PIN that is not registered counts as
        /// done. SetFxPin, GetFxPinAttribute, SetFxUserIDUserName and GetFxUserIDUserName throw on
        /// it instead.
        /// </summary>
        private const uint JA_NOTREGIST = 0x2000020C;

        /// <summary>
        /// EndFxJobLog maps this code to 1, so stopping a job log that was never started counts as
        /// done.
        /// </summary>
        private const uint JA_NOTSTARTED = 0x2000020D;

        /// <summary>
        /// Every PIN wrapper except AddFxPin throws on this code. AddFxPin lets it fall through
        /// with result 0.
        /// </summary>
        private const uint JA_SERVERAUTH = 0x20000212;

        /// <summary>
        /// Every PIN wrapper except GetFxUserIDUserName throws on this code. GetFxUserIDUserName
        /// returns 0 for it.
        /// </summary>
        private const uint JA_CUSTOMROLE = 0x20000213;

        private const uint JA_NOTADDIN = 0x20000214;

        private const uint JA_NOSUPPORTACL = 0x20000215;

        private const uint JA_INCORRECTPWD = 0x20000216;

        /// <summary>
        /// No wrapper tests for this code, JA_NOTRECEIVED, JA_DBFILEERR, JA_BADVERSION, JA_NOLOG or
        /// JA_NOTADDIN. They only give GetFxErrorCode a readable name for the log line.
        /// </summary>
        private const uint JA_TRAPSTOPPED = 0x00040041;

        private const uint JA_NOTRECEIVED = 0x00040042;

        private const uint JA_DBFILEERR = 0x0004004D;

        /// <summary>
        /// Every PIN wrapper throws on this code and on JA_LOGINFAILED, JA_INTERNALERR,
        /// JA_INCORRECTPWD and JA_NOSUPPORTACL.
        /// </summary>
        private const uint JA_WSCONNECTERR = 0x00040100;

        private const uint JA_LOGINFAILED = 0x00040102;

        /// <summary>
        /// Only AddFxPin throws on this code.
        /// </summary>
        private const uint JA_LIMITREACHED = 0x00040103;

        /// <summary>
        /// Only DeleteFxPin and DeleteAllFxPin test this code, and they raise it at LV_CRIT rather
        /// than the LV_WAR used for every other thrown code.
        /// </summary>
        private const uint JA_DEVICEBUSY = 0x00040104;

        private const uint JA_INTERNALERR = 0x0004010A;

        #endregion

        /// <summary>
        /// Name of the system setting that DeleteFXLog reads. The value "1" keeps the fetched log
        /// file under a timestamp name; any other value deletes it.
        /// </summary>
        private const string UNDELETERAWLOG = "UnDeleteRawLog";

        #endregion

        /// <summary>
        /// Guards only the creation step in GetInstance; Release does not take it.
        /// </summary>
        private static readonly object InstanceLock = new object();


        /// <summary>
        /// Null until the first GetInstance call, and again after Release, after which the next
        /// GetInstance builds a new instance with a fresh monitor lookup.
        /// </summary>
        private static ComFXManagerImpl instance;

        #region Private Fields

        /// <summary>
        /// 机器监控 Component
        /// </summary>
        private SystemMonitor.ISystemMonitor _systemMonitor = null;

        /// <summary>
        /// Static, so every instance shares this lock, including one created after Release.
        /// GetFxJobLog calls on an old instance and a new one still exclude each other around the
        /// shared oklog.tmp file.
        /// </summary>
        static volatile object _fileLock = new object();

        #endregion

        #region public Static GetInstance Method
        /// <summary>
        /// 取得ComFXManagerImpl类的唯一实例
        /// </summary>
        /// <returns>ComFXManagerImpl类的实例</returns>
        public static ComFXManagerImpl GetInstance()
        {
            // The first check skips the lock on the common path once the instance exists.
            if (instance == null)
            {
                lock (InstanceLock)
                {
                    // Checked again inside the lock because another thread may have built the
                    // instance while this one waited. Without this check two instances could be
                    // created.
                    if (instance == null)
                    {
                        instance = new ComFXManagerImpl();
                    }

                }

            }

            return instance;
        }

        /// <summary>
        /// Release 
        /// </summary>
        public static void Release()
        {
            // Only drops the shared reference. Callers that still hold the old instance keep using
            // it, and nothing else is torn down here.
            instance = null;
        }

        #endregion

        #region InterFace IComFXManager
        /// <summary>
        /// 构造子
        /// </summary>
        private ComFXManagerImpl()
        {
            // Cached for Logger. If this lookup gives null, Logger repeats it on each call until
            // it gets a monitor.
            _systemMonitor = SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemMonitor();

        }


        /// <summary>
        /// 获取FX Log
        /// </summary>
        /// <param name="address">连接类型及连接地址</param>
        /// <returns>Log ID</returns>
        public string GetFxJobLog(string address)
        {
            // The base folder comes from two system settings joined by Path.Combine, which returns
            // the second alone if it is rooted. For example, C:\App and log give C:\App\log, and
            // the fetched file becomes C:\App\log\KakinLog\oklog.tmp.
            string abspath = Path.Combine(SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("Gaia.AbsPath").GetSystemConfigValue(),
                                SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("SystemMonitor.Log.Path").GetSystemConfigValue());

            // The job log is always fetched into the same fixed file, so fetches take _fileLock
            // one at a time.
            string KakinLogPath = abspath + @"\KakinLog";

            // Created on demand so the DLL has a folder to write into. CreateDirectory also builds
            // any missing parent folders.
            if (!Directory.Exists(KakinLogPath))
                Directory.CreateDirectory(KakinLogPath);

            //源文件为log\KakinLog\oklog.tmp
            string Oklogfile = KakinLogPath + @"\oklog.tmp";

            // The lock covers the DLL write, the read and the delete or rename, so no other fetch
            // can overwrite oklog.tmp between these steps. Returning from inside the block
            // releases it.
            lock (_fileLock)
            {

            // PluginAPI.GetJobLog is given a file path to write into rather than returning text;
            // zero means it failed.
            uint result = Ralmevex.Valronia.Biz.ComApi.PluginAPI.GetJobLog(address, Oklogfile);

            // On zero, the last Win32 error is read before anything else runs, so logging cannot
            // replace it. The failure is logged by name and the caller gets an empty string rather
            // than null.
            if (result == 0)
            {

                #region 错误处理
                //获取错误码
                Int32 iLastError = Marshal.GetLastWin32Error();
                string lastError = GetFxErrorCode(iLastError);

                //写错误日志
                Logger("GetFxJobLog", "Error====>" + lastError);
                return string.Empty;
                #endregion
            }
            else
            {
                Logger("GetFxJobLog", "Success");
                // FileContent returns null if the DLL reported success but no file exists, so a
                // success can still return null to the caller.
                String JobLog = FileContent(Oklogfile);
                // Runs only after the content is in memory. Afterwards oklog.tmp is gone or
                // renamed, so the next fetch does not find an old file; the bool result is
                // ignored.
                DeleteFXLog(Oklogfile);
                return JobLog;
            }
            }
        }

        /// <summary>
        /// Clears oklog.tmp after a fetch, either by deleting it or, when UnDeleteRawLog is "1", by
        /// renaming it within its own folder so the log is kept. Returns false only when the delete
        /// branch finds no file; the keep branch returns true even when there was nothing to move.
        /// </summary>
        private bool DeleteFXLog(string fileName)
        {
            //"1" Remained log in rawlog and move to the backup log directory ;
            //"0"or"" delete all log
            string ComStateValue = SettingFactory.GetInstance().GetComponent().GetSystemSetting(UNDELETERAWLOG);
            // Only the exact string "1" keeps the file; null, empty or any other value takes the
            // delete branch.
            if (ComStateValue == "1")
            {
                // For ...\KakinLog\oklog.tmp this gives ...\KakinLog, so the kept file stays in
                // the same folder under a new name.
                string folderPath = GetRootPath(fileName);
                // Eighteen digits with no extension: four for the year, two each for month, day,
                // hour, minute and second, and four fractional digits.
                string strName = DateTime.Now.ToString("yyyyMMddHHmmssffff");
                if (File.Exists(fileName))
                {
                    // File.Move throws if a file with that timestamp name already exists. Calls
                    // arrive one at a time because GetFxJobLog holds _fileLock.
                    File.Move(fileName, folderPath + @"\" + strName);
                }

            }
            else
            {

                // File.Delete does not throw for a missing file, so this check only decides the
                // return value.
                if (!File.Exists(fileName)) return false;

                File.Delete(fileName);

            }
            return true;
        }

        /// <summary>
        /// Reads the whole file as text, or returns null when the file does not exist. The
        /// StreamReader honours a byte-order mark and otherwise decodes UTF-8, and closing it also
        /// closes the FileStream.
        /// </summary>
        private String FileContent(string fileName)
        {
            if (!File.Exists(fileName)) return null;
            FileStream Stream = new System.IO.FileStream(fileName, System.IO.FileMode.Open);
            StreamReader reader = new System.IO.StreamReader((System.IO.Stream)Stream);
            string JobLog = reader.ReadToEnd();
            reader.Close();
            return JobLog;
        }

        //获取上级路径
        private string GetRootPath(string path)
        {
            // Trailing backslashes are trimmed first, so both C:\a\b\ and C:\a\b give C:\a.
            // Because the trimmed string is a prefix of path, the index is also valid for path.
            int i = path.TrimEnd('\\').LastIndexOf('\\');//以\字符结尾的路径将会去除
            // If there is no backslash, or one only at index 0, the path is returned unchanged;
            // for example, oklog.tmp stays oklog.tmp. C:\a gives C:, with no backslash.
            if (i > 0)
            {
                return path.Substring(0, i);//会自动去除尾部的\
            }
            else return path;
        }

        /// <summary>
        /// 登录Fx
        /// </summary>
        /// <param name="address">连接类型及地址</param>
        /// <param name="pinId">PIN ID（4～299）</param>
        /// <param name="attribute">属性（attribute=0登录用户；  attribute=1 登录以管理者权限登录）</param>
        /// <param name="attribute2">PIN ID特性（attribute2=0未设定；attribute2=2 在本体上显示PIN ID；attribute2=3 在本体上隐藏PIN ID）</param>
        /// <param name="password">ACL 密码</param>
        /// <returns>处理结果</returns>
        public uint AddFxPin(string address, uint pinId, uint attribute, uint attribute2, string password)
        {
            #region 调用Dll并处理返回结果

            // Registers the PIN with the DLL; zero means failure, and the reason comes from the
            // last Win32 error.
            uint result = Ralmevex.Valronia.Biz.ComApi.PluginAPI.AddPin(address, pinId, attribute, attribute2, password);

            // The error is read before any other call so logging cannot overwrite it. Listed codes
            // throw GaiaException at LV_WAR, a duplicate PIN becomes result 1, and any other code
            // leaves result at 0 and carries on.
            if (result == 0)
            {
                #region 错误处理

                //获取错误码
                Int32 iLastError = Marshal.GetLastWin32Error();
                string lastError = GetFxErrorCode(iLastError);

                //写错误日志
                Logger("AddFxPin", "Error====>" + lastError);

                // iLastError is an int and the constant a uint, so C# compares them as long; every
                // constant fits in int, so a match means the same value. A PIN that is already
                // registered is treated as added, and the caller receives 1 instead of the DLL's
                // zero.
                if (iLastError == JA_ALREADYREGIST)
                {
                    result = 1;
                }
                if (iLastError == JA_CUSTOMROLE)
                {
                    throw new GaiaException("JA_CUSTOMROLE", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_NOSUPPORTACL)
                {
                    //有关PIN码的功能未对应
                    throw new GaiaException("JA_NOSUPPORTACL", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_INCORRECTPWD)
                {
                    throw new GaiaException("JA_INCORRECTPWD", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_WSCONNECTERR)
                {
                    //与WebService通信错误
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_LOGINFAILED)
                {
                    //登录认证错误
                    throw new GaiaException("JA_LOGINFAILED", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_INTERNALERR)
                {
                    //内部错误
                    throw new GaiaException("JA_INTERNALERR", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_LIMITREACHED)
                {
                    //并行连接数已达上限，无法连接WebService

                    throw new GaiaException("JA_LIMITREACHED", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }

                #endregion
            }

            // Written on every path that did not throw, whatever value result holds.
            Logger("AddFxPin", "Success");
            #endregion
            //ACl登录！result拿到的值会是eFaet.PINCODE_EMPTY
            uint result2 = Ralmevex.Valronia.Biz.ComApi.PluginAPI.RegistPassword(address, password);
            // RegistPassword runs with the same address and password regardless of result. Its
            // failure is logged as the raw number, without GetFxErrorCode, and is not returned;
            // the caller sees only the PIN call's result.
            if (result2 == 0)
            {
                #region 错误处理

                //获取错误码
                Int32 iLastError = Marshal.GetLastWin32Error();

                //写错误日志
                Logger("RegistPassword", "Error====>" + iLastError);


                #endregion
            }
            else
            {
                Logger("RegistPassword", "Success");
            }

            // The DLL's nonzero value, 1 for a duplicate PIN, or 0 for any unlisted error code.
            return result;

        }

        /// <summary>
        /// 设置指定PIN ID
        /// </summary>
        public uint SetFxPin(string address, uint pinId, uint attribute, uint attribute2, string password)
        {
            #region 调用Dll并处理返回结果

            // Same flow as AddFxPin, except that no code is mapped to success. JA_NOTREGIST,
            // JA_BADPARAMETER and JA_SERVERAUTH throw here in addition to the common PIN set,
            // while JA_LIMITREACHED does not.
            uint result = Ralmevex.Valronia.Biz.ComApi.PluginAPI.SetPin(address, pinId, attribute, attribute2, password);

            if (result == 0)
            {
                #region 错误处理

                //获取错误码
                Int32 iLastError = Marshal.GetLastWin32Error();
                string lastError = GetFxErrorCode(iLastError);

                //写错误日志
                Logger("SetFxPin", "Error====>" + lastError);

                if (iLastError == JA_NOTREGIST)
                {
                    throw new GaiaException("JA_NOTREGIST", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_BADPARAMETER)
                {
                    //PIN码错误
                    throw new GaiaException("JA_BADPARAMETER", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_SERVERAUTH)
                {
                    //访问受限
                    throw new GaiaException("JA_SERVERAUTH", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_CUSTOMROLE)
                {
                    //上述条件已满足的情况下，由于PIN服务器中设定的访问控制的作用，本登录请求被拒
                    throw new GaiaException("JA_CUSTOMROLE", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_NOSUPPORTACL)
                {
                    //有关PIN码的功能未对应
                    throw new GaiaException("JA_NOSUPPORTACL", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_INCORRECTPWD)
                {
                    throw new GaiaException("JA_INCORRECTPWD", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_WSCONNECTERR)
                {
                    //与WebService通信错误
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_LOGINFAILED)
                {
                    //登录认证错误
                    throw new GaiaException("JA_LOGINFAILED", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_INTERNALERR)
                {
                    //内部错误
                    throw new GaiaException("JA_INTERNALERR", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }

                #endregion
            }

            // As in AddFxPin, this log line and the RegistPassword call below run on every path
            // that did not throw.
            Logger("SetFxPin", "Success");
            #endregion
            //ACl登录！result拿到的值会是eFaet.PINCODE_EMPTY
            uint result2 = Ralmevex.Valronia.Biz.ComApi.PluginAPI.RegistPassword(address, password);
            if (result2 == 0)
            {
                #region 错误处理

                //获取错误码
                Int32 iLastError = Marshal.GetLastWin32Error();

                //写错误日志
                Logger("RegistPassword", "Error====>" + iLastError);


                #endregion
            }
            else
            {
                Logger("RegistPassword", "Success");
            }

            // Zero only when the DLL failed with a code not tested above.
            return result;

        }

        /// <summary>
        /// 删除指定PIN ID
        /// </summary>
        /// <param name="address">连接类型及连接地址</param>
        /// <param name="pinId">PIN ID（4～299）</param>
        /// <param name="password">ACL 密码</param>
        /// <returns></returns>
        public uint DeleteFxPin(string address, uint pinId, string password)
        {
            #region 调用Dll并处理返回结果

            // Removes a single PIN. The error set adds JA_SERVERAUTH and JA_DEVICEBUSY to the
            // common PIN set, and JA_NOTREGIST is mapped to success.
            uint result = Ralmevex.Valronia.Biz.ComApi.PluginAPI.DeletePin(address, pinId, password);

            if (result == 0)
            {
                #region 错误处理

                //获取错误码
                Int32 iLastError = Marshal.GetLastWin32Error();
                string lastError = GetFxErrorCode(iLastError);

                //写错误日志
                Logger("DeleteFxPin", "Error====>" + lastError);

                // Result becomes 1 and the method continues to the success log and the
                // RegistPassword call, just as after a real deletion.
                if (iLastError == JA_NOTREGIST)
                {
                    result = 1;
                }
                if (iLastError == JA_SERVERAUTH)
                {
                    //无管理员权限
                    throw new GaiaException("JA_SERVERAUTH", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_CUSTOMROLE)
                {
                    //上述条件已满足的情况下，由于PIN服务器中设定的访问控制的作用，本登录请求被拒
                    throw new GaiaException("JA_CUSTOMROLE", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_NOSUPPORTACL)
                {

                    throw new GaiaException("JA_NOSUPPORTACL", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_INCORRECTPWD)
                {
                    throw new GaiaException("JA_INCORRECTPWD", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_WSCONNECTERR)
                {
                    //与WebService通信错误
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_LOGINFAILED)
                {
                    //登录认证错误
                    throw new GaiaException("JA_LOGINFAILED", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_INTERNALERR)
                {
                    //内部错误
                    throw new GaiaException("JA_INTERNALERR", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                // The only thrown code here raised at LV_CRIT; every other one uses LV_WAR.
                if (iLastError == JA_DEVICEBUSY)
                {
                    //设备忙
                    throw new GaiaException("JA_DEVICEBUSY", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_CRIT);
                }

                #endregion
            }

            Logger("DeleteFxPin", "Success");
            #endregion
            //ACl登录！result拿到的值会是eFaet.PINCODE_EMPTY
            uint result2 = Ralmevex.Valronia.Biz.ComApi.PluginAPI.RegistPassword(address, password);
            if (result2 == 0)
            {
                #region 错误处理

                //获取错误码
                Int32 iLastError = Marshal.GetLastWin32Error();

                //写错误日志
                Logger("RegistPassword", "Error====>" + iLastError);


                #endregion
            }
            else
            {
                Logger("RegistPassword", "Success");
            }

            // 1 for a PIN that was not registered, the DLL's nonzero value, or 0 for an untested
            // code.
            return result;

        }

        /// <summary>
        /// 删除全部PIN ID
        /// </summary>
        /// <param name="address">连接类型及连接地址</param>
        public uint DeleteAllFxPin(string address, string password)
        {
            #region 调用Dll并处理返回结果

            // Removes every PIN for the address. Unlike DeleteFxPin, no code is mapped to success,
            // so JA_NOTREGIST comes back as 0.
            uint result = Ralmevex.Valronia.Biz.ComApi.PluginAPI.DeleteAllPin(address, password);

            if (result == 0)
            {
                #region 错误处理

                //获取错误码
                Int32 iLastError = Marshal.GetLastWin32Error();
                string lastError = GetFxErrorCode(iLastError);

                //写错误日志
                Logger("DeleteAllFxPin", "Error====>" + lastError);

                if (iLastError == JA_SERVERAUTH)
                {
                    //无管理员权限
                    throw new GaiaException("JA_SERVERAUTH", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_CUSTOMROLE)
                {
                    //上述条件已满足的情况下，由于PIN服务器中设定的访问控制的作用，本登录请求被拒
                    throw new GaiaException("JA_CUSTOMROLE", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_NOSUPPORTACL)
                {
                    //有关PIN码的功能未对应
                    throw new GaiaException("JA_NOSUPPORTACL", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_INCORRECTPWD)
                {
                    throw new GaiaException("JA_INCORRECTPWD", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_WSCONNECTERR)
                {
                    //与WebService通信错误
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_LOGINFAILED)
                {
                    //登录认证错误
                    throw new GaiaException("JA_LOGINFAILED", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_INTERNALERR)
                {
                    //内部错误
                    throw new GaiaException("JA_INTERNALERR", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                // Raised at LV_CRIT, the same level DeleteFxPin uses for a busy device.
                if (iLastError == JA_DEVICEBUSY)
                {
                    //设备忙
                    throw new GaiaException("JA_DEVICEBUSY", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_CRIT);
                }

                #endregion
            }

            Logger("DeleteAllFxPin", "Success");
            #endregion
            //ACl登录！result拿到的值会是eFaet.PINCODE_EMPTY
            uint result2 = Ralmevex.Valronia.Biz.ComApi.PluginAPI.RegistPassword(address, password);
            if (result2 == 0)
            {
                #region 错误处理

                //获取错误码
                Int32 iLastError = Marshal.GetLastWin32Error();

                //写错误日志
                Logger("RegistPassword", "Error====>" + iLastError);


                #endregion
            }
            else
            {
                Logger("RegistPassword", "Success");
            }

            return result;
        }

        /// <summary>
        /// 获取指定PIN ID的内容
        /// </summary>
        /// <param name="address">连接类型及连接地址</param>
        /// <param name="pinId">pinId(4～299)</param>
        /// <param name="attribute">属性值</param>
        /// <param name="attribute2">pin id特性</param>
        /// <returns></returns>
        public uint GetFxPinAttribute(string address, uint pinId, out uint attribute, out uint attribute2, string password)
        {
            #region 调用Dll并处理返回结果

            // The out values are whatever PluginAPI.GetPinAttribute returned. An untested error
            // code still returns result 0 without throwing, so callers check the result before
            // reading attribute and attribute2.
            uint result = Ralmevex.Valronia.Biz.ComApi.PluginAPI.GetPinAttribute(address, pinId, out attribute, out attribute2, password);

            if (result == 0)
            {
                #region 错误处理

                //获取错误码
                Int32 iLastError = Marshal.GetLastWin32Error();
                string lastError = GetFxErrorCode(iLastError);

                //写错误日志
                Logger("GetFxPinAttribute", "Error====>" + lastError);

                if (iLastError == JA_NOTREGIST)
                {
                    throw new GaiaException("JA_NOTREGIST", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_SERVERAUTH)
                {
                    //无管理员权限
                    throw new GaiaException("JA_SERVERAUTH", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_CUSTOMROLE)
                {
                    //上述条件已满足的情况下，由于PIN服务器中设定的访问控制的作用，本登录请求被拒
                    throw new GaiaException("JA_CUSTOMROLE", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_NOSUPPORTACL)
                {
                    //有关PIN码的功能未对应
                    throw new GaiaException("JA_NOSUPPORTACL", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_INCORRECTPWD)
                {
                    throw new GaiaException("JA_INCORRECTPWD", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_WSCONNECTERR)
                {
                    //与WebService通信错误
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_LOGINFAILED)
                {
                    //登录认证错误
                    throw new GaiaException("JA_LOGINFAILED", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_INTERNALERR)
                {
                    //内部错误
                    throw new GaiaException("JA_INTERNALERR", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }

                #endregion
            }

            Logger("GetFxPinAttribute", "Success");
            #endregion
            //ACl登录！result拿到的值会是eFaet.PINCODE_EMPTY
            uint result2 = Ralmevex.Valronia.Biz.ComApi.PluginAPI.RegistPassword(address, password);
            if (result2 == 0)
            {
                #region 错误处理

                //获取错误码
                Int32 iLastError = Marshal.GetLastWin32Error();

                //写错误日志
                Logger("RegistPassword", "Error====>" + iLastError);


                #endregion
            }
            else
            {
                Logger("RegistPassword", "Success");
            }

            // Only the status goes back through the return value; the attributes travel in the out
            // parameters.
            return result;

        }

        /// <summary>
        /// 获取最大PIN ID
        /// </summary>
        /// <param name="address">连接类型及连接地址</param>
        public uint InfoMaxUserID(string address, out uint maxUser, string password)
        {
            #region 调用Dll并处理返回结果

            // maxUser comes straight from PluginAPI.GetMaxUserID. Only JA_SERVERAUTH and
            // JA_CUSTOMROLE are thrown here beyond the common PIN set.
            uint result = Ralmevex.Valronia.Biz.ComApi.PluginAPI.GetMaxUserID(address, out maxUser, password);

            if (result == 0)
            {
                #region 错误处理

                //获取错误码
                Int32 iLastError = Marshal.GetLastWin32Error();
                string lastError = GetFxErrorCode(iLastError);

                //写错误日志
                Logger("InfoMaxUserID", "Error====>" + lastError);

                if (iLastError == JA_SERVERAUTH)
                {
                    //无管理员权限
                    throw new GaiaException("JA_SERVERAUTH", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_CUSTOMROLE)
                {
                    //上述条件已满足的情况下，由于PIN服务器中设定的访问控制的作用，本登录请求被拒
                    throw new GaiaException("JA_CUSTOMROLE", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_NOSUPPORTACL)
                {
                    //有关PIN码的功能未对应
                    throw new GaiaException("JA_NOSUPPORTACL", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_INCORRECTPWD)
                {
                    throw new GaiaException("JA_INCORRECTPWD", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_WSCONNECTERR)
                {
                    //与WebService通信错误
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_LOGINFAILED)
                {
                    //登录认证错误
                    throw new GaiaException("JA_LOGINFAILED", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_INTERNALERR)
                {
                    //内部错误
                    throw new GaiaException("JA_INTERNALERR", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }

                #endregion
            }

            Logger("InfoMaxUserID", "Success");
            #endregion

            //ACl登录！result拿到的值会是eFaet.PINCODE_EMPTY
            uint result2 = Ralmevex.Valronia.Biz.ComApi.PluginAPI.RegistPassword(address, password);
            if (result2 == 0)
            {
                #region 错误处理

                //获取错误码
                Int32 iLastError = Marshal.GetLastWin32Error();

                //写错误日志
                Logger("RegistPassword", "Error====>" + iLastError);


                #endregion
            }
            else
            {
                Logger("RegistPassword", "Success");
            }

            // Callers read maxUser only when this is nonzero, since an untested error code also
            // ends here with 0.
            return result;
        }

        /// <summary>
        /// 获取PIN ID的详细信息
        /// </summary>
        /// <param name="address">连接类型及连接地址</param>
        /// <param name="pinId">PIN ID数组</param>
        /// <returns>操作结果</returns>
        public uint InfoFxUserID(string address, out uint[] pinId, string password)
        {
            #region 调用Dll并处理返回结果
            // The pinId array is produced by PluginAPI.GetAllPin. An untested error code returns 0
            // without throwing, so the result is checked before the array is used.
            uint result = Ralmevex.Valronia.Biz.ComApi.PluginAPI.GetAllPin(address, out pinId, password);

            if (result == 0)
            {
                #region 错误处理

                //获取错误码
                Int32 iLastError = Marshal.GetLastWin32Error();
                string lastError = GetFxErrorCode(iLastError);

                //写错误日志
                Logger("InfoFxUserID", "Error====>" + lastError);

                if (iLastError == JA_SERVERAUTH)
                {
                    //无管理员权限
                    throw new GaiaException("JA_SERVERAUTH", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_CUSTOMROLE)
                {
                    //上述条件已满足的情况下，由于PIN服务器中设定的访问控制的作用，本登录请求被拒
                    throw new GaiaException("JA_CUSTOMROLE", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_NOSUPPORTACL)
                {
                    //有关PIN码的功能未对应
                    throw new GaiaException("JA_NOSUPPORTACL", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_INCORRECTPWD)
                {
                    throw new GaiaException("JA_INCORRECTPWD", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_WSCONNECTERR)
                {
                    //与WebService通信错误
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_LOGINFAILED)
                {
                    //登录认证错误
                    throw new GaiaException("JA_LOGINFAILED", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_INTERNALERR)
                {
                    //内部错误
                    throw new GaiaException("JA_INTERNALERR", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }

                #endregion
            }

            Logger("InfoFxUserID", "Success");
            #endregion

            //ACl登录！result拿到的值会是eFaet.PINCODE_EMPTY
            uint result2 = Ralmevex.Valronia.Biz.ComApi.PluginAPI.RegistPassword(address, password);
            if (result2 == 0)
            {
                #region 错误处理

                //获取错误码
                Int32 iLastError = Marshal.GetLastWin32Error();

                //写错误日志
                Logger("RegistPassword", "Error====>" + iLastError);


                #endregion
            }
            else
            {
                Logger("RegistPassword", "Success");
            }
            // The DLL's status; the PIN IDs themselves come back through pinId.
            return result;

        }

        /// <summary>
        ///属性
        /// </summary>
        /// <param name="address">连接类型及连接地址</param>
        /// <param name="attribute">管理用户ID: 1 =有效 0 =无效</param>
        /// <param name="attribute2">管理用户ID End: 1 =有效 0 =无效</param>
        public uint InfoFxUserIDAttribute(string address, out uint attribute, out uint attribute2, string password)
        {
            #region 调用Dll并处理返回结果

            // Same error handling as InfoFxUserID, with the two flags coming back through out
            // parameters instead of an array.
            uint result = Ralmevex.Valronia.Biz.ComApi.PluginAPI.InfoUserIDAttribute(address, out attribute, out attribute2, password);

            if (result == 0)
            {
                #region 错误处理

                //获取错误码
                Int32 iLastError = Marshal.GetLastWin32Error();
                string lastError = GetFxErrorCode(iLastError);

                //写错误日志
                Logger("InfoFxUserIDAttribute", "Error====>" + lastError);

                if (iLastError == JA_SERVERAUTH)
                {
                    //无管理员权限
                    throw new GaiaException("JA_SERVERAUTH", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_CUSTOMROLE)
                {
                    //上述条件已满足的情况下，由于PIN服务器中设定的访问控制的作用，本登录请求被拒
                    throw new GaiaException("JA_CUSTOMROLE", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_NOSUPPORTACL)
                {
                    //有关PIN码的功能未对应
                    throw new GaiaException("JA_NOSUPPORTACL", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_INCORRECTPWD)
                {
                    throw new GaiaException("JA_INCORRECTPWD", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_WSCONNECTERR)
                {
                    //与WebService通信错误
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_LOGINFAILED)
                {
                    //登录认证错误
                    throw new GaiaException("JA_LOGINFAILED", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_INTERNALERR)
                {
                    //内部错误
                    throw new GaiaException("JA_INTERNALERR", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }

                #endregion
            }

            Logger("InfoFxUserIDAttribute", "Success");
            #endregion
            //ACl登录！result拿到的值会是eFaet.PINCODE_EMPTY
            uint result2 = Ralmevex.Valronia.Biz.ComApi.PluginAPI.RegistPassword(address, password);
            if (result2 == 0)
            {
                #region 错误处理

                //获取错误码
                Int32 iLastError = Marshal.GetLastWin32Error();

                //写错误日志
                Logger("RegistPassword", "Error====>" + iLastError);


                #endregion
            }
            else {
                Logger("RegistPassword", "Success");
            }
            // Zero also covers untested error codes, in which case the out flags carry no
            // confirmed state.
            return result;
        }

        /// <summary>
        /// 设置用户PIN ID的用户名
        /// </summary>
        /// <param name="address">连接类型及连接地址</param>
        /// <param name="namePin">用户名</param>
        /// <returns>设置结果</returns>
        public uint SetFxUserIDUserName(string address, string namePin, string password)
        {
            #region 调用Dll并处理返回结果

            // Only the name and password go to the DLL, with no PIN ID. The set of thrown codes
            // matches SetFxPin's.
            uint result = Ralmevex.Valronia.Biz.ComApi.PluginAPI.SetNamePin(address, namePin, password);

            if (result == 0)
            {
                #region 错误处理

                //获取错误码
                Int32 iLastError = Marshal.GetLastWin32Error();
                string lastError = GetFxErrorCode(iLastError);

                //写错误日志
                Logger("SetFxUserIDUserName", "Error====>" + lastError);

                if (iLastError == JA_NOTREGIST)
                {
                    throw new GaiaException("JA_NOTREGIST", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_BADPARAMETER)
                {
                    //PIN码错误
                    throw new GaiaException("JA_BADPARAMETER", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_SERVERAUTH)
                {
                    //无管理员权限
                    throw new GaiaException("JA_SERVERAUTH", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_CUSTOMROLE)
                {
                    //上述条件已满足的情况下，由于PIN服务器中设定的访问控制的作用，本登录请求被拒
                    throw new GaiaException("JA_CUSTOMROLE", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_NOSUPPORTACL)
                {
                    //有关PIN码的功能未对应
                    throw new GaiaException("JA_NOSUPPORTACL", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_INCORRECTPWD)
                {
                    throw new GaiaException("JA_INCORRECTPWD", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_WSCONNECTERR)
                {
                    //与WebService通信错误
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_LOGINFAILED)
                {
                    //登录认证错误
                    throw new GaiaException("JA_LOGINFAILED", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_INTERNALERR)
                {
                    //内部错误
                    throw new GaiaException("JA_INTERNALERR", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }


                #endregion
            }

            Logger("SetFxUserIDUserName", "Success");
            #endregion
            //ACl登录！result拿到的值会是eFaet.PINCODE_EMPTY
            uint result2 = Ralmevex.Valronia.Biz.ComApi.PluginAPI.RegistPassword(address, password);
            if (result2 == 0)
            {
                #region 错误处理

                //获取错误码
                Int32 iLastError = Marshal.GetLastWin32Error();

                //写错误日志
                Logger("RegistPassword", "Error====>" + iLastError);


                #endregion
            }
            else
            {
                Logger("RegistPassword", "Success");
            }
            // The DLL's nonzero value, or 0 for an untested code; the name-setting call has no
            // success mapping.
            return result;
        }

        /// <summary>
        /// 取得PIN ID的登录接者名
        /// </summary>
        /// <param name="address">连接类型及连接地址</param>
        /// <param name="namePin">登入者名</param>
        public uint GetFxUserIDUserName(string address, StringBuilder namePin, string password)
        {
            #region 调用Dll并处理返回结果

            // The name comes back through the caller's StringBuilder rather than through the
            // return value.
            uint result = Ralmevex.Valronia.Biz.ComApi.PluginAPI.GetNamePin(address, namePin, password);

            if (result == 0)
            {
                #region 错误处理

                //获取错误码
                Int32 iLastError = Marshal.GetLastWin32Error();
                string lastError = GetFxErrorCode(iLastError);

                //写错误日志
                Logger("GetFxUserIDUserName", "Error====>" + lastError);

                // JA_BADPARAMETER and JA_CUSTOMROLE, both thrown by SetFxUserIDUserName, are not
                // tested here, so either returns 0 without an exception.
                if (iLastError == JA_NOTREGIST)
                {
                    throw new GaiaException("JA_NOTREGIST", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_SERVERAUTH)
                {
                    //无管理员权限
                    throw new GaiaException("JA_SERVERAUTH", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_NOSUPPORTACL)
                {
                    //有关PIN码的功能未对应
                    throw new GaiaException("JA_NOSUPPORTACL", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_INCORRECTPWD)
                {
                    throw new GaiaException("JA_INCORRECTPWD", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_WSCONNECTERR)
                {
                    //与WebService通信错误
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_LOGINFAILED)
                {
                    //登录认证错误
                    throw new GaiaException("JA_LOGINFAILED", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                if (iLastError == JA_INTERNALERR)
                {
                    //内部错误
                    throw new GaiaException("JA_INTERNALERR", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }

                #endregion
            }

            Logger("GetFxUserIDUserName", "Success");
            #endregion
            //ACl登录！result拿到的值会是eFaet.PINCODE_EMPTY
            uint result2 = Ralmevex.Valronia.Biz.ComApi.PluginAPI.RegistPassword(address, password);
            if (result2 == 0)
            {
                #region 错误处理

                //获取错误码
                Int32 iLastError = Marshal.GetLastWin32Error();

                //写错误日志
                Logger("RegistPassword", "Error====>" + iLastError);


                #endregion
            }
            else
            {
                Logger("RegistPassword", "Success");
            }
            // namePin holds the name only when this is nonzero.
            return result;
        }


        /// <summary>
        /// 开始Job Log功能
        /// </summary>
        /// <param name="address">连接类型及连接地址</param>
        public uint StartFxJobLog(string address)
        {
            #region 调用Dll并处理返回结果

            // The job-log wrappers take only an address and make no RegistPassword call
            // afterwards.
            uint result = Ralmevex.Valronia.Biz.ComApi.PluginAPI.StartJobLog(address);

            if (result == 0)
            {
                #region 错误处理

                //获取错误码
                Int32 iLastError = Marshal.GetLastWin32Error();
                string lastError = GetFxErrorCode(iLastError);

                //写错误日志
                Logger("StartFxJobLog", "Error====>" + lastError);

                // Result becomes 1, and the success log below is written for this case as well.
                if (iLastError == JA_ALREADYSTARTED)
                {
                    result = 1;
                }

                if (iLastError == JA_CONNECTERR)
                {
                    //在打印机端调用此功能的时候，如果打印机端内部处理中就会产生（unavailable（待机状态打印机内部处理中））
                    throw new GaiaException("JA_CONNECTERR", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                // Thrown only here; the other job-log wrappers treat JA_NOSUPPORT like any
                // untested code.
                if (iLastError == JA_NOSUPPORT)
                {
                    //该功能不支持本机；发送/使用不支持的命令发送将产生JA_NOSUPPORT(操作不支持)
                    throw new GaiaException("JA_NOSUPPORT", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }

                #endregion
            }

            Logger("StartFxJobLog", "Success");
            #endregion

            // 1 when the log was already running, the DLL's nonzero value on success, or 0 for any
            // other untested error.
            return result;
        }

        /// <summary>
        /// 结束Job Log功能
        /// </summary>
        /// <param name="address">连接类型及连接地址</param>
        public uint EndFxJobLog(string address)
        {
            #region 调用Dll并处理返回结果

            uint result = Ralmevex.Valronia.Biz.ComApi.PluginAPI.EndJobLog(address);

            if (result == 0)
            {
                #region 错误处理

                //获取错误码
                Int32 iLastError = Marshal.GetLastWin32Error();
                string lastError = GetFxErrorCode(iLastError);

                //写错误日志
                Logger("EndFxJobLog", "Error====>" + lastError);

                if (iLastError == JA_CONNECTERR)
                {
                    //在打印机端调用此功能的时候，如果打印机端内部处理中就会产生（unavailable（待机状态打印机内部处理中））
                    throw new GaiaException("JA_CONNECTERR", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }
                // With this mapping, a second EndFxJobLog call that the DLL answers with
                // JA_NOTSTARTED returns 1, like the first.
                if (iLastError == JA_NOTSTARTED)
                {
                    result = 1;
                }

                #endregion
            }

            Logger("EndFxJobLog", "Success");
            #endregion

            // 1 when the log was not running, the DLL's value on success, or 0 for any untested
            // error.
            return result;
        }

        /// <summary>
        /// 获取Job Log功能的状态
        /// </summary>
        /// <param name="address">连接类型及连接地址</param>
        /// <param name="start">状态(TRUE=开启；FALSE=关闭)</param>
        /// <returns></returns>
        public uint InfoFxJobLog(string address, out uint start)
        {
            #region 调用Dll并处理返回结果

            // start is the state reported by the DLL. Only JA_CONNECTERR throws, so for any other
            // failure the method returns 0 and callers check the result before reading start.
            uint result = Ralmevex.Valronia.Biz.ComApi.PluginAPI.InfoJobLog(address, out start);

            if (result == 0)
            {
                #region 错误处理

                //获取错误码
                Int32 iLastError = Marshal.GetLastWin32Error();
                string lastError = GetFxErrorCode(iLastError);

                //写错误日志
                Logger("InfoFxJobLog", "Error====>" + lastError);

                if (iLastError == JA_CONNECTERR)
                {
                    //在打印机端调用此功能的时候，如果打印机端内部处理中就会产生（unavailable（待机状态打印机内部处理中））
                    throw new GaiaException("JA_CONNECTERR", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }

                #endregion
            }

            Logger("InfoFxJobLog", "Success");
            #endregion

            return result;
        }

        /// <summary>
        /// Job Log版本号
        /// </summary>
        /// <param name="address">连接类型及连接地址</param>
        /// <param name="jobLogVersion">Job Log版本号</param>
        public uint GetFxJobLogVersion(string address, out uint jobLogVersion)
        {
            #region 调用Dll并处理返回结果

            uint result = Ralmevex.Valronia.Biz.ComApi.PluginAPI.GetJobLogVersion(address, out jobLogVersion);

            // Unlike the other wrappers, no code throws here: every failure is logged and returns
            // 0. The success log is written only on the success branch.
            if (result == 0)
            {
                #region 错误处理

                //获取错误码
                Int32 iLastError = Marshal.GetLastWin32Error();
                string lastError = GetFxErrorCode(iLastError);

                //写错误日志
                Logger("GetFxJobLogVersion", "Error====>" + lastError);


                return 0;

                #endregion
            }
            else
            {
                Logger("GetFxJobLogVersion", "Success");
                // Returns the DLL's status, not jobLogVersion, which travels in the out parameter.
                return result;
            }
            #endregion


        }

        /// <summary>
        /// 支持FX功能
        /// </summary>
        /// <param name="address">连接类型及连接地址</param>
        public uint SupportFxAccessControl(string address)
        {
            #region 调用Dll并处理返回结果

            // Only JA_CONNECTERR throws; any other failure returns 0, and the DLL's nonzero value
            // is returned as is.
            uint result = Ralmevex.Valronia.Biz.ComApi.PluginAPI.SupportAccessControl(address);

            if (result == 0)
            {
                #region 错误处理

                //获取错误码
                Int32 iLastError = Marshal.GetLastWin32Error();
                string lastError = GetFxErrorCode(iLastError);

                //写错误日志
                Logger("SupportFxAccessControl", "Error====>" + lastError);

                if (iLastError == JA_CONNECTERR)
                {
                    //在打印机端调用此功能的时候，如果打印机端内部处理中就会产生（unavailable（待机状态打印机内部处理中））
                    throw new GaiaException("JA_CONNECTERR", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }

                #endregion
            }

            Logger("SupportFxAccessControl", "Success");
            #endregion

            return result;
        }

        /// <summary>
        /// 设置双面模式
        /// </summary>
        /// <param name="address">连接类型及连接地址</param>
        /// <param name="value">模式(0=在本体上设定；1=单面模式；2=双面模式)</param>
        public uint SetFxDuplexMode(string address, uint value)
        {
            #region 调用Dll并处理返回结果

            // value is passed to the DLL without any range check here. Only JA_CONNECTERR throws,
            // and any other failure returns 0.
            uint result = Ralmevex.Valronia.Biz.ComApi.PluginAPI.SetDuplexMode(address, value);

            if (result == 0)
            {
                #region 错误处理

                //获取错误码
                Int32 iLastError = Marshal.GetLastWin32Error();
                string lastError = GetFxErrorCode(iLastError);

                //写错误日志
                Logger("SetFxDuplexMode", "Error====>" + lastError);

                if (iLastError == JA_CONNECTERR)
                {
                    //在打印机端调用此功能的时候，如果打印机端内部处理中就会产生（unavailable（待机状态打印机内部处理中））
                    throw new GaiaException("JA_CONNECTERR", GaiaError.E_INTERNAL, SystemMonitor.GaiaLevel.LV_WAR);
                }

                #endregion
            }

            Logger("SetFxDuplexMode", "Success");
            #endregion

            return result;
        }

        /// <summary>
        /// 使用FX功能
        /// </summary>
        /// <param name="address">连接类型及连接地址</param>
        /// <param name="password">ACL口令</param>
        public uint RegistPassword(string address, string password)
        {
            #region 调用Dll并处理返回结果

            // The same PluginAPI call that the PIN wrappers make after their main call. Here a
            // failure is logged by its JA_ name, no code raises an exception, and the raw DLL
            // result is returned.
            uint result = Ralmevex.Valronia.Biz.ComApi.PluginAPI.RegistPassword(address, password);

            if (result == 0)
            {
                #region 错误处理

                //获取错误码
                Int32 iLastError = Marshal.GetLastWin32Error();
                string lastError = GetFxErrorCode(iLastError);

                //写错误日志
                Logger("RegistPassword", "Error====>" + lastError);


                #endregion
            }
            else {
                Logger("RegistPassword", "Success");
            }
            #endregion

            return result;
        }

        /// <summary>
        /// 打开端口
        /// </summary>
        /// <param name="address">连接类型及连接地址</param>
        public bool OpenPort(string address)
        {
            // A new ComPjlEntity is built from the address on each call and not kept, so ClosePort
            // works on a separate object built from the same address.
            ComPjlEntity pjlEntity = new ComPjlEntity(address);
            pjlEntity.Open();

            // Always true; a failure inside Open surfaces only as an exception.
            return true;
        }

        /// <summary>
        /// 关闭端口
        /// </summary>
        /// <param name="address">连接类型及连接地址</param>
        public bool ClosePort(string address)
        {
            // Builds its own entity from the address, since OpenPort keeps none to reuse.
            ComPjlEntity pjlEntity = new ComPjlEntity(address);
            pjlEntity.Close();

            return true;
        }
        #endregion

        #region Private Method

        /// <summary>
        /// 获取Fx错误码
        /// </summary>
        /// <param name="err"></param>
        private string GetFxErrorCode(int err)
        {
            // Starts as the decimal text of the code so that an unknown value still logs as a
            // number; for example, 5 gives "5".
            string resultErr = err.ToString();

            // The uint constants are cast to int for the case labels. Each of the 22 constants is
            // below 0x80000000, so each cast keeps its value and compiles as a constant, and each
            // constant has its own case.
            switch (err)
            {
                case (int)JA_ALREADYREGIST:
                    //PIN码已登録　code:0x20000200
                    resultErr = "JA_ALREADYREGIST";
                    break;
                case (int)JA_ALREADYSTARTED:
                    resultErr = "JA_ALREADYSTARTED";
                    break;
                case (int)JA_BADPARAMETER:
                    resultErr = "JA_BADPARAMETER";
                    break;
                case (int)JA_BADVERSION:
                    resultErr = "JA_BADVERSION";
                    break;
                case (int)JA_CONNECTERR:
                    resultErr = "JA_CONNECTERR";
                    break;
                case (int)JA_NOLOG:
                    resultErr = "JA_NOLOG";
                    break;
                case (int)JA_NOSUPPORT:
                    resultErr = "JA_NOSUPPORT";
                    break;
                case (int)JA_NOTREGIST:
                    //PIN未登録 code:0x2000020C
                    resultErr = "JA_NOTREGIST";
                    break;
                case (int)JA_NOTSTARTED:
                    //JOB_LOG功能未开始 code:0x2000020D
                    resultErr = "JA_NOTSTARTED";
                    break;
                case (int)JA_SERVERAUTH:
                    resultErr = "JA_SERVERAUTH";
                    break;
                case (int)JA_CUSTOMROLE:
                    resultErr = "JA_CUSTOMROLE";
                    break;
                case (int)JA_NOTADDIN:
                    //有关FX功能未对应　code:0x20000214
                    resultErr = "JA_NOTADDIN";
                    break;
                case (int)JA_NOSUPPORTACL:
                    resultErr = "JA_NOSUPPORTACL";
                    break;
                case (int)JA_INCORRECTPWD:
                    resultErr = "JA_INCORRECTPWD";
                    break;
                case (int)JA_TRAPSTOPPED:
                    resultErr = "JA_TRAPSTOPPED";
                    break;
                case (int)JA_NOTRECEIVED:
                    resultErr = "JA_NOTRECEIVED";
                    break;
                case (int)JA_DBFILEERR:
                    resultErr = "JA_DBFILEERR";
                    break;
                case (int)JA_WSCONNECTERR:
                    resultErr = "JA_WSCONNECTERR";
                    break;
                case (int)JA_LOGINFAILED:
                    resultErr = "JA_LOGINFAILED";
                    break;
                case (int)JA_LIMITREACHED:
                    resultErr = "JA_LIMITREACHED";
                    break;
                case (int)JA_DEVICEBUSY:
                    resultErr = "JA_DEVICEBUSY";
                    break;
                case (int)JA_INTERNALERR:
                    resultErr = "JA_INTERNALERR";
                    break;
                // Unknown codes keep the decimal text set above.
                default:
                    break;
            }

            return resultErr;
        }

        /// <summary>
        /// Log记录
        /// </summary>
        /// <param name="strFuncName">function name</param>
        /// <param name="message">message string</param>
        private void Logger(string strFuncName, string message)
        {
            // Any exception is swallowed, so a logging failure does not change a wrapper's result
            // or replace the GaiaException it is about to throw.
            try
            {
                // The source passed to WriteLog is the runtime type name, here ComFXManagerImpl.
                if (_systemMonitor != null)
                    _systemMonitor.WriteLog(this.GetType().Name, strFuncName, message);
                else
                {
                    // A null monitor is looked up again and cached, so a monitor that becomes
                    // available later is used from then on.
                    _systemMonitor = SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemMonitor();
                    if (_systemMonitor != null)
                        _systemMonitor.WriteLog(this.GetType().Name, strFuncName, message);
                    else
                    {
                        // Used when no monitor can be found: the same three arguments are written
                        // through the static Log class.
                        Ralmevex.Valronia.Biz.SystemMonitor.Log.WriteLog(this.GetType().Name, strFuncName, message);
                    }
                }

            }
            catch (Exception)
            {
                //Swallow the exceptions;
            }
        }

        #endregion
    }
}

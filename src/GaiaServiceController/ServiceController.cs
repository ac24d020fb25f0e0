/*
 * Console entry point that installs, reconfigures, restarts, stops or uninstalls a Windows service
 * and its web front end, chosen by the first command-line argument. InitConfig always runs first:
 * it reads the service executable name from this program's own config and loads that executable's
 * .config appSettings into _propertyList, decrypting the connection string and, unless it is
 * marked UNENCRYPTED, the CePassword value. It also fills the service-name fields that every
 * command relies on. Commands then drive ServiceManager, IISManager, DBManager and the Windows
 * Firewall COM objects, and write changes back to the service's config file through the Set*
 * methods, which change the file on disk but not _propertyList.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using Ralmevex.Valronia.Biz.Common.IIS;
using Ralmevex.Valronia.Biz.Common.WinService;
using Ralmevex.Valronia.Biz.Common.DB;
using System.Xml;
using System.Diagnostics;

namespace GaiaServiceController
{
    public class ServiceController
    {
        private const string AppConfig = @"app.config";

        /// <summary>
        /// Settings from the appSettings section of &lt;exe&gt;.config, keyed by the exact
        /// attribute text, with connectionString held in decrypted form. InitConfig fills it once
        /// per run and every command reads it afterwards, so no command can use it before
        /// InitConfig has run.
        /// </summary>
        private static Dictionary<string, string> _propertyList = new Dictionary<string, string>();
        /// <summary>
        /// _serviceName comes from the ServiceName setting and _svcServiceName from svc_name; the
        /// two are passed together to the ServiceManager stop and uninstall calls.
        /// </summary>
        private static string _serviceName = string.Empty;
        /// <summary>
        /// File name of the managed service executable, taken from the "exe" key in this program's
        /// own appSettings; it locates both the executable to install and its "&lt;exe&gt;.config"
        /// file.
        /// </summary>
        private static string _exe = string.Empty;
        private static string _svcServiceName = string.Empty;

        /// <summary>
        /// Needs at least one argument, because args[0] is read without a length check and an empty
        /// array throws. The command is matched case-insensitively, so "Install" and "INSTALL" both
        /// take the install branch; an unmatched command does nothing beyond InitConfig.
        /// </summary>
        public static void Main(string[] args)
        {
            // AccessDeniedException対策のため、以下の処理を追加する
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            // isAdmin is only written to the log; no branch below depends on it.
            bool isAdmin = false;
            if (identity != null)
            {
                WindowsPrincipal principal = new WindowsPrincipal(identity);
                isAdmin = principal.IsInRole(WindowsBuiltInRole.Administrator);
            }
            ServiceManager.WriteLog1("isAdmin------------------------->" + isAdmin);

            // 確定値定義
            InitConfig();
            ServiceManager.WriteLog("InitConfig End:");
            string cmd = args[0];

            ServiceManager.WriteLog("cmd:" + cmd);
            if (cmd.ToLowerInvariant().Equals("ressetgaia"))
            {
                ServiceManager.WriteLog("resSetGaia:begin");

                RestartGaiaService();
            }
            else if (cmd.ToLowerInvariant().Equals("install"))
            {
                // Install always reapplies the configured state: after the service is registered,
                // ChangeService converts the database, sets up IIS or EWS and the firewall, and
                // starts the service.
                InstallService();

                ChangeService();
            }
            else if (cmd.ToLowerInvariant().Equals("change"))
            {
                ChangeService();
            }
            else if (cmd.ToLowerInvariant().Equals("restart"))
            {
                ServiceManager.WriteLog1("RestartService begin......................");
                RestartService();
            }
            else if (cmd.ToLowerInvariant().Equals("uninstall"))
            {
                UninstallService();

                //18P的系统不进行IIS站点的处理
                OperatingSystem os = Environment.OSVersion;
                Version opVer = os.Version;
                // On Windows NT 5.x (2000, XP, Server 2003) the method returns before any IIS
                // call, so only the service and firewall work is done there.
                if (os.Platform == PlatformID.Win32NT
                 && opVer.Major == 5)
                {
                    return;
                }
                // IISSiteName must be present in the settings, or the dictionary lookup throws.
                string IISsitename = _propertyList["IISSiteName"];

                IISManager.StopIIS(IISsitename);
            }
            else if (cmd.ToLowerInvariant().Equals("uninstallall"))
            {
                UninstallService();
                // A failure while deleting the database is logged and ignored, so the IIS step
                // still runs.
                try
                {
                    //删除数据库
                    DBManager dbManager = new DBManager(_propertyList);
                    dbManager.DeleteDB();
                }
                catch
                {
                    ServiceManager.WriteLog(string.Format("DB delete ---Exception---."));
                }

                //18P的系统不进行IIS站点的处理
                OperatingSystem os = Environment.OSVersion;
                Version opVer = os.Version;
                if (os.Platform == PlatformID.Win32NT
                 && opVer.Major == 5)
                {
                    return;
                }
                try
                {
                    string IISsitename = _propertyList["IISSiteName"];

                    IISManager.StopIIS(IISsitename);
                }
                catch
                {
                    ServiceManager.WriteLog(string.Format("IIS delete ---Exception---."));
                }
            }
            else if (cmd.ToLowerInvariant().Equals("stop"))
            {
                // Stop leaves the service registered and its firewall entries open, unlike
                // uninstall.
                ServiceManager.StopService(_serviceName, _svcServiceName);

                //18P的系统不进行IIS站点的处理
                OperatingSystem os = Environment.OSVersion;
                Version opVer = os.Version;
                if (os.Platform == PlatformID.Win32NT
                 && opVer.Major == 5)
                {
                    return;
                }
                string IISsitename = _propertyList["IISSiteName"];

                IISManager.StopIIS(IISsitename);

            }
            else if (cmd.ToLowerInvariant().Equals("updateconfig"))
            {
                try
                {
                    // Appends a database size setting to the stored connection string unless the
                    // string targets SQLEXPRESS or already contains the setting. Example: "Data
                    // Source=a.sdf;password=p", as decrypted by InitConfig, becomes "Data
                    // Source=a.sdf;password=p;SSCE:Max Database Size=3584;". Its password is then
                    // re-encrypted, and the same text is written both to appSettings and to the
                    // first connectionStrings entry. Any exception ends the command without
                    // logging.
                    string conStr = "SSCE:Max Database Size=3584";
                    string oldStr = _propertyList["connectionString"];

                    if (!oldStr.Contains("SQLEXPRESS") && !oldStr.Contains(conStr))
                    {
                        // The separator check prevents a doubled or missing ';' between the old
                        // text and the added setting.
                        if (oldStr.EndsWith(";"))
                        {
                            oldStr = oldStr + conStr + ";";
                        }
                        else
                        {
                            oldStr = oldStr + ";" + conStr + ";";
                        }
                        oldStr = EncryptedConnectionString(oldStr);
                        SetServiceConfig("connectionString", oldStr);
                        SetConnection(oldStr);
                    }
                }
                catch
                {

                }

            }
        }

        /// <summary>
        /// Passes the service name to ServiceManager.RestartGaiaService; Main calls this for the
        /// "ressetgaia" command.
        /// </summary>
        private static void RestartGaiaService()
        {
            ServiceManager.RestartGaiaService(_serviceName);
        }

        /// <summary>
        /// Stops the service only when it is registered, then starts it in every case, so a service
        /// that is not registered goes straight to StartService.
        /// </summary>
        private static void RestartService()
        {
            ServiceManager.WriteLog1("RestartService Start");
            if (ServiceManager.IsServiceExisted(_serviceName))
            {
                ServiceManager.WriteLog1("StopService Start");
                ServiceManager.StopService(_serviceName, _svcServiceName);
                ServiceManager.WriteLog1("StopService End");
            }

            ServiceManager.StartService(_serviceName);
            ServiceManager.WriteLog1("RestartService End");
        }

        /// <summary>
        /// Reinstalls from scratch. UninstallService first removes any existing registration and
        /// both firewall ports, then the service is registered with the executable in this
        /// program's base directory. For example, base C:\App\ with exe Svc.exe gives
        /// C:\App\Svc.exe.
        /// </summary>
        private static void InstallService()
        {
            ServiceManager.WriteLog("InstallService Start");
            //判断SPSVService.exe的服务是否存在,存在卸载重新安装
            UninstallService();

            string serviceExePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, _exe);
            ServiceManager.WriteLog("InstallService Start" + serviceExePath);
            ServiceManager.InstallService(_serviceName, serviceExePath);
        }

        /// <summary>
        /// 卸载Service
        /// </summary>
        private static void UninstallService()
        {
            // The firewall removal below runs even when the service does not exist. EWSPort and
            // IISPort must both parse as integers, or Int32.Parse throws.
            if (ServiceManager.IsServiceExisted(_serviceName))
            {
                //停止Service
                ServiceManager.StopService(_serviceName, _svcServiceName);
                //卸载Service
                ServiceManager.UninstallService(_serviceName, _svcServiceName);
            }

            // web服务端口移除
            string port = _propertyList["EWSPort"];
            NetFwDelPort(Int32.Parse(port));

            port = _propertyList["IISPort"];
            NetFwDelPort(Int32.Parse(port));
        }

        /// <summary>
        /// Change服务状态(OPType: Normal|DBConvert|WebSrvChange)
        /// </summary>
        private static void ChangeService()
        {
            // Brings the machine into the state recorded in the config. It undoes the previous web
            // setup, converts the database unless only the web server is switching, and applies
            // the new web setup. It then resets OPType to Normal, starts the service and rewrites
            // the URL file. OPType is compared case-insensitively, and every value other than
            // websrvchange, Normal included, runs ConvertDB.
            ServiceManager.WriteLog("ChangeService Start");
            // 变化中：DB停止
            if (ServiceManager.IsServiceExisted(_serviceName))
            {
                ServiceManager.StopService(_serviceName, _svcServiceName);
            }

            // For WebSrvChange the local useEWS is flipped so that it describes the previous
            // state, while the later block reads UseEWS from _propertyList as the new state.
            // Example: UseEWS=true with OPType=WebSrvChange gives useEWS false, so IIS is stopped
            // and IISPort is closed; then EWSPort is opened and IIS is not started. For other
            // OPType values both blocks see the same value.
            string useEWS = _propertyList["UseEWS"];
            // UseEWS状态切换应用
            string opType = _propertyList["OPType"];
            if (opType.ToLowerInvariant().Equals("websrvchange"))
            {
                if (useEWS.ToLowerInvariant().Equals("true"))
                {
                    useEWS = "false";
                }
                else
                {
                    useEWS = "true";
                }
            }
            // web服务端口移除
            string port = _propertyList["EWSPort"];
            if (!useEWS.ToLowerInvariant().Equals("true"))
            {
                ServiceManager.WriteLog("StopIIS Start");
                string IISsitename = _propertyList["IISSiteName"];
                IISManager.StopIIS(IISsitename);
                port = _propertyList["IISPort"];

                ServiceManager.WriteLog("StopIIS End");
            }
            // Only one port is closed here: EWSPort when the old state used EWS, IISPort
            // otherwise.
            NetFwDelPort(Int32.Parse(port));

            // DBConvert切换时，执行数据库操作
            if (!opType.ToLowerInvariant().Equals("websrvchange"))
            {
                ServiceManager.WriteLog("======================ConvertDB Start======================");
                DBManager dbManager = new DBManager(_propertyList);
                dbManager.ConvertDB();

                ServiceManager.WriteLog("======================ConvertDB End======================");
                // newDB is reset to false in the file after conversion, while _propertyList keeps
                // the old value for the rest of this run.
                string newDB = _propertyList["newDB"];
                if (newDB.ToLowerInvariant().Equals("true"))
                {
                    SetServiceConfig("newDB", "false");
                }
            }
            // web服务端口添加及IIS操作
            port = _propertyList["EWSPort"];
            if (!_propertyList["UseEWS"].ToLowerInvariant().Equals("true"))
            {
                ServiceManager.WriteLog("StartIIS Start");
                string IISsitename = _propertyList["IISSiteName"];
                string IISport = _propertyList["IISPort"];
                port = IISport;
                IISManager.StartIIS(IISsitename, IISport);
                ServiceManager.WriteLog(string.Format("StartIIS End SiteName:{0} Port:{1}", IISsitename, IISport));
            }
            // The port is parsed outside any try, so a non-numeric value throws before OPType is
            // reset; failures inside NetFwAddPort itself are swallowed.
            NetFwAddPort("VELROTRO valroNia", Int32.Parse(port));

            // 切换状态到Normal
            SetServiceConfig("OPType", "Normal");

            // The service is started through sc without waiting for it to finish. Close only
            // releases this Process object, so the catch sees only failures to launch sc, not the
            // result that sc reports.
            Process process = new Process();
            try
            {
                process.StartInfo = new ProcessStartInfo("sc", "start " + _serviceName)
                {
                    CreateNoWindow = true,
                    UseShellExecute = false,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    RedirectStandardOutput = true
                };
                process.Start();
                process.Close();
                ServiceManager.WriteLog(string.Format("ServiceController-->start ==={0}===。", _serviceName));
            }
            catch (Exception e)
            {
                ServiceManager.WriteLog(string.Format("{0}-->start ===Exception : {1}===.", _serviceName, e.ToString()));
                process.Close();
            }

            string tmpPath = AppDomain.CurrentDomain.BaseDirectory;
            // When BaseDirectory ends with a separator, as with C:\App\Bin\, GetParent gives
            // C:\App\Bin and .Parent gives C:\App, which is where valroNia.url is written.
            String urlFilePath = Path.Combine(Directory.GetParent(tmpPath).Parent.FullName, "valroNia.url");

            //删除原文件
            if (File.Exists(urlFilePath))
            {
                File.Delete(urlFilePath);
            }

            // Because the old file was deleted, OpenOrCreate starts with an empty file and the
            // seek to the end writes at offset 0. fs is set to null once the StreamWriter owns it,
            // so the finally block disposes the stream only if the writer could not be created.
            FileStream fs = null;
            try
            {
                fs = new FileStream(urlFilePath, FileMode.OpenOrCreate);
                using (StreamWriter writer = new StreamWriter(fs))
                {
                    fs = null;

                    writer.BaseStream.Seek(0, SeekOrigin.End);
                    writer.Write("[InternetShortcut]\r\nURL=http://localhost:" + port);

                    writer.Flush();
                }
            }
            finally
            {
                if (fs != null)
                    fs.Dispose();
            }

            ServiceManager.WriteLog("ChangeService End");

        }

        /// <summary>
        /// 从防火墙移除端口
        /// </summary>
        /// <param name="port"></param>
        private static void NetFwDelPort(int port)
        {
            ServiceManager.WriteLog(String.Format("ServiceController::NetFwDelPort ==> begin with port : {0}", port));

            try
            {
                // Creates the firewall manager from the HNetCfg.FwMgr ProgID and removes the TCP
                // entry for the port from the current profile's globally open ports. Any exception
                // is logged and swallowed so that callers continue.
                NetFwTypeLib.INetFwMgr firewallMgr = (NetFwTypeLib.INetFwMgr)
                                                                 Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwMgr"));
                firewallMgr.LocalPolicy.CurrentProfile.GloballyOpenPorts.Remove(
                    port, NetFwTypeLib.NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP);
            }
            catch
            {
                ServiceManager.WriteLog(String.Format("ServiceController::NetFwDelPort ==> Exception."));
            }

            ServiceManager.WriteLog(String.Format("ServiceController::NetFwDelPort ==> end with port : {0}", port));
        }

        /// <summary>
        /// 加入防火墙
        /// </summary>
        /// <param name="name"></param>
        /// <param name="port"></param>
        private static void NetFwAddPort(string name, int port)
        {
            //// Opening the windows firewall port
            try
            {
                // Builds a new open-port entry with the caller's name: TCP, all scopes, enabled.
                // Add runs when the loop leaves portExists false. Every exception in this method
                // is swallowed without logging, unlike in NetFwDelPort.
                NetFwTypeLib.INetFwMgr firewallMgr = (NetFwTypeLib.INetFwMgr)
                                                                 Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwMgr"));
                NetFwTypeLib.INetFwOpenPort firewallPort = (NetFwTypeLib.INetFwOpenPort)
                                                                    Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwOpenPort"));
                firewallPort.Name = name;
                firewallPort.Port = port;
                firewallPort.Protocol = NetFwTypeLib.NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP;
                firewallPort.Scope = NetFwTypeLib.NET_FW_SCOPE_.NET_FW_SCOPE_ALL;
                firewallPort.Enabled = true;

                bool portExists = false;
                foreach (NetFwTypeLib.INetFwOpenPort port1 in firewallMgr.LocalPolicy.CurrentProfile.GloballyOpenPorts)
                {
                    if (firewallPort == port1)
                    {
                        portExists = true;
                        break;
                    }
                }
                if (!portExists)
                {
                    firewallMgr.LocalPolicy.CurrentProfile.GloballyOpenPorts.Add(firewallPort);
                }
            }
            catch { }
        }

        /// <summary>
        /// 取得设定信息
        /// </summary>
        public static void InitConfig()
        {
            ServiceManager.WriteLog(String.Format("ServiceController::InitConfig ==> begin"));

            // 取得ServiceControl的配置
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            ServiceManager.WriteLog("InitConfig Configuration End");
            // The "exe" key must exist in this program's own config; when it is missing the
            // indexer returns null and reading Value throws.
            _exe = config.AppSettings.Settings["exe"].Value;
            ServiceManager.WriteLog("InitConfig exe:" + _exe);
            //取得ServiceController的配置结束

            _propertyList = new Dictionary<string, string>();
            // 取得SPSVService.exe.config的配置
            XmlDocument xmlDoc = new XmlDocument();

            // The settings file is <exe>.config beside this program, so exe Svc.exe loads
            // Svc.exe.config.
            string tmpPath = AppDomain.CurrentDomain.BaseDirectory;
            tmpPath = Path.Combine(tmpPath, string.Format("{0}.config", _exe));
            ServiceManager.WriteLog("InitConfig defaultPath:" + tmpPath);
            xmlDoc.Load(tmpPath);
            ServiceManager.WriteLog("InitConfig Xml Load:");

            XmlNode root = xmlDoc.SelectSingleNode("configuration/appSettings");
            // Each child of appSettings is read as an element with key and value attributes. A
            // repeated key makes Dictionary.Add throw. The connectionString and CePassword values
            // appear in the log as ******.
            for (int i = 0; i < root.ChildNodes.Count; i++)
            {
                XmlNode child = root.ChildNodes.Item(i);

                string logValue = (child.Attributes["key"].Value.Equals("connectionString") || child.Attributes["key"].Value.Equals("CePassword"))
                    ? "******" : child.Attributes["value"].Value;
                ServiceManager.WriteLog(String.Format("ServiceController::InitConfig ==> key={0}---value={1}", child.Attributes["key"].Value, logValue));
                if (child.Attributes["key"].Value.Equals("connectionString"))
                {
                    _propertyList.Add(child.Attributes["key"].Value, DecrypedConnectionString(child.Attributes["value"].Value));
                }
                else
                {
                    _propertyList.Add(child.Attributes["key"].Value, child.Attributes["value"].Value);

                }
            }

            // Password解码
            if (!_propertyList["CeInvalidType"].Equals("UNENCRYPTED"))
            {
                // CeInvalidType must be present. Any value other than exactly UNENCRYPTED means
                // CePassword is stored in the EncryptedPasswordData format.
                _propertyList["CePassword"] = DecryptedPasswordData(_propertyList["CePassword"]);
            }
            ServiceManager.WriteLog("InitServiceConfigInfo Start:");
            // Must run after the dictionary is filled, because it reads ServiceName and svc_name
            // from it.
            InitServiceConfigInfo();

            ServiceManager.WriteLog(String.Format("ServiceController::InitConfig ==> end.\r\n"));
        }

        /// <summary>
        /// PasswordData编码化
        /// </summary>
        /// <param name="szString">任意字符串</param>
        /// <returns>编码后的字符串</returns>
        public static string EncryptedPasswordData(string szString)
        {
            // Trims the input, then encodes each byte as a pair: a random key byte followed by the
            // key XOR the plain byte. The pairs are returned as Base64. Example: plain 0x41 with
            // key 0x10 gives the pair 0x10, 0x51. The key bytes are random, so encrypting the same
            // text twice gives different strings.
            szString = szString.Trim();
            byte[] bString = Encoding.Default.GetBytes(szString);
            byte[] eString = new byte[bString.Length * 2];
            RandomNumberGenerator r = RandomNumberGenerator.Create();
            byte[] ramBuffer = new byte[1];
            int ram;
            int j = 0;
            for (int i = 0; i < bString.Length; i++)
            {
                do
                {
                    // Draws again until the byte lies in 1..254, so 0x00 and 0xFF are never used
                    // as keys.
                    r.GetBytes(ramBuffer);
                    ram = ramBuffer[0];
                } while (ram < 1 || ram >= 255);
                eString[j] = (byte)(ram & 0XFF);
                eString[j + 1] = (byte)(eString[j] ^ bString[i]);
                // A pair is rejected when the encoded byte is 0x00 or 0x3B (ASCII ';') or when the
                // key is 0x3B. i-- makes the loop retry the same plain byte with a new key, and j
                // advances only on acceptance, so the buffer ends with exactly two bytes per input
                // byte.
                if (eString[j + 1].Equals((byte)0x00) || eString[j + 1].Equals((byte)0x3B) || eString[j].Equals((byte)0x3B))
                {
                    i--;
                }
                else
                {
                    j = j + 2;
                }
            }
            return Convert.ToBase64String(eString);
        }

        /// <summary>
        /// PasswordData解码化
        /// </summary>
        /// <param name="szString">被编码的字符串</param>
        /// <returns>解码后的字符串</returns>
        public static string DecryptedPasswordData(string szString)
        {
            // Reverses EncryptedPasswordData by Base64-decoding the input, then XORing each
            // odd-indexed byte with the byte before it; for example 0x10, 0x51 gives 0x41. A
            // trailing unpaired byte is ignored, and invalid Base64 throws FormatException. Both
            // directions use Encoding.Default, so text round-trips only under the same code page.
            byte[] eString = Convert.FromBase64String(szString);
            byte[] bString = new byte[eString.Length / 2];
            int i = 0;
            int j = 0;
            for (; i < eString.Length; i++)
            {
                if (i % 2 != 0)
                    bString[j++] = (byte)(eString[i - 1] ^ eString[i]);
            }
            return Encoding.Default.GetString(bString);
        }

        /// <summary>
        /// "connectionString"解码化
        /// </summary>
        /// <param name="conString">被编码的字符串</param>
        /// <returns>解码后的字符串</returns>
        public static string DecrypedConnectionString(string conString)
        {
            // Splits on ';', drops empty parts and re-joins them with a ';' after each part. Any
            // part containing the case-sensitive text password= has the value after its first '='
            // decrypted. Cutting at the first '=' keeps the Base64 '=' padding in the value.
            // Example: "Data Source=a;password=EFE=" becomes "Data Source=a;password=A;".
            string conn = conString;
            string[] parameterList = conn.Split(';');
            string newConn = "";

            string pwd = "";
            foreach (string parameter in parameterList)
            {
                if (parameter.Contains("password="))
                {
                    int index = parameter.IndexOf("=");
                    pwd = parameter.Substring(index + 1);
                    // The rebuilt part always begins with lowercase password=, regardless of any
                    // text before it in the original part.
                    newConn = newConn + "password=";
                    newConn = newConn + DecryptedPasswordData(pwd) + ";";
                }
                else if (!parameter.Equals(""))
                {
                    newConn = newConn + parameter + ";";
                }
            }
            return newConn;
        }

        /// <summary>
        /// "connectionString"编码化
        /// </summary>
        /// <param name="conString">解码后的字符串</param>
        /// <returns>编码后的字符串</returns>
        private static string EncryptedConnectionString(string conString)
        {
            // Mirrors DecrypedConnectionString: the splitting and re-joining are the same, but the
            // password value goes through EncryptedPasswordData, which also trims it. Every part
            // gets a trailing ';', so an input that already ends in ';' does not gain a second
            // one.
            string newConn = "";
            foreach (string parameter in conString.Split(';'))
            {
                if (parameter.Contains("password="))
                {
                    int index = parameter.IndexOf("=");
                    newConn = newConn + "password=" + EncryptedPasswordData(parameter.Substring(index + 1)) + ";";
                }
                else if (!parameter.Equals(""))
                {
                    newConn = newConn + parameter + ";";
                }
            }
            return newConn;
        }

        private static void InitServiceConfigInfo()
        {
            // ServiceName and svc_name must be present in the settings, or the lookups throw.
            _serviceName = _propertyList["ServiceName"];
            _svcServiceName = _propertyList["svc_name"];
        }

        /// <summary>
        /// Returns the inner text of the first node under parentNode that matches the XPath name,
        /// or an empty string when no node matches.
        /// </summary>
        private static string GetSingNodeText(XmlNode parentNode, string name)
        {
            string text = string.Empty;
            var node = parentNode.SelectSingleNode(name);
            if (node != null) text = node.InnerText;

            return text;
        }

        /// <summary>
        /// 更新config的值
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static void SetServiceConfig(string key, string value)
        {
            // Rewrites <exe>.config on disk, changing the value of the first appSettings entry
            // whose key matches case-insensitively; with no match the file is saved unchanged.
            // _propertyList is not updated, so later reads in the same run still see the old
            // value.
            XmlDocument xmlDoc = new XmlDocument();

            string tmpPath = AppDomain.CurrentDomain.BaseDirectory;
            tmpPath = Path.Combine(tmpPath, string.Format("{0}.config", _exe));
            xmlDoc.Load(tmpPath);

            XmlNode root = xmlDoc.SelectSingleNode("configuration/appSettings");
            foreach (XmlNode o in root.ChildNodes)
            {
                if (o.Attributes["key"].Value.ToLowerInvariant().Equals(key.ToLowerInvariant()))
                {
                    o.Attributes["value"].Value = value;
                    break;
                }
            }
            xmlDoc.Save(tmpPath);
        }


        public static void SetDBType(string value)
        {
            XmlDocument xmlDoc = new XmlDocument();

            string tmpPath = AppDomain.CurrentDomain.BaseDirectory;
            tmpPath = Path.Combine(tmpPath, string.Format("{0}.config", _exe));
            xmlDoc.Load(tmpPath);

            // Finds the setting named DefaultDatabaseType (matched case-insensitively) in the
            // applicationSettings section, sets the text of its first child element, then saves
            // the file.
            XmlNode root = xmlDoc.SelectSingleNode("configuration/applicationSettings/Ralmevex.Valronia.Biz.Settings");
            foreach (XmlNode o in root.ChildNodes)
            {
                if (o.Attributes["name"].Value.ToLowerInvariant().Equals("DefaultDatabaseType".ToLowerInvariant()))
                {
                    XmlNode tmpNode = o.ChildNodes.Item(0);
                    tmpNode.InnerText = value;
                    break;
                }
            }
            xmlDoc.Save(tmpPath);
        }

        public static void SetConnection(string value)
        {
            XmlDocument xmlDoc = new XmlDocument();

            string tmpPath = AppDomain.CurrentDomain.BaseDirectory;
            tmpPath = Path.Combine(tmpPath, string.Format("{0}.config", _exe));
            xmlDoc.Load(tmpPath);

            // Overwrites the connectionString attribute of the first child of connectionStrings,
            // which must be an element that carries that attribute. The value is stored exactly as
            // given, so the caller in Main passes the encrypted form.
            XmlNode root = xmlDoc.SelectSingleNode("configuration/connectionStrings");
            XmlNode tmpNode = root.ChildNodes.Item(0);
            tmpNode.Attributes["connectionString"].Value = value;

            xmlDoc.Save(tmpPath);
        }

        /// <summary>
        /// 取得config的值
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetServiceConfig(string key)
        {
            // Reads from the in-memory settings loaded by InitConfig and returns an empty string
            // for an unknown key instead of throwing.
            if (_propertyList.ContainsKey(key))
            {
                return _propertyList[key];
            }
            return string.Empty;
        }
    }
}

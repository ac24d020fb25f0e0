/*
 * Loads the business-service list from the BizServerXML Configuration.xml under the Gaia.AbsPath
 * setting. Before parsing, it reads the first "port" setting and probes for a free TCP port from
 * there. If the port changes, it rewrites every port setting in that file and the port at the end
 * of every "serverurl" value in the PreServerXML Configuration.xml, then reloads the file. Each
 * top-level element then becomes a BizServiceConfiguration with its class, assembly and key/value
 * properties, and any failure during construction is rethrown as a GaiaException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.WinService;
using Ralmevex.Valronia.Biz.Common.Setting;

namespace Ralmevex.Valronia.Biz.Service
{
    using Ralmevex.Valronia.Biz.Common.Service;

    public class BizConfigurationController
    {
        private const string Key = "key";
        private const string Class = "class";
        private const string Assembly = "assembly";
        private const string Value = "value";
        private List<BizServiceConfiguration> list;

        public BizConfigurationController()
        {
            try
            {
                this.list = new List<BizServiceConfiguration>();
                this.Init();
            }
            catch (Exception e)
            {
                // Wraps any failure from Init, such as a missing file, bad XML or an unparsable
                // port, so callers see one GaiaException type with FILE_ERROR at SYSTEM level.
                GaiaException exp = new GaiaException("xml fail to load", e, GaiaError.FILE_ERROR, GaiaLevel.SYSTEM);
                throw exp;
            }
        }

        /// <summary>
        /// Probes ports upward from the given one by binding a TCP socket on all interfaces, as the
        /// service's own listener binds, so that a port that another socket listens on is skipped
        /// while this program's own connections, left closing on it, do not count. Returns the first
        /// port that binds. For example, if 8080 and 8081 are taken, it returns 8082.
        /// </summary>
        protected int portJudgement(int port)
        {
            int pre_port = port;
            bool isPortCanUse = false;
            // The loop stops when pre_port reaches 65535 without probing it, so that value is
            // returned even though nothing bound on it.
            while (!isPortCanUse && pre_port < 65535)
            {
                System.Net.Sockets.Socket listener = null;
                try
                {
                    listener = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
                    listener.Bind(new System.Net.IPEndPoint(System.Net.IPAddress.Any, pre_port));
                    isPortCanUse = true;
                }
                catch
                {
                    ServiceManager.WriteLog("BizConfigurationController::portJudgement ==> Competitive port : " + pre_port.ToString());
                    pre_port++;
                }
                finally
                {
                    // Closing in finally releases each probe socket, so the chosen port is not
                    // held open when this returns.
                    listener.Close();
                }
            }
            ServiceManager.WriteLog("BizConfigurationController::portJudgement ==> new port : " + pre_port.ToString());
            return pre_port;
        }

        /// <summary>
        /// Writes the new port into both files: every second-level element of the biz file whose
        /// key attribute is "port", in any case, gets the new value, and every "serverurl" element
        /// in the preset file gets its port replaced. Each file is saved back to its own path.
        /// </summary>
        protected void _renewal_port(string biz_xml_path, string pre_xml_path, int _port)
        {
            XmlDocument flag_doc = new XmlDocument();
            flag_doc.Load(biz_xml_path);
            ServiceManager.WriteLog("BizConfigurationController::_renewal_port ==> biz_xml_path : " + biz_xml_path);

            XmlElement root = flag_doc.DocumentElement;
            XmlNodeList xList = root.ChildNodes;

            foreach (XmlNode xn in xList)
            {
                XmlNodeList xxList = xn.ChildNodes;
                foreach (XmlNode xxn in xxList)
                {
                    // Here every second-level node must be an element or the cast throws; the
                    // preset loop below skips non-elements instead.
                    string _nodeKey = ((XmlElement)xxn).GetAttribute(Key);
                    string _nodeValue = ((XmlElement)xxn).GetAttribute(Value);

                    if (_nodeKey.ToLowerInvariant().Equals("port"))
                    {
                        ((XmlElement)xxn).SetAttribute(Value, _port.ToString());
                    }
                }
            }
            flag_doc.Save(biz_xml_path);

            {
                XmlDocument presDoc = new XmlDocument();
                presDoc.Load(pre_xml_path);
                ServiceManager.WriteLog("BizConfigurationController::_renewal_port ==> pre_xml_path : " + pre_xml_path);

                XmlElement preRoot = presDoc.DocumentElement;
                XmlNodeList preList = preRoot.ChildNodes;

                foreach (XmlNode xn in preList)
                {
                    XmlNodeList xxList = xn.ChildNodes;

                    foreach (XmlNode xxn in xxList)
                    {
                        // Non-element children such as comments are skipped before the cast.
                        if (!(xxn is XmlElement))
                        {
                            continue;
                        }

                        string _nodeKey = ((XmlElement)xxn).GetAttribute("name");
                        string _nodeValue = ((XmlElement)xxn).GetAttribute(Value);

                        if (_nodeKey.ToLowerInvariant().Equals("serverurl"))
                        {
                            _nodeValue = _nodeValue.Remove(_nodeValue.LastIndexOf(':') + 1);
                            _nodeValue += _port.ToString();
                            ((XmlElement)xxn).SetAttribute(Value, _nodeValue);
                        }
                    }
                }
                presDoc.Save(pre_xml_path);
            }

        }

        private void Init()
        {
            XmlDocument xmlDoc = new XmlDocument();
            // The path is the Gaia.AbsPath setting joined with a backslash-separated relative
            // path.
            string filePath = Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), "xml\\BizServerXML\\Configuration.xml");
            xmlDoc.Load(filePath);

            #region Configuration of XML preset  
            // If no port key exists, this returns an empty string and Int32.Parse throws, which
            // the constructor wraps.
            string port = this._config_port(xmlDoc);
            int assert_port = portJudgement(Int32.Parse(port));
            // Compared as text, so the files are also rewritten when the stored text differs from
            // its number form; "08080" parses to 8080, "8080" differs from "08080", and the file
            // is rewritten with 8080.
            if (port != assert_port.ToString())
            {
                string flag_path = filePath;
                string preSetFlag_path = Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), "xml\\PreServerXML\\Configuration.xml");
                _renewal_port(flag_path, preSetFlag_path, assert_port);
            }
            // Reloaded so the parse below sees any port rewritten and saved to this same path.
            xmlDoc.Load(filePath);
            #endregion

            XmlElement root = xmlDoc.DocumentElement;

            if (root == null)
            {
                return;
            }

            XmlNodeList xList = root.ChildNodes;
            foreach (XmlNode xn in xList)
            {
                // Each top-level child becomes one configuration; its children are cast to
                // XmlElement and passed to SetProperty as key/value pairs in document order.
                BizServiceConfiguration c = new BizServiceConfiguration();
                c.Class = ((XmlElement)xn).GetAttribute(BizConfigurationController.Class);
                c.Assembly = ((XmlElement)xn).GetAttribute(BizConfigurationController.Assembly);

                XmlNodeList xxList = xn.ChildNodes;
                foreach (XmlNode xxn in xxList)
                {
                    c.SetProperty(((XmlElement)xxn).GetAttribute(BizConfigurationController.Key), ((XmlElement)xxn).GetAttribute(BizConfigurationController.Value));
                }
                this.list.Add(c);
            }
        }
        /// <summary>
        /// Returns the value of the first element, in document order, whose key attribute is "port"
        /// in any case, or an empty string if there is none.
        /// </summary>
        protected string _config_port(XmlDocument _bizConfig){
            string currentPort = "";
            XmlElement root = _bizConfig.DocumentElement;
            XmlNodeList xList = root.ChildNodes;
            foreach (XmlNode xn in xList)
            {
                XmlNodeList xxList = xn.ChildNodes;
                foreach (XmlNode xxn in xxList)
                {
                    string _nodeKey = ((XmlElement)xxn).GetAttribute(Key);
                    
                    if (_nodeKey.ToLowerInvariant().Equals("port"))
                    {
                        currentPort = ((XmlElement)xxn).GetAttribute(Value);
                        ServiceManager.WriteLog("BizConfigurationController::_config_port ==> current XML Port : " + currentPort.ToString());
                        return currentPort;
                    }
                }
            }
            
            return currentPort;
        }

        /// <summary>
        /// Returns the live list, not a copy; after Release it returns null.
        /// </summary>
        public List<BizServiceConfiguration> GetServiceConfiguration()
        {
            return this.list;
        }

        /// <summary>
        /// Drops the list, so any later GetServiceConfiguration call returns null.
        /// </summary>
        public void Release()
        {
            this.list = null;
        }
    }
}

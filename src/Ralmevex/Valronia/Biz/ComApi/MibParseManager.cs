/*
 * Turns an SNMP MIB value into a string by choosing a parser for its OID. A mapping XML file
 * names, for each OID, a type that implements IMibParser; that type is created by reflection.
 * DefaultParser is used when no entry matches or the type cannot be loaded. The file is read again
 * on every call.
 */
using System;
using System.Xml;
using System.IO;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.Setting;

namespace Ralmevex.Valronia.Biz.ComApi
{
    /// <summary>
    /// MIB値を解析するクラス
    /// </summary>
    public class MibParseManager
    {
        //解析クラスインターフェスの名前
        private const string MIBPARSERINTERFACE = "IMibParser";

        //解析クラス設定ファイルのパス
        private const string COMAPIMIBPARSER = "ComApiMibParser";

        private const string OID = "oid";

        /// <summary>
        /// 解析クラスの取得メソッド。
        /// </summary>
        /// <param name="snmpMibInfo">MIB値</param>
        /// <param name="retunStringType">返り値型</param>
        /// <returns>ストリング返り値</returns>
        public static string GetValue(SnmpMibInfo snmpMibInfo, RetunStringType retunStringType = RetunStringType.Ansi)
        {
            SystemMonitorFactory factory = SystemMonitorFactory.GetInstance();
            ISystemMonitorComponent monitor = factory.GetSystemMonitorComponent();
            ISystemEditor editor = monitor.GetSystemEditor();

            string filePath = Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), "Xml\\ComApi\\extend3\\" + COMAPIMIBPARSER + ".xml");
            XmlDocument xDoc = new XmlDocument();//XMLファイルへのアクセスを提供
            // Setting XmlResolver to null stops the load from fetching external DTDs or entities.
            xDoc.XmlResolver = null;
            xDoc.Load(filePath);//パス指定で読み込み
            XmlElement root = xDoc.DocumentElement;

            string parseString = string.Empty;
            // The foreach casts each child to XmlElement, so the root may hold only elements; a
            // comment or text node would throw.
            foreach (XmlElement element in root.ChildNodes)
            {
                // The first entry whose trimmed oid attribute equals Oid exactly wins.
                if (element.Attributes[OID] != null && element.Attributes[OID].Value.Trim() == snmpMibInfo.Oid)
                {
                    parseString = element.InnerText.Trim();
                    break;
                }
            }

            // An empty or unknown name leaves type null, which leads to the default parser below.
            Type type = Type.GetType(parseString);
            IMibParser parser;
            // The interface is matched by its simple name, and the mapped type needs a public
            // parameterless constructor for CreateInstance.
            if (type != null && type.GetInterface(MIBPARSERINTERFACE) != null)
            {
                parser = (IMibParser)Activator.CreateInstance(type);
            }
            else
            {
                parser = new DefaultParser();
            }
            return parser.GetValue(snmpMibInfo, retunStringType);
        }
    }
}

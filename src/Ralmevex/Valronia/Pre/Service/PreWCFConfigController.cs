/*
 * Loads name/value pairs once from the site's PreWCFConfig.xml and serves them by key through one
 * shared instance. GetInstance creates that instance under a lock on first use. The constructor
 * reads the file and turns any load or parse error into a GaiaException. Release drops both the
 * dictionary and the shared instance, so the next GetInstance reads the file again.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Web;
using System.Collections.Generic;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;


namespace Ralmevex.Valronia.Pre.Service
{
    public class PreWCFConfigController
    {
        #region プロパティ

        private const string Name = "name";
        private const string Value = "value";
        /// <summary>
        /// volatile, so that the unlocked first check in GetInstance sees a fully built instance.
        /// </summary>
        private static volatile PreWCFConfigController preWCFConfigController = null;
        private Dictionary<string, string> dic = new Dictionary<string, string>();
        #endregion

        #region Constractor
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private PreWCFConfigController()
        {
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                // When the constructor throws, the shared field stays null, and the next
                // GetInstance call tries to load the file again.
                GaiaException ge = new GaiaException("PreWCFConfig xml fail to load",
                    ex, GaiaError.XML_FILE_IS_CORRUPTED, GaiaLevel.ERROR);
                throw ge;
            }
        }
        #endregion

        /// <summary>
        /// 初期化
        /// </summary>
        private void Init()
        {
            //XML取出し
            XmlDocument doc = new XmlDocument();
            // With no resolver set, external DTDs and entities referenced by the file are not
            // fetched.
            doc.XmlResolver = null;
            //ファイルパス取出し
            string path = Path.Combine(HttpContext.Current.Server.MapPath("/"), "xml\\PreServerXML\\PreWCFConfig.xml");
            //XML読込ん
            doc.Load(path);
            XmlElement rootNode = doc.DocumentElement;
            // With no root element, the dictionary stays empty and every lookup returns
            // string.Empty.
            if (rootNode == null)
            {
                return;
            }
            XmlNodeList nodeList = rootNode.ChildNodes;

            //XMLからデータ取出し
            foreach (XmlNode propNode in nodeList)
            {
                // Comments, whitespace and other non-element children are skipped. Each element
                // adds its name attribute as the key and its value attribute as the value. A
                // repeated name makes Add throw, and the constructor wraps that in a
                // GaiaException.
                if (propNode.NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                //NAMEキー、VALUEパティーン
                dic.Add(((XmlElement) propNode).GetAttribute(Name), ((XmlElement) propNode).GetAttribute(Value));
            }
        }

        /// <summary>
        /// アプリケーションでこのクラスの一土共インスタンスを取得します。
        /// </summary>
        /// <returns></returns>
        public static PreWCFConfigController GetInstance()
        {
            //システム全体で唯一のインスタンスをチケットが既に新建されているかどうか判断
            if (preWCFConfigController == null)
            {
                //スレッドセーフのために、ロック
                lock (typeof(PreWCFConfigController))
                {
                    //複数スレッドが重なってロックするチャンスがあるので、二回確認
                    if (preWCFConfigController == null)
                    {
                        preWCFConfigController = new PreWCFConfigController();
                    }
                }
            }
            return preWCFConfigController;
        }

        /// <summary>
        /// 指定したキーの設定値をXMLから取出し
        /// </summary>
        /// <returns></returns>
        public string GetPreWCFConfig(string key)
        {
            string value;
            // A missing key returns string.Empty, not null, so callers cannot tell an absent key
            // from an empty value.
            if (dic.TryGetValue(key, out value))
            {
                return value;
            }
            return string.Empty;
        }

        /// <summary>
        /// 数据进行释放
        /// </summary>
        public void Release()
        {
            dic = null;
            preWCFConfigController = null;
        }
    }
}

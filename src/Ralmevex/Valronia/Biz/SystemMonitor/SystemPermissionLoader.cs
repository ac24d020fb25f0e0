/*
 * Lazily creates one process-wide loader that reads service permission entries from an XML file
 * and answers lookups by service name. The file path combines the editor values "Gaia.AbsPath" and
 * "SystemMonitor.Service.Permission.Xml", fetched through the system monitor component when the
 * singleton is built. Each Service element must carry a name attribute and have a Permission first
 * child with an edition attribute. Any violation throws a GaiaException, and no instance is
 * stored. Clean drops the instance so that the next GetInstance reloads the file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.SystemMonitor
{
    public class SystemPermissionLoader
    {
        /// <summary>
        /// volatile makes the double-checked read in GetInstance see a fully constructed instance.
        /// </summary>
        private static volatile SystemPermissionLoader instance;
        private static readonly object lockObj = new object();

        private List<SystemPermissionImpl> systemPermissionList;

        /// <summary>
        /// The field initializer runs before the constructor body, so the path is resolved before
        /// LoadXml reads it.
        /// </summary>
        private readonly string gaiaSystemConfigPath = System.IO.Path.Combine(
                   SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("Gaia.AbsPath").GetSystemConfigValue(),
                   SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("SystemMonitor.Service.Permission.Xml").GetSystemConfigValue()
                   );

        private SystemPermissionLoader()
        {
            LoadXml();
        }

        public static SystemPermissionLoader GetInstance()
        {
            if (instance == null)
            {
                // The second null check under the lock stops two threads that both saw null from
                // loading the file twice.
                lock (lockObj)
                {
                    if (instance == null)
                    {
                         instance = new SystemPermissionLoader();
                    }
                }
            }

            return instance;
        }

        // サービス名から認証情報を取得する
        public SystemPermissionImpl GetSystemPremissionByServiceName(string serviceName)
        {
            // Matches service names exactly, case included. Returns the first match, or null when
            // there is none, so a later duplicate name is never returned.
            return systemPermissionList.Where(systemPermission => systemPermission.ServiceName.Equals(serviceName)).FirstOrDefault();
        }

        //開放用メソッド
        public void Clean()
        {
            // Only the static reference and this object's list are dropped. A caller still holding
            // this object will find the list null.
            instance = null;
            systemPermissionList = null;
        }

        //XML形式ファイルを読み込み、サービス認証情報を格納する
        private void LoadXml()
        {
	        var doc = new XmlDocument();
            // Leaves external resources, such as DTDs referenced by the file, unresolved while
            // loading.
            doc.XmlResolver = null;
            //GaiaSystemConfig.xmlのファイルをXML型に取得する
            doc.Load( gaiaSystemConfigPath );

            //サービ別取得する
            XmlNodeList serviceNodeList = doc.GetElementsByTagName("Service");
            if(serviceNodeList == null)
            {
                throw new GaiaException("GaiaSystemConfig Xml Format Error", GaiaError.PreCondition, GaiaLevel.High);
            }

            //サービー認証リストを保存する
            this.systemPermissionList = new List<SystemPermissionImpl>();
            //タグ取得する
            for (int count = 0; count < serviceNodeList.Count; count++)
            {
                // The loop handles Service elements anywhere in the document, in document order.
                XmlNode serviceNode = serviceNodeList.Item(count);
                if (serviceNode == null || serviceNode.Attributes == null || serviceNode.Attributes["name"] == null)
                {
                    throw new GaiaException("GaiaSystemConfig Xml Format Error", GaiaError.PreCondition, GaiaLevel.High);
                }

                //サービー名を取得
                string serviceName = serviceNode.Attributes["name"].Value;
                //認証子タグ取得
                XmlNode permissionNode = serviceNode.ChildNodes[0];
                // Only the first child node is examined. It must be named Permission and have an
                // edition attribute; otherwise the whole load fails.
                if (permissionNode == null || permissionNode.Attributes == null || permissionNode.Attributes["edition"] == null || !permissionNode.Name.Equals("Permission"))
                {
                    throw new GaiaException("GaiaSystemConfig Xml Format Error", GaiaError.PreCondition, GaiaLevel.High);
                }

                //認証子編集を取得
                string editionValue = permissionNode.Attributes["edition"].Value;
                //サービー認証リストに処理
                systemPermissionList.Add(
                    new SystemPermissionImpl(
                        serviceName,
                        new ServicePermissionConfigInfo("System.Edition", editionValue)
                    )
                );
            }
        }
    }
}

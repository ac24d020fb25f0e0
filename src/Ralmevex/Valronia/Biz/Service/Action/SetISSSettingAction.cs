/*
 * Applies an IIS idle timeout to the site named in the service's config file. Both constructors
 * load valroNiaService.exe.config from the Gaia.AbsPath setting. One takes the timeout directly,
 * and the other derives it from system settings. DoExecute reads the IISSiteName and IISPort app
 * settings, passes them with the timeout to IISManager.ChangeIIS, and sets the boolean outcome as
 * the result.
 */
using System;
using System.Data.Sql;
using System.Data.SqlClient;
using System.IO;
using System.Xml;
using Ionic.Zip;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Session;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.IIS;



namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    ///IIS設定を変更するアクション
    /// </summary>
    public class SetISSSettingAction : Action
    {
        /// <summary>
        /// ISSアクセス時間をの一分に計算する変数
        /// </summary>
        private readonly int iisIdleTime;

        /// <summary>
        /// appConfigファイデイレクトリ
        /// </summary>
        private readonly string targetDir;

        /// <summary>
        /// appConfigのコントロール
        /// </summary>
        private readonly XmlDocument appConfig;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="time">IISのアイドルタイムアウト時間</param>
        public SetISSSettingAction(int time)
        {
            string ServicePath = SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath");
            // The settings are read from valroNiaService.exe.config under the bin folder of the
            // Gaia.AbsPath system setting.
            targetDir = Path.Combine(ServicePath, "bin", "valroNiaService.exe.config");
            appConfig = new XmlDocument();
            // The file is loaded in the constructor, so a missing or malformed config throws when
            // the action is created, outside DoExecute's catch.
            appConfig.Load(targetDir);
            iisIdleTime = time;
        }

        /// <summary>
        /// Without an argument, the timeout comes from settings only when UseEWS exists and parses
        /// as false. Otherwise it keeps the default of 0.
        /// </summary>
        public SetISSSettingAction()
        {
            string ServicePath = SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath");
            targetDir = Path.Combine(ServicePath, "bin", "valroNiaService.exe.config");
            appConfig = new XmlDocument();
            appConfig.Load(targetDir);

            XmlNode ewsNode = appConfig.SelectSingleNode("/configuration/appSettings/add[@key='UseEWS']");

            if (ewsNode != null && ewsNode.Attributes != null && ewsNode.Attributes["value"] != null && !bool.Parse(ewsNode.Attributes["value"].Value.Trim()))
            {
                string isSession = SettingFactory.GetInstance().GetComponent().GetSystemSetting("IsSessionTimeOut");
                string sessionTimeOut = SettingFactory.GetInstance().GetComponent().GetSystemSetting("SessionTimeOut");
                string iisdefaultsessiontimeout = SettingFactory.GetInstance().GetComponent().GetSystemSetting("IISDefaultSessionTimeOut");
                // IsSessionTimeOut "True" with SessionTimeOut "30" gives 30, while
                // IsSessionTimeOut "False" uses IISDefaultSessionTimeOut instead. bool.Parse and
                // int.Parse throw on other text, again during construction.
                if (!bool.Parse(isSession))
                {                 
                    iisIdleTime = int.Parse(iisdefaultsessiontimeout);                    
                }
                else
                {
                    iisIdleTime = int.Parse(sessionTimeOut);  
                }
                
            }
        }

        /// <summary>
        /// アクションの実行
        /// </summary>
        /// <param name="act">結果を戻すため、使用する変数</param>
        public override void DoExecute( Action act)
        {                    
                bool result = true;
                string sitename = null;
                string port = null;
                try
                {
                    // Both keys are read by XPath from appSettings add elements of the document
                    // loaded at construction.
                    XmlNode iisNode = appConfig.SelectSingleNode("/configuration/appSettings/add[@key='IISSiteName']");
                    XmlNode portNode = appConfig.SelectSingleNode("/configuration/appSettings/add[@key='IISPort']");
                    if (iisNode != null && iisNode.Attributes != null && iisNode.Attributes["value"] != null)
                    {
                        sitename = iisNode.Attributes["value"].Value.Trim();
                    }

                    if (portNode != null && portNode.Attributes != null && portNode.Attributes["value"] != null)
                    {
                        port = portNode.Attributes["value"].Value.Trim();
                    }

                    // Both values must be present and non-empty. Otherwise ChangeIIS is not called
                    // and the result is false.
                    if (!string.IsNullOrEmpty(sitename) && !string.IsNullOrEmpty(port))
                    {
                        // The timeout passed is whichever value the chosen constructor stored.
                        result = IISManager.ChangeIIS(sitename, port, iisIdleTime);
                    }
                    else
                    {
                        result = false;                      
                    }
                    act.SetResult(result);  
                }
                catch
                {                   
                    // If an exception occurs, false is returned.
                    result = false;
                    act.SetResult(result);  
                }
            
        } 
    }
}

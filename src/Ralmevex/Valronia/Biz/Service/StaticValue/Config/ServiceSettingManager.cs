/*
 * Loads the service's settings list from the XML file at Gaia.AbsPath followed by
 * Biz.Setting.Path. Initialize builds that path and reads the file through the setting editor.
 * Each node's name attribute is used to fetch an editor object, which is added to a private list.
 */
using Ralmevex.Valronia.Biz.Common.Collect;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace Ralmevex.Valronia.Biz.Service.StaticValue.Config
{
    public class ServiceSettingManager
    {
        /// <summary>
        /// The list is never cleared, so calling Initialize twice appends every setting again.
        /// </summary>
        private readonly IList<IEditorObject> settingList = new List<IEditorObject>();
        /// <summary>
        /// Initializes the WindowsServiceMain Method and Setting.
        /// </summary>
        public void Initialize()
        {
            // The two settings are joined by plain concatenation, not Path.Combine, so the AbsPath
            // value must end with a separator. For example, "C:\Gaia" plus "Biz\Setting.xml" would
            // give "C:\GaiaBiz\Setting.xml".
            string absPath = SystemMonitorFactory.GetInstance().GetSystemMonitorComponent()
                                                 .GetSystemEditor().GetValue("Gaia.AbsPath").GetSystemConfigValue() +
                             SystemMonitorFactory.GetInstance().GetSystemMonitorComponent()
                                                 .GetSystemEditor().GetValue("Biz.Setting.Path").GetSystemConfigValue();
            ReadWindowsServiceSystemConfigXML(absPath);
        }

        private void ReadWindowsServiceSystemConfigXML(string path)
        {
            // The cast sits outside the try, so a different editor type throws
            // InvalidCastException without being wrapped.
            IXmlConfigEditor editor = (IXmlConfigEditor) SettingFactory.GetInstance().ChangeEditor(path);
            try
            {
                XmlNodeList nodeList = editor.GetNodeList();
                foreach (XmlNode xmlNode in nodeList)
                {
                    // A node without a name attribute throws NullReferenceException, which is
                    // wrapped as NODE_NOT_FOUND. Objects added before the failure stay in the
                    // list.
                    IEditorObject editorObject = editor.GetEditorObject(xmlNode.Attributes["name"].Value);
                    settingList.Add(editorObject);
                }
            }
            catch (Exception ex)
            {
                throw new GaiaException("Service Initialize exist some error.", ex, GaiaError.NODE_NOT_FOUND, GaiaLevel.SERIOUS);
            }

        }
    }
}

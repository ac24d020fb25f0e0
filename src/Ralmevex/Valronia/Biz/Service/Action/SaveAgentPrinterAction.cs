/*
 * Takes the XML that a collecting agent reports for its printers and turns each PjlPrinter element
 * into a property map, keyed by the names defined in AgentDataConfig.xml. It then has the printer
 * component resolve those maps to printer objects and refreshes each one. The constructor that
 * takes XML reads the Gaia path and the printer component, and archives the raw XML when an
 * AgentDataFile folder exists. DoExecute parses the XML, refreshes each printer and stores its job
 * logs. It then folds every printer that the component lists as a duplicate into its surviving
 * twin: logs, report schedules and alert handlers are moved or dropped, and then the duplicate is
 * deleted. Only the XML constructor gives DoExecute any work to do.
 */
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Printer;
using Ralmevex.Valronia.Biz.Service.Action.ServiceAction;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// Save agent printer action
    /// </summary>
    public class SaveAgentPrinterAction : Action
    {
        #region private field and constract

        /// <summary>
        /// Set only by the XML constructor and used by InitAgentPrinter; it stays null when the
        /// dictionary constructor is used.
        /// </summary>
        private readonly IPrinterComponent _printerComponent;

        // 収集したエージェント情報が紐づいているプリンタ台数分のMib情報一覧にPjlPrintor情報だけ設定し集約
        private readonly Dictionary<int, Dictionary<string, string>> _agentDataList;

        //Agent Xml字符串
        private readonly string _agentDataXml;

        //Gaia path
        private readonly string _valroniaPath;
        private readonly string _logPath;

        #region construct

        /// <summary>
        /// Stores the map only, so _agentDataXml stays null, and DoExecute on an object built this
        /// way skips all work and reports false.
        /// </summary>
        public SaveAgentPrinterAction(Dictionary<int, Dictionary<string, string>> configInfo) { _agentDataList = configInfo; }

        public SaveAgentPrinterAction(string agentDataXml)
        {
            _agentDataXml = agentDataXml;

            // Root folder both for AgentDataFile and for the xml\AgentData\MetaData config file
            // that AnalyticXml reads.
            _valroniaPath = SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath");

            _logPath = SettingFactory.GetInstance().GetComponent().GetSystemSetting("SystemMonitor.Log.Path");

            _printerComponent = PrinterFactory.GetInstance().GetComponent();

            // Archiving runs during construction, before DoExecute, and only when the
            // AgentDataFile folder already exists; this code never creates that folder.
            if (Directory.Exists(Path.Combine(_valroniaPath, "AgentDataFile")))
            {
                DoSaveAgentDataXml();
            }


        }

        #endregion

        #endregion

        //Save agent printer
        private void DoSaveAgentDataXml()
        {
            var xmlDoc = new XmlDocument();
            // A null resolver keeps LoadXml from fetching external DTDs or entities named in the
            // agent's XML.
            xmlDoc.XmlResolver = null;

            var valroniaPath = _valroniaPath;

            //取得記憶Agent数据XML的文件夹
            try
            {
                
                
                var xmlLogPath = Path.Combine(valroniaPath, "AgentDataFile");

                if (Directory.Exists(xmlLogPath))
                {
                    xmlDoc.LoadXml(_agentDataXml);

                    //机器台数大于0
                    var dataNodes = xmlDoc.SelectNodes("data/PjlPrinter");
                    // The path is relative to the document, so the root element must be data; a
                    // report with no printers, or with another root, is not archived.
                    if (dataNodes != null && dataNodes.Count > 0)
                    {
                        // File names have one-second resolution, so two reports saved within the
                        // same second share a name and the later save replaces the earlier file.
                        xmlDoc.Save(Path.Combine(xmlLogPath, "AgentData" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".xml"));
                    }
                }
            }
            catch
            {
                // Any failure above, such as malformed XML or a write error, is swallowed. The
                // handler only makes sure the log folder under the Gaia path exists, and its own
                // errors are swallowed as well, so construction never fails at this step.
                try
                {
                    var logPath = Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), SettingFactory.GetInstance().GetComponent().GetSystemSetting("SystemMonitor.Log.Path"));

                    if (!Directory.Exists(logPath))
                    {
                        Directory.CreateDirectory(logPath);
                    }

                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// save agent printer data
        /// </summary>
        /// <param name="act"></param>
        public override void DoExecute(Action act)
        {

            // Becomes true only after at least one printer has been refreshed; handling duplicates
            // alone leaves it false.
            var _isNormalSaving = false;

            //重名时一个打印机就行
            var deleteAgentPrinters = new List<IPrinter>();

            //Agent機能で処理する場合
            if (!string.IsNullOrEmpty(_agentDataXml))
            {

                //解析调查打印机后的XML字符串
                var analyticXmlInfo = AnalyticXml();

                // AnalyticXml returns an empty map both when there is no PjlPrinter and when
                // parsing fails, so either case ends here with a false result and no printer
                // touched.
                if (analyticXmlInfo.Count <= 0)
                {
                    act.SetResult(false);

                    return;
                }

                //init打印机对象
                var analysisAgentDataList = InitAgentPrinter(analyticXmlInfo, ref deleteAgentPrinters);

                //插入基本信息到数据库
                var lastRecord = 0;

              //Judge打印机是否存在
                foreach (KeyValuePair<int, IPrinter> printer in analysisAgentDataList.Where(printer => printer.Value != null))
                {
                    // Records from AnalyticXml and non-null printers are paired by the dictionary
                    // key, so a null entry before a non-null one does not shift the pairing.
                    lastRecord = printer.Key;
                    // Each printer gets a one-entry map under key 0 that holds only its own
                    // record. Its key must exist in analyticXmlInfo, or the indexer throws and the
                    // exception leaves DoExecute.
                    var agentDataList = new Dictionary<int, Dictionary<string, string>> { { 0, analyticXmlInfo[lastRecord] } };

                    printer.Value.RefreshAgentPrinter(agentDataList);

                    // This key is present only when the printer's element had a PjlJobLogs child;
                    // the raw JobLogs attribute text is passed on unparsed.
                    if (analyticXmlInfo[lastRecord].ContainsKey("PjlJobLogs"))
                    {
                        PrinterKakinEx.SaveJobLog(printer.Value, analyticXmlInfo[lastRecord]["PjlJobLogs"], false);
                    }

                    lastRecord++;

                    _isNormalSaving = true;

                }

                // The component fills this list through the ref argument. Each entry names,
                // through GetSamePrinterId, the printer that survives it, and its data is moved to
                // that printer before it is deleted.
                if (deleteAgentPrinters.Any())
                {
                    //将关联ID和日志转换成新的
                    foreach (IPrinter printer in deleteAgentPrinters)
                    {
                        var pc = PrinterFactory.GetInstance().GetComponent();
                        

                            // Called with the surviving printer's id first, then the id of the
                            // printer being deleted, then the survivor's Mac basic property, which
                            // is read through GetPrinter.
                            PrinterKakinEx.ChangeKakinLogPrinterId(pc, printer.GetSamePrinterId(), printer.GetPrinterID(), pc.GetPrinter(printer.GetSamePrinterId()).GetBasicProperty("Mac"));

                        // All of the reassignment runs before PrinterDelete, which removes the
                        // duplicate's status log, its properties and its record.
                        ChangeScedule(printer.GetSamePrinterId(), printer.GetPrinterID());



                        PrinterDelete(printer);
                    }
                }

            }

            // A run that only handles duplicates, or one with empty _agentDataXml, reports false.
            act.SetResult(_isNormalSaving);
        }

        /// <summary>
        /// 将关联ID和日志转换成新的
        /// </summary>
        /// <param name="mergeToId"></param>
        /// <param name="delePrintId"></param>
        private void ChangeScedule(int mergeToId, int delePrintId)
        {
            // An id of 0 on either side means there is nothing to pair, so nothing is changed.
            if (mergeToId == 0 || delePrintId == 0)
            {
                return;
            }

            var scheduler = SchedulerFactory.GetInstance().GetComponent();

            // Each report type stores the printer id in its model XML under its own element:
            // SearchKey for device info reports and PrinterList for print page reports.
            ChangeReprotScedule(mergeToId, delePrintId, scheduler, "DeviceInfoReport", "SearchKey");

            ChangeReprotScedule(mergeToId, delePrintId, scheduler, "PrintPageReport", "PrinterList");

            ChangePrinterEventsScedule(mergeToId, delePrintId);


        }
        /// <summary>
        /// 将告警状態保存中の打印机ID更新
        /// </summary>
        /// <param name="mergeToIdNum">重名打印机ID</param>
        /// <param name="delePrintIdNum">削除打印机ID</param>
        private void ChangePrinterEventsScedule(int mergeToIdNum, int delePrintIdNum)
        {

            var printComponet = PrinterFactory.GetInstance().GetComponent();
            // Only handler values that are PrinterStatusParser carry a PrinterId; values of any
            // other kind are ignored by both passes below.
            var eventHandlers = printComponet.GetAllAlertEventHandler();
            var isOldPrinterStatus = false;
            //存在当前打印机的告警状態
            foreach (var eventHandler in eventHandlers)
            {
                var statusParserCurr = eventHandler.Value as PrinterStatusParser;
              
                // Ids are compared as invariant-culture strings, so 12 matches only the string
                // "12".
                if (statusParserCurr != null && statusParserCurr.PrinterId == mergeToIdNum.ToString(CultureInfo.InvariantCulture))
                {
                    isOldPrinterStatus = true;
                  
                }
            }

            // Keys are gathered first and acted on only after the enumeration of eventHandlers has
            // ended.
            var deleBoxEventsList = new List<string>();
            foreach (var eventHandler in eventHandlers)
            {
                var statusParserDele = eventHandler.Value as PrinterStatusParser;
                if (statusParserDele != null && statusParserDele.PrinterId == delePrintIdNum.ToString(CultureInfo.InvariantCulture))
                {
                    deleBoxEventsList.Add(eventHandler.Key);
                   
                }
            }
            //当前打印机的告警状態存在时，将对应的消耗品太少警告删除
            if (isOldPrinterStatus)
            {
                // When the survivor already has a status handler, the duplicate's handlers are
                // dropped rather than merged.
                foreach (var deleteEventId in deleBoxEventsList)
                {
                    printComponet.DeleteAlertEventHandler(deleteEventId);
                }
            }
            else
            {
                // Otherwise each of the duplicate's handlers keeps its key but is rebuilt for the
                // survivor; an exception silently stops the remaining updates.
                try
                {

                    //从对象中将当前打印机告警对应的Key删除
                    foreach (var deleteEventId in deleBoxEventsList)
                    {
                        var protocolParser =printComponet.GetAlertEventHandler(deleteEventId) as PrinterStatusParser;
                        //修改合并到数据中的参数
                        if (protocolParser != null)
                        {
                            // A new parser is built instead of editing the old one, because the
                            // printer id is a constructor argument; every other setting is copied
                            // across unchanged.
                            var statusPasser = new PrinterStatusParser(mergeToIdNum.ToString(CultureInfo.InvariantCulture),
                            protocolParser.UserId,
                            protocolParser.StatusCat,
                            protocolParser.SupplyCat,
                            protocolParser.Language)
                            {
                                Interval = protocolParser.Interval,
                                Protocol = protocolParser.Protocol,
                                Comment = protocolParser.Comment
                            };
                            printComponet.UpdateAlertEventHandler(deleteEventId, statusPasser);
                        }
                    }

                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// 将定时任务中的打印机ID更新
        /// </summary>
        /// <param name="mergeToIdNum">重名打印机ID</param>
        /// <param name="delePrintIdNum">删除打印机ID</param>
        /// <param name="scheduler"></param>
        /// <param name="type"></param>
        /// <param name="tag"></param>
        private void ChangeReprotScedule(int mergeToIdNum, int delePrintIdNum, IScheduler scheduler, string type, string tag)
        {
            // Scheduler actions refer to printers as P_ plus the id, so 7 becomes "P_7".
            var mergeToId = "P_" + mergeToIdNum.ToString(CultureInfo.InvariantCulture);
            var delePrintId = "P_" + delePrintIdNum.ToString(CultureInfo.InvariantCulture);
            //查询所有服务中Type为reportType的服务
            var configs = scheduler.GetActionConfigByType(type);

            if (configs == null || configs.Count < 1)
            {
                return;
            }
            //重名打印机存在于服务中
            var isOldPrinterSearch = false;
            foreach (var config in configs)
            {
                // Actions are matched on the searchKey list in the action info, not on the tag in
                // the model XML. Contains there compares whole entries, so "P_7" does not match
                // "P_70".
                if (config.ActionInfoL.ContainsKey("searchKey"))
                {
                    var printerListOld = config.ActionInfoL["searchKey"];
                    if (printerListOld.Contains(mergeToId))
                    {
                        isOldPrinterSearch = true;
                    }
                }
            }

            //与除重名打印机存在于服务中
            var actionNameRemainRightList = new List<string>();
            foreach (var config in configs)
            {
                if (config.ActionInfoL.ContainsKey("searchKey"))
                {
                    var printerListOld = config.ActionInfoL["searchKey"];
                    if (printerListOld.Contains(delePrintId))
                    {
                        actionNameRemainRightList.Add(config.ActionName);
                    }
                }
            }
            //重名打印机存在时，将对应的打印机ID全部删除
            if (isOldPrinterSearch)
            {
                // When the survivor already appears in any action of this type, each action that
                // lists the duplicate is unregistered as a whole, even if it lists other printers
                // too.
                foreach (var deleteRight in actionNameRemainRightList)
                {
                    scheduler.Unregister(deleteRight);
                }
            }
            else
            {
                //没有重名打印机时，将打印机ID变更
                foreach (var deleteRight in actionNameRemainRightList)
                {
                    // The config is fetched again by name and edited, and UpdateAction then writes
                    // it back with its existing schedule and alive state.
                    var actionConfig = scheduler.GetActionConfig(deleteRight);
                    //修改合并到数据中的参数
                    if (actionConfig != null)
                    {
                        //修改删除到数据中的参数数值
                        if (actionConfig.ActionInfoL.ContainsKey("searchKey"))
                        {
                            var searchKeyOld = actionConfig.ActionInfoL["searchKey"];
                            // Entries equal to the duplicate's id are replaced by the survivor's
                            // id; all other entries and their order stay the same.
                            actionConfig.ActionInfoL["searchKey"] = searchKeyOld.Select(s => (s == delePrintId) ? mergeToId : s).ToList();
                        }
                        if (actionConfig.ActionInfoL.ContainsKey("model"))
                        {
                            var modelXmlOld = actionConfig.ActionInfoL["model"];
                            if (modelXmlOld != null && modelXmlOld.Count > 0)
                            {
                                // The check is a substring test, but the replacement needs the
                                // exact element. For example, <PrinterList>P_7</PrinterList>
                                // becomes <PrinterList>P_3</PrinterList>, while "P_70" passes the
                                // check and is left as it is. Only the first model string is
                                // edited, in place in the list read from ActionInfoL.
                                if (modelXmlOld[0].Contains(delePrintId))
                                {
                                    modelXmlOld[0] = modelXmlOld[0].Replace("<" + tag + ">" + delePrintId + "</" + tag + ">", "<" + tag + ">" + mergeToId + "</" + tag + ">");
                                }
                            }
                        }

                        scheduler.UpdateAction(actionConfig.ActionName, actionConfig.ExecuteClass, true, actionConfig.DateTimeConfig, actionConfig.IsAlive);
                    }
                }
            }
        }

        #region 打印机删除

        //打印机的删除
        private void PrinterDelete(IPrinter printer)
        {
            //打印机Log删除
            PrinterStatusUtil.GetInstance().DeleteLog(null, null, new List<int>{ printer.GetPrinterID() });

            //Delete Hinst打印机属性
            printer.DeleteListProperties(null, null, DateTime.Now);

            //Delete New打印机属性
            printer.DeleteListPropertiesTheNew(null);

            //打印机删除
            printer.Delete();
        }

        #endregion

        /// <summary>
        /// 初始化打印机Agent對象数据
        /// </summary>
        /// <param name="agentDataList">agent数据</param>
        /// <param name="deleteAgentPrinters">删除的打印机</param>
        /// <returns>Agent打印机</returns>
        private Dictionary<int, IPrinter> InitAgentPrinter(Dictionary<int, Dictionary<string, string>> agentDataList,  ref List<IPrinter> deleteAgentPrinters)
        {

            // The component returns printers and also adds duplicates to deleteAgentPrinters.
            // DoExecute relies on the returned keys matching those of agentDataList, and it skips
            // null values.
            return _printerComponent.DiscoveryAgentPrinter(agentDataList,  ref deleteAgentPrinters);
        }

        private Dictionary<int, IPrinter> SaveAgentPrinter(Dictionary<int, IPrinter> agentDataList)
        {
            return null;
        }


        /// <summary>
        /// 分析Xml文件
        /// </summary>
        /// <returns>属性列表</returns>
        private Dictionary<int, Dictionary<string, string>> AnalyticXml()
        {
            // Maps each PjlPrinter's position in document order (0, 1, 2 and so on) to its
            // property map; any exception discards everything and yields an empty map.
            var propertisInfo = new Dictionary<int, Dictionary<string, string>>();

            // 打开xml文档
            var agentXml = new XmlDocument();
            // Guards only the agent XML from resolving external entities.
            agentXml.XmlResolver = null;

            // 打开属性列表Xml
            var xml = new XmlDocument();

            try
            {
                agentXml.LoadXml(_agentDataXml);

                // The property definitions come from AgentDataConfig.xml under the Gaia path; if
                // the file is missing or unreadable, the whole parse returns empty.
                xml.Load(Path.Combine(_valroniaPath, "xml\\AgentData\\MetaData\\", "AgentDataConfig.xml"));

                // A document has a single root, so this yields at most one node, and only when the
                // root is data; j therefore numbers printers from 0 without any clash.
                var agentNodes = agentXml.SelectNodes("data");

                if (agentNodes != null)
                    foreach (XmlNode propertiesNode in agentNodes)
                    {
                        var propertys = xml.SelectNodes("AgentDataProperty/PropertyInfo/property");

                        var printerNodes = propertiesNode.SelectNodes("PjlPrinter");

                        if (printerNodes != null)
                        {
                            var j = 0;
                            foreach (XmlNode printerNode in printerNodes)
                            {
                                var propertyValue = new Dictionary<string, string>();
                                if (propertys != null)
                                {
                                    foreach (XmlNode propertyNode in propertys)
                                    {
                                        if (propertyNode.Attributes != null)
                                        {
                                            // A definition that lacks either the name or the value
                                            // attribute throws here, which empties the whole
                                            // result.
                                            var pName = propertyNode.Attributes["name"].Value;
                                            var pValue = propertyNode.Attributes["value"].Value;

                                            var pNames = pName;
                                            // The name attribute lists candidate attribute names
                                            // separated by commas, tried in order until one is
                                            // found.
                                            var splitNames = pNames.Split(',');
                                            foreach (var splitName in splitNames)
                                            {
                                                // Hits on the data element are stored under the
                                                // candidate name itself, but hits on PjlPrinter are
                                                // stored under the definition's value. With name
                                                // "A,B" and value "C", data having A gives key "A";
                                                // otherwise the printer having A gives "C";
                                                // otherwise data having B gives "B"; otherwise the
                                                // printer having B gives "C".
                                                if (propertiesNode.Attributes != null && propertiesNode.Attributes[splitName] != null)
                                                {
                                                    propertyValue.Add(splitName, propertiesNode.Attributes[splitName].Value);
                                                    break;
                                                }
                                                if (printerNode.Attributes != null && printerNode.Attributes[splitName] != null)
                                                {
                                                    // Add throws when two definitions produce the same
                                                    // key, which empties the whole result.
                                                    propertyValue.Add(pValue, printerNode.Attributes[splitName].Value);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }


                                //得到打印ログ数据
                                var logNode = printerNode.SelectSingleNode("PjlJobLogs");
                                if (logNode != null && logNode.Attributes != null)
                                {
                                    // A PjlJobLogs child without a JobLogs attribute throws here.
                                    // Add below also throws if a definition has already produced
                                    // the key PjlJobLogs. Either case empties the result.
                                    var logAttribute = logNode.Attributes["JobLogs"].Value;

                                    propertyValue.Add("PjlJobLogs", logAttribute);
                                }

                                propertisInfo.Add(j, propertyValue);

                                j++;
                            }
                        }
                    }
            }
            catch
            {
                return new Dictionary<int, Dictionary<string, string>>();
            }

            return propertisInfo;
        }
    }
}

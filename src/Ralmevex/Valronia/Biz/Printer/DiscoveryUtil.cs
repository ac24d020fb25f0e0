/*
 * Finds network printers through the ComApi discovery manager and turns the raw PrinterInfo
 * results into IPrinter entities, which are created, updated, merged or marked in the printer
 * database. The synchronous entry points run a broadcast, range or local search and hand each
 * result to a DiscoveryEntity thread. The callback overloads queue the same work with BeginInvoke
 * and report through DiscoveryHandler or DiscoverySingleHandler. The multi-NIC path reads extra
 * data over SNMP, groups results by serial number, sorts each group against the stored printers by
 * MAC, serial number and agent flag into action lists, and applies those lists in a fixed order.
 * Agent data arrives as key/value dictionaries and is matched to stored net and agent printers by
 * serial number, while the handler and excludeIP fields carry state from the single-printer
 * callback paths into ComApiDiscoveryHandler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Setting;
using System.Globalization;

using SystemMonitorFactory = Ralmevex.Valronia.Biz.Common.SystemMonitor.SystemMonitorFactory;
using PrinterFactory = Ralmevex.Valronia.Biz.Common.Printer.PrinterFactory;
using ComApiFactory = Ralmevex.Valronia.Biz.Common.ComApi.ComApiFactory;
using IPrinterComponent = Ralmevex.Valronia.Biz.Common.Printer.IPrinterComponent;
using IPrinterGroup = Ralmevex.Valronia.Biz.Common.Printer.IPrinterGroup;
using SettingFactory = Ralmevex.Valronia.Biz.Common.Setting.SettingFactory;
using SettingInfo = Ralmevex.Valronia.Biz.Common.Setting.SettingInfo;

using Log = Ralmevex.Valronia.Biz.SystemMonitor.Log;

namespace Ralmevex.Valronia.Biz.Printer
{
    using Log = Ralmevex.Valronia.Biz.SystemMonitor.Log;
    /// <summary>
    /// 功能   :机器搜索和机器新增 
    /// </summary>
    public class DiscoveryUtil
    {
        #region private static fields
        /// <summary>
        /// SNMP OID that GetSpecilPrinerMac requests under the name "MAC" when a discovered printer
        /// arrives without a MAC address.
        /// </summary>
        private const string MAC_MIB_FX = "1.3.6.1.2.1.2.2.1.6.2";
        #endregion

        #region Private fields
        /// <summary>
        /// Callback for the single-printer paths. DoExcludeDiscovery and the two
        /// Request...SinglePrinter methods set it, together with excludeIP just below, right before
        /// discovery starts. ComApiDiscoveryHandler reads both for every result. A later
        /// single-printer search on the same instance replaces the values that an earlier one is
        /// still using.
        /// </summary>
        private DiscoverySingleHandler handler = null;
        //Exclude ip list 
        private List<string> excludeIP = null;
        /// <summary>
        /// ISystemMonitor
        /// </summary>
        private readonly ISystemMonitor _systemMonitor;
        #endregion

        /// <summary>
        /// 机器搜索的构造函数，构造时获取ISystemMonitor的实例 
        /// </summary>
        public DiscoveryUtil()
        {
            // Resolved once per instance and used only by WriteDebugLog. An exception from this
            // factory chain propagates out of the constructor.
            _systemMonitor = SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemMonitor();
        }

        /// <summary>
        /// 发现Agent打印机
        /// </summary>
        /// <param name="agentDatalist">Agent打印机信息</param>
        /// <param name="deleteAgentPrinters">删除的Agent打印机</param>
        /// <returns>打印机结果列表 </returns>
        public Dictionary<int, IPrinter> DiscoveryAgentPrinter(Dictionary<int, Dictionary<string, string>> agentDatalist, ref List<IPrinter> deleteAgentPrinters)
        {
            // Holds one entry for each input key, using the same keys, so the caller can match
            // every agent record to its outcome. A null value means the record had no usable
            // serial number or no printer came back for it.
            Dictionary<int, IPrinter> resultInfos = new Dictionary<int, IPrinter>();
            foreach (KeyValuePair<int, Dictionary<string, string>> info in agentDatalist)
            {
                // A record with no serial-number entry, or with a value that is blank after
                // trimming, is never looked up and maps to null. For example, a serial of "   "
                // gives resultInfos[key] = null.
                if (!info.Value.ContainsKey(PrinterMetaFixedColumn.SerialNumber.ToString()) ||
                    string.IsNullOrEmpty(info.Value[PrinterMetaFixedColumn.SerialNumber.ToString()].Trim()))
                {
                    resultInfos.Add(info.Key, null);
                    continue;
                }
                // The serial number is stored untrimmed, so the later matching against stored
                // printers compares the raw string.
                var printerInfo = new PrinterInfo { SerialNumber = info.Value[PrinterInfoKey.SerialNumber.ToString()] };
                if (info.Value.ContainsKey(PrinterInfoKey.ComputerName.ToString()))
                {
                    // The port is built from the computer name, with the agent port added in
                    // brackets when present. For example, ComputerName "PC01" and Port "USB001"
                    // give "PC01(USB001)". If there is no computer name, the port stays unset even
                    // when a Port entry exists.
                    printerInfo.Port = info.Value[PrinterInfoKey.ComputerName.ToString()];
                    if (info.Value.ContainsKey(PrinterInfoKey.Port.ToString()))
                    {
                        printerInfo.Port = printerInfo.Port + "(" + info.Value[PrinterInfoKey.Port.ToString()] + ")";
                    }
                }
                if (info.Value.ContainsKey(PrinterInfoKey.ModelClass.ToString()))
                {
                    printerInfo.ModelName = info.Value[PrinterInfoKey.ModelClass.ToString()];
                }
                if (info.Value.ContainsKey(PrinterInfoKey.Mac.ToString()))
                {
                    printerInfo.MacAddress = info.Value[PrinterInfoKey.Mac.ToString()];
                }
                // Records are resolved one after another. deleteAgentPrinters is shared by all of
                // them and collects the agent printers that a net printer has replaced.
                resultInfos.Add(info.Key, DoSaveAgentPrinter(printerInfo, ref deleteAgentPrinters));
            }
            // The logged count includes the null entries for skipped records.
            WriteDebugLog("discovery", "DoSaveAgentPrinter end .........", "resultInfos number = " + resultInfos.Count);
            return resultInfos;
        }

        /// <summary>
        /// 根据设备信息得到设备
        /// </summary>
        /// <param name="printerInfo">设备信息</param>
        /// <param name="deleteAgentPrinters">被删除的AgentPrinter</param>
        /// <returns>设备实体</returns>
        private IPrinter DoSaveAgentPrinter(PrinterInfo printerInfo, ref List<IPrinter> deleteAgentPrinters)
        {
            var factory = PrinterFactory.GetInstance();
            IPrinterComponent compInstance = factory.GetComponent();
            // Loads the whole printer table again for each agent record. The decision below
            // depends on how many non-agent rows share this serial number and whether any agent
            // row has it.
            IPrinterGroup allPrinters = compInstance.GetAllPrinters();

            // With a missing or empty table, the code skips this block and every record becomes a
            // new agent printer at the final return.
            if (allPrinters != null && allPrinters.GetPrinters() != null && allPrinters.GetPrinters().Count > 0)
            {
                //data in the table printer
                List<IPrinter> printers = allPrinters.GetPrinters();

                //serialNumber equal to the number in the table printer and agent flag is 0
                List<IPrinter> printersExist = printers.FindAll((p) =>
                    (p.GetBasicProperty(PrinterMetaFixedColumn.SerialNumber.ToString()) == printerInfo.SerialNumber
                    || p.GetProperty("Number.SerialNumber").ToString() == printerInfo.SerialNumber)
                    && (!PrinterEx.GetAgentFlag(p)));

                //serialNumber equal to the number in the table printer and agent flag is 1
                bool hasAgentPrinter = printers.Exists((p) =>
                    p.GetBasicProperty(PrinterMetaFixedColumn.SerialNumber.ToString()) == printerInfo.SerialNumber
                    && PrinterEx.GetAgentFlag(p));

                //there are more than one printer in the table printer
                if (printersExist.Count > 1)
                {
                    // Two or more non-agent printers share the serial, so none of them is picked.
                    // The record becomes a new agent printer, or the existing agent printer is
                    // updated if there is one.
                    if (!hasAgentPrinter)
                    {
                        return NewAgentPrinter(printerInfo);
                    }
                    return UpdateAgentPrinter(printerInfo);
                }
                //if there is only one printer in the table printer
                if (printersExist.Count > 0)
                {
                    // Exactly one non-agent printer matches, so the agent data is written into
                    // that net printer. Example: a net printer and an agent printer both have
                    // serial "X1". The net printer is updated and returned, and the agent printer
                    // is linked to it through SetSamePrinterId and queued for deletion.
                    var printerResultNet = UpdateAgentInfoToNetPrinter(printerInfo);

                    if (hasAgentPrinter)
                    {
                        // Find cannot return null here, because hasAgentPrinter was computed with
                        // the same predicate and found a match.
                        var printerInAgent = printers.Find(
                            p => p.GetBasicProperty(PrinterMetaFixedColumn.SerialNumber.ToString()) == printerInfo.SerialNumber
                            && PrinterEx.GetAgentFlag(p));

                        printerInAgent.SetSamePrinterId(printerResultNet.GetPrinterID());
                        deleteAgentPrinters.Add(printerInAgent);
                    }

                    // The caller receives the net printer, not the agent one, even when an agent
                    // printer was removed.
                    return printerResultNet;
                }
                //there is no data whose serail number is equal printerInfo.SerialNumber in the table printer
                if (hasAgentPrinter)
                {
                    // No net printer has this serial, but an agent printer does, so that agent
                    // printer is refreshed instead of a second one being created.
                    return UpdateAgentPrinter(printerInfo);
                }
            }
            // Reached when the table is empty, or when neither a net nor an agent printer has this
            // serial. NewAgentPrinter returns null for a blank serial.
            return NewAgentPrinter(printerInfo);
        }

        /// <summary>多LAN口NIC卡发现打印机 </summary>
        /// <param name="broadcastIP">多LAN口NIC卡的广播IP </param>
        /// <param name="excludeList">排除IP的表 </param>
        /// <param name="readSnmpCommunitynames">读取SNMP列表 </param>
        /// <returns>打印机的集合</returns>
        public IEnumerable<IPrinter> DiscoveryPlural(List<string> broadcastIP, List<string> excludeList, List<string> readSnmpCommunitynames)
        {
            var comApiFactory = ComApiFactory.GetInstance();
            var comComponent = comApiFactory.GetComponent();
            // Collects each port only once across all community names.
            var printerInfoTotal = new List<PrinterInfo>();

            // Each community name starts a full discovery over every broadcast address. A port
            // that answers several communities is kept only from the first one, with that
            // community in ReadSNMPCommunity. For example, with communities ["c1","c2"] both
            // answering on one port, only the "c1" result is kept.
            foreach (var readSnmpCommunityStr in readSnmpCommunitynames)
            {
                var printerInfos = comComponent.GetDiscoveryManager().Discovery(broadcastIP, readSnmpCommunityStr);

                foreach (var printerInfo in printerInfos)
                {
                    printerInfo.ReadSNMPCommunity = readSnmpCommunityStr;
                    // excludeList belongs to the caller and is extended in place with every
                    // accepted port. It therefore also serves as the duplicate filter, and the
                    // caller sees the larger list afterwards. Ports already in it on entry are
                    // skipped.
                    if (!excludeList.Contains(printerInfo.Port))
                    {
                        excludeList.Add(printerInfo.Port);
                        printerInfoTotal.Add(printerInfo);
                    }
                }
            }
            WriteDebugLog("discovery", "DoSaveLargePrinter star .........", "resultInfos number = " + printerInfoTotal.Count);
            // Unlike the multi-NIC path, these results are split only by whether their MAC is
            // already stored.
            return DoSaveLargePrinter(printerInfoTotal);

        }

        /// <summary> 大量NIC卡发现设备。 </summary>
        /// <param name="broadcastIP">多LAN口NIC卡的广播IP</param>
        /// <param name="excludeList">排除IP地址的集合</param>
        /// <param name="readSnmpCommunityNames">读取SNMPCommunity名</param>
        /// <param name="runDelegate">runDelegate</param>
        /// <returns>返回打印机的集合</returns>
        public IEnumerable<IPrinter> DiscoveryPluralMultiNic(List<string> broadcastIP, List<string> excludeList, List<string> readSnmpCommunityNames, ThreadRunDelegate runDelegate)
        {
            // Works in three stages: broadcast discovery with port de-duplication, SNMP enrichment
            // with grouping by serial number, then classification against stored printers and
            // persistence.
            var printerInfos = GetDiscoveryPrinterInfos(broadcastIP, excludeList, readSnmpCommunityNames);

            var lstPrinterInfo = GetDataPinterInfo(printerInfos);

            return DoProcessLargePrinter(lstPrinterInfo, runDelegate);
        }

        /// <summary> 处理打印机的搜索结果包括了新打印机，旧打印机更新，网络打印机转换成无线打印机 </summary>
        /// <param name="printerInfos">打印信息的集合</param>
        /// <param name="runDelegate">Inner User Invoke Switch Logon</param>
        /// <returns>返回处理后的打印机集合</returns>
        private IEnumerable<IPrinter> DoProcessLargePrinter(IEnumerable<List<PrinterInfo>> printerInfos, ThreadRunDelegate runDelegate)
        {
            // Passes both arguments straight to ArrangeTheDevice.
            return ArrangeTheDevice(printerInfos, runDelegate);
        }

        /// <summary>
        /// Sorts each serial-number group into action lists by comparing its MACs and serial
        /// numbers with the printer table, applies the lists in a fixed order, and returns every
        /// resulting printer. A group of two or more is handled only when it has a wired member
        /// with a MAC and a wireless member with the same serial; any other multi-member group adds
        /// nothing. A single-member group is decided by three checks: whether its MAC is stored,
        /// whether non-agent printers share its serial, and whether an agent printer does.
        /// </summary>
        private IEnumerable<IPrinter> ArrangeTheDevice(IEnumerable<List<PrinterInfo>> printerInfos, ThreadRunDelegate runDelegate)
        {
            var resultInfos = new List<IPrinter>();

            // Action lists filled during classification. Each one is handled later by its own
            // Do...Entity method.
            var newPrinterInfos = new List<PrinterInfo>();
            var updatePrinterInfos = new List<PrinterInfo>();
            var wirelessToWirePrinterInfos = new List<PrinterInfo>();
            var agentToNetPrinterInfos = new List<PrinterInfo>();
            var changeAAgentPrinterInfos = new List<PrinterInfo>();
            var toUpdateAgentPrinterInfos = new List<PrinterInfo>();

            // Collects existing printers to merge away (status MergeTo) and agent printers to
            // remove (status DeleteAgentPrinter). They are returned to the caller at the end, and
            // this method does no database work on them.
            var deletePrinters = new List<IPrinter>();
            var deleteAgentPrinters = new List<IPrinter>();
            // Wireless ports of dual-port printers that are only shown and never stored.
            var ignorePrinterInfos = new List<PrinterInfo>();

            var factory = PrinterFactory.GetInstance();
            var compInstance = factory.GetComponent();
            // One snapshot of the table is used for every decision. Changes made by the later
            // steps are therefore not visible during classification.
            var allPrinters = compInstance.GetAllPrinters();
            var printersExist = new List<IPrinter>();

            // A null group leaves printersExist empty, so every lookup below reports no match.
            if (allPrinters != null)
            {
                printersExist = allPrinters.GetPrinters();
            }
            if (printerInfos != null)
            {
                //SerialNumber判断同一纳入一个list                          
                foreach (var infos in printerInfos)
                {
                    // Each group comes from GetDataPinterInfo, and all its members share one
                    // serial number.
                    if (infos.Count > 1)
                    {
                        //if there is more than one printer in the batch
                        var wirePinter = infos.FindAll(p => p.ConnectWay == ConnectWay.WireNetwork.ToString()).FirstOrDefault();

                        //wired port exist 
                        if (wirePinter != null && !string.IsNullOrEmpty(wirePinter.MacAddress))
                        {
                            //wired port exist and wireless port exist
                            var wirelessPinter = infos.FindAll(p => p.ConnectWay == ConnectWay.WirelessNetwork.ToString()).FirstOrDefault();

                            // Both ports must have the same serial. Only the first wired member
                            // and the first wireless member are used; any further members of the
                            // group are ignored.
                            if (wirelessPinter != null && !string.IsNullOrEmpty(wirePinter.MacAddress) && wirelessPinter.SerialNumber == wirePinter.SerialNumber)
                            {
                                // newPrinterNet and newPrinterWireless are true when the wired or
                                // wireless MAC is already stored. printerAgent is true when an
                                // agent printer holds the wired serial in either serial property.
                                var newPrinterNet = printersExist.Exists(p => p.GetBasicProperty(PrinterMetaFixedColumn.Mac.ToString()) == wirePinter.MacAddress);

                                var newPrinterWireless = printersExist.Exists(p => p.GetBasicProperty(PrinterMetaFixedColumn.Mac.ToString()) == wirelessPinter.MacAddress);

                                //an agent printer with the same serial number exists in the db
                                var printerAgent = printersExist.Exists(p => (p.GetBasicProperty(PrinterMetaFixedColumn.SerialNumber.ToString()) == wirePinter.SerialNumber
                                    || p.GetProperty("Number.SerialNumber").ToString() == wirePinter.SerialNumber)
                                    && PrinterEx.GetAgentFlag(p));

                                // Neither MAC is stored. The wired port is created, either as a
                                // new printer or, when an agent printer exists, through the
                                // agent-to-net list, and the wireless port is only displayed.
                                // Example: wired MAC M1 and wireless MAC M2 are both unknown and
                                // there is no agent row, so newPrinterInfos gets the wired info
                                // and ignorePrinterInfos the wireless one.
                                if (!newPrinterNet && !newPrinterWireless)
                                {
                                    //according to mac check if database have two printer
                                    if (printerAgent)
                                    {
                                        //new as agent printer
                                        agentToNetPrinterInfos.Add(wirePinter);
                                    }
                                    else
                                    {
                                        //such the new printer and net printer just add the net printer  
                                        newPrinterInfos.Add(wirePinter);
                                    }

                                    ignorePrinterInfos.Add(wirelessPinter);
                                }
                                else if ((!newPrinterNet) && newPrinterWireless)
                                {
                                    //new discovery printer is net, but exist in db as wireless. 
                                    if (printerAgent)
                                    {
                                        //new as agent printer
                                        changeAAgentPrinterInfos.Add(wirePinter);

                                        // Only the wireless MAC is stored and an agent printer
                                        // exists. The stored wireless printer becomes the printer
                                        // that the agent rows are linked to before they are
                                        // marked. Without an agent printer, the wired info goes to
                                        // wirelessToWirePrinterInfos instead.
                                        var printer = printersExist.Find(p => p.GetBasicProperty(PrinterMetaFixedColumn.Mac.ToString()) == wirelessPinter.MacAddress);
                                        var agentPrinters = printersExist.FindAll(p => (p.GetBasicProperty(PrinterMetaFixedColumn.SerialNumber.ToString()) == wirelessPinter.SerialNumber
                                            || p.GetProperty("Number.SerialNumber").ToString() == wirelessPinter.SerialNumber)
                                                                                            && PrinterEx.GetAgentFlag(p));

                                        // Agent rows with this serial are marked
                                        // DeleteAgentPrinter and point at the stored wireless
                                        // printer's ID.
                                        DeleAgentPrinterAction(agentPrinters, printer, deleteAgentPrinters);
                                    }
                                    else
                                    {
                                        //change wireless to net
                                        wirelessToWirePrinterInfos.Add(wirePinter);
                                    }
                                }
                                else
                                {
                                    // The wired MAC is already stored. printerNet is that stored
                                    // wired printer, and it is the survivor for any merge or agent
                                    // link below.
                                    var printerNet = printersExist.Find(p =>
                                        p.GetBasicProperty(PrinterMetaFixedColumn.Mac.ToString()) == wirePinter.MacAddress);


                                    // The wired port is stored but the wireless one is not. The
                                    // wired info is updated normally unless an agent printer
                                    // exists, in which case it goes through
                                    // toUpdateAgentPrinterInfos below. The wireless port is only
                                    // displayed.
                                    if (!newPrinterWireless)
                                    {
                                        if (!printerAgent)
                                        {
                                            updatePrinterInfos.Add(wirePinter);
                                        }

                                        //the wireless port is only displayed
                                        ignorePrinterInfos.Add(wirelessPinter);

                                    }
                                    else
                                    {
                                        // Both MACs are stored as separate printers. The wired
                                        // printer is kept and the stored wireless printer is
                                        // merged into it.
                                        if (!printerAgent)
                                        {
                                            updatePrinterInfos.Add(wirePinter);
                                        }

                                        var printerWireless = printersExist.Where(p =>
                                            p.GetBasicProperty(PrinterMetaFixedColumn.Mac.ToString()) == wirelessPinter.MacAddress).FirstOrDefault();

                                        if (printerWireless != null)
                                        {
                                            // The stored wireless printer gets status MergeTo and
                                            // the wired printer's ID as its same-printer ID.
                                            // Example: wired printer ID 5 and wireless printer ID
                                            // 9 give printer 9 returned with MergeTo and
                                            // same-printer ID 5.
                                            DelePrinterAction(printerWireless, printerNet, deletePrinters);
                                        }
                                    }

                                    //old as new printer  exist in the printers and is agent printer
                                    //net printer or wireless printer is in the agent
                                    if (printerAgent)
                                    {
                                        // With an agent printer present, the wired info is updated
                                        // under AggAgentPrinterOld. The agent rows with this
                                        // serial are marked for deletion and linked to the stored
                                        // wired printer.
                                        toUpdateAgentPrinterInfos.Add(wirePinter);
                                        var agentPrinters = printersExist.FindAll(p => (p.GetBasicProperty(PrinterMetaFixedColumn.SerialNumber.ToString()) == wirePinter.SerialNumber
                                            || p.GetProperty("Number.SerialNumber").ToString() == wirePinter.SerialNumber)
                                            && PrinterEx.GetAgentFlag(p));

                                        DeleAgentPrinterAction(agentPrinters, printerNet, deletePrinters);
                                    }
                                }
                            }
                        }
                    }
                    //单拉出来
                    else if (infos.Count > 0)
                    {
                        // A lone port, wired or wireless. hasPinterExistSerialNumbers below counts
                        // only non-agent printers whose serial in either property is non-empty and
                        // equal to this one.
                        var singlePrinter = infos.FirstOrDefault();
                        if (singlePrinter != null)
                        {
                            //判断Mac地址
                            var hasPinterExistMac = printersExist.Exists(p => p.GetBasicProperty(PrinterMetaFixedColumn.Mac.ToString()) == singlePrinter.MacAddress);

                            //序列号情况
                            var hasPinterExistSerialNumbers = printersExist.FindAll(p => (!string.IsNullOrEmpty(p.GetBasicProperty(PrinterMetaFixedColumn.SerialNumber.ToString()))
                                || !string.IsNullOrEmpty(p.GetProperty("Number.SerialNumber").ToString()))
                                    && (p.GetBasicProperty(PrinterMetaFixedColumn.SerialNumber.ToString()) == singlePrinter.SerialNumber
                                    || p.GetProperty("Number.SerialNumber").ToString() == singlePrinter.SerialNumber)
                                    && (!PrinterEx.GetAgentFlag(p)));

                            //n:Agent序列号
                            var hasPrinterAgent = printersExist.Exists(p =>
                                (p.GetBasicProperty(PrinterMetaFixedColumn.SerialNumber.ToString()) == singlePrinter.SerialNumber
                                || p.GetProperty("Number.SerialNumber").ToString() == singlePrinter.SerialNumber)
                                    && PrinterEx.GetAgentFlag(p));

                            // The MAC is not stored and non-agent printers share the serial. The
                            // port goes to changeAAgentPrinterInfos when an agent printer also has
                            // the serial, and to wirelessToWirePrinterInfos otherwise. Example:
                            // MAC M3 is unknown, a net printer with the same serial is stored and
                            // there is no agent row, so the port goes to
                            // wirelessToWirePrinterInfos.
                            if (!hasPinterExistMac)
                            {
                                if (hasPinterExistSerialNumbers.Count > 0)
                                {
                                    if (hasPrinterAgent)
                                    {
                                        //n:有MAC地址，有序列号,有Agent的情况下设备尚未发现
                                        changeAAgentPrinterInfos.Add(singlePrinter);

                                        //有序列号相同项目需要将Agent清除掉，利用agent数据追加新设备
                                        var printerByExistSerialNumbers = printersExist.FindAll(p => (p.GetBasicProperty(PrinterMetaFixedColumn.SerialNumber.ToString()) == singlePrinter.SerialNumber
                                            || p.GetProperty("Number.SerialNumber").ToString() == singlePrinter.SerialNumber)
                                            && PrinterEx.GetAgentFlag(p));

                                        // The first matching non-agent printer supplies the ID
                                        // that the removed agent rows point at.
                                        var printerHasSerialNumbers = hasPinterExistSerialNumbers.FirstOrDefault();

                                        DeleAgentPrinterAction(printerByExistSerialNumbers, printerHasSerialNumbers, deleteAgentPrinters);
                                    }
                                    else
                                    {
                                        wirelessToWirePrinterInfos.Add(singlePrinter);
                                    }
                                }
                                else
                                {
                                    // The MAC is unknown and no non-agent printer has the serial.
                                    // The port goes to agentToNetPrinterInfos when an agent
                                    // printer has the serial; otherwise it is a plain new printer.
                                    if (hasPrinterAgent)
                                    {
                                        //n:有MAC地址，无序列号,有Agent的情况下设备尚未发现
                                        agentToNetPrinterInfos.Add(singlePrinter);
                                    }
                                    else
                                    {
                                        //not exitst in db as a new printer.New.
                                        newPrinterInfos.Add(singlePrinter);
                                    }

                                }
                            }
                            else if (hasPrinterAgent)
                            {
                                //这种情况是设备存在并且Agent存在
                                DuplacatePrinterLogon(hasPinterExistSerialNumbers, singlePrinter, toUpdateAgentPrinterInfos, deletePrinters);

                                // The MAC is stored and an agent printer exists. The port is
                                // updated under AggAgentPrinterOld, a second same-serial printer
                                // with a different MAC is merged, and the agent rows are linked to
                                // the printer that holds this MAC.
                                var printerHasMac = printersExist.Find(p => p.GetBasicProperty(PrinterMetaFixedColumn.Mac.ToString()) == singlePrinter.MacAddress);

                                var printerHasSerialNumber = printersExist.FindAll(p => (p.GetBasicProperty(PrinterMetaFixedColumn.SerialNumber.ToString()) == singlePrinter.SerialNumber
                                    || p.GetProperty("Number.SerialNumber").ToString() == singlePrinter.SerialNumber)
                                    && PrinterEx.GetAgentFlag(p));

                                DeleAgentPrinterAction(printerHasSerialNumber, printerHasMac, deleteAgentPrinters);
                            }
                            else
                            {
                                // The MAC is stored and there is no agent printer, so the port
                                // gets a normal update with the same merge rule.
                                // DuplacatePrinterLogon adds nothing when no non-agent printer
                                // shares the serial, so a stored MAC whose serial has changed
                                // produces no action.
                                DuplacatePrinterLogon(hasPinterExistSerialNumbers, singlePrinter, updatePrinterInfos, deletePrinters);
                            }
                        }
                    }
                }
            }

            //新打印机保存
            var newPrinterEntities = DoNewPrinterEntity(newPrinterInfos, PinterLogonStatus.New);
            // The steps run in this order, and each returns only the printers it produced. Each
            // step removes duplicate MACs from its own list and drops entries without a MAC.
            resultInfos.AddRange(newPrinterEntities);

            //更改打印机信息
            var updatePinterEnities = DoUpdatePrinterEntity(updatePrinterInfos, PinterLogonStatus.Update);
            // Plain updates use status Update. The agent-linked updates below reuse the same
            // method with AggAgentPrinterOld.
            resultInfos.AddRange(updatePinterEnities);

            //Agent解除为Aget类(无线转有线)
            var toUpdateAgentEnities = DoUpdatePrinterEntity(toUpdateAgentPrinterInfos, PinterLogonStatus.AggAgentPrinterOld);
            // Agent-linked updates come after the plain updates, so a MAC that is in both lists is
            // written twice.
            resultInfos.AddRange(toUpdateAgentEnities);


            //网络打印成无线打印
            var wiretoWirelessEnities = DoChangeWltoWPrinterEntity(wirelessToWirePrinterInfos, PinterLogonStatus.Change, PinterLogonStatus.New);
            // DoChangeWltoWPrinterEntity receives two statuses, Change and New, and one info can
            // yield several printers.
            resultInfos.AddRange(wiretoWirelessEnities);


            //追加Agent打印机的情况。
            var agentToNetEnities = DoAgetntPrinterEntity(agentToNetPrinterInfos, PinterLogonStatus.AggAgentPrinterNew);
            // Agent-to-net entries get AggAgentPrinterNew and are written with a database update,
            // not an insert.
            resultInfos.AddRange(agentToNetEnities);

            //agent转有线
            var agentChangeToNetEnities = DoChangeWltoWPrinterEntity(changeAAgentPrinterInfos, PinterLogonStatus.Change, PinterLogonStatus.AggAgentPrinterNew);
            // Agent-linked changes pair Change with AggAgentPrinterNew.
            resultInfos.AddRange(agentChangeToNetEnities);
            // runDelegate runs synchronously on this thread, after every step that writes to the
            // database and before the display-only printers are built. A null delegate throws
            // here, after those writes are already done.
            runDelegate.Invoke();

            //只显示的打印机。
            var ignorePrinterEntities = DoIgnorePrinterEntity(ignorePrinterInfos, PinterLogonStatus.OnlyDisplay);
            // Display-only printers are built in memory and never written to the database.
            resultInfos.AddRange(ignorePrinterEntities);

            // Merged and deleted printers are added last. They carry their new status and
            // same-printer ID for the caller to act on.
            resultInfos.AddRange(deletePrinters);
            resultInfos.AddRange(deleteAgentPrinters);

            return resultInfos;
        }

        /// <summary>
        /// Queues info for update when at least one non-agent printer shares its serial. With two
        /// or more, the first one whose MAC differs from info is merged into the first one whose
        /// MAC equals it. Example: printers A (MAC M1) and B (MAC M2) with info MAC M1 queue info
        /// and mark B MergeTo with A's ID. If no printer has info's MAC, the merged printer gets no
        /// same-printer ID.
        /// </summary>
        private void DuplacatePrinterLogon(List<IPrinter> pinterExistList, PrinterInfo info, ICollection<PrinterInfo> updatePrinterInfos, ICollection<IPrinter> deletePrinters)
        {
            if (pinterExistList.Count > 1)
            {
                var printer = pinterExistList.FindAll(p => p.GetBasicProperty(PrinterMetaFixedColumn.Mac.ToString()) != info.MacAddress).FirstOrDefault();
                var printerWire = pinterExistList.FindAll(p => p.GetBasicProperty(PrinterMetaFixedColumn.Mac.ToString()) == info.MacAddress).FirstOrDefault();
                updatePrinterInfos.Add(info);

                if (printer != null)
                {
                    DelePrinterAction(printer, printerWire, deletePrinters);
                }
            }
            else if (pinterExistList.Count > 0)
            {
                updatePrinterInfos.Add(info);
            }
        }

        /// <summary>
        /// Marks each non-null printer in delAgentPrintersConfig as DeleteAgentPrinter, points it
        /// at retainPrinter's ID when there is one, and appends it to delAgentPrinters. A null
        /// source list does nothing.
        /// </summary>
        private void DeleAgentPrinterAction(IEnumerable<IPrinter> delAgentPrintersConfig, IPrinter retainPrinter, ICollection<IPrinter> delAgentPrinters)
        {
            if (delAgentPrintersConfig != null)
            {
                foreach (var delAgentPrinter in delAgentPrintersConfig.Where(delAgentPrinter => delAgentPrinter != null))
                {
                    delAgentPrinter.SetLogonStatus(PinterLogonStatus.DeleteAgentPrinter);
                    if (retainPrinter != null)
                    {
                        delAgentPrinter.SetSamePrinterId(retainPrinter.GetPrinterID());
                    }
                    delAgentPrinters.Add(delAgentPrinter);
                }
            }
        }

        /// <summary>
        /// Marks delPrinter as MergeTo, links it to retainPrinter's ID when one is given, and
        /// appends it. delPrinter must not be null.
        /// </summary>
        private void DelePrinterAction(IPrinter delPrinter, IPrinter retainPrinter, ICollection<IPrinter> deletePrinters)
        {
            delPrinter.SetLogonStatus(PinterLogonStatus.MergeTo);
            if (retainPrinter != null)
            {
                delPrinter.SetSamePrinterId(retainPrinter.GetPrinterID());
            }

            deletePrinters.Add(delPrinter);
        }

        /// <summary>
        /// Creates printers for new infos. It removes duplicate MACs, keeping the first, starts one
        /// DiscoveryEntity thread per info, waits for all of them, and inserts the non-null
        /// results. It returns only the printers that AddPrintersToDB matched back to a database
        /// ID. Example: infos with MACs M1, M1 and "" start one thread, for M1.
        /// </summary>
        private IEnumerable<IPrinter> DoNewPrinterEntity(IEnumerable<PrinterInfo> newPrinterInfos, PinterLogonStatus type)
        {
            var filterPrinter = new List<PrinterInfo>();
            foreach (PrinterInfo printerInfo in newPrinterInfos)
            {
                if (printerInfo != null && !string.IsNullOrEmpty(printerInfo.MacAddress))
                {
                    bool exists = filterPrinter.Exists(printerInfoNeedNew => printerInfoNeedNew.MacAddress == printerInfo.MacAddress);
                    if (!exists)
                    {
                        filterPrinter.Add(printerInfo);
                    }
                }
            }

            if (!filterPrinter.Any())
            {
                return new List<IPrinter>();
            }

            // All threads are created before the first Wait.
            var threads = new List<PrinterThread<Printer>>();
            foreach (var printerInfo in filterPrinter)
            {
                var discoveryEntity = new DiscoveryEntity(printerInfo, type);
                threads.Add(discoveryEntity.DiscoveryNewPriterInit());
            }
            foreach (var thread in threads)
            {
                thread.Wait();
            }
            var discoveryPrinters = threads.Select(thread => (Printer)thread.Result()).Where(printer => printer != null).Cast<IPrinter>().ToList();
            // Printers that cannot be matched to a stored row by MAC after the insert are left out
            // of the result.
            var savedPrinters = AddPrintersToDB(discoveryPrinters);
            foreach (var printer in savedPrinters)
            {
                if (printer.GetIsSave())
                {
                    // Properties are saved only for printers flagged to be saved, and only after
                    // AddPrintersToDB has assigned their IDs.
                    printer.SaveProperty(PrinterMetaFixedNode.Discovery.ToString());
                    printer.SaveProperty(PrinterMetaFixedNode.Variables.ToString());
                    printer.SaveProperty("Number");
                }
            }
            return savedPrinters;
        }

        /// <summary>
        /// Uses the same MAC de-duplication as the new-printer path. It builds updated printers
        /// with UpdateDiscoveryPrinterData, writes them in one transaction, and then saves
        /// properties for those flagged to be saved.
        /// </summary>
        private IEnumerable<IPrinter> DoUpdatePrinterEntity(IEnumerable<PrinterInfo> updatePrinterInfos, PinterLogonStatus type)
        {
            var filterPrinter = new List<PrinterInfo>();
            foreach (PrinterInfo printerInfo in updatePrinterInfos)
            {
                if (printerInfo != null && !string.IsNullOrEmpty(printerInfo.MacAddress))
                {
                    bool exists = filterPrinter.Exists(printerInfoNeedNew => printerInfoNeedNew.MacAddress == printerInfo.MacAddress);
                    if (!exists)
                    {
                        filterPrinter.Add(printerInfo);
                    }
                }
            }

            if (!filterPrinter.Any())
            {
                return new List<IPrinter>();
            }

            var threads = new List<PrinterThread<Printer>>();
            var discoveryPrinters = new List<IPrinter>();
            foreach (var printerInfo in filterPrinter)
            {
                var discoveryEntity = new DiscoveryEntity(printerInfo, type);
                threads.Add(discoveryEntity.UpdateDiscoveryPrinterData());
                foreach (var thread in threads)
                {
                    thread.Wait();
                }
            }
            foreach (var thread in threads)
            {
                var printer = (Printer)thread.Result();
                if (printer != null)
                {
                    discoveryPrinters.Add(printer);
                }
            }
            // UpdatePrintersToDB is skipped for an empty list. Its failures other than
            // GaiaException are swallowed, so the properties below are still saved.
            if (discoveryPrinters.Count > 0)
            {
                UpdatePrintersToDB(discoveryPrinters);
            }

            foreach (var printer in discoveryPrinters)
            {
                if (printer.GetIsSave())
                {
                    printer.SaveProperty(PrinterMetaFixedNode.Discovery.ToString());
                    printer.SaveProperty(PrinterMetaFixedNode.Variables.ToString());
                    printer.SaveProperty("Number");
                }
            }
            return discoveryPrinters;
        }

        /// <summary>
        /// Passes both statuses to the DiscoveryEntity. Each info's thread can return a list of
        /// printers, and all those lists are joined and written in one update transaction.
        /// </summary>
        private IEnumerable<IPrinter> DoChangeWltoWPrinterEntity(IEnumerable<PrinterInfo> updatePrinterInfos, PinterLogonStatus type1, PinterLogonStatus type2)
        {
            var filterPrinter = new List<PrinterInfo>();
            foreach (PrinterInfo printerInfo in updatePrinterInfos)
            {
                if (printerInfo != null && !string.IsNullOrEmpty(printerInfo.MacAddress))
                {
                    bool exists = filterPrinter.Exists(printerInfoNeedNew => printerInfoNeedNew.MacAddress == printerInfo.MacAddress);
                    if (!exists)
                    {
                        filterPrinter.Add(printerInfo);
                    }
                }
            }

            if (!filterPrinter.Any())
            {
                return new List<IPrinter>();
            }

            var threads = new List<PrinterThread<List<IPrinter>>>();
            var discoveryPrinters = new List<IPrinter>();
            foreach (var printerInfo in filterPrinter)
            {
                var discoveryEntity = new DiscoveryEntity(printerInfo, type1, type2);
                threads.Add(discoveryEntity.ChagneDiscoveryPrinter());
                foreach (var thread in threads)
                {
                    thread.Wait();
                }
            }

            foreach (var thread in threads)
            {
                // A null list from a thread adds nothing.
                var printers = (List<IPrinter>)thread.Result();
                if (printers != null)
                {
                    discoveryPrinters.AddRange(printers);
                }
            }
            if (discoveryPrinters.Count > 0)
            {
                UpdatePrintersToDB(discoveryPrinters);
            }

            foreach (var printer in discoveryPrinters)
            {
                if (printer.GetIsSave())
                {
                    printer.SaveProperty(PrinterMetaFixedNode.Discovery.ToString());
                    printer.SaveProperty(PrinterMetaFixedNode.Variables.ToString());
                    printer.SaveProperty("Number");
                }
            }
            return discoveryPrinters;
        }

        /// <summary>
        /// Builds display-only printers with DiscoveryDisPriterInit after the usual MAC
        /// de-duplication. It returns them without any database write or property save.
        /// </summary>
        private IEnumerable<IPrinter> DoIgnorePrinterEntity(IEnumerable<PrinterInfo> ignorePrinterInfos, PinterLogonStatus type)
        {
            var filterPrinter = new List<PrinterInfo>();
            foreach (PrinterInfo printerInfo in ignorePrinterInfos)
            {
                if (printerInfo != null && !string.IsNullOrEmpty(printerInfo.MacAddress))
                {
                    bool exists = filterPrinter.Exists(printerInfoNeedNew => printerInfoNeedNew.MacAddress == printerInfo.MacAddress);
                    if (!exists)
                    {
                        filterPrinter.Add(printerInfo);
                    }
                }
            }

            if (!filterPrinter.Any())
            {
                return new List<IPrinter>();
            }

            var threads = new List<PrinterThread<Printer>>();
            foreach (var printerInfo in filterPrinter)
            {
                var discoveryEntity = new DiscoveryEntity(printerInfo, type);
                threads.Add(discoveryEntity.DiscoveryDisPriterInit());
            }
            foreach (var thread in threads)
            {
                thread.Wait();
            }

            return threads.Select(thread => (Printer)thread.Result()).Where(printer => printer != null).Cast<IPrinter>().ToList();
        }

        /// <summary>
        /// Builds printers from agent data with DiscoveryAgentToNetPrinter and writes them with a
        /// database update.
        /// </summary>
        private IEnumerable<IPrinter> DoAgetntPrinterEntity(IEnumerable<PrinterInfo> agentToNetPrinterInfos, PinterLogonStatus type)
        {
            var filterPrinter = new List<PrinterInfo>();
            foreach (PrinterInfo printerInfo in agentToNetPrinterInfos)
            {
                if (printerInfo != null && !string.IsNullOrEmpty(printerInfo.MacAddress))
                {
                    bool exists = filterPrinter.Exists(printerInfoNeedNew => printerInfoNeedNew.MacAddress == printerInfo.MacAddress);
                    if (!exists)
                    {
                        filterPrinter.Add(printerInfo);
                    }
                }
            }

            if (!filterPrinter.Any())
            {
                return new List<IPrinter>();
            }

            var threads = new List<PrinterThread<Printer>>();
            foreach (var printerInfo in filterPrinter)
            {
                var discoveryEntity = new DiscoveryEntity(printerInfo, type);
                threads.Add(discoveryEntity.DiscoveryAgentToNetPrinter());
            }
            foreach (var thread in threads)
            {
                thread.Wait();
            }
            var printerRetult = threads.Select(thread => (Printer)thread.Result()).Where(printer => printer != null).Cast<IPrinter>().ToList();

            if (printerRetult.Count > 0)
            {
                UpdatePrintersToDB(printerRetult);
            }

            foreach (var printer in printerRetult)
            {
                if (printer.GetIsSave())
                {
                    // Unlike the other paths, only the Discovery and Variables nodes are saved
                    // here; "Number" is not.
                    printer.SaveProperty(PrinterMetaFixedNode.Discovery.ToString());
                    printer.SaveProperty(PrinterMetaFixedNode.Variables.ToString());
                }
            }
            return printerRetult;
        }

        private IEnumerable<IPrinter> DeletePrinter(IEnumerable<IPrinter> printers)
        {
            return printers;
        }

        /// <summary>
        /// Adds SNMP data to each discovered info and groups the kept infos by serial number. Infos
        /// without a MAC get MAC, serial number and name from the generic MIBs and are treated as
        /// wired. Infos with a MAC get the serial from the SerialNumberMibVelrotro OID and, when
        /// the SIDMPrinter query is empty, a wired or wireless connection way. Any empty lookup
        /// drops the info.
        /// </summary>
        private IEnumerable<List<PrinterInfo>> GetDataPinterInfo(ICollection<PrinterInfo> printerInfos)
        {

            var result = new List<List<PrinterInfo>>();
            var filterPrinters = new List<PrinterInfo>();
            if (printerInfos != null && printerInfos.Count > 0)
            {
                foreach (var info in printerInfos)
                {
                    // An info without a MAC is read over SNMP with its own community and port; an
                    // empty answer skips it.
                    if (string.IsNullOrEmpty(info.MacAddress))
                    {
                        string macStr = GetSNMPData(info.ReadSNMPCommunity, info.Port, SNMPToolMibValue.MacMibFx, "MAC");
                        if (string.IsNullOrEmpty(macStr))
                        {
                            continue;
                        }

                        info.MacAddress = GetSNMPData(info.ReadSNMPCommunity, info.Port, SNMPToolMibValue.MacMibFx, "MAC");

                        if (string.IsNullOrEmpty(info.MacAddress))
                        {
                            continue;
                        }

                        info.SerialNumber = GetSNMPData(info.ReadSNMPCommunity, info.Port, SNMPToolMibValue.SerialNumberMibFx, "SerialNumber");

                        if (string.IsNullOrEmpty(info.SerialNumber))
                        {
                            continue;
                        }

                        info.SysName = GetSNMPData(info.ReadSNMPCommunity, info.Port, SNMPToolMibValue.PrinterNameMibFx, "Name");
                        // These infos are always flagged to be saved and marked as wired.
                        info.IsSave = true;
                        info.ConnectWay = ConnectWay.WireNetwork.ToString();
                        if (!string.IsNullOrEmpty(info.MacAddress) && !string.IsNullOrEmpty(info.SerialNumber))
                        {
                            filterPrinters.Add(info);
                        }
                    }
                    else
                    {
                        // Handles infos that arrived with a MAC. An empty serial answer skips the
                        // info.
                        info.SerialNumber = GetSNMPData(info.ReadSNMPCommunity, info.Port, SNMPToolMibValue.SerialNumberMibVelrotro, "SerialNumber");

                        if (string.IsNullOrEmpty(info.SerialNumber))
                        {
                            continue;
                        }
                        var sidmPrinter = GetSNMPData(info.ReadSNMPCommunity, info.Port, SNMPToolMibValue.SIDMPrinter, "SIDMPrinter");

                        // A non-empty SIDMPrinter answer leaves the info out of filterPrinters
                        // entirely.
                        if (string.IsNullOrEmpty(sidmPrinter))
                        {
                            var ss = GetSNMPData(info.ReadSNMPCommunity, info.Port, SNMPToolMibValue.MacMibVelrotro, "VELROTROMac");

                            if (!string.IsNullOrEmpty(ss))
                            {
                                // The port counts as wireless when the MacMibVelrotro answer
                                // without colons equals the discovered MAC without spaces,
                                // ignoring case. Example: "aa:bb:cc:00:11:22" and "AA BB CC 00 11
                                // 22" both become "AABBCC001122", giving WirelessNetwork. An empty
                                // answer means wired.
                                info.ConnectWay = ss.Replace(":", "").ToUpperInvariant() == info.MacAddress.Replace(" ", "").ToUpperInvariant() ? ConnectWay.WirelessNetwork.ToString() : ConnectWay.WireNetwork.ToString();
                            }
                            else
                            {
                                info.ConnectWay = ConnectWay.WireNetwork.ToString();
                            }

                            if (!string.IsNullOrEmpty(info.MacAddress) && !string.IsNullOrEmpty(info.SerialNumber))
                            {
                                filterPrinters.Add(info);
                            }
                        }
                    }
                }
            }

            // filterSerialNumbers makes sure each shared-serial group is added only once, and
            // groups keep the order of filterPrinters. Example: A (wired, S1), B (wireless, S1)
            // and C (S2) give [[A, B], [C]] with B.IsSave = false.
            var filterSerialNumbers = new List<string>();
            foreach (var printerInfo in filterPrinters)
            {
                var listInfos = filterPrinters.FindAll(info => printerInfo.SerialNumber == info.SerialNumber);

                if (listInfos.Count > 1)
                {
                    //if the printer is wireless and its serial number duplicate, ignore this printer.
                    if (printerInfo.ConnectWay == ConnectWay.WirelessNetwork.ToString())
                    {
                        printerInfo.IsSave = false;
                    }

                    if (!filterSerialNumbers.Contains(printerInfo.SerialNumber))
                    {
                        filterSerialNumbers.Add(printerInfo.SerialNumber);
                        result.Add(listInfos);
                    }
                }
                else if (listInfos.Count > 0)
                {
                    result.Add(listInfos);
                }
            }
            return result;
        }

        /// <summary>
        /// 广播获得打印机的信息
        /// </summary>
        /// <param name="broadcastIP">IP校验</param>
        /// <param name="excludeList">排除列表</param>
        /// <param name="readSnmpCommunitynames">读取snmp的名称</param>
        /// <returns>打印机信息的列表</returns>
        private List<PrinterInfo> GetDiscoveryPrinterInfos(List<string> broadcastIP, ICollection<string> excludeList, IEnumerable<string> readSnmpCommunitynames)
        {
            // Uses the same per-community discovery and port de-duplication as DiscoveryPlural,
            // and extends excludeList in place.
            var comApiFactory = ComApiFactory.GetInstance();
            var comComponent = comApiFactory.GetComponent();
            var printerInfoTotal = new List<PrinterInfo>();

            foreach (var readSnmpCommunityStr in readSnmpCommunitynames)
            {
                var printerInfos = comComponent.GetDiscoveryManager().Discovery(broadcastIP, readSnmpCommunityStr);

                foreach (var printerInfo in printerInfos)
                {
                    printerInfo.ReadSNMPCommunity = readSnmpCommunityStr;
                    if (!excludeList.Contains(printerInfo.Port))
                    {
                        excludeList.Add(printerInfo.Port);
                        printerInfoTotal.Add(printerInfo);
                    }
                }
            }
            return printerInfoTotal;
        }


        /// <summary>
        /// Splits infos into updates, whose MAC is already stored, and inserts. A missing MAC is
        /// first filled over SNMP, and infos that still have none are dropped. With an empty table,
        /// every info is an insert. Updates, inserts and property saves each run in their own try
        /// block, so a failure in one is logged and the rest still runs.
        /// </summary>
        private IEnumerable<IPrinter> DoSaveLargePrinter(IEnumerable<PrinterInfo> printerInfos)
        {
            var resultInfos = new List<IPrinter>();

            var saveToDBTemp = new List<PrinterInfo>();
            var updatePrinterInfos = new List<PrinterInfo>();
            var factory = PrinterFactory.GetInstance();
            var compInstance = factory.GetComponent();
            var allPrinters = compInstance.GetAllPrinters();

            if (allPrinters != null && allPrinters.GetPrinters() != null && allPrinters.GetPrinters().Count > 0)
            {
                foreach (var printerInfo in printerInfos)
                {
                    if (printerInfo != null && string.IsNullOrEmpty(printerInfo.MacAddress))
                    {
                        // GetSpecilPrinerMac writes the MAC into printerInfo in place.
                        GetSpecilPrinerMac(printerInfo);
                    }
                    if (printerInfo != null && !string.IsNullOrEmpty(printerInfo.MacAddress))
                    {
                        // Checks existence by exact string equality with the stored MAC column, so
                        // a different format or case counts as a new printer.
                        var hasPinter = allPrinters.GetPrinters().Exists(p =>
                            p.GetBasicProperty(PrinterMetaFixedColumn.Mac.ToString()) == printerInfo.MacAddress);

                        if (hasPinter)
                        {
                            updatePrinterInfos.Add(printerInfo);
                        }
                        else
                        {
                            saveToDBTemp.Add(printerInfo);
                        }
                    }
                }
            }
            else
            {
                foreach (var printerInfo in printerInfos)
                {
                    if (printerInfo != null && string.IsNullOrEmpty(printerInfo.MacAddress))
                    {
                        GetSpecilPrinerMac(printerInfo);
                    }
                    if (printerInfo != null && !string.IsNullOrEmpty(printerInfo.MacAddress))
                    {
                        saveToDBTemp.Add(printerInfo);
                    }
                }
            }

            try
            {
                WriteDebugLog("discovery", "updatePrintersPrinter star .........", "updatePrinterInfos number = " + updatePrinterInfos.Count);
                // Updates run before inserts. If updatePrinters throws, its printers are missing
                // from the result.
                var printers = updatePrinters(updatePrinterInfos);
                if (printers != null && printers.Count > 0)
                {
                    resultInfos.AddRange(printers);
                }
                WriteDebugLog("discovery", "updatePrintersPrinter end ..........", "updatePrinterInfos number = " + updatePrinterInfos.Count);
            }
            catch
            {
                WriteDebugLog("discovery", "updatePrintersPrinter filed ..........", "updatePrinterInfos number = " + updatePrinterInfos.Count);
            }

            try
            {
                WriteDebugLog("discovery", "newPrinters star .........", "newPrinterInfos number = " + saveToDBTemp.Count);
                // NewPrinters returns only inserted printers that were matched back to a database
                // ID.
                var printesRes = NewPrinters(saveToDBTemp);
                if (printesRes != null && printesRes.Count > 0)
                {
                    resultInfos.AddRange(printesRes);
                }
                WriteDebugLog("discovery", "newPrinters end. .........", "newPrinterInfos number = " + saveToDBTemp.Count);
            }
            catch
            {
                WriteDebugLog("discovery", "newPrinters failed. .........", "newPrinterInfos number = " + saveToDBTemp.Count);
            }

            try
            {
                // Properties are saved for every returned printer without checking GetIsSave. One
                // failure stops the rest of the loop.
                foreach (var resultInfo in resultInfos)
                {
                    resultInfo.SaveProperty(PrinterMetaFixedNode.Discovery.ToString());
                    resultInfo.SaveProperty(PrinterMetaFixedNode.Variables.ToString());
                    resultInfo.SaveProperty("Number");
                }
            }
            catch
            {
                WriteDebugLog("discovery", "SaveProperty Discovery and Variables failed. .........", "printers number = " + resultInfos.Count);
            }
            return resultInfos;
        }

        /// <summary>
        /// 搜索打印设备
        /// </summary>
        /// <param name="broadcastIP">群播打印IP</param>
        /// <returns>打印机信息列表</returns>
        public List<IPrinter> Discovery(string broadcastIP)
        {
            // Synchronous broadcast search. An empty address throws before any network work
            // starts.
            if (string.IsNullOrEmpty(broadcastIP))
            {
                throw new GaiaException("broadcastIP is null", GaiaError.NullArgument, GaiaLevel.Error);
            }
            var comApiFactory = ComApiFactory.GetInstance();
            var comComponent = comApiFactory.GetComponent();
            var printerInfos = comComponent.GetDiscoveryManager().Discovery(broadcastIP);
            // DoSavePrinter itself makes no database call; it only collects the entity results.
            return DoSavePrinter(printerInfos);
        }

        /// <summary>
        /// 发现打印机
        /// </summary>
        /// <param name="broadcasts">广播地址</param>
        /// <returns>打印机信息</returns>
        public List<PrinterInfo> Discovery(List<string> broadcasts)
        {
            // Returns raw PrinterInfo objects, not printers. Results from all broadcasts are
            // merged, keeping the first info for each MAC and dropping infos without one; for
            // example, MAC M1 found on two broadcasts appears once. A failing broadcast is skipped
            // silently, empty addresses are ignored, and a null list gives an empty result.
            var printerInfos = new List<PrinterInfo>();
            if (broadcasts != null)
            {
                var comApiFactory = ComApiFactory.GetInstance();
                var comComponent = comApiFactory.GetComponent();
                foreach (var broadcast in broadcasts)
                {
                    try
                    {
                        if (!string.IsNullOrEmpty(broadcast))
                        {
                            var printerInfosByBroad = comComponent.GetDiscoveryManager().Discovery(broadcast);
                            if (printerInfosByBroad != null)
                            {
                                foreach (var info in printerInfosByBroad)
                                {
                                    if (!string.IsNullOrEmpty(info.MacAddress) && !printerInfos.Any(p => p.MacAddress.Equals(info.MacAddress)))
                                    {
                                        printerInfos.Add(info);
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            return printerInfos;
        }

        /// <summary>
        /// 发现打印设备
        /// </summary>
        /// <param name="fromIP">开始IP</param>
        /// <param name="toIP">结束IP</param>
        /// <returns>打印机信息列表</returns>
        public List<IPrinter> Discovery(string fromIP, string toIP)
        {
            // Range search from fromIP to toIP. Both must be non-empty, and they are checked in
            // that order.
            if (string.IsNullOrEmpty(fromIP))
            {
                throw new GaiaException("fromIP is null", GaiaError.NullArgument, GaiaLevel.Error);
            }
            if (string.IsNullOrEmpty(toIP))
            {
                throw new GaiaException("toIP is null", GaiaError.NullArgument, GaiaLevel.Error);
            }
            var comApiFactory = ComApiFactory.GetInstance();
            var comComponent = comApiFactory.GetComponent();
            var printerInfos = comComponent.GetDiscoveryManager().DiscoveryRange(fromIP, toIP);
            return DoSavePrinter(printerInfos);
        }

        /// <summary>
        /// 搜索某一打印设备
        /// </summary>
        /// <param name="broadcastIP">群播IP</param>
        /// <param name="h">搜索的回调句柄</param>
        public void Discovery(string broadcastIP, DiscoveryHandler h)
        {
            if (string.IsNullOrEmpty(broadcastIP))
            {
                throw new GaiaException("broadcastIP is null", GaiaError.NullArgument, GaiaLevel.Error);
            }

            if (h == null)
            {
                throw new GaiaException("discoveryHandler is null", GaiaError.NullArgument, GaiaLevel.Error);
            }

            // The search runs through asynchronous delegate invocation on a pool thread. Only the
            // argument checks above throw to the caller; the list is delivered to h later.
            Action<string, DiscoveryHandler> action = RequestBoardCastIP;
            action.BeginInvoke(broadcastIP, h, null, null);
        }

        /// <summary>
        /// 搜索某一打印设备
        /// </summary>
        /// <param name="broadcastIP">群播IP</param>
        /// <param name="h">搜索的回调句柄</param>
        public void Discovery(string broadcastIP, DiscoverySingleHandler h)
        {
            if (string.IsNullOrEmpty(broadcastIP))
            {
                throw new GaiaException("broadcastIP is null", GaiaError.NullArgument, GaiaLevel.Error);
            }
            if (h == null)
            {
                throw new GaiaException("h is null", GaiaError.NullArgument, GaiaLevel.Error);
            }

            // The single-printer variant reports each printer through ComApiDiscoveryHandler as it
            // is found, instead of sending one list at the end.
            Action<string, DiscoverySingleHandler> action = RequestBoardCastIPSinglePrinter;
            action.BeginInvoke(broadcastIP, h, null, null);
        }

        /// <summary>
        /// 发现打印设备
        /// </summary>
        /// <param name="fromIP">开始IP</param>
        /// <param name="toIP">结束IP</param>
        /// <param name="h">发现的回调函数</param>
        public void Discovery(string fromIP, string toIP, DiscoveryHandler h)
        {
            if (string.IsNullOrEmpty(fromIP))
            {
                throw new GaiaException("fromIP is null", GaiaError.NullArgument, GaiaLevel.Error);
            }
            if (string.IsNullOrEmpty(toIP))
            {
                throw new GaiaException("toIP is null", GaiaError.NullArgument, GaiaLevel.Error);
            }
            if (h == null)
            {
                throw new GaiaException("h is null", GaiaError.NullArgument, GaiaLevel.Error);
            }

            // Queues RequestRangeIP after the checks, which reports the whole range result to h at
            // once.
            Action<string, string, DiscoveryHandler> action = RequestRangeIP;
            action.BeginInvoke(fromIP, toIP, h, null, null);
        }

        /// <summary>
        /// 发现一个
        /// </summary>
        /// <param name="fromIP">开始ip</param>
        /// <param name="toIP">结束ip</param>
        /// <param name="h">发现的回调句柄</param>
        public void Discovery(string fromIP, string toIP, DiscoverySingleHandler h)
        {
            if (string.IsNullOrEmpty(fromIP))
            {
                throw new GaiaException("fromIP is null", GaiaError.NullArgument, GaiaLevel.Error);
            }
            if (string.IsNullOrEmpty(toIP))
            {
                throw new GaiaException("toIP is null", GaiaError.NullArgument, GaiaLevel.Error);
            }
            if (h == null)
            {
                throw new GaiaException("h is null", GaiaError.NullArgument, GaiaLevel.Error);
            }
            // Queues RequestRangeIPSinglePrinter, which reports range results one by one.
            Action<string, string, DiscoverySingleHandler> action = RequestRangeIPSinglePrinter;
            action.BeginInvoke(fromIP, toIP, h, null, null);
        }

        /// <summary>
        /// 搜索指定的打印设备，不搜索指定的排除IP列表
        /// </summary>
        /// <param name="broadcastIP">广播IP</param>
        /// <param name="eIP">排除IP列表</param>
        /// <returns>打印机信息列表</returns>
        public List<IPrinter> ExcludeDiscovery(string broadcastIP, List<string> eIP)
        {
            // eIP is not checked here. It is handed to each DiscoveryEntity through
            // DoExcludeSavePrinter.
            if (string.IsNullOrEmpty(broadcastIP))
            {
                throw new GaiaException("broadcastIP is null", GaiaError.NullArgument, GaiaLevel.Error);
            }
            var comApiFactory = ComApiFactory.GetInstance();
            var comComponent = comApiFactory.GetComponent();
            var printerInfos = comComponent.GetDiscoveryManager().Discovery(broadcastIP);
            return DoExcludeSavePrinter(printerInfos, eIP);
        }

        /// <summary>
        /// 发现指定的打印设备，不发现指定IP范围
        /// </summary>
        /// <param name="fromIP">开始IP</param>
        /// <param name="toIP">结束IP</param>
        /// <param name="eIP">排除IP列表</param>
        /// <returns>列表</returns>
        public List<IPrinter> ExcludeDiscovery(string fromIP, string toIP, List<string> eIP)
        {
            // Range form of the exclude search, with the same empty-argument checks as the plain
            // range search.
            if (string.IsNullOrEmpty(fromIP))
            {
                throw new GaiaException("fromIP is null", GaiaError.NullArgument, GaiaLevel.Error);
            }
            if (string.IsNullOrEmpty(toIP))
            {
                throw new GaiaException("toIP is null", GaiaError.NullArgument, GaiaLevel.Error);
            }
            var comApiFactory = ComApiFactory.GetInstance();
            var comComponent = comApiFactory.GetComponent();
            var printerInfos = comComponent.GetDiscoveryManager().DiscoveryRange(fromIP, toIP);
            return DoExcludeSavePrinter(printerInfos, eIP);
        }

        /// <summary>
        /// 搜索某一打印设备，不搜索指定打印设备
        /// </summary>
        /// <param name="broadcastIP">群播IP</param>
        /// <param name="eIP">不须搜索的IP列表</param>
        /// <param name="h">搜索的回调句柄</param>
        public void ExcludeDiscovery(string broadcastIP, List<string> eIP, DiscoveryHandler h)
        {
            if (string.IsNullOrEmpty(broadcastIP))
            {
                throw new GaiaException("BroadcastIP is null", GaiaError.NullArgument, GaiaLevel.Error);
            }
            if (h == null)
            {
                throw new GaiaException("h is null", GaiaError.NullArgument, GaiaLevel.Error);
            }

            // eIP is passed through unchecked and may be null.
            Action<string, List<string>, DiscoveryHandler> action = DoExcludeDiscovery;
            action.BeginInvoke(broadcastIP, eIP, h, null, null);
        }

        /// <summary>
        /// 搜索某一打印设备
        /// </summary>
        /// <param name="broadcastIP">群播IP</param>
        /// <param name="eIP">不必搜索的IP</param>
        /// <param name="h">搜索的回调句柄</param>
        public void ExcludeDiscovery(string broadcastIP, List<string> eIP, DiscoverySingleHandler h)
        {
            if (string.IsNullOrEmpty(broadcastIP))
            {
                throw new GaiaException("BroadcastIP is null", GaiaError.NullArgument, GaiaLevel.Error);
            }
            if (h == null)
            {
                throw new GaiaException("h is null", GaiaError.NullArgument, GaiaLevel.Error);
            }

            // The single-printer exclude path stores eIP in the excludeIP field for
            // ComApiDiscoveryHandler.
            Action<string, List<string>, DiscoverySingleHandler> action = DoExcludeDiscovery;
            action.BeginInvoke(broadcastIP, eIP, h, null, null);
        }

        /// <summary>
        /// 发现指定的打印设备，不发现指定IP范围
        /// </summary>
        /// <param name="fromIP">开始IP</param>
        /// <param name="toIP">结束IP</param>
        /// <param name="eIP">不必搜索的IP范围</param>
        /// <param name="h">发现的回调函数</param>
        public void ExcludeDiscovery(string fromIP, string toIP, List<string> eIP, DiscoveryHandler h)
        {
            if (string.IsNullOrEmpty(fromIP))
            {
                throw new GaiaException("fromId is null", GaiaError.NullArgument, GaiaLevel.Error);
            }
            if (string.IsNullOrEmpty(toIP))
            {
                throw new GaiaException("toIp is null", GaiaError.NullArgument, GaiaLevel.Error);
            }
            if (h == null)
            {
                throw new GaiaException("h is null", GaiaError.NullArgument, GaiaLevel.Error);
            }

            // Queues the list-returning range exclude search.
            Action<string, string, List<string>, DiscoveryHandler> action = DoExcludeDiscovery;
            action.BeginInvoke(fromIP, toIP, eIP, h, null, null);
        }

        /// <summary>
        /// 发现指定的打印设备，不发现指定IP范围
        /// </summary>
        /// <param name="fromIP">开始IP</param>
        /// <param name="toIP">结束IP</param>
        /// <param name="eIP">不必搜索的IP范围</param>
        /// <param name="h">发现的打印机信息</param>
        public void ExcludeDiscovery(string fromIP, string toIP, List<string> eIP, DiscoverySingleHandler h)
        {
            if (string.IsNullOrEmpty(fromIP))
            {
                throw new GaiaException("fromId is null", GaiaError.NullArgument, GaiaLevel.Error);
            }
            if (string.IsNullOrEmpty(toIP))
            {
                throw new GaiaException("toIp is null", GaiaError.NullArgument, GaiaLevel.Error);
            }
            if (h == null)
            {
                throw new GaiaException("h is null", GaiaError.NullArgument, GaiaLevel.Error);
            }

            // Queues the single-printer range exclude search.
            Action<string, string, List<string>, DiscoverySingleHandler> action = DoExcludeDiscovery;
            action.BeginInvoke(fromIP, toIP, eIP, h, null, null);
        }

        /// <summary>
        /// 保存打印机
        /// </summary>
        /// <param name="printerInfos">打印机信息</param>
        /// <param name="excludeIPs">不须搜索的IP范围</param>
        /// <returns>打印机列表</returns>
        private List<IPrinter> DoExcludeSavePrinter(IEnumerable<PrinterInfo> printerInfos, IEnumerable<string> excludeIPs)
        {
            // Creates one discovery thread per info, with the exclude list, then blocks on each
            // result in order. Non-null printers are written to the Discovery and Variables nodes
            // with Save, not SaveProperty.
            var threads = printerInfos.Select(printerInfo => new DiscoveryEntity(printerInfo, excludeIPs)).Select(discovertyEntity => discovertyEntity.Discovery()).ToList();
            var printers = new List<IPrinter>();
            foreach (var printer in threads.Select(thread => (Printer)thread.Result()).Where(printer => printer != null))
            {
                printer.Save(PrinterMetaFixedNode.Discovery.ToString());
                printer.Save(PrinterMetaFixedNode.Variables.ToString());
                printers.Add(printer);
            }

            return printers;
        }

        /// <summary>
        /// 创建Agent打印机
        /// </summary>
        /// <param name="printerInfo">打印机信息</param>
        /// <returns>打印机</returns>
        private IPrinter NewAgentPrinter(PrinterInfo printerInfo)
        {
            // A null info or an empty serial returns null, so DiscoveryAgentPrinter maps that
            // record to null. Otherwise the call blocks until the agent-printer thread returns.
            if (printerInfo == null || string.IsNullOrEmpty(printerInfo.SerialNumber))
            {
                return null;
            }
            var discoveryEntity = new DiscoveryEntity(printerInfo);
            return (Printer)discoveryEntity.DiscoveryAgentPrinter().Result();
        }

        /// <summary>
        /// 创建新打印机
        /// </summary>
        /// <param name="printerInfos">打印信息</param>
        /// <returns>打印机列表</returns>
        private List<IPrinter> NewPrinters(IEnumerable<PrinterInfo> printerInfos)
        {
            // Removes duplicate MACs, keeping the first, builds printers with DiscoveryS, then
            // inserts them. Only printers matched back to an ID are returned.
            var filterPrinter = new List<PrinterInfo>();
            foreach (PrinterInfo printerInfo in printerInfos)
            {
                if (printerInfo != null && !string.IsNullOrEmpty(printerInfo.MacAddress))
                {
                    bool exists = filterPrinter.Exists(printerInfoNeedNew => printerInfoNeedNew.MacAddress == printerInfo.MacAddress);
                    if (!exists)
                    {
                        filterPrinter.Add(printerInfo);
                    }
                }
            }

            if (printerInfos.Count() < 1)
            {
                return new List<IPrinter>();
            }

            var threads = new List<PrinterThread<Printer>>();
            var printers = new List<IPrinter>();
            foreach (var printerInfo in filterPrinter)
            {
                var discoveryEntity = new DiscoveryEntity(printerInfo);
                // Every thread is created before the first Wait, as in DoNewPrinterEntity.
                threads.Add(discoveryEntity.DiscoveryS());
            }
            foreach (var thread in threads)
            {
                thread.Wait();
            }
            foreach (var thread in threads)
            {
                var printer = (Printer)thread.Result();
                if (printer != null)
                {
                    printers.Add(printer);
                }
            }
            return AddPrintersToDB(printers);
        }

        /// <summary>
        /// 更新Agent打印机
        /// </summary>
        /// <param name="printerInfo">打印机信息</param>
        /// <returns>打印机</returns>
        private IPrinter UpdateAgentPrinter(PrinterInfo printerInfo)
        {
            // Blocks on the DiscoveryEntity thread and returns its printer, which may be null.
            var discoveryEntity = new DiscoveryEntity(printerInfo);
            return (Printer)discoveryEntity.UpdateAgentPrinter().Result();
        }

        /// <summary>
        /// 更新Agent打印机信息到网络打印机
        /// </summary>
        /// <param name="printerInfo">打印机信息</param>
        /// <returns>打印机</returns>
        private IPrinter UpdateAgentInfoToNetPrinter(PrinterInfo printerInfo)
        {
            var discoveryEntity = new DiscoveryEntity(printerInfo);
            // Blocks the same way. The result is the net printer that now holds the agent data.
            return (Printer)discoveryEntity.UpdateAgentToNetPrinter().Result();
        }

        /// <summary>
        /// 更新打印机
        /// </summary>
        /// <param name="printerInfos">打印机信息</param>
        /// <returns>打印机列表</returns>
        private List<IPrinter> updatePrinters(IEnumerable<PrinterInfo> printerInfos)
        {
            // An empty input returns at once and leaves the settings untouched.
            if (printerInfos.Count() < 1)
            {
                return new List<IPrinter>();
            }

            var printerInfosAll = new List<SettingInfo>();
            var threads = new List<PrinterThread<Printer>>();
            var printersRes = new List<IPrinter>();
            foreach (var printerInfo in printerInfos)
            {
                var discoveryEntity = new DiscoveryEntity(printerInfo);
                threads.Add(discoveryEntity.UpdateDiscoveryPrinter());
                foreach (var thread in threads)
                {
                    thread.Wait();
                }
            }
            foreach (var thread in threads)
            {
                var printer = (Printer)thread.Result();
                if (printer != null)
                {
                    printersRes.Add(printer);

                    //record printer's number and state 
                    printerInfosAll.Add(new SettingInfo
                    {
                        Key = Convert.ToString(printer.GetPrinterID()),
                        Info = new Dictionary<string, string> { { "printerStatus", printer.GetConnectStatus() } }
                    });
                }
            }

            // Each updated printer's connect status is stored in the "PrinterSetting" settings in
            // one call, before the database update, keyed by its printer ID as a string. For
            // example, printer 12 gets key "12" with printerStatus set to its connect status.
            SettingFactory.GetInstance().GetComponent().SetMultiNormalSettings("PrinterSetting", printerInfosAll);

            if (printersRes != null && printersRes.Count > 0)
            {
                UpdatePrintersToDB(printersRes);
            }

            return printersRes;
        }

        /// <summary>
        /// 添加打印列表到DB
        /// </summary>
        /// <param name="printerList">需要写入DB的打印机列表</param>
        private void UpdatePrintersToDB(List<IPrinter> printerList)
        {
            // Runs UpdateNewPrinters inside one transaction: commit on success, rollback on any
            // exception. A GaiaException is rethrown; any other exception is swallowed after the
            // rollback.
            var printerDataBaseAccesser = PrinterDataBaseAccesser.GetInstance();
            printerDataBaseAccesser.StartTransaction();
            try
            {
                printerDataBaseAccesser.UpdateNewPrinters(printerList);
                printerDataBaseAccesser.Commit();
            }
            catch (Exception e)
            {
                printerDataBaseAccesser.RollBack();

                if (e is GaiaException)
                {
                    throw e;
                }
            }
        }

        /// <summary>
        /// 添加打印队列到DB
        /// </summary>
        /// <param name="printerList">打印机列表</param>
        /// <returns>返回发现的打印机协议列表</returns>
        private List<IPrinter> AddPrintersToDB(List<IPrinter> printerList)
        {
            // Inserts the printers in one transaction, then reloads the whole table to learn the
            // IDs the database assigned.
            var allprinterList = new List<IPrinter>();
            var saveAndUpdatePrinterList = new List<IPrinter>();
            var printerDataBaseAccesser = PrinterDataBaseAccesser.GetInstance();
            printerDataBaseAccesser.StartTransaction();
            try
            {
                printerDataBaseAccesser.AddNewPrinters(printerList);
                printerDataBaseAccesser.Commit();
                WriteDebugLog("discovery", "Synch allprinterList start .........", "printers number = " + allprinterList.Count);
                List<IPrinterGroup> summaryGroups;
                printerDataBaseAccesser.GetPrinterList(out allprinterList, out summaryGroups);
                WriteDebugLog("discovery", "Synch allprinterList end............", "printers number = " + allprinterList.Count);
            }
            catch (Exception e)
            {
                printerDataBaseAccesser.RollBack();
                if (e is GaiaException)
                {
                    // Only GaiaException is rethrown. Other failures are swallowed after the
                    // rollback.
                    throw;
                }
            }

            // Each inserted printer is matched to a reloaded row by MAC and takes that row's ID.
            // Printers with no match, or with an ID of 0 or less, are left out of the result. If a
            // non-Gaia failure happens before the reload, the list is still empty and nothing is
            // returned.
            if (allprinterList != null)
            {
                foreach (IPrinter printer in printerList)
                {
                    IPrinter findIPrinter = allprinterList.Find((p) => p.GetBasicProperty(PrinterMetaFixedColumn.Mac.ToString()) == printer.GetBasicProperty(PrinterMetaFixedColumn.Mac.ToString()));
                    if (findIPrinter != null)
                    {
                        int printerId = findIPrinter.GetPrinterID();
                        if (printerId > 0)
                        {
                            printer.SetPrinterID(printerId);
                            saveAndUpdatePrinterList.Add(printer);
                        }
                    }
                }
            }
            return saveAndUpdatePrinterList;
        }




        #region private static functions

        /// <summary>
        /// 获得打印列表
        /// </summary>
        /// <param name="printerInfos">打印机信息集合</param>
        /// <returns>打印机列表</returns>
        private static List<IPrinter> DoSavePrinter(IEnumerable<PrinterInfo> printerInfos)
        {
            // Starts one DiscoveryEntity thread per info. After every 1000 threads started, it
            // blocks on the result of every thread created so far before starting more. Example:
            // 2500 infos pause after 1000 and after 2000, then wait for all 2500, and null results
            // are dropped.
            var threads = new List<PrinterThread<Printer>>();
            int i = 0;
            foreach (PrinterInfo printerInfo in printerInfos)
            {
                var discoveryEntity = new DiscoveryEntity(printerInfo);
                threads.Add(discoveryEntity.Discovery());
                i++;
                if (i >= 1000)
                {
                    foreach (PrinterThread<Printer> thread in threads)
                    {
                        thread.Result();
                    }
                    i = 0;
                }
            }

            foreach (PrinterThread<Printer> thread in threads)
            {
                thread.Result();
            }

            var printers = new List<IPrinter>();
            foreach (PrinterThread<Printer> thread in threads)
            {
                var printer = (Printer)thread.Result();
                if (printer != null)
                {
                    printers.Add(printer);
                }
            }
            return printers;
        }

        #endregion

        #region private methods

        /// <summary>
        /// 排除IP区段一般搜索IP区段时执行的方法
        /// </summary>
        /// <param name="broadcastIP">群播IP</param>
        /// <param name="eIP">排除的IP列表</param>
        /// <param name="h">搜索的回调句柄</param>
        private void DoExcludeDiscovery(string broadcastIP, List<string> eIP, DiscoveryHandler h)
        {
            // Runs the synchronous exclude search on this pool thread, then hands the whole list
            // to h asynchronously.
            List<IPrinter> printerInfos = ExcludeDiscovery(broadcastIP, eIP);
            h.BeginInvoke(printerInfos, null, null);
        }

        /// <summary>
        /// 排除IP区段一般搜索IP区段时执行的方法
        /// </summary>
        /// <param name="broadcastIP">群播IP</param>
        /// <param name="eIP">排除的IP列表</param>
        /// <param name="h">搜索的回调句柄</param>
        private void DoExcludeDiscovery(string broadcastIP, List<string> eIP, DiscoverySingleHandler h)
        {
            // Stores the handler and exclude list in the shared fields that ComApiDiscoveryHandler
            // reads. The discovery manager then calls back once for each result.
            handler = h;
            excludeIP = eIP;
            var comApiFactory = ComApiFactory.GetInstance();
            var comComponent = comApiFactory.GetComponent();
            comComponent.GetDiscoveryManager().Discovery(broadcastIP, ComApiDiscoveryHandler);
        }

        /// <summary>
        /// 打印机发现接口
        /// </summary>
        /// <param name="printerInfo">打印机信息</param>
        private void ComApiDiscoveryHandler(PrinterInfo printerInfo)
        {
            // A null info is passed on to handler as null, and nothing else is done.
            if (printerInfo == null)
            {
                handler.BeginInvoke(null, null, null);
                return;
            }

            // Uses the excludeIP field, which is null on the non-exclude paths, and blocks on the
            // entity thread. Only a non-null printer is saved and reported, so printers filtered
            // out by the entity produce no callback.
            var discoveryEntity = new DiscoveryEntity(printerInfo, excludeIP);
            var thread = discoveryEntity.Discovery();
            var printer = (Printer)thread.Result();
            if (printer != null)
            {
                printer.Save();
                handler.BeginInvoke(printer, null, null);
            }
        }

        /// <summary>
        /// 排除IP区段一般搜索IP区段时执行的方法
        /// </summary>
        /// <param name="fromIP">开始IP</param>
        /// <param name="toIP">结束IP</param>
        /// <param name="eIP">排除的IP列表</param>
        /// <param name="h">搜索的回调句柄</param>
        private void DoExcludeDiscovery(string fromIP, string toIP, List<string> eIP, DiscoveryHandler h)
        {
            // Range counterpart of the broadcast version above: one synchronous search, then one
            // asynchronous callback with the list.
            List<IPrinter> printerInfos = ExcludeDiscovery(fromIP, toIP, eIP);
            h.BeginInvoke(printerInfos, null, null);
        }

        /// <summary>
        /// 排除IP区段一般搜索IP区段时执行的方法
        /// </summary>
        /// <param name="fromIP">开始IP</param>
        /// <param name="toIP">结束IP</param>
        /// <param name="eIP">排除的IP列表</param>
        /// <param name="h">搜索的回调句柄</param>
        private void DoExcludeDiscovery(string fromIP, string toIP, List<string> eIP, DiscoverySingleHandler h)
        {
            // Sets the same shared fields as the broadcast version before the range discovery
            // starts calling back.
            excludeIP = eIP;
            handler = h;
            var comApiFactory = ComApiFactory.GetInstance();
            var comComponent = comApiFactory.GetComponent();
            comComponent.GetDiscoveryManager().Discovery(fromIP, toIP, ComApiDiscoveryHandler);
        }

        /// <summary>
        /// 根据广播一般搜索IP区段时执行的方法
        /// </summary>
        /// <param name="broadCastIP">广播IP</param>
        /// <param name="h">需要搜索回调函数</param>
        private void RequestBoardCastIP(string broadCastIP, DiscoveryHandler h)
        {
            // Runs the synchronous broadcast search, then hands the list to h asynchronously.
            List<IPrinter> printerInfos = Discovery(broadCastIP);
            h.BeginInvoke(printerInfos, null, null);
        }

        /// <summary>
        /// 根据广播一般搜索IP区段时执行的方法
        /// </summary>
        /// <param name="broadCastIP">广播IP</param>
        /// <param name="h">需要搜索回调函数</param>
        private void RequestBoardCastIPSinglePrinter(string broadCastIP, DiscoverySingleHandler h)
        {
            handler = h;
            // Clears excludeIP so that a list left by an earlier exclude search is not applied to
            // this one.
            excludeIP = null;
            var comApiFactory = ComApiFactory.GetInstance();
            var comComponent = comApiFactory.GetComponent();
            comComponent.GetDiscoveryManager().Discovery(broadCastIP, ComApiDiscoveryHandler);
        }

        /// <summary>
        /// 根据IP区段一般搜索IP区段时执行的方法
        /// </summary>
        /// <param name="fromIP">开始ip</param>
        /// <param name="toIP">结束ip</param>
        /// <param name="h">搜索结果回调</param>
        private void RequestRangeIP(string fromIP, string toIP, DiscoveryHandler h)
        {
            // Runs the synchronous range search, then hands the list to h asynchronously.
            List<IPrinter> printerInfos = Discovery(fromIP, toIP);
            h.BeginInvoke(printerInfos, null, null);
        }

        /// <summary>
        /// 根据IP区段一般搜索IP区段时执行的方法
        /// </summary>
        /// <param name="fromIP">开始ip</param>
        /// <param name="toIP">结束ip</param>
        /// <param name="h">搜索结果回调</param>
        private void RequestRangeIPSinglePrinter(string fromIP, string toIP, DiscoverySingleHandler h)
        {
            // Clears excludeIP for the same reason as the broadcast single-printer path.
            excludeIP = null;
            handler = h;
            var comApiFactory = ComApiFactory.GetInstance();
            var comComponent = comApiFactory.GetComponent();
            comComponent.GetDiscoveryManager().Discovery(fromIP, toIP, ComApiDiscoveryHandler);
        }

        #endregion

        /// <summary>
        /// 按广播IP和SNMP Community发现打印机
        /// </summary>
        /// <param name="broadcastIP">广播IP</param>
        /// <param name="excludeList">排除IP的表</param>
        /// <param name="readSnmpCommunitynames">读取SNMP列表</param>
        /// <returns>打印机的集合</returns>
        public IEnumerable<IPrinter> Discovery(string broadcastIP, List<string> excludeList, List<string> readSnmpCommunitynames)
        {
            // Same community loop and port de-duplication as DiscoveryPlural, but for one
            // broadcast address. It finishes with DoSavePrinter instead of the MAC-based table
            // split.
            if (string.IsNullOrEmpty(broadcastIP))
            {
                throw new GaiaException("broadcastIP is null", GaiaError.NullArgument, GaiaLevel.Error);
            }
            var comApiFactory = ComApiFactory.GetInstance();
            var comComponent = comApiFactory.GetComponent();
            var printerInfoTotal = new List<PrinterInfo>();

            foreach (var readSnmpCommunityStr in readSnmpCommunitynames)
            {
                var printerInfos = comComponent.GetDiscoveryManager().Discovery(broadcastIP, readSnmpCommunityStr);

                foreach (var printerInfo in printerInfos)
                {
                    printerInfo.ReadSNMPCommunity = readSnmpCommunityStr;
                    if (!excludeList.Contains(printerInfo.Port))
                    {
                        excludeList.Add(printerInfo.Port);
                        printerInfoTotal.Add(printerInfo);
                    }
                }
            }

            return DoSavePrinter(printerInfoTotal);

        }

        /// <summary>
        /// 按多个广播IP和SNMP Community发现打印机
        /// </summary>
        /// <param name="broadcastIP">广播IP列表</param>
        /// <param name="excludeList">排除IP的表</param>
        /// <param name="readSnmpCommunitynames">读取SNMP列表</param>
        /// <returns>打印机的集合</returns>
        public IEnumerable<IPrinter> Discovery(List<string> broadcastIP, List<string> excludeList, List<string> readSnmpCommunitynames)
        {
            // List form of the overload above. broadcastIP is not validated here.
            var comApiFactory = ComApiFactory.GetInstance();
            var comComponent = comApiFactory.GetComponent();
            var printerInfoTotal = new List<PrinterInfo>();

            foreach (var readSnmpCommunityStr in readSnmpCommunitynames)
            {
                var printerInfos = comComponent.GetDiscoveryManager().Discovery(broadcastIP, readSnmpCommunityStr);

                foreach (var printerInfo in printerInfos)
                {
                    printerInfo.ReadSNMPCommunity = readSnmpCommunityStr;
                    if (!excludeList.Contains(printerInfo.Port))
                    {
                        excludeList.Add(printerInfo.Port);
                        printerInfoTotal.Add(printerInfo);
                    }
                }
            }

            return DoSavePrinter(printerInfoTotal);

        }

        /// <summary>
        /// Reads the MAC over SNMP from the info's port with its community and writes it into
        /// printerInfo, dropping one leading space; for example " 00 11 22 33 44 55" becomes "00 11
        /// 22 33 44 55". An empty port or no answer leaves MacAddress unchanged, and exceptions are
        /// swallowed.
        /// </summary>
        private void GetSpecilPrinerMac(PrinterInfo printerInfo)
        {
            try
            {
                var comApiFactory = ComApiFactory.GetInstance();
                var comComponent = comApiFactory.GetComponent();
                if (string.IsNullOrEmpty(printerInfo.Port))
                {
                    return;
                }
                var sender = comComponent.GetSnmpManager().GetSnmpSender(printerInfo.Port);
                sender.Open();
                var info = new MibInfo
                {
                    Community = printerInfo.ReadSNMPCommunity,
                    Method = "get",
                    Mib = MAC_MIB_FX,
                    Name = "MAC"
                };
                sender.SnmpPostMessage(info);
                if (info.ReturnValue != null)
                {
                    var temp = info.ReturnValue.ToString();
                    printerInfo.MacAddress = temp.StartsWith(" ") ?
                        info.ReturnValue.ToString().Substring(1, temp.Length - 1) : info.ReturnValue.ToString();
                }
                sender.Close();
            }
            catch
            {
            }
        }


        /// <summary>
        /// Queries one OID on port with the given community and returns the answer as text, or an
        /// empty string for an empty port or any exception. Names containing "MAC", in any case, go
        /// through SnmpPostMessage with one leading space removed. Other names use
        /// SnmpPostMessageGetUni, where a null answer throws inside the try and also gives an empty
        /// string.
        /// </summary>
        private string GetSNMPData(string readSNMPCommunity, string port, string mibString, string name)
        {
            string macStr = string.Empty;
            try
            {
                var comApiFactory = ComApiFactory.GetInstance();
                var comComponent = comApiFactory.GetComponent();
                if (string.IsNullOrEmpty(port))
                {
                    return "";
                }
                var sender = comComponent.GetSnmpManager().GetSnmpSender(port);
                sender.Open();
                if (name.ToUpperInvariant().Contains("MAC"))
                {
                    var info = new MibInfo
                    {
                        Community = readSNMPCommunity,
                        Method = "get",
                        Mib = mibString,
                        Name = name
                    };
                    sender.SnmpPostMessage(info);
                    if (info.ReturnValue != null)
                    {
                        var temp = info.ReturnValue.ToString();
                        macStr = temp.StartsWith(" ") ? info.ReturnValue.ToString().Substring(1, temp.Length - 1) : info.ReturnValue.ToString();
                    }
                }
                else
                {
                    var info = new MibInfo
                    {
                        Community = readSNMPCommunity,
                        Method = "get",
                        Mib = mibString,
                        Name = name
                    };
                    sender.SnmpPostMessageGetUni(info);
                    macStr = info.ReturnValue.ToString();
                }
                sender.Close();
            }
            catch
            {
                return string.Empty;
            }

            return macStr;
        }

        /// <summary>
        /// Local discovery through DiscoveryLocal. The infos are turned into printers by
        /// DoSavePrinter.
        /// </summary>
        public IEnumerable<IPrinter> Discovery()
        {
            var comApiFactory = ComApiFactory.GetInstance();
            var comComponent = comApiFactory.GetComponent();
            var printerInfos = comComponent.GetDiscoveryManager().DiscoveryLocal();
            return DoSavePrinter(printerInfos);
        }

        /// <summary>
        /// 写日志
        /// </summary>
        /// <param name="logFileName"> log file name</param>
        /// <param name="action">action </param>
        /// <param name="logMessage">log message</param>
        private void WriteDebugLog(string logFileName, string action, string logMessage)
        {
            // Logs through the system monitor. If that throws, it falls back to the static Log,
            // writing the exception message first and then the original entry. Errors from the
            // fallback are swallowed, so this method never throws to its caller.
            try
            {
                _systemMonitor.WriteLog(logFileName, action, logMessage);
            }
            catch (Exception e)
            {
                try
                {
                    Log.WriteLog(logFileName, "", e.Message);
                    Log.WriteLog(logFileName, action, logMessage);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}

/*
 * Deletes a list of printers together with their job logs, status logs and property lists, and
 * sets a string result telling the caller whether deletion went ahead. With no user flag, deletion
 * runs at once. With a user flag, each printer's access-control restriction is read first. A job
 * account mode of "1" or "2" yields "confirmlocaldelonly", or "alterdeljobmamage" if that printer
 * answers a ping. When the flag is "true", every printer must also answer a ping, and each then
 * gets its restrictions cleared. Deletion happens only while the result is still "allowdel".
 */
using System;
using System.Linq;
using Ralmevex.Valronia.Biz.Printer;
using Ralmevex.Valronia.Biz.Service.Action;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Log;
using System.Xml;
using System.Xml.Serialization;
using System.Data;

using System.Globalization;
using Ralmevex.Valronia.Biz.Models;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common.ComApi;
using System.Security.Principal;
using Microsoft.Win32.SafeHandles;




namespace Ralmevex.Valronia.Biz.Service.Action.PrinterAction
{
    /// <summary>
    /// 装置情報の削除アクション
    /// </summary>
    public class DeletePrinterAndLogAction : Action
    {
        /// <summary>
        /// ComApiComponentを宣言する
        /// </summary>
        IComApiComponent comApiComponent = ComApiFactory.GetInstance().GetComponent();
        /// <summary>
        /// PrinterComponentを宣言する
        /// </summary>
        IPrinterComponent printerComponent = PrinterFactory.GetInstance().GetComponent();

        /// <summary>
        /// Printer ids are kept as strings, and every entry is passed to int.Parse during deletion,
        /// so each must be numeric.
        /// </summary>
        private readonly List<string> printerList;
        /// <summary>
        /// A null or empty value skips all access-control and ping checks. Any other value enables
        /// them, and only "true" (ignoring case) adds the ping-all and restriction-reset step.
        /// </summary>
        private readonly string userFlag;
        /// <summary>
        /// Deletion of job logs happens only when this is "true", ignoring case.
        /// </summary>
        private readonly string printerFlag;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="printerList">プリンタIDリスト</param>
        /// <param name="userFlag">ユーザー削除フラグ</param>
        /// <param name="printerFlag">プリンタ削除フラグ</param>
        public DeletePrinterAndLogAction(List<string> printerList, string userFlag, string printerFlag)
        {
            this.printerList = printerList;
            this.userFlag = userFlag;
            this.printerFlag = printerFlag;
        }

        /// <summary>
        /// アクションの実行
        /// </summary>
        /// <param name="act">結果を戻す場合、使用する変数</param>
        public override void DoExecute(Action act)
        {
            IScheduler scheduler = SchedulerFactory.GetInstance().GetComponent();
            IAccessControlComponent client = AccessControlFactory.GetInstance().GetComponent();
            // The result starts as "allowdel" and only ever moves to "confirmlocaldelonly" or
            // "alterdeljobmamage". It is never reset once changed, so one printer's outcome
            // suppresses deletion for the whole list.
            string flag = "allowdel";
            if (string.IsNullOrEmpty(userFlag))
            {
                if (printerFlag.ToLowerInvariant().Equals("true"))
                {
                    // Job logs are removed for each printer object before the printers themselves
                    // are deleted, because DeleteJobLogByInfo is given the printer.
                    foreach (IPrinter printer in printerList.Select(printerId => printerComponent.GetPrinter(int.Parse(printerId))))
                    {
                        PrinterKakinEx.DeleteJobLogByInfo(printer, null, null);
                    }
                }
                List<int> printers = printerList.Select(int.Parse).ToList();
                PrinterStatusUtil.GetInstance().DeleteLog(null, null, printers);

                foreach (IPrinter printer in printerList.Select(printerId => printerComponent.GetPrinter(int.Parse(printerId))))
                {
                    printer.DeleteListProperties(null, null, DateTime.Now);
                    printer.DeleteListPropertiesTheNew(null);
                    printer.Delete();
                }
            }
            else
            {
                foreach (string i in printerList)
                {
                    XmlDocument doc = new XmlDocument();
                    XmlElement printers = Tools.ParseToElement("printers", null, doc);
                    XmlElement printerelement = Tools.ParseToElement("printer", null, new Dictionary<string, string> { { "id", i.ToString(CultureInfo.InvariantCulture) } }, doc);
                    printers.AppendChild(printerelement);
                    printerelement.AppendChild(Tools.ParseToElement("jobaccountmode", null, doc));

                    PrinterAccessControlModel printerAccessControl = null;
                    // An empty id skips the restriction check, so it cannot change the flag.
                    if (!string.IsNullOrEmpty(i))
                    {
                        // RestrictionインフォメーションXMLを取得
                        System.Xml.XmlElement element = client.GetRestriction(printers);
                        // Only the first child of the returned element is parsed into the
                        // access-control model.
                        printerAccessControl = Tools.ParseToPrinterAccessControlModel("printer", (System.Xml.XmlElement)element.ChildNodes[0]);

                        // ジョブアカウント管理 == Jobacct.
                        if (printerAccessControl.JobaccountMode == "1" || printerAccessControl.JobaccountMode == "2")
                        {
                            // Local Delete Only
                            flag = "confirmlocaldelonly";
                            // Ping
                            if (true == ping(i))
                            {
                                // 削除権限の変更を確認
                                flag = "alterdeljobmamage";
                                // A reachable job-accounted printer ends the scan at once. An
                                // unreachable one leaves "confirmlocaldelonly" in place and the
                                // scan continues. For example, with ids 3 and 5, where 3 has mode
                                // "1" and no ping reply and 5 has mode "0", the result ends as
                                // "confirmlocaldelonly" and nothing is deleted.
                                break;
                            }
                        }
                    }
                }

                if (flag == "allowdel")
                {
                    if (userFlag.ToLowerInvariant().Equals("true"))
                    {
                        foreach (string i in printerList)
                        {
                            // One unreachable printer stops the loop and blocks both the
                            // restriction reset and deletion for every printer.
                            if (false == ping(i))
                            {
                                // Local Delete Only
                                flag = "confirmlocaldelonly";
                                break;
                            }
                        }

                        if (flag == "allowdel")
                        {
                            foreach (XmlElement element in printerList.Select(CreateXmlElement))
                            {
                                // Each printer gets a restrictions request holding an empty
                                // restrictions element, built by CreateXmlElement.
                                client.SetRestriction(element);
                            }
                        }
                    }

                    if (flag == "allowdel")
                    {
                        if (printerFlag.ToLowerInvariant().Equals("true"))
                        {
                            foreach (IPrinter printer in printerList.Select(printerId => printerComponent.GetPrinter(int.Parse(printerId))))
                            {
                                PrinterKakinEx.DeleteJobLogByInfo(printer, null, null);
                            }
                        }
                        List<int> printers = printerList.Select(int.Parse).ToList();
                        PrinterStatusUtil.GetInstance().DeleteLog(null, null, printers);

                        // The deletion steps run in the same order as on the no-user-flag path:
                        // job logs, status logs, property lists, then the printer.
                        foreach (IPrinter printer in printerList.Select(printerId => printerComponent.GetPrinter(int.Parse(printerId))))
                        {
                            printer.DeleteListProperties(null, null, DateTime.Now);
                            printer.DeleteListPropertiesTheNew(null);
                            printer.Delete();
                        }
                    }
                }
            }

            act.SetResult(flag);
        }

        /// <summary>
        /// XmlElement作成
        /// </summary>
        /// <param name="printerID">装置ID</param>
        static XmlElement CreateXmlElement(string printerID)
        {
            // Produces printers > printer[id] > restrictions with the restrictions element left
            // empty. The returned root is the printers element, not the document.
            XmlDocument doc = new XmlDocument();
            XmlElement elements = doc.CreateElement("printers");
            XmlElement element = doc.CreateElement("printer");
            element.SetAttribute("id", printerID);
            elements.AppendChild(element);
            XmlElement restrictions = doc.CreateElement("restrictions");
            element.AppendChild(restrictions);

            return elements;
        }

        /// <summary>
        /// 装置を接続されている状態確認
        /// </summary>
        /// <param name="printerID">装置ID</param>
        private bool ping(string printerID)
        {
            IPrinter printerInfo = printerComponent.GetPrinter(int.Parse(printerID));
            // Reachability is tested against the printer's IP basic property through a PJL sender
            // obtained for that address. The result is exactly what that sender's Ping reports.
            string strhostip = printerInfo.GetBasicProperty("IP");

            IComPjlSender com = comApiComponent.GetPjlManager().GetPjlSender(strhostip);
            if (false == com.Ping(strhostip))
            {
                return false;
            }
            return true;
        }
    }
}

/*
 * Applies access-control restrictions to one printer and collects the per-item results. The
 * constructor stores the model and replaces its DevicePassword with the decrypted value. DoExecute
 * finds the printer by ObjectID and builds request XML in the form that matches the printer's
 * OpenAPI mode. It sends the XML through SetRestriction and can force job accounting off,
 * rewriting the result nodes. Each child of the first response element becomes an
 * AccessControlResult, and "isfxprinter" and "joblogvalue" items are then appended. The list is
 * turned into a table and stored with SetResult.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Models;
using Ralmevex.Valronia.Biz.Service.Action;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common;

namespace Ralmevex.Valronia.Biz.Service.Action.AccessControlAction
{
    public class PrinterAccessControlAction : Action
    {
        private readonly string sessionId;
        private readonly PrinterAccessControlModel printerAccessModel;

        public PrinterAccessControlAction(PrinterAccessControlModel model, string sessionId)
        {
            this.sessionId = sessionId;
            this.printerAccessModel = model;
            // DoExecute and both XML builders read the decrypted password from the model, not the
            // value the caller passed in.
            printerAccessModel.DevicePassword = DecryptedPasswordData(model.DevicePassword);
        }

        #region Action implementation
        public override void DoExecute(Action act)
        {
            var printerFac = PrinterFactory.GetInstance();
            var printerCom = printerFac.GetComponent();
            // ObjectID must parse as an int, otherwise int.Parse throws FormatException.
            var printer = printerCom.GetPrinter(int.Parse(this.printerAccessModel.ObjectID));

            XmlElement requestElement;
            // Only the exact mode "STANDARD" selects the standard serializer. Any other value uses
            // ToXmlElement.
            switch (PrinterEx.GetOpenAPIMode(printer))
            {
                case "STANDARD":
                    requestElement = ModelEx.ToXmlElementOpenAPIStandard(this.printerAccessModel);
                    break;
                default:
                    requestElement = ModelEx.ToXmlElement(this.printerAccessModel);
                    break;
            }

            var accessComp = AccessControlFactory.GetInstance().GetComponent();
            XmlElement root = null;
            try
            {
                root = accessComp.SetRestriction(requestElement);
            }
            catch (Exception)
            {
                // Any exception from SetRestriction is swallowed. The result then holds only
                // PrinterID and empty lists, with no extra items and no table.
                SetResult(new PrinterAccessControlResult()
                {
                    PrinterID = this.printerAccessModel.ObjectID,
                    UserAccessControlResults = new List<UserAccessControlResult>(),
                    AccessControlResults = new List<AccessControlResult>()
                }
                    );
                return;
            }
            // A null response ends the action without calling SetResult.
            if (root == null)
            {
                return;
            }

            if (printerAccessModel.JobAccountOffFlag)
            {
                accessComp.SetJobAccountOffByForce(int.Parse(this.printerAccessModel.ObjectID));

                try
                {

                    // Any exception in this block makes the catch send the same request again. An
                    // example is a devicepassword/result node that has attributes but no
                    // "exception" attribute.
                    XmlNode itemNode = root.ChildNodes[0].SelectSingleNode("devicepassword/result");
                    if (itemNode != null)
                    {
                        if (itemNode.Attributes != null)
                        {
                            itemNode.Attributes["exception"].Value = "";
                        }
                        // After forcing job accounting off, both result nodes report "SUCEEDED"
                        // with their exception text cleared.
                        itemNode.InnerText = "SUCEEDED";
                    }

                    itemNode = root.ChildNodes[0].SelectSingleNode("result");
                    if (itemNode != null)
                    {
                        if (itemNode.Attributes != null && itemNode.Attributes["exception"] != null)
                        {
                            itemNode.Attributes["exception"].Value = "";
                        }
                        itemNode.InnerText = "SUCEEDED";
                    }
                }
                catch
                {
                    // The second response replaces root. Exceptions from this call are not caught
                    // here.
                    root = accessComp.SetRestriction(requestElement);
                }
            }
            var result = new PrinterAccessControlResult()
            {
                PrinterID = this.printerAccessModel.ObjectID,
                UserAccessControlResults = new List<UserAccessControlResult>(),
                AccessControlResults = new List<AccessControlResult>()
            };
            // The foreach casts each child to XmlElement, so a non-element child such as text
            // throws InvalidCastException. Results keep document order.
            foreach (XmlElement e in root.ChildNodes[0].ChildNodes)
            {
                var r = e.ParseToAccessControlResult();
                result.AccessControlResults.Add(r);
            }

            //addFX打印机标识Flag
            var itemFx = new AccessControlResult()
            {
                ItemType = "isfxprinter",
                ID = string.Empty,
                Process = string.Empty,
                Result = printer.IsFxPrinter().ToString()
            };
            // The Result is bool.ToString(), so it is "True" or "False".
            result.AccessControlResults.Add(itemFx);

            // 添加 joblogvalue 值到打印机节点上
            var logValue = "";
            var puser = SettingFactory.GetInstance().GetComponent().GetNormalSetting("PrinterSetting", this.printerAccessModel.ObjectID);
            if (puser != null)
            {
                var userValue = puser.Info["jobaccountmode"];
                if (userValue != "")
                {
                    // Takes the text between the first '>' and the next '<'. For example, " <m>
                    // full </m>" splits to " full </m", trims to "full </m", then gives "full". A
                    // value with no '>' throws IndexOutOfRangeException.
                    logValue = userValue.Split('>')[1].Trim();
                    logValue = logValue.Split('<')[0].Trim();
                }
            }
            var jobLogValue = new AccessControlResult()
            {
                ItemType = "joblogvalue",
                ID = string.Empty,
                Process = string.Empty,
                Result = logValue
            };

            result.AccessControlResults.Add(jobLogValue);

            // The table is attached before SetResult, so the stored result already carries it.
            var tables = result.ParseToDataTable("printer");
            result.AccessControlResultTable = tables;
            SetResult(result);
        }
        #endregion
	}
}

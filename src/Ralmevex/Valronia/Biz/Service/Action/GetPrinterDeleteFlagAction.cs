/*
 * Decides whether the printers in a list may be deleted: the result is false to allow deletion and
 * true to keep them. A first pass asks access control for each printer's job-accounting mode and
 * stops at the first printer in mode 1 or 2. When joblogFlag is false, a second pass checks each
 * printer's Open API mode. A non-STANDARD printer blocks deletion if its user access-control data
 * has any row, and a STANDARD printer blocks it if HaveOneRole is true. The flag is only ever
 * raised, never cleared, and the result is set on the passed-in action.
 */
using System.Xml;
using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common.Log;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Models;
using System.Collections.Generic;
using System;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class GetPrinterDeleteFlagAction : Action
    {
        private readonly List<string> printerList;
        private readonly bool joblogFlag;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="printerList">printerList</param>
        /// <param name="joblogFlag">joblogFlag</param>
        public GetPrinterDeleteFlagAction(List<string> printerList, bool joblogFlag)
        {
            this.printerList = printerList;
            this.joblogFlag = joblogFlag;
        }

        /// <summary>
        /// execute Action
        /// </summary>
        /// <param name="act">act</param>
        public override void DoExecute(Action act)
        {
            bool deleteFlg = false; // false=delete printer true=not delete printer

            IPrinterComponent printerComp = PrinterFactory.GetInstance().GetComponent();
            ISettingComponent settingComp = SettingFactory.GetInstance().GetComponent();
            IAccessControlComponent accessComp = AccessControlFactory.GetInstance().GetComponent();

            foreach (string printerID in printerList)
            {
                // Builds a request shaped as printers, then printer with the id attribute, then
                // jobaccountmode, so only that one setting is asked for.
                XmlDocument document = new XmlDocument();
                XmlElement eRoot = Tools.ParseToElement("printers", null, document);
                XmlElement prnE = Tools.ParseToElement("printer", null, new Dictionary<string, string> { { "id", printerID.ToString(System.Globalization.CultureInfo.InvariantCulture) } }, document);
                eRoot.AppendChild(prnE);


                prnE.AppendChild(Tools.ParseToElement("jobaccountmode", null, document));


                PrinterAccessControlModel m = null;
                XmlElement er = accessComp.GetRestriction(eRoot);
                // The reply's first child node is taken as this printer's element.
                m = Tools.ParseToPrinterAccessControlModel("printer", (XmlElement)er.ChildNodes[0]);
                if (m.JobaccountMode == "1" || m.JobaccountMode == "2")
                {
                    deleteFlg = true;
                    break;
                }

            }
            //joblogFlag
            if (this.joblogFlag == false)
            {
                foreach (string printerID in printerList)
                {
                    string mode = string.Empty;

                    // Any failure here, including a non-numeric ID rejected by Int32.Parse, is
                    // swallowed and leaves mode empty, which is then handled as non-STANDARD.
                    try
                    {
                        IPrinter printer = printerComp.GetPrinter(Int32.Parse(printerID));
                        mode = PrinterEx.GetOpenAPIMode(printer);
                    }
                    catch
                    {

                    }

                    if (mode != "STANDARD")
                    {
                        System.Data.DataTable dataTab = GetUserAccessControlData.getUser(printerID);

                        if (dataTab.Rows.Count > 0)
                        {
                            deleteFlg = true;
                        }
                    }
                    else
                    {
                        // Here the flag is OR-ed, not overwritten, so an earlier true is never lost.
                        deleteFlg = deleteFlg || GetUserAccessControlData.HaveOneRole(printerID);
                    }

                    // Because the flag is never reset, a true from the first pass makes this loop
                    // stop after its first printer.
                    if (deleteFlg)
                    {
                        break;
                    }
                }
            }
            act.SetResult(deleteFlg);
        }
    }
}

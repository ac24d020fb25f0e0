/*
 * Decides a warning flag for the selected printers. The flag is true when at least one of them
 * uses Open API job logs and has no DisabledPrintRoleName setting, and false otherwise. An empty
 * selection, or one containing the error ID "-1", yields false without loading any printer.
 * Printers are loaded one by one by parsed ID and then checked in order, and checking stops at the
 * first match.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// 获取被选打印机的设置标志
    /// </summary>
    public class GetDisabledPrintRoleNameMsgFlagAction : Action
    {
        private const string Errorprinterid = "-1";
        private readonly List<string> printerIDList = new List<string>();

        /// <summary>
        /// 获取被选打印机的设置标志
        /// </summary>
        /// <param name="printerIDList">打印机列表</param>
        public GetDisabledPrintRoleNameMsgFlagAction(
            List<string> printerIDList)
        {
            this.printerIDList = printerIDList;
        }

        /// <summary>
        /// 获取被选打印机的设置标志
        /// </summary>
        /// <param name="act">act</param>
        public override void DoExecute(Action act)
        {
            bool disableMessageFlag = false;

            // The "-1" check covers the whole selection: one error ID anywhere gives false, even
            // if other IDs would match.
            if (printerIDList.Count == 0 
                || printerIDList.Contains(Errorprinterid))
            {
                act.SetResult(false);
                return;
            }

            var printerList = new List<IPrinter>();
            IPrinterComponent component = PrinterFactory.GetInstance().GetComponent();
            foreach (var printerID in this.printerIDList)
            {
                // int.Parse throws on a non-numeric ID, and the exception is not caught here.
                var printer = component.GetPrinter(int.Parse(printerID));
                printerList.Add(printer);
            }

            if (printerList.Count > 0)
            {
                foreach (var printer in printerList)
                {
                    //Open APIの場合判定
                    if (printer.IsOpenAPIJobLog()
                        && string.IsNullOrEmpty(printer
                        .GetPrinterSetting("DisabledPrintRoleName")))
                    {
                        disableMessageFlag = true;
                        act.SetResult(disableMessageFlag);
                        return;
                    }
                }
            }

            act.SetResult(disableMessageFlag);
        }
    }
}

/*
 * Refreshes one printer by its management number, then stores as the result the printer object
 * fetched again after the refresh.
 */
using System;

using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// PrinterRefreshServiceActionの振る舞い用クラス
    /// </summary>
    public class PrinterRefreshAction : Action
    {
        /// <summary>プリンタ管理番号</summary>
        private readonly int printerID;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="printerID">プリンタ管理番号</param>
        public PrinterRefreshAction(int printerID)
        {
            this.printerID = printerID;
        }

        /// <summary>
        /// Action登録
        /// </summary>
        public override void DoExecute(Action act)
        {
            IPrinterComponent comP = PrinterFactory.GetInstance().GetComponent();

            IPrinter p = comP.GetPrinter(printerID);
            p.Refresh(new DiscoverySingleHandler(DoThisPrinter));
            // The result comes from a second GetPrinter call, not from the Refresh callback.
            act.SetResult(comP.GetPrinter(printerID));
        }

        /// <summary>
        /// The callback handed to Refresh. Its body is empty, so all result handling happens in
        /// DoExecute.
        /// </summary>
        public void DoThisPrinter(IPrinter p)
        {
        }
    }
}

/*
 * Looks up a printer by its device id and sets the result to whatever GetParents returns for it,
 * which the class summary describes as the printer groups it belongs to.
 */
using System;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Printer;

using Ralmevex.Valronia.Biz.Log;


namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// 印刷装置プリンタを所属したプリンターグループを返すアクション
    /// </summary>
    public class GetPrinterGroupByPrinterAction : Action
    {
        private readonly int printerID = -1;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="id">装置ID</param>
        public GetPrinterGroupByPrinterAction(int id)
        {
            printerID = id;
        }

        /// <summary>
        /// アクションの実行
        /// </summary>
        /// <param name="act">アクション</param>
        public override void DoExecute(Action act)
        {
            IPrinterComponent com = PrinterFactory.GetInstance().GetComponent();
            // The selector maps a non-negative id to case 1 and a negative id to case 0. A
            // negative id, or an id with no printer, gives a null result.
            switch ( printerID >= 0 ? 1 : 0)
            {
                case 1:
                    IPrinter p = com.GetPrinter(printerID);
                    if (p != null)
                    {
                        act.SetResult(p.GetParents());
                        return;
                    }
                    act.SetResult(null);
                    return;
                case 0:
                    act.SetResult(null);
                    return;
                default:
                    return;
            }
        }
    }
}

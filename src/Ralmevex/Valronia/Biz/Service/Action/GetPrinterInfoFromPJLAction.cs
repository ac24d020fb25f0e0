/*
 * Builds a map from each requested information type to "ON" or "OFF" for one printer and sets it
 * as the result. The constructor parses the id string. A null or empty id leaves the -1 error id,
 * which DoExecute answers with an empty map without reading the type list. For a found printer
 * that PrinterEx.IsFxPrinter rejects, the two log-mode keys are read from PrinterEx and every
 * other key becomes "OFF".
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.ComApi;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// PJL情報取得アクション
    /// </summary>
    public class GetPrinterInfoFromPJLAction : Action
    {
        /// <summary>
        /// エラーの装置ID
        /// </summary>
        const int Errorprinterid = -1;

        private readonly List<string> _type;
        private readonly int _printerId = Errorprinterid;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="printerId">装置ID</param>
        /// <param name="type">取得したい情報の種類</param>
        public GetPrinterInfoFromPJLAction(string printerId, List<string> type)
        {
            if (!string.IsNullOrEmpty(printerId))
            {
                // int.Parse throws on a non-numeric id, so such input fails when the action is
                // constructed. A parsed value of -1 equals the error id and also yields an empty
                // map.
                _printerId = int.Parse(printerId);
                _type = type;
            }
        }

        /// <summary>
        /// アクションの実行
        /// </summary>
        /// <param name="act">結果を戻す場合、使用する変数</param>
        public override void DoExecute(Action act)
        {
            if (_printerId == Errorprinterid)
            {
                act.SetResult(new Dictionary<string, string>());
                return;
            }

            IPrinterComponent printerComponent = PrinterFactory.GetInstance().GetComponent();
            IPrinter printer = printerComponent.GetPrinter(_printerId);

            Dictionary<string, string> result = new Dictionary<string, string>();
            foreach (string type in _type)
            {
                if (printer != null)
                {
                    //装置が親機かどうかを確認
                    // 親機ではない場合
                    bool parentflg = PrinterEx.IsFxPrinter(printer);
                    // A missing printer, or one for which IsFxPrinter returns true, adds no
                    // entries, so the result is an empty map. For example, types
                    // ["IsAcquireLogsMode", "X"] on any other printer give {IsAcquireLogsMode:
                    // "ON" or "OFF", X: "OFF"}.
                    if (!parentflg)
                    {
                        switch (type)
                        {
                            case "IsAcquireLogsOnlyMode":
                                result[type] =
                                    PrinterEx.GetAcquireLogsOnlyMode(printer) == LogMode.ON ? "ON" : "OFF";
                                break;
                            case "IsAcquireLogsMode":
                                result[type] =
                                    PrinterEx.GetAcquireLogsMode(printer) == LogMode.ON ? "ON" : "OFF";
                                break;
                            default:
                                result[type] = "OFF";
                                break;
                        }
                    }
                }
            }
            act.SetResult(result);
        }
    }
}

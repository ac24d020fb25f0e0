using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Printer
{
    /// <summary>
    /// PrinterDataBaseAccesser.InitPrinterThreadを非同期に呼ぶためのデリゲート
    /// </summary>
    public delegate void InitPrinterThreadHandler(
        Dictionary<string, object> basicDatas,
        Dictionary<string, Dictionary<int, Dictionary<string, object>>> datas,
        ICollection<IPrinter> printers,
        IObserver observer);
}

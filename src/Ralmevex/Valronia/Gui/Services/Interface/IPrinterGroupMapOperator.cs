using Ralmevex.Valronia.Biz.Common.Printer;
using System;
using System.Collections.Generic;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    /// <summary>
    /// Floor map storage. Printers are placed on a map via the nested dictionary passed to
    /// SavePrinterMap.
    /// </summary>
    public interface IPrinterGroupMapOperator:IDisposable
    {
        /// <summary>
        /// 使用可能なMap一覧を取得
        /// </summary>
        /// <returns></returns>
        List<PrinterGroupMap> GetMaps();

        /// <summary>
        /// 指定IDのMapを取得
        /// </summary>
        /// <param name="mapId"></param>
        /// <returns></returns>
        PrinterGroupMap GetMap(int mapId);

        /// <summary>
        /// マップ保存
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        PrinterGroupMap SaveMap(string filename);

        /// <summary>
        /// 指定IDのMapにプリンタを保存する
        /// </summary>
        /// <param name="mapId"></param>
        /// <param name="dicPrinterData"></param>
        /// <returns></returns>
        PrinterGroupMap SavePrinterMap(int mapId, Dictionary<int, Dictionary<int, int>> dicPrinterData);

    }
}

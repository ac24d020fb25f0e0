using System;
using System.Collections.Generic;
using System.Web;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    /// <summary>
    /// Map upload and storage. Files arrive as an HttpFileCollectionBase.
    /// </summary>
    public interface IPrinterMapService:IDisposable
    {
        /// <summary>
        /// Map一覧に新規にマップ追加を行う
        /// </summary>
        /// <param name="printerGroupMap"></param>
        /// <returns></returns>
        PrinterGroupMap AddPrinterMap(HttpFileCollectionBase files);

        /// <summary>
        /// 指定MapIDのMap情報を取得
        /// </summary>
        /// <param name="printerGroupMap"></param>
        /// <returns></returns>
        PrinterGroupMap GetPrinterGroupMap(int value);

        /// <summary>
        /// プリンタマップ保存
        /// </summary>
        /// <param name="mapId"></param>
        /// <param name="dicPrinterData"></param>
        /// <returns></returns>
        PrinterGroupMap SavePrinterMap(int mapId, Dictionary<int, Dictionary<int, int>> dicPrinterData);

    }
}

/*
 * Stores and reads printer group maps by forwarding each call to MapOperator, which is set through
 * MEF import. Only AddPrinterMap does work of its own: it writes the first uploaded file into the
 * application's GroupMaps folder, then registers it with MapOperator by its bare file name.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Web;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Gui.Services.Interface;

namespace Ralmevex.Valronia.Gui.Services.Printer
{
    /// <summary>
    /// プリンタグループマップの登録・取得・保存（Pre の PrinterService に委譲）
    /// </summary>
    public class PrinterMapService : CommonService, IPrinterMapService
    {
        [Import]
        public IPrinterGroupMapOperator MapOperator { get; set; }

        /// <summary>
        /// アップロードされた先頭のファイルを ~/GroupMaps/ に保存し、Map一覧に追加する
        /// </summary>
        public PrinterGroupMap AddPrinterMap(HttpFileCollectionBase files)
        {
            HttpPostedFileBase file = files[0];
            // GetFileName drops any directory part sent with the upload, so the file lands
            // directly in GroupMaps.
            string fileName = Path.GetFileName(file.FileName);
            string folder = HttpContext.Current.Server.MapPath("~/GroupMaps/");
            file.SaveAs(Path.Combine(folder, fileName));
            return this.MapOperator.SaveMap(fileName);
        }

        public PrinterGroupMap GetPrinterGroupMap(int value)
        {
            return this.MapOperator.GetMap(value);
        }

        public PrinterGroupMap SavePrinterMap(int mapId, Dictionary<int, Dictionary<int, int>> dicPrinterData)
        {
            return this.MapOperator.SavePrinterMap(mapId, dicPrinterData);
        }
    }
}

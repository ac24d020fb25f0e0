/*
 * Contract for fetching printers. All printers, or all Fx printers, come wrapped in one
 * IPrinterGroup, and a single printer can be fetched by id. It also covers a view-coded string
 * result, ungrouped printers for an optional group id, and rebooting by string id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Printer;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    public interface IGetPrinter : IDisposable
    {
        IPrinterGroup GetAllPrinter();
        IPrinterGroup GetAllFxPrinter();
        IPrinter GetPrinter(int id);

        string AjaxGetPrinter(string viewCode);

        List<IPrinter> GetAllUnGroupedPrinter(int? groupid);

        /// <summary>
        /// 重新启动打印机
        /// </summary>
        /// <param name="id">打印机id</param>
        void RebootPrinter(string id);
    }
}

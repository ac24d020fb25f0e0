/*
 * Refreshes printers by group id, then exposes the refreshed printers through a separate getter
 * call.
 */
using System;
using System.Collections.Generic;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    public interface IPrinterRefresh:IDisposable
    {
        void PrinterRefresh(int groupId);

        List<Biz.Common.Printer.IPrinter> GetPrinterRefreshResult();
    }
}

/*
 * Declares a disposable contract with two job log queries, one plain and one aggregate, each
 * taking a key-to-value-list filter map and returning a string map.
 */
using System;
using System.Collections.Generic;

namespace Ralmevex.Valronia.Gui.Services.Report.Interface
{
    public interface IPrinterJobLogReportService : IDisposable
    {
        Dictionary<string, string> GetPrinterJobLog(Dictionary<string, List<string>> condition);
        Dictionary<string, string> GetPrinterJobLogAggregate(Dictionary<string, List<string>> condition);
    }
}

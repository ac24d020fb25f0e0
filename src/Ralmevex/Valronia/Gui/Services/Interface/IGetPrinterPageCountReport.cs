/*
 * Declares a disposable service contract whose one method maps named lists of condition values to
 * chart data returned as string key-value pairs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Printer;
using Ralmevex.Valronia.Biz.Common.Aggregate;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    /// <summary>
    /// Extends IDisposable, so callers should dispose each implementation after use.
    /// </summary>
    public interface IGetPrinterPageCountReport : IDisposable
    {
        /// <summary>
        /// Returns the chart data as string pairs.
        /// </summary>
        Dictionary<string, string> GetPrintPageCountReportChart(Dictionary<string, List<string>> condition);

    }
}

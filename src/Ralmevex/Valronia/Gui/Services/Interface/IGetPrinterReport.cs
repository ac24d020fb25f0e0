/*
 * Contract for printer reports built from multi-valued conditions: status log, evatic, amount info
 * and error log, each returned as a string dictionary. It also covers a template-based MNG report
 * and a maker mark lookup. It does not extend IDisposable, so callers have nothing to dispose.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    public interface IGetPrinterReport
    {
        Dictionary<string, string> GetStatusLogReport(Dictionary<string, List<string>> conditions);

        Dictionary<string, string> GetEvaticReport(Dictionary<string, List<string>> conditions);

        Dictionary<string, string> GetAmountInfoReport(Dictionary<string, List<string>> conditions);

        Dictionary<string, string> GetPrinterErrorLog(Dictionary<string, List<string>> conditions);

        // 通过xmlID（模板）取得设备MNG数据报告
        string GetMngDataReport(string xmlID, List<string> printerList, string viewFormat);

        // 通过设备ID取得设备MakerMark
        string GetMakerMark(int printerid);
    }
}

/*
 * Contract for log reports: alert logs as one string from single-valued conditions, and schedule
 * and login logs as dictionaries from multi-valued conditions.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Printer;


namespace Ralmevex.Valronia.Gui.Services.Interface
{
    public interface IGetLogReport : IDisposable
    {
        string GetAlertLog(Dictionary<string, string> conditon);
        Dictionary<string, string> GetScheduleLog(Dictionary<string, List<string>> conditon);
        Dictionary<string, string> GetLoginLog(Dictionary<string, List<string>> conditon);
    }
}

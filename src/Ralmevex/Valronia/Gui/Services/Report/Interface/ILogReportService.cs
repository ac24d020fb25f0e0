using System;
using System.Collections.Generic;

namespace Ralmevex.Valronia.Gui.Services.Report.Interface
{
    /// <summary>
    /// Log report reads. Login and schedule logs return maps, while the alert log returns a single
    /// string.
    /// </summary>
    public interface ILogReportService : IDisposable
    {
        /// <summary>
        /// 获取Login Log
        /// </summary>
        /// <returns></returns>
        Dictionary<string, string> GetLoginLog(Dictionary<string, List<string>> condition);

        /// <summary>
        /// 获取Alert Log
        /// </summary>
        /// <returns></returns>
        string GetAlertLog(Dictionary<string,string> conditon);

        /// <summary>
        /// 获取系统Schedule Log
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        Dictionary<string, string> GetScheduleLog(Dictionary<string, List<string>> condition);
    }
}

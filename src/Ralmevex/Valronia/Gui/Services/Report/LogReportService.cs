/*
 * Forwards login, alert and schedule log queries unchanged to the imported IGetLogReport. Login
 * and schedule queries take multi-valued conditions and return dictionaries, while the alert query
 * takes single values and returns a string.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Ralmevex.Valronia.Gui.Services.Interface;
using Ralmevex.Valronia.Gui.Services.Report.Interface;

namespace Ralmevex.Valronia.Gui.Services.Report
{
    /// <summary>
    /// The log report service
    /// </summary>
    public class LogReportService : CommonService, ILogReportService
    {

        /// <summary>
        /// Must be supplied by MEF composition before any query is made.
        /// </summary>
        [Import]
        public IGetLogReport GetLogReporter { get; set; }
        public Dictionary<string, string> GetLoginLog(Dictionary<string, List<string>> condition)
        {
            return GetLogReporter.GetLoginLog(condition);
        }

        public string GetAlertLog(Dictionary<string, string> conditon)
        {
            return GetLogReporter.GetAlertLog(conditon);
        }

        public Dictionary<string, string> GetScheduleLog(Dictionary<string, List<string>> condition)
        {
            return GetLogReporter.GetScheduleLog(condition);
        }
    }
}

/*
 * Declares a disposable job-log report contract with two queries, each taking a condition map from
 * keys to string lists and returning a string map.
 */
using System;
using System.Collections.Generic;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    public interface IPrinterJobLogReport:IDisposable
    {
        /// <summary>
        /// 获取ジョブログレポート集計
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        Dictionary<string, string> GetPrinterJobLog(Dictionary<string, List<string>> condition);

        /// <summary>
        /// 获取ジョブログ集計
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        Dictionary<string, string> GetPrinterJobLogAggregate(Dictionary<string, List<string>> condition);

    }
}

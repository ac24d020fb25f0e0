/*
 * Turns a printer status code into the text or level shown in the UI, using the first status
 * catalog entry found for that code.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Printer;
using Ralmevex.Valronia.Biz.Common.Aggregate;

namespace Ralmevex.Valronia.Biz.Service.Handler
{
    /// <summary>
    /// 汇总打印机状态
    /// </summary>
    public class AggretateStatus : IAggretateStatus
    {
        /// <summary>
        /// 根据code获取显示在ui上的打印机状态文本
        /// </summary>
        /// <param name="code">状态码</param>
        /// <returns>状态码对应的文本</returns>
        public string GetPrinterStatusUtil(string code, bool islevel)
        {
            PrinterStatusUtil statusUtil = PrinterStatusUtil.GetInstance();
            List<StatusCatLog> statusCatLogs = statusUtil.GetCatLogListByCode(code);
            if (statusCatLogs.Count > 0)
            {
                // islevel picks Level instead of Text; both come from GetPJL with the code parsed
                // as an integer. A non-numeric code that does find a catalog entry therefore
                // throws FormatException, and a code with no entry gives an empty string.
                if(islevel)
                    return statusCatLogs[0].GetPJL(int.Parse(code)).Level;    

                return statusCatLogs[0].GetPJL(int.Parse(code)).Text;
            }
            return string.Empty;
        }
    }
}

using System;
using System.Collections.Generic;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    /// <summary>
    /// Printer ids are passed as strings here.
    /// </summary>
    public interface IDeletePrinterList : IDisposable 
    {

        void DeletePrinterList(List<string> printerIdList);

        /// <summary>
        /// 获取是否需要删除打印机
        /// </summary>
        /// <param name="printerList"></param>
        /// <param name="joblogFlag"></param>
        /// <returns></returns>
        bool GetPrinterDeleteFlag(List<string> printerList, bool joblogFlag);

        /// <summary>
        /// 删除打印机 及交易报告记录
        /// </summary>
        /// <param name="printerList"></param>
        /// <param name="userFlag"></param>
        /// <param name="printerFlag"></param>
        /// <returns></returns>
        string DeletePrinterAndLog(List<string> printerList, string userFlag, string printerFlag);
    }

}

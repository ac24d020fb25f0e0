/*
 * Refreshes one printer's status, then passes the group and printer to the handler delegate. Each
 * refresh method ends by releasing one slot of the shared semaphore, so a caller can limit how
 * many refreshes run at once. The release sits in a finally block, so the slot comes back even
 * when the refresh or the handler throws.
 */
using System.Threading;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Printer
{
    /// <summary>
    /// 以打印机组为单位进行状态信息的反复检索
    /// </summary>
    internal class PrinterGroupRefresher
    {

        private readonly GroupSinglePrinterHandler handler;

        private readonly PrinterGroup group;

        private readonly IPrinter printer;

        /// <summary>
        /// May be null, in which case nothing is released.
        /// </summary>
        private readonly Semaphore _pool;

        public PrinterGroupRefresher(PrinterGroup printerGroup, IPrinter printer, GroupSinglePrinterHandler printerHandler, Semaphore pool)
        {
            this.handler = printerHandler;
            group = printerGroup;
            this.printer = printer;
            this._pool = pool;
        }
        /// <summary>
        /// 以单一打印机为单位更新状态信息
        /// </summary>
        public void DoPrinterRefresh()
        {
            try
            {
                // 重新取得单一打印机更新状态
                printer.RefreshDBASynC();
                handler(group, printer);
            }
            finally
            {
                // 如果不为空
                if (null != _pool)
                {
                    _pool.Release();
                }
            }
        }
        /// <summary>
        /// 以单一打印机为单位更新状态信息
        /// </summary>
        public void DoPrinterRefreshWakeUp()
        {
            try
            {
                try
                {
                    // 重新取得单一打印机更新状态
                    printer.RefreshDBASynCWakeUp();
                    handler(group, printer);
                }
                catch
                {
                    // The exception is swallowed and the handler still runs with the printer's
                    // current state; if the handler itself threw inside the try, it runs a second
                    // time here.
                    handler(group, printer);
                }
            }
            finally
            {
                // 如果不为空
                if (null != _pool)
                {
                    _pool.Release();
                }
            }
        }
    }
}

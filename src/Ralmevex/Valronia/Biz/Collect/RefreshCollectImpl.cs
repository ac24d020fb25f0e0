/*
 * Refreshes one printer, one printer group or every printer, optionally limited by a propertyInfo
 * string, and wraps the refreshed printers in a new CollectDataImpl. Each public method resolves
 * its target through the PrinterFactory component, calls Refresh on it and only then builds the
 * result, so the returned data reflects the printers after the refresh. When a single printer or
 * group lookup comes back null, a GaiaException with ERR_INVALIDPARAM is thrown before any refresh
 * happens.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Collect;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Collect
{
    //打印机刷新采集：刷新后返回被刷新的打印机
    public class RefreshCollectImpl : IRefreshCollect
    {
        public ICollectData RefreshPrinter(int printerId)
        {
            IPrinter printer = GetPrinter(printerId);
            // Refresh runs before Result is built, so if Refresh throws, the exception propagates
            // and no data is returned.
            printer.Refresh();
            return Result(new List<IPrinter> { printer });
        }

        public ICollectData RefreshPrinter(int printerId, string propertyInfo)
        {
            IPrinter printer = GetPrinter(printerId);
            printer.Refresh(propertyInfo);
            return Result(new List<IPrinter> { printer });
        }

        public ICollectData RefreshPrinterGroup(int groupId, string propertyInfo)
        {
            IPrinterGroup group = GetGroup(groupId);
            group.Refresh(propertyInfo);
            return Result(group.GetPrinters());
        }

        public ICollectData RefreshPrinterGroup(int groupId)
        {
            IPrinterGroup group = GetGroup(groupId);
            group.Refresh();
            return Result(group.GetPrinters());
        }

        public ICollectData RefreshAll()
        {
            IPrinterGroup group = PrinterFactory.GetInstance().GetComponent().GetAllPrinters();
            group.Refresh();
            return Result(group.GetPrinters());
        }

        public ICollectData RefreshAll(string propertyInfo)
        {
            IPrinterGroup group = PrinterFactory.GetInstance().GetComponent().GetAllPrinters();
            group.Refresh(propertyInfo);
            return Result(group.GetPrinters());
        }

        private static IPrinter GetPrinter(int printerId)
        {
            IPrinter printer = PrinterFactory.GetInstance().GetComponent().GetPrinter(printerId);
            if (printer == null)
            {
                // The id is part of the message; for example, printerId 7 gives "printer 7 not
                // found".
                throw new GaiaException("printer " + printerId + " not found", GaiaError.ERR_INVALIDPARAM, GaiaLevel.LVL_ERROR);
            }
            return printer;
        }

        private static IPrinterGroup GetGroup(int groupId)
        {
            IPrinterGroup group = PrinterFactory.GetInstance().GetComponent().GetPrinterGroup(groupId);
            if (group == null)
            {
                throw new GaiaException("printer group " + groupId + " not found", GaiaError.ERR_INVALIDPARAM, GaiaLevel.LVL_ERROR);
            }
            return group;
        }

        /// <summary>
        /// Every public method funnels its printers through here, so each call returns a fresh
        /// CollectDataImpl that holds only that call's printers.
        /// </summary>
        private static ICollectData Result(List<IPrinter> printers)
        {
            var data = new CollectDataImpl();
            data.SetPrinterCollectedData(printers);
            return data;
        }
    }
}

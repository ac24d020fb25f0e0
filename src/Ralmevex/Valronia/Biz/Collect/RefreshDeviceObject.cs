using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Collect;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Collect
{
    /// <summary>
    /// Printer source that refreshes the printers already in the database (SeachMode.SearchSetting
    /// Refresh) instead of discovering addresses; PrinterType.OperationMode AllPrinter refreshes
    /// every printer. The printers save what they read themselves, so no data is handed back (null,
    /// as OutsideDBDeviceObject): the GUI's client contract knows no collected-data type.
    /// </summary>
    public class RefreshDeviceObject : DeviceObject
    {
        private readonly PrinterType printerType;

        public RefreshDeviceObject(PrinterType printerType)
        {
            this.printerType = printerType;
        }

        public override List<ICollectData> GetData()
        {
            if (printerType != PrinterType.AllPrinter)
            {
                throw new GaiaException("OperationMode is error", GaiaError.ERR_INCOMPLETEWORK, GaiaLevel.LVL_CRITICAL);
            }
            new RefreshCollectImpl().RefreshAll();
            return null;
        }
    }
}

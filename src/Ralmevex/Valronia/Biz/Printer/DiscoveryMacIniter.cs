/*
 * Initialiser that marks existing printers sharing a discovered printer's MAC address with the
 * AlreadyExist connect status.
 */
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System.Linq;

namespace Ralmevex.Valronia.Biz.Printer
{
    /// <summary>
    /// 搜索MAC存在初始化实体
    /// </summary>
    public class DiscoveryMacIniter : Initable
    {
        public override bool Init(PrinterInfo info, PrinterPropertyInfo propertyInfo)
        {
            // A null info throws; propertyInfo is not used.
            if (info == null)
            {
                throw new GaiaException("PrinterInfo is null", GaiaError.CMN_SYSTEM_ERROR);
            }
            PrinterFactory printerFactory = PrinterFactory.GetInstance();
            IPrinterComponent printerComponet = printerFactory.GetComponent();
            // Reads the Mac basic property of every printer in the full group, lazily inside the
            // foreach below; a printer with a null MAC matches when info.MacAddress is also null.
            var IPs = printerComponet.GetAllPrinters().GetPrinters().Where(p =>
                                                      {
                                                          string mac = p.GetBasicProperty(PrinterMetaFixedColumn.Mac.ToString());
                                                          return mac == info.MacAddress;
                                                      });
            foreach (var item in IPs)
            {
                item.SetConnectStatus(PrinterDiscoveryStatus.AlreadyExist.ToString());
            }

            // Returns false whether or not any match was found.
            return false;
        }

        /// <summary>
        /// The class holds no state, so a fresh instance serves as the clone.
        /// </summary>
        public override Initable Clone()
        {
            return new DiscoveryMacIniter();
        }

    }
}

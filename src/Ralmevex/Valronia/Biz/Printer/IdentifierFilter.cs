/*
 * Checks that the device answering at a printer's IP is the recorded one by reading its MAC
 * address over SNMP and comparing it with the stored Mac property. The result is also written to
 * the printer's connect status. The single-argument Chain opens its own SNMP sender and delegates
 * to the sender overload.
 */
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Printer
{
    public class IdentifierFilter : Filter
    {
        /// <summary>
        /// 判断该设备是不是符合标识符过滤
        /// </summary>
        public override bool Chain(Printer printer)
        {
            ComApiFactory factory = ComApiFactory.GetInstance();
            IComApiComponent component = factory.GetComponent();
            IComSnmpSender sender = component.GetSnmpManager().GetSnmpSender(printer.GetBasicProperty("IP"));
            // The sender is opened before the using block and disposed after the check returns or
            // throws.
            sender.Open();
            bool result;
            using (sender)
            {
                result = this.Chain(printer, sender);
            }

            return result;
        }

        /// <summary>
        /// 判断该设备是不是符合标识符过滤
        /// </summary>
        public override bool Chain(Printer printer, IComSnmpSender sender)
        {
            string identifierMIBValue;
            // Fx printers and other printers expose the MAC through different getters, both read
            // with the printer's read community.
            if (PrinterEx.IsFxPrinter(printer))
            {
                identifierMIBValue = new DeviceInfoGetter().GetFxMac(sender, printer.GetBasicProperty("ReadSNMPCommunity"));
            }
            else
            {
                identifierMIBValue = new DeviceInfoGetter().GetMacS(sender, printer.GetBasicProperty("ReadSNMPCommunity"));
            }
            // A null reply is treated as an unreachable device.
            if (identifierMIBValue == null)
            {
                printer.SetConnectStatus(PrinterDiscoveryStatus.CantConnection.ToString());
                return false;
            }
            // Case is ignored, and whitespace is trimmed from the reply only; for example, a reply
            // "aa:bb " matches a stored "AA:BB".
            if (printer.GetBasicProperty(PrinterMetaFixedColumn.Mac.ToString()).ToUpperInvariant() == identifierMIBValue.Trim().ToUpperInvariant())
            {
                // An empty status clears any earlier connection failure.
                printer.SetConnectStatus(string.Empty);
                return true;
            }
            printer.SetConnectStatus(PrinterDiscoveryStatus.CantConnection.ToString());
            return false;
        }

        public override bool Chain(Printer printer, IComPjlSender sender)
        {
            printer.GetBasicProperty(PrinterMetaFixedColumn.SerialNumber.ToString());
            DeviceInfoGetter.GetSerNum(sender);
          
            return true;
        }
    }
}

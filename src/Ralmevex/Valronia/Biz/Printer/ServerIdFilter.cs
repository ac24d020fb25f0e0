/*
 * Filter that passes a printer only when the id from PrinterEx.GetKakinServerId equals the
 * ServerID system setting.
 */
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Printer
{
    /// <summary>
    /// serverId 过滤器Filter
    /// </summary> 
    public class ServerIdFilter : Filter
    {
        /// <summary>
        /// The field is static, so all instances share it, and each new filter rereads the setting
        /// and overwrites it for every instance.
        /// </summary>
        private static string serverID;
        /// <summary>
        /// 初始化serverId
        /// </summary>
        public ServerIdFilter()
        {
            serverID = SettingFactory.GetInstance().GetComponent().GetSystemSetting("ServerID");
        }

        public override bool Chain(Printer printer)
        {
            bool isAccessible = false;  

            try
            {
                // Uses plain string equality. A GaiaException while reading the id counts as not
                // accessible; other exceptions propagate.
                if (PrinterEx.GetKakinServerId(printer) == serverID)
                {
                    isAccessible = true;
                }

                return isAccessible;
            }
            catch(GaiaException)
            {
                return false;
            }
        }

        /// <summary>
        /// The sender is ignored, and both sender overloads reuse the printer-only check.
        /// </summary>
        public override bool Chain(Printer printer, Common.ComApi.IComSnmpSender sender)
        {
            return Chain(printer);
        }

        public override bool Chain(Printer printer, Common.ComApi.IComPjlSender sender)
        {
            return Chain(printer);
        }
    }
}

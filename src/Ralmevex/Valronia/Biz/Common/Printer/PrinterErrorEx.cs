namespace Ralmevex.Valronia.Biz.Common.Printer
{
    using System.Collections.Generic;

    /// <summary>
    /// Extension methods that let a printer or a group save its error log through ErrorLogUtil. The
    /// system settings are passed through as given, and the returned string is the saved file's
    /// path.
    /// </summary>
    public static class PrinterErrorEx
    {
        /// <summary>
        /// Save printer error log
        /// </summary>
        /// <param name="printer">printer</param>
        /// <param name="systemSetting">systemSetting</param>
        /// <returns>file path</returns>
        public static string SaveErrorLog(this IPrinter printer, Dictionary<string, string> systemSetting)
        {
            return Ralmevex.Valronia.Biz.Printer.ErrorLogUtil.GetInstance().SavePrinterErrorLog(printer, systemSetting);
        }

        /// <summary>
        /// Save printer group error log
        /// </summary>
        /// <param name="group">group</param>
        /// <param name="systemSetting">system setting</param>
        /// <returns>file path</returns>
        public static string SaveErrorLog(this IPrinterGroup group, Dictionary<string, string> systemSetting)
        {
            return Ralmevex.Valronia.Biz.Printer.ErrorLogUtil.GetInstance().SavePrinterErrorLog(group, systemSetting);
        }
    }
}

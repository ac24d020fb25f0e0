/*
 * Turns three text flags taken from the string form of obj into a yes/no answer. The printer
 * argument is never read.
 */
using System.Xml;
using System.Collections.Generic;

using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Printer
{
    internal class IsPanelAccess : IPrinterExecutor
    {
        #region private

        private readonly XmlDocument _valroniaModelClassChain;
        private readonly List<string> _listModel;

        #endregion

		public IsPanelAccess()
        {

        }
        /// <summary>
        /// DoExecute
        /// </summary>
        /// <param name="printer">printer</param>
        /// <param name="obj">obj</param>
        /// <returns>object</returns>
        public object DoExecute(IPrinter printer,object obj)
        {
            // obj must not be null, because its ToString() is called for each of the three values.
            // Each value is then compared only with the exact lowercase texts "true" and "false".
            string adminCode = PrinterEx.GetKakinByteEx(obj.ToString(), 15);
            string simuBanner = PrinterEx.GetKakinByteEx(obj.ToString(), 24);
            string onlyQC = PrinterEx.GetKakinByteEx(obj.ToString(), 25);

            // A true result needs adminCode to be exactly "true". "false" and any other text, such
            // as "True" or an empty string, end in false.
            if (adminCode == "false")
            {
                return false;
            }
            else if (adminCode == "true")
            {
                if (simuBanner == "true")
                {
                    return false;
                }

                else if (simuBanner == "false")
                {
                    if (onlyQC == "true")
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    // A simuBanner that is neither "true" nor "false" skips the onlyQC check. For
                    // example, adminCode "true", simuBanner "" and onlyQC "true" return true.
                    return true;
                }
            }
            else
            {
                return false;
            }

        }
    }
}

/*
 * Provides one lazily created, process-wide MetaParser whose metaFile is
 * xml\Printer\GroupMeta\PrinterInfo.xml under the directory held in the Gaia.AbsPath system
 * setting.
 */
using System.IO;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Setting;

namespace Ralmevex.Valronia.Biz.Printer
{
    public class PrinterInfoMetaParser : MetaParser
    {
        static volatile PrinterInfoMetaParser instance = null; 
        static volatile object mainLock = new object();

        protected PrinterInfoMetaParser()
        {
            metaFile = Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), "xml\\Printer\\GroupMeta\\PrinterInfo.xml");
        }

        public static PrinterInfoMetaParser GetInstance()
        {
            if (instance == null)
            {
                lock (mainLock)
                {
                    // The constructor reads that setting, so the settings component must be usable
                    // before the first GetInstance call.
                    if (instance == null)
                    {
                        instance = new PrinterInfoMetaParser();
                    }
                }
            }
            return instance;
        }

    }
}

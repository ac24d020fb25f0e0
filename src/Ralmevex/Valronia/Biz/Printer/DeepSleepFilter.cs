/*
 * A printer filter that reads a power-state value over SNMP and, when that value equals a fixed
 * expected string and a second SNMP read returns nothing, sends an HTTP request to the printer's
 * web address to wake it. The one-argument Chain opens an SNMP sender for the printer's IP, runs
 * the two-argument check and disposes the sender afterwards, while the PJL variant passes every
 * printer. The "IsSleepWatch" system setting set to false turns the check off, and a missing first
 * reading fails the filter except for printers that PrinterEx.IsFxPrinter accepts.
 * GetTheWakeUpPrinter lazily loads and caches a model-chain XML file and builds a list of model
 * names from it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.Log;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Setting;

namespace Ralmevex.Valronia.Biz.Printer
{
    /// <summary>
    ///  清醒打印机
    /// </summary>
    public class DeepSleepFilter : Filter
    {
        private const string DEEP_SLEEP_MIB = "1.3.6.1.4.1.2001.1.1.1.1.2.10.0";
        private const string POWERSAVE_MIB = "1.3.6.1.4.1.2001.1.1.1.1.11.1.20.10.2.0";
        private const string MIB_RESULT = "10772";
        private readonly List<string> _listModel;
        private XmlDocument _valroniaModelClassChain;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeepSleepFilter"/> class.
        /// </summary>
        public DeepSleepFilter()
        {
        }

        /// <summary>
        /// ディープスリープフィルタ処理
        /// </summary>
        /// <param name="printer">アクセスコントローラ対象の設定アイテム情報</param>
        /// <returns>フィルタ処理リザルト</returns>
        public override bool Chain(Printer printer)
        {
            var comEngineComponent = ComApiFactory.GetInstance();

            var component = comEngineComponent.GetComponent();
            // The sender is bound to the printer's "IP" property, and the using block disposes it
            // once the check returns, whether it passes, fails or throws.
            var sender = component.GetSnmpManager().GetSnmpSender(printer.GetBasicProperty("IP"));
            bool result;
            using (sender)
            {
                result = this.Chain(printer, sender);
            }

            return result;
        }

        /// <summary>
        ///     ディープスリープ状態を確認し、必要ならウェイクアップする
        /// </summary>
        /// <param name="printer">アクセスコントローラ対象の設定アイテム情報</param>
        /// <param name="sender">SNMP送信情報</param>
        /// <returns>return result</returns>
        public override bool Chain(Printer printer, IComSnmpSender sender)
        {
            string setting = SettingFactory.GetInstance().GetComponent().GetSystemSetting("IsSleepWatch");
            // The comparison ignores case, so "False" also disables the check. A missing setting
            // or any other value keeps the check running.
            if (setting != null && setting.ToLowerInvariant() == "false")
            {
                return true;
            }

            // 省電力の場合
            var powerFlge = DeviceInfoGetter.GetPrinterInfo(DEEP_SLEEP_MIB, printer.GetBasicProperty("ReadSNMPCommunity"), sender);
            // A null reading means the value could not be obtained. That fails the filter unless
            // the printer counts as an Fx printer, which falls through and passes.
            if (powerFlge == null && !PrinterEx.IsFxPrinter(printer))
            {
                return false;
            }

            if (powerFlge != null)
            {
                // A wake-up is considered only when the reading equals MIB_RESULT exactly as a
                // string. Any other reading passes without action.
                if (MIB_RESULT.Equals(powerFlge))
                {
                    // スリープを行うかどうかを定義をチェック
                    var sleep = DeviceInfoGetter.GetPrinterInfo(POWERSAVE_MIB, printer.GetBasicProperty("ReadSNMPCommunity"), sender);

                    // 取得できないとき
                    if (sleep == null)
                    {
                        // ウェイクアップする
                        DoWakeUp(printer);
                    }
                }
            }

            // Every path that gets past the null check above returns true, whether or not a
            // wake-up was sent.
            return true;
        }

        /// <summary>
        /// WakeUp処理
        /// </summary>
        /// <param name="printer">Printer</param>
        public static void DoWakeUp(Printer printer)
        {
            // The IP comes from the basic property named by PrinterMetaFixedColumn.IP, and the URL
            // is plain http to the printer's root.
            var ip = printer.GetBasicProperty(PrinterMetaFixedColumn.IP.ToString());
            var ipAddress = @"http://" + ip;
            try
            {
                var pc = new PrinterWebClient();
                // The downloaded content is discarded, because the request itself is the action.
                // Any exception is caught and written to the debug log, so the caller gets no sign
                // of failure.
                pc.DownloadData(ipAddress);
            }
            catch (Exception)
            {
                var debugLogger = LogFactory.GetInstance().GetBasicComponent().GetDebugLogger();
                debugLogger.AddDebugLog("ip is " + ip + "DeepSleep Failed");
            }
        }

        /// <summary>
        /// ディープスリープフィルタ処理
        /// </summary>
        /// <param name="printer">アクセスコントローラ対象の設定アイテム情報</param>
        /// <param name="sender">PJL送信情報</param>
        /// <returns>フィルタ処理リザルト</returns>
        public override bool Chain(Printer printer, IComPjlSender sender)
        {
            // PJL-based chaining performs no deep-sleep check and lets every printer pass.
            return true;
        }

        /// <summary>
        /// 获取ヲ醒プリンタ名一覧
        /// </summary>
        /// <returns>安装した環境の醒プリンタ名</returns>
        private List<string> GetTheWakeUpPrinter()
        {
            // The file path is built from the "Gaia.AbsPath" system setting plus
            // xml\PrinterMeta\ModelClass\ModelChian.xml.
            var classChianPath = Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), @"xml\PrinterMeta", @"ModelClass", "ModelChian.xml");
            var result = new List<string>();

            // The parsed document is cached in the field after the first successful load. When
            // loading fails, the field is reset to null, so the next call tries again.
            if (_valroniaModelClassChain == null)
            {
                _valroniaModelClassChain = new XmlDocument();

                // LoadXml
                try
                {
                    _valroniaModelClassChain.Load(classChianPath);
                }
                catch (Exception)
                {
                    _valroniaModelClassChain = null;
                    return new List<string>();
                }
            }

            XmlNode root = _valroniaModelClassChain.SelectSingleNode("/PrinterType/DeepSleep/WakeUp");
            var models = _valroniaModelClassChain.SelectNodes("PrinterType/PrinterModels/ModelClass");

            if (root == null)
            {
                return result;
            }

            if (root.Attributes == null)
            {
                return result;
            }

            var name = root.Attributes["Name"].Value;
            var value = root.Attributes["Value"].Value;
            var modelClass = root.Attributes["ModeClass"].Value;
            // Trim removes only outer whitespace, and CR, LF and tab are stripped before splitting
            // on commas. Spaces after commas remain, so "A, B" gives "A" and " B".
            var channModelsClass = value.Trim().Replace("\r", string.Empty).Replace("\n", string.Empty).Replace("\t", string.Empty).Split(',').ToList();
            var channAGroupClass = modelClass.Trim().Replace("\r", string.Empty).Replace("\n", string.Empty).Replace("\t", string.Empty).Split(',').ToList();

            if (models == null)
            {
                return channModelsClass;
            }

            // Collects the models of every ModelClass node whose Name matches one of the listed
            // class groups. A node that matches more than one group entry adds its models once per
            // match.
            foreach (XmlNode xmlNode in models)
            {
                if (xmlNode.Attributes != null)
                {
                    var modelClassName = xmlNode.Attributes["Name"].Value;
                    foreach (var classGroup in channAGroupClass)
                    {
                        if (modelClassName.Equals(classGroup))
                        {
                            var vaule = xmlNode.Attributes["Value"].Value;

                            if (!string.IsNullOrEmpty(vaule))
                            {
                                var models1 = vaule.Trim().Replace("\r", string.Empty).Replace("\n", string.Empty).Replace("\t", string.Empty).Split(',').ToList();
                                result.AddRange(models1);
                            }
                        }
                    }
                }
            }

            // The list with more entries wins. For example, if Value lists A,B,C and the matched
            // classes give D,E, then 2 is less than 3, so A,B,C is returned and the mismatch is
            // logged.
            if (result.Count >= channModelsClass.Count)
            {
                return result;
            }

            Ralmevex.Valronia.Biz.SystemMonitor.Log.WriteLog("GaiaException", "GetTheWakeUpPrinter", "Models and ModelClass not the same number, retun mucher.");
            return channModelsClass;
        }
    }
}

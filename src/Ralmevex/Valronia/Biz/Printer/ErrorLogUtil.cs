/*
 * Fetches error-log web pages from printers over HTTP and writes them into one timestamped UTF-8
 * text file. On first use the singleton scans every meta XML file once and maps each model name to
 * its list of (error name, page address) pairs; later calls only read that map. Both public
 * overloads funnel into Save, which picks a printer's list by model class, falls back to the
 * common model's list, requests each page, and appends a header line plus either the page text or
 * the exception message.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Setting;

namespace Ralmevex.Valronia.Biz.Printer
{
    /// <summary>
    /// プリンタのエラーログをWebページから取得してファイルに保存する（シングルトン）。
    /// The pages come from the meta XML, per model: &lt;PrinterErrorLog&gt;&lt;Error Name="..." Address="/page"/&gt;;
    /// a model without its own list uses the one of "valroNiaCommon".
    /// </summary>
    public class ErrorLogUtil
    {
        /// <summary>
        /// Key of the fallback page list, used for any model that has no PrinterErrorLog entries of
        /// its own.
        /// </summary>
        private const string CommonModel = "valroNiaCommon";

        private static readonly object mainLock = new object();

        private static volatile ErrorLogUtil instance;

        /// <summary>
        /// 機種 → (エラー名, アドレス)
        /// </summary>
        private readonly Dictionary<string, List<KeyValuePair<string, string>>> errorPages = new Dictionary<string, List<KeyValuePair<string, string>>>();

        private ErrorLogUtil()
        {
            foreach (var file in Directory.GetFiles(PrinterMetaParser.GetInstance().GetMetapath(), "*.xml"))
            {
                var doc = new XmlDocument();
                // No external resources such as DTDs are resolved while loading a meta file.
                doc.XmlResolver = null;
                doc.Load(file);
                var root = doc.DocumentElement;
                var nodes = root == null ? null : root.SelectNodes(PrinterMetaFixedNode.PrinterErrorLog + "/" + PrinterMetaFixedNode.Error);
                // A file is skipped when it has no Error entries or its root has no Name
                // attribute, because the model name is the map key.
                if (nodes == null || nodes.Count == 0 || root.Attributes[PrinterMetaFixedAttribute.Name.ToString()] == null)
                {
                    continue;
                }

                var pages = new List<KeyValuePair<string, string>>();
                foreach (XmlElement error in nodes)
                {
                    pages.Add(new KeyValuePair<string, string>(
                        error.GetAttribute(PrinterMetaFixedAttribute.Name.ToString()),
                        error.GetAttribute(PrinterMetaFixedAttribute.Address.ToString())));
                }

                // A later file with the same model name replaces the earlier list, so the last
                // file read wins.
                this.errorPages[root.Attributes[PrinterMetaFixedAttribute.Name.ToString()].Value] = pages;
            }
        }

        /// <summary>
        /// Double-checked locking: the volatile field lets the unlocked check see a fully built
        /// instance, and the lock makes the constructor, which reads all meta files, run once.
        /// </summary>
        public static ErrorLogUtil GetInstance()
        {
            if (instance == null)
            {
                lock (mainLock)
                {
                    if (instance == null)
                    {
                        instance = new ErrorLogUtil();
                    }
                }
            }

            return instance;
        }

        /// <summary>
        /// 1台のエラーログを保存する
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <param name="systemSetting">HTTP設定（HTTPSERVERTIMEOUT など）</param>
        /// <returns>保存したファイルのパス</returns>
        public string SavePrinterErrorLog(IPrinter printer, Dictionary<string, string> systemSetting)
        {
            return this.Save(new List<IPrinter> { printer }, systemSetting);
        }

        /// <summary>
        /// グループ内の全プリンタのエラーログを1ファイルに保存する
        /// </summary>
        public string SavePrinterErrorLog(IPrinterGroup group, Dictionary<string, string> systemSetting)
        {
            // A group that returns no printer list still produces a file, with empty content.
            return this.Save(group.GetPrinters() ?? new List<IPrinter>(), systemSetting);
        }

        private string Save(IEnumerable<IPrinter> printers, Dictionary<string, string> systemSetting)
        {
            var http = ComApiFactory.GetInstance().GetComponent().GetHttpManager();
            var text = new StringBuilder();
            foreach (var printer in printers)
            {
                var ip = printer.GetBasicProperty(PrinterMetaFixedColumn.IP.ToString());
                List<KeyValuePair<string, string>> pages;
                // A missing model class is looked up as an empty string; a model with no list of
                // its own uses the valroNiaCommon list, and a printer matching neither is skipped
                // and gets no header line.
                if (!this.errorPages.TryGetValue(printer.GetBasicProperty(PrinterMetaFixedColumn.ModelClass.ToString()) ?? string.Empty, out pages)
                    && !this.errorPages.TryGetValue(CommonModel, out pages))
                {
                    continue;
                }

                foreach (var page in pages)
                {
                    string content;
                    try
                    {
                        content = http.HttpGet("http://" + ip + page.Value, systemSetting);
                    }
                    catch (Exception ex)
                    {
                        // One unreachable printer must not lose the others' logs.
                        content = ex.Message;
                    }

                    // Each page is written as a header line "[printerId] ip errorName" followed by
                    // the fetched text or the error message.
                    text.AppendLine(string.Format(CultureInfo.InvariantCulture, "[{0}] {1} {2}", printer.GetPrinterID(), ip, page.Key));
                    text.AppendLine(content);
                }
            }

            // The file goes into an ErrorLog folder under the Gaia.AbsPath system setting;
            // CreateDirectory does nothing when the folder already exists.
            var folder = Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), "ErrorLog");
            Directory.CreateDirectory(folder);
            // The name carries the local time from year down to milliseconds with no separators.
            var file = Path.Combine(folder, "ErrorLog_" + DateTime.Now.ToString("yyyyMMddHHmmssfff", CultureInfo.InvariantCulture) + ".txt");
            File.WriteAllText(file, text.ToString(), Encoding.UTF8);
            return file;
        }
    }
}

/*
 * Parses one scan page-size value from a getter and normalizes it against the JobLogPaperSize
 * codes in CodeMapping.xml. It returns a dictionary that maps this parser's name to a one-item
 * property list.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.Printer;
using SettingFactory = Ralmevex.Valronia.Biz.Common.Setting.SettingFactory;

namespace Ralmevex.Valronia.Biz.Printer
{
    class ScanPageSizeParser : SingleLineParser
    {
        public ScanPageSizeParser(string name)
            : base(name)
        {
        }

        public override Dictionary<string, List<PrinterJobLogProperty>> Parse(ValueGetter getter)
        {
            // A missing value makes Parse return null rather than an empty dictionary.
            var value = GetValue(getter);
            if (value == null)
                return null;
            value = CorrectionOtherScanPageSizeValues(value);
            return new Dictionary<string, List<PrinterJobLogProperty>>{
                    {name, new List<PrinterJobLogProperty>{
                        new PrinterJobLogProperty(name, value)
                    }}
                }; 
        }

        /// <summary>
        /// Reloads CodeMapping.xml from the "Gaia.AbsPath" system setting on every call. It returns
        /// the value unchanged when an item under JobLogPaperSize has a code attribute equal to it.
        /// Example: "A4" with a code="A4" item stays "A4", while an unlisted "XYZ" becomes "OTHER".
        /// A missing type node yields an empty string, and a missing file throws from Load.
        /// </summary>
        private string CorrectionOtherScanPageSizeValues(string value)
        {
            var xmlPath =
                            Path.Combine(
                                SettingFactory.GetInstance().GetComponent().GetSystemSetting(
                                "Gaia.AbsPath"), @"xml\Aggregate\CodeMapping.xml");
            var doc = new XmlDocument();
            doc.Load(xmlPath);
            var typeItems = doc.SelectSingleNode("codemapping/type[@id='JobLogPaperSize']");
            if (typeItems != null)
            {
                var singleScanProperty = typeItems.SelectNodes("item");
                if (singleScanProperty != null && singleScanProperty.Cast<XmlNode>().Any(
                    item => item.Attributes != null && item.Attributes["code"] != null && item.Attributes["code"].Value == value))
                {
                    return value;
                }
                return "OTHER";
            }
            return string.Empty;
        }
    }
}

using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Printer
{
    /// <summary>
    /// ジョブログの1項目（meta XMLのPrinterJobLog/ReturnValue/Value）と、その値の解析クラス
    /// </summary>
    public class PrinterPjlReturnValueProperty
    {
        public PrinterPjlReturnValueProperty(string name, PjlReturnValueFormatParser parser)
        {
            this.Name = name;
            this.PjlReturnValueFormatParser = parser;
        }

        /// <summary>
        /// 項目名（ジョブログ表の列名）
        /// </summary>
        public string Name { get; private set; }

        public PjlReturnValueFormatParser PjlReturnValueFormatParser { get; private set; }

        /// <summary>
        /// 現在行を解析する。null when the line does not carry this item.
        /// </summary>
        public Dictionary<string, List<PrinterJobLogProperty>> Parse(ValueGetter getter)
        {
            return this.PjlReturnValueFormatParser.Parse(getter);
        }
    }
}

/*
 * Base for parsers that turn the line a ValueGetter is on into PrinterJobLogProperty lists keyed
 * by the parser's name, and that convert such lists to and from a string and a meta type.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Printer
{
    public abstract class PjlReturnValueFormatParser
    {
        protected string name;

        protected PjlReturnValueFormatParser(string name)
        {
            this.name = name;
        }

        public abstract Dictionary<string, List<PrinterJobLogProperty>> Parse(ValueGetter getter);

        public abstract PrinterMetaType GetPrinterMetaType();

        public abstract string GetValue(List<PrinterJobLogProperty> list);

        public abstract List<PrinterJobLogProperty> GetPrinterJobLogProperty(object obj);

        public abstract object GetPropertyValue(List<PrinterJobLogProperty> value);
    }
}

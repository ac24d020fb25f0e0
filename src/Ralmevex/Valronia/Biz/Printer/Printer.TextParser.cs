/*
 * Extracts one tab-separated field from a PJL reply line. GetValue(getter) trims the current text,
 * requires a tab and takes the field at the one-based index. Parse wraps that field in a single
 * PrinterJobLogProperty keyed by the parser's name. GetValue(list) and GetPropertyValue read it
 * back as a string and return empty unless the list holds exactly one entry. The value is typed
 * VarChar.
 */
namespace Ralmevex.Valronia.Biz.Printer
{
    using System;
    using System.Collections.Generic;
    using Ralmevex.Valronia.Biz.Common.Printer;

    public class TextParser : PjlReturnValueFormatParser
    {
        /// <summary>
        /// One-based position of the field to extract; a value below 1 makes GetValue index out of
        /// range.
        /// </summary>
        private readonly int index;

        public TextParser(string name, int index)
            : base(name)
        {
            this.index = index;
        }

        public override Dictionary<string, List<PrinterJobLogProperty>> Parse(ValueGetter getter)
        {
            var str = this.GetValue(getter);
            if (str == null)
            {
                // A line without a usable field yields null rather than an empty dictionary.
                return null;
            }

            return new Dictionary<string, List<PrinterJobLogProperty>>()
                {
                    {
                        this.name, new List<PrinterJobLogProperty>()
                                       {
                                           new PrinterJobLogProperty(this.name, str)
                                       }
                    }
                };
        }

        public override string GetValue(List<PrinterJobLogProperty> list)
        {
            // Reads the value of the first key/value pair of the single property that Parse
            // produces.
            if (list.Count == 1)
            {
                return list[0].GetAllKeyAndValues()[0].Value.ToString();
            }

            return string.Empty;
        }

        public override List<PrinterJobLogProperty> GetPrinterJobLogProperty(object obj)
        {
            return new List<PrinterJobLogProperty>()
                       {
                           new PrinterJobLogProperty(this.name, obj)
                       };
        }

        public override object GetPropertyValue(List<PrinterJobLogProperty> value)
        {
            if (value.Count == 1)
            {
                return value[0].GetAllKeyAndValues()[0].Value.ToString();
            }

            return string.Empty;
        }

        public override PrinterMetaType GetPrinterMetaType()
        {
            return PrinterMetaType.VarChar;
        }

        protected string GetValue(ValueGetter getter)
        {
            var listValues = getter.Now();
            // Trim also strips leading and trailing tabs, so empty edge fields are removed before
            // splitting and positions count from the first non-blank text.
            listValues = listValues.Trim();
            // Example: "A\tB\tC" with index 2 gives "B", while a single field such as "ABC" gives
            // null even for index 1.
            if (!listValues.Contains("\t"))
            {
                return null;
            }

            var list = listValues.Split('\t');
            // The index is one-based. The line must have at least as many fields as the index,
            // otherwise the result is null.
            if (list.Length < this.index)
            {
                return null;
            }

            return list[this.index - 1];
        }
    }
}

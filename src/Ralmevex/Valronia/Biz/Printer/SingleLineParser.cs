/*
 * Reads one name=value pair, either from the whole line or from one tab-separated field of it, and
 * wraps the value in a single PrinterJobLogProperty under the parser's name. Parse returns null
 * when the line has no such pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Printer
{
    public class SingleLineParser : PjlReturnValueFormatParser
    {
        public SingleLineParser(string name) 
            : base(name)
        {
        }

        public override Dictionary<string, List<PrinterJobLogProperty>> Parse(ValueGetter getter)
        {
            string val = GetValue(getter);
            if (val == null)
            {
                return null;
            }
            return new Dictionary<string, List<PrinterJobLogProperty>> 
                { 
                    { name, new List<PrinterJobLogProperty> 
                        { 
                            new PrinterJobLogProperty(name, val)
                        } 
                    }
                };
        }

        /// <summary>
        /// Only a list of exactly one property yields a value, which is the first key/value's Value
        /// as text; any other count, including zero, gives an empty string.
        /// </summary>
        public override string GetValue(List<PrinterJobLogProperty> list)
        {
            if (list.Count == 1)
            {
                return list[0].GetAllKeyAndValues()[0].Value.ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        public override List<PrinterJobLogProperty> GetPrinterJobLogProperty(object obj)
        {
            return new List<PrinterJobLogProperty> 
                { 
                    new PrinterJobLogProperty(name,obj) 
                };
        }

        public override object GetPropertyValue(List<PrinterJobLogProperty> value)
        {
            return this.GetValue(value);
        }

        public override PrinterMetaType GetPrinterMetaType()
        {
            return PrinterMetaType.VarChar;
        }

        protected string GetValue(ValueGetter getter)
        {
            string nowString = getter.Now().Trim();
            if (!nowString.Contains("\t"))
            {
                // Without tabs, the trimmed line must begin with the name followed by optional
                // spaces and '='.
                MatchCollection matches = Regex.Matches(nowString, "^" + name + " *=");
                if (matches.Count <= 0)
                {
                    return null;
                }

                // Removes the name, '=', the spaces around it and an opening quote, then one
                // trailing quote: COPIES = "3" becomes 3.
                return Regex.Replace(
                    Regex.Replace(nowString, name + "[ ]*[=][ ]*[\"]{0,1}", string.Empty).Trim(),
                    "[\"]{0,1}$",
                    "");
            }
            else
            {
                string[] tuples = nowString.Split('\t');

                // With tabs, the first field that contains '=' and starts with the name is used;
                // for example, A=1<tab>COPIES="2" gives 2, and no such field gives null.
                return tuples.Where(s => s.Contains("=") && s.Trim().StartsWith(name))
                    .Select(
                    s => Regex.Replace(Regex.Replace(s, name + "[ ]*[=][ ]*[\"]{0,1}", string.Empty).Trim(), "[\"]{0,1}$", ""))
                    .FirstOrDefault();
            }
        }
    }
}

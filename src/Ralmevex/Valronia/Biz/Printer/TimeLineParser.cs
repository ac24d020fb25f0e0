/*
 * Single-line parser whose value is a whole number of seconds counted from 2000-01-01 00:00:00,
 * turned into a DateTime when parsed.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Printer
{
    public class TimeLineParser : SingleLineParser
    {
        private static readonly DateTime startDate = new DateTime(2000,1,1,0,0,0, 0);

        public TimeLineParser(string name)
            : base(name)
        {
        }

        public override PrinterMetaType GetPrinterMetaType()
        {
            return PrinterMetaType.DateTime;
        }

        public override Dictionary<string, List<PrinterJobLogProperty>> Parse(ValueGetter getter)
        {
            // Matching and quote stripping come from SingleLineParser.GetValue; only the
            // conversion differs.
            string val = GetValue(getter);
            if (val == null)
            {
                return null;
            }
            // For example, 86400 becomes 2000-01-02 00:00:00; a value that is not a whole number
            // makes long.Parse throw.
            return new Dictionary<string, List<PrinterJobLogProperty>> 
                { 
                    { name, new List<PrinterJobLogProperty> 
                        { 
                            new PrinterJobLogProperty(name, startDate.AddSeconds(long.Parse(val)))
                        } 
                    }
                };
        }

        public override List<PrinterJobLogProperty> GetPrinterJobLogProperty(object obj)
        {
            return new List<PrinterJobLogProperty> 
                { 
                    new PrinterJobLogProperty(name,obj) 
                };
        }

        protected PrinterProperty CreatePrinterProperty()
        {
            return new PrinterProperty(name);
        }


        public override object GetPropertyValue(List<PrinterJobLogProperty> value)
        {
            // Any count other than one gives 2000-01-01 parsed under the current culture, and an
            // empty stored text gives null.
            if (value.Count != 1)
            {
                return Convert.ToDateTime("2000/1/1");
            }
            else
            {
                string temp = value[0].GetAllKeyAndValues()[0].Value.ToString();
                if (string.IsNullOrEmpty(temp))
                {
                    return null;
                }
                else
                {
                    // The stored text is parsed as a date under the current culture.
                    return Convert.ToDateTime(temp);
                }
            }
        }
        
       
    }
}

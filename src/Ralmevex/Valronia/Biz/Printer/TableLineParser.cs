/*
 * Parses a table reply: a first line that starts with the parser's name and carries a row count
 * after a '[', followed by rows read from the getter, each split on tabs into a
 * PrinterJobLogProperty. The resulting list is written to text with DataContractSerializer and
 * read back. Reading uses as known types every loaded type named PrinterJobLogProperty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Text.RegularExpressions;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System.Reflection.Emit;

namespace Ralmevex.Valronia.Biz.Printer
{
    public class TableLineParser : PjlReturnValueFormatParser
    {
        
        private const string ASSEMBLYFULLNAME = "Microsoft.VisualStudio.Enterprise.AspNetHelper, Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";
        /// <summary>
        /// Collected once, at type initialization, from the assemblies loaded in the current domain
        /// at that time, skipping the one whose full name equals the constant above.
        /// </summary>
        private static readonly Type[] ietypes = (from assemble in AppDomain.CurrentDomain.GetAssemblies()
                                                        where assemble.FullName != ASSEMBLYFULLNAME
                                                 from type in assemble.GetTypes()
                                                 let h = new
                                                     {
                                                         assemble = assemble,
                                                         type = type
                                                     }
                                                 where h.type.Name == "PrinterJobLogProperty"
                                                 select h.type).ToArray();

        public TableLineParser(string name) : base(name)
        {
        }

        public override Dictionary<string, List<PrinterJobLogProperty>> Parse(ValueGetter getter)
        {
            string nowString = getter.Now().Trim();
            if (!nowString.StartsWith(name))
            {
                return null;
            }
            // The count is read from the untrimmed line, and a count below 2 gives null.
            int headerCount = this.ParseTableHeaderCount(getter.Now());
            if (headerCount >= 2)
            {
                return DoParseProperty(getter, headerCount);
            }
            else
            {
                return null;
            }
        }

        public override PrinterMetaType GetPrinterMetaType()
        {
            return PrinterMetaType.MaxVarChar;
        }

        public override string GetValue(List<PrinterJobLogProperty> list)
        {
            Type[] types = new Type[]
            {
                list.GetType()
            };

            // The list is serialized to XML and the bytes are decoded as UTF-8.
            DataContractSerializer ds = new DataContractSerializer(typeof(List<PrinterJobLogProperty>), types);
            Stream s = new MemoryStream();
            try
            {
                ds.WriteObject(s, list);
                s.Position = 0;
                // The whole stream is copied out from position 0, so the returned string is the
                // complete XML document.
                Byte[] output = new Byte[s.Length];
                s.Read(output, 0, output.Length);
                s.Seek(0, SeekOrigin.Begin);
                UTF8Encoding asc = new UTF8Encoding();
                return asc.GetString(output);
            }
            finally
            {
                if (s != null)
                {
                    s.Dispose();
                }
            }
        }

        public override List<PrinterJobLogProperty> GetPrinterJobLogProperty(object obj)
        {
            string st = obj.ToString();
            // An empty string yields one property under the parser's name with an empty value,
            // instead of deserializing.
            if (string.IsNullOrEmpty(st))
            {
                return new List<PrinterJobLogProperty> 
                { 
                    new PrinterJobLogProperty(name,string.Empty) 
                };
            }
            else
            {
                
                // Reading uses the scanned known types, while GetValue writes with only the list's
                // own type as a known type.
                DataContractSerializer ds = new DataContractSerializer(typeof(List<PrinterJobLogProperty>), ietypes);
                UTF8Encoding encoding = new UTF8Encoding();
                Byte[] dataBytes = encoding.GetBytes(st);
                using (Stream ms = new MemoryStream(dataBytes))
                {
                    return (List<PrinterJobLogProperty>)ds.ReadObject(ms);
                }
            }
        }

        public override object GetPropertyValue(List<PrinterJobLogProperty> value)
        {
            // The list itself is the value, with no conversion.
            return value;
        }

        protected virtual Dictionary<string, List<PrinterJobLogProperty>> DoParseProperty(ValueGetter getter, int headerCount)
        {
            List<PrinterJobLogProperty> list = new List<PrinterJobLogProperty>();
            // Asks the getter for indices 2 through headerCount, so a count of 5 yields four
            // entries.
            for (int i = 2; i <= headerCount; i++)
            {
                string[] tuple = Regex.Split(getter.Next(i).Trim(), "\t");
                // A row without a tab becomes a property under the parser's name. Otherwise its
                // first two fields are passed in order to the constructor, and any further fields
                // are dropped.
                if (tuple.Length < 2)
                {
                    list.Add(new PrinterJobLogProperty(name, tuple[0]));
                }
                else
                {
                    string propValue = tuple[0];
                    string propName = tuple[1];
                    list.Add(new PrinterJobLogProperty(propValue, propName));
                }
            }
            return new Dictionary<string, List<PrinterJobLogProperty>> 
                { 
                    {name, list} 
                };
        }

        private int ParseTableHeaderCount(string nowString)
        {
            // Strips everything up to and including the last '[', then every non-digit: "LOG [5
            // ROWS]" gives 5. If no digit remains, Convert.ToInt32 of the empty string throws a
            // FormatException.
            return Convert.ToInt32(Regex.Replace(Regex.Replace(nowString, ".*[[]", string.Empty), @"\D*", string.Empty));
        }
    }
}

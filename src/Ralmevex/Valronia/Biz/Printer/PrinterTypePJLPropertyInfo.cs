/*
 * Property table whose values are read from the printer with PJL commands instead of SNMP. The PJL
 * overload picks the properties that have a PJL command. GetPrinterValue then sends each distinct
 * command once, writes the answers into the printer's in-memory tables and returns them by
 * property name. The dictionary overload builds a single table holding every property, left empty
 * where no answer came, and the SNMP overload yields no table.
 */
using System.Collections.Generic;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.ComApi;

namespace Ralmevex.Valronia.Biz.Printer
{
    /// <summary>
    /// 使用PJL命令获取打印机属性的属性类型（非IP端口用）
    /// </summary>
    public class PrinterTypePJLPropertyInfo : PrinterTypePropertyInfo
    {
        public PrinterTypePJLPropertyInfo(string name)
            : base(name)
        {
        }

        /// <summary>
        /// PJL属性表没有SNMP的取值方法
        /// </summary>
        public override List<PrinterPropertyInfo> CallPrinterPropertyInfo(Printer printer, IComSnmpSender sender)
        {
            // An empty list means this table contributes no rows when polled over SNMP.
            return new List<PrinterPropertyInfo>();
        }

        public override List<PrinterPropertyInfo> CallPrinterPropertyInfo(Printer printer, IComPjlSender sender)
        {
            var values = GetPrinterValue(this.GetAllExecuteableProperty(), printer, sender);
            return this.CallPrinterPropertyInfo(printer, values);
        }

        /// <summary>
        /// values are keyed by property name
        /// </summary>
        public override List<PrinterPropertyInfo> CallPrinterPropertyInfo(Printer printer, Dictionary<string, string> values)
        {
            var info = this.CreatePrinterPropertyInfo(this.Name);
            foreach (var property in this.Properties ?? new List<PrinterTypeProperty>())
            {
                string value;
                // A property with no entry in values gets an empty string, so the table always
                // carries every property name; values itself must not be null.
                info.SetProperty(property.Name, values.TryGetValue(property.Name, out value) ? value : string.Empty);
            }

            return new List<PrinterPropertyInfo> { info };
        }

        public override List<PrinterTypeProperty> GetAllExecuteableProperty()
        {
            // Only properties with a PJL command can be polled; GetPrinterValue further drops
            // those without a ParserMethod.
            return (this.Properties ?? new List<PrinterTypeProperty>()).FindAll(p => p.CommandForPJL != null);
        }

        public override PrinterPropertyInfo CreatePrinterPropertyInfo(string name)
        {
            return new PrinterPJLPropertyInfo(name);
        }

        public override object Clone()
        {
            return new PrinterTypePJLPropertyInfo(this.Name)
            {
                Properties = this.Properties == null ? null : this.Properties.Select(p => p.Clone()).ToList(),
                Variables = this.Variables == null ? null : this.Variables.Select(p => p.Clone()).ToList()
            };
        }

        /// <summary>
        /// 用PJL取得属性值，并写入打印机的同名属性（内存中）
        /// </summary>
        /// <returns>属性名 → 值</returns>
        public static Dictionary<string, string> GetPrinterValue(IEnumerable<PrinterTypeProperty> typePropertys, Printer printer, IComPjlSender sender)
        {
            var properties = typePropertys.Where(p => p.CommandForPJL != null && p.CommandForPJL.ParserMethod != null).ToList();
            // Commands are grouped by their PJL text, so a command shared by several properties is
            // sent once; the answers come back keyed by that text.
            var byCommand = DeviceInfoGetter.GetPrinterInfoForPJL(properties.Select(p => p.CommandForPJL).GroupBy(c => c.PJL).Select(g => g.First()).ToList(), sender);
            var result = new Dictionary<string, string>();
            foreach (var property in properties)
            {
                string value;
                // A command that got no answer leaves the property out of both the result and the
                // printer.
                if (!byCommand.TryGetValue(property.CommandForPJL.PJL, out value))
                {
                    continue;
                }

                result[property.Name] = value;
                // Only those of the printer's tables that already hold this property name are
                // updated; no property is added to a table.
                foreach (var info in printer.GetInfos().Values.Where(i => i.GetProperty(property.Name) != null))
                {
                    info.SetProperty(property.Name, value);
                }
            }

            return result;
        }
    }
}

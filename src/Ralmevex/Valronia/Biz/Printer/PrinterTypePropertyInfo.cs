/*
 * Metadata for one printer property table: its property and variable definitions, which subclasses
 * turn into PrinterPropertyInfo tables filled from SNMP, PJL or a name-to-value map.
 * GetAllPropertyInfo builds a table that is blank for a new printer, or filled from a database row
 * keyed by this table's name. Merge folds a same-named definition into this one, and
 * SetPrinterProperty writes a single value back through SNMP SET.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.ComApi;

namespace Ralmevex.Valronia.Biz.Printer
{
    /// <summary>
    /// 元数据中的属性表（PropertyInfo节点）
    /// </summary>
    public abstract class PrinterTypePropertyInfo : ICloneable
    {
        protected PrinterTypePropertyInfo(string name)
        {
            this.Name = name;
        }

        /// <summary>
        /// 属性表名称（数据库表名）
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// 属性，null until the parser sets them
        /// </summary>
        public List<PrinterTypeProperty> Properties { get; set; }

        /// <summary>
        /// 变量，null until the parser adds one
        /// </summary>
        public List<PrinterTypeProperty> Variables { get; set; }

        public abstract List<PrinterPropertyInfo> CallPrinterPropertyInfo(Printer printer, IComSnmpSender sender);

        public abstract List<PrinterPropertyInfo> CallPrinterPropertyInfo(Printer printer, IComPjlSender sender);

        public abstract List<PrinterPropertyInfo> CallPrinterPropertyInfo(Printer printer, Dictionary<string, string> values);

        public abstract object Clone();

        /// <summary>
        /// 得到所有可以执行的属性
        /// </summary>
        public virtual List<PrinterTypeProperty> GetAllExecuteableProperty()
        {
            // Returns a copy, so callers may filter or change the list without touching
            // Properties; null yields an empty list.
            return this.Properties == null ? new List<PrinterTypeProperty>() : new List<PrinterTypeProperty>(this.Properties);
        }

        /// <summary>
        /// 得到可以执行的属性
        /// </summary>
        public virtual List<PrinterTypeProperty> GetExecuteableProperty(string name)
        {
            // A table name other than this one yields an empty list.
            return this.Name == name ? this.GetAllExecuteableProperty() : new List<PrinterTypeProperty>();
        }

        /// <summary>
        /// 合并同名属性表：other中本表没有的属性和变量（按名称）追加
        /// </summary>
        public void Merge(PrinterTypePropertyInfo other)
        {
            if (other == null)
            {
                return;
            }

            this.Properties = Union(this.Properties, other.Properties);
            this.Variables = Union(this.Variables, other.Variables);
        }

        private static List<PrinterTypeProperty> Union(List<PrinterTypeProperty> mine, List<PrinterTypeProperty> others)
        {
            if (others == null)
            {
                // With nothing to add, mine is returned as it is, even when it is null.
                return mine;
            }

            // mine is extended in place when it exists, so the list this table already holds is
            // changed rather than replaced.
            var result = mine ?? new List<PrinterTypeProperty>();
            // Items of others whose name is already present are skipped and the rest are added as
            // clones; for example, mine {A, B} and others {B, C} give {A, B, copy of C}, keeping
            // this table's B.
            result.AddRange(others.Where(o => result.All(p => p.Name != o.Name)).Select(o => o.Clone()));
            return result;
        }

        /// <summary>
        /// 创建空的属性表
        /// </summary>
        public virtual PrinterPropertyInfo CreatePrinterPropertyInfo(string name)
        {
            return new PrinterPropertyInfo(name);
        }

        /// <summary>
        /// 新打印机用：所有属性和变量("_V")为空值的属性表
        /// </summary>
        public List<PrinterPropertyInfo> GetAllPropertyInfo(Printer printer)
        {
            var info = this.CreatePrinterPropertyInfo(this.Name);
            foreach (var property in this.Properties ?? new List<PrinterTypeProperty>())
            {
                // Every property starts as an empty string, so the table has all its columns
                // before any value is read.
                info.SetProperty(property.Name, string.Empty);
            }

            foreach (var variable in this.Variables ?? new List<PrinterTypeProperty>())
            {
                // A variable is stored under its name plus VariableSuffix, keeping it apart from a
                // property of the same name.
                info.SetProperty(variable.Name + PrinterPropertyInfo.VariableSuffix, string.Empty);
            }

            return new List<PrinterPropertyInfo> { info };
        }

        /// <summary>
        /// 从数据库读出的值（表名 → 列名 → 值）创建属性表
        /// </summary>
        public List<PrinterPropertyInfo> GetAllPropertyInfo(Dictionary<string, Dictionary<string, object>> data)
        {
            // Starts from the blank table, so any column missing from the row keeps its empty
            // value.
            var info = this.GetAllPropertyInfo((Printer)null)[0];
            Dictionary<string, object> row;
            if (data != null && data.TryGetValue(this.Name, out row) && row != null)
            {
                object time;
                DateTime updateTime;
                // The row's update time counts only when it is present and parses as a date;
                // otherwise values are set without a time.
                bool hasTime = row.TryGetValue(PrinterMetaFixedColumn.UpdateTime.ToString(), out time) && time != null
                               && DateTime.TryParse(time.ToString(), out updateTime);
                foreach (var property in info.GetAllPropertys())
                {
                    object value;
                    if (row.TryGetValue(property.GetName(), out value))
                    {
                        property.SetValue(value);
                        if (hasTime)
                        {
                            // Every property found in the row gets the same row-level update time.
                            property.SetUpdateTime(Convert.ToDateTime(time));
                        }
                    }
                }
            }

            return new List<PrinterPropertyInfo> { info };
        }

        /// <summary>
        /// 用SNMP SET设置打印机属性
        /// </summary>
        public bool SetPrinterProperty(string propertyName, object value, Printer printer)
        {
            // Returns false without contacting the device when the property is unknown, has no MIB
            // command, or no printer is given.
            var property = (this.Properties ?? new List<PrinterTypeProperty>()).Find(p => p.Name == propertyName);
            if (property == null || property.CommandForMIB == null || printer == null)
            {
                return false;
            }

            // The MIB definition is cloned before Value is set, so the shared metadata object
            // keeps no written value.
            var mib = (MibInfo)property.CommandForMIB.Clone();
            mib.Value = value;
            // The set goes to the printer's IP address, using the community stored as its
            // ReadSNMPCommunity basic property.
            return DeviceInfoSetter.SetPrinterInfo(
                printer.GetBasicProperty(PrinterMetaFixedColumn.IP.ToString()),
                printer.GetBasicProperty(PrinterMetaFixedColumn.ReadSNMPCommunity.ToString()),
                mib);
        }
    }
}

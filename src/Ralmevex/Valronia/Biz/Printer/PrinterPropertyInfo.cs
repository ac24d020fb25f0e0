/*
 * Keeps an ordered, named list of printer properties for one property group, serializable through
 * DataContract, with a PJL subtype. Every access to the list locks the list itself, so setters,
 * getters and readers can be called from several threads, and readers hand back new lists. Merge
 * copies values from a freshly read table into this one by name, optionally adding names this
 * table lacks and optionally letting empty values overwrite.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Printer
{
    /// <summary>
    /// 打印机属性表（一个PropertyInfo的属性值集合）
    /// </summary>
    [DataContract]
    [KnownType(typeof(PrinterProperty))]
    [KnownType(typeof(PrinterPJLPropertyInfo))]
    public class PrinterPropertyInfo
    {
        /// <summary>
        /// 变量属性名的后缀
        /// </summary>
        internal const string VariableSuffix = "_V";

        /// <summary>
        /// The private fields themselves are the serialized members.
        /// </summary>
        [DataMember]
        private string name;

        /// <summary>
        /// Insertion order is kept, so properties come back in meta file order.
        /// </summary>
        [DataMember]
        private List<PrinterProperty> properties = new List<PrinterProperty>();

        public PrinterPropertyInfo(string name)
        {
            this.name = name;
        }

        public string Name
        {
            get { return this.name; }
        }

        /// <summary>
        /// 设置属性值，属性不存在时追加
        /// </summary>
        public void SetProperty(string propertyName, object value)
        {
            lock (this.properties)
            {
                // Lookup is linear and by exact, case-sensitive name; a new name is appended at
                // the end, keeping the order of first setting.
                var property = this.properties.Find(p => p.GetName() == propertyName);
                if (property == null)
                {
                    property = new PrinterProperty(propertyName);
                    this.properties.Add(property);
                }

                property.SetValue(value);
            }
        }

        /// <summary>
        /// 取得属性，不存在时返回null
        /// </summary>
        public IPrinterProperty GetProperty(string propertyName)
        {
            lock (this.properties)
            {
                return this.properties.Find(p => p.GetName() == propertyName);
            }
        }

        public List<IPrinterProperty> GetAllPropertys()
        {
            lock (this.properties)
            {
                return this.properties.Cast<IPrinterProperty>().ToList();
            }
        }

        /// <summary>
        /// 可以保存到数据库的属性（一行），变量("_V")除外
        /// </summary>
        public List<List<IPrinterProperty>> GetAllSaveAbleProperties()
        {
            lock (this.properties)
            {
                // Names ending in "_V" (ordinal) are dropped, e.g. Toner and Toner_V save only
                // Toner; the result is always a single row.
                var row = this.properties.Where(p => !p.GetName().EndsWith(VariableSuffix, StringComparison.Ordinal))
                    .Cast<IPrinterProperty>().ToList();
                return new List<List<IPrinterProperty>> { row };
            }
        }

        /// <summary>
        /// 把source的属性值合并到本表
        /// </summary>
        /// <param name="source">新取得的属性表</param>
        /// <param name="addMissing">本表没有的属性是否追加</param>
        /// <param name="clear">为true时空值也覆盖已有的值，为false时空值不覆盖</param>
        public void Merge(PrinterPropertyInfo source, bool addMissing, bool clear)
        {
            // A null source or merging a table into itself changes nothing.
            if (source == null || ReferenceEquals(source, this))
            {
                return;
            }

            foreach (var property in source.GetAllPropertys())
            {
                var propertyName = property.GetName();
                var value = property.GetValue();
                var target = this.GetProperty(propertyName);
                // A variable value ("X_V") also feeds a property named X, which is how the
                // Variables table keeps its plain names.
                if (target == null && propertyName.EndsWith(VariableSuffix, StringComparison.Ordinal))
                {
                    // e.g. source "Count_V", with no Count_V here but a Count present, updates
                    // Count.
                    target = this.GetProperty(propertyName.Substring(0, propertyName.Length - VariableSuffix.Length));
                }

                if (target == null)
                {
                    if (addMissing)
                    {
                        this.SetProperty(propertyName, value);
                        // The new property takes the source's update time.
                        this.GetProperty(propertyName).SetUpdateTime(property.GetUpdateTime());
                    }

                    continue;
                }

                // With clear false, null or empty-string values leave the existing value and its
                // update time alone; e.g. source Toner="" keeps an existing Toner="80".
                if (!clear && (value == null || string.IsNullOrEmpty(value.ToString())))
                {
                    continue;
                }

                // Value and update time both come from the source.
                target.SetValue(value);
                target.SetUpdateTime(property.GetUpdateTime());
            }
        }
    }

    /// <summary>
    /// PJL方式取得的打印机属性表
    /// </summary>
    [DataContract]
    public class PrinterPJLPropertyInfo : PrinterPropertyInfo
    {
        public PrinterPJLPropertyInfo(string name)
            : base(name)
        {
        }
    }
}

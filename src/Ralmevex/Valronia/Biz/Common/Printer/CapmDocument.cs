/*
 * Holds a named Capm document tied to a printer IP and keeps its attributes in memory. Delete and
 * Save each look up the printer by IP through the printer factory and pass the work to that
 * printer's access controller. SetAttribute changes only the local list, so changes reach the
 * device only when Save is called afterward. If no printer matches the IP, Delete and Save do
 * nothing and report nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Common.Printer
{
    /// <summary>
    ///     Capm设备持有类
    /// </summary>
    public class CapmDocument
    {
        private readonly string capmDocumentName;
        private readonly string ip;

        ///<summary>
        ///    属性集合
        ///</summary>
        internal List<Attribute> attributes;

        /// <summary>
        ///     构造方法
        /// </summary>
        /// <param name="capmDocumentName">Capm设备的名称</param>
        /// <param name="ip">IP地址</param>
        public CapmDocument(string capmDocumentName, string ip)
        {
            this.capmDocumentName = capmDocumentName;
            this.ip = ip;
            attributes = new List<Attribute>();
        }

        /// <summary>
        ///     删除Capm设备
        /// </summary>
        public void Delete() {
            var factory = PrinterFactory.GetInstance();
            var scomponent = factory.GetComponent();
            var printer = scomponent.GetPrinterByIp(ip);
            // A printer that cannot be found by IP is ignored without an error.
            if (printer != null)
                printer.GetAccessController().DeleteCapmDocument(printer, capmDocumentName);
        }




        /// <summary>
        ///     获取在文档中的所有属性
        /// </summary>
        /// <returns>属性的集合</returns>
        public List<Attribute> GetAllAttributes()
        {
            // Returns the live list, not a copy, so callers' changes alter this document directly.
            return attributes;
        }

        /// <summary>
        ///     获取属性
        /// </summary>
        /// <param name="attrName">属性名称</param>
        /// <returns>属性</returns>
        public Attribute GetAttribute(string attrName)
        {
            // Names are matched by exact, case-sensitive equality; the first match wins and null
            // is returned when none matches.
            return attributes.FirstOrDefault(attr => attr.Name == attrName);
        }

        /// <summary>
        ///     设置属性值
        /// </summary>
        /// <param name="name">属性名</param>
        /// <param name="value">属性值</param>
        public void SetAttribute(string name, string value) {
            // An existing attribute is updated in place, so names added through this method stay
            // unique; only an unknown name appends a new entry.
            var attr = GetAttribute(name);
            if (attr != null) {
                attr.Value = value;
                return;
            }
            var newAttr = new Attribute(name, value);
            attributes.Add(newAttr);
        }

        /// <summary>
        ///     获取Capm设备的名字
        /// </summary>
        /// <returns>名称字符串</returns>
        public string GetName()
        {
            return capmDocumentName;
        }

        /// <summary>
        ///     保存
        /// </summary>
        public void Save() {
            var factory = PrinterFactory.GetInstance();
            var scomponent = factory.GetComponent();
            var printer = scomponent.GetPrinterByIp(ip);
            // Passing attributes by ref lets the access controller replace the list this document
            // holds.
            if (printer != null)
                printer.GetAccessController().SaveCapmDocument(capmDocumentName, ref attributes, printer);
        }
    }
}

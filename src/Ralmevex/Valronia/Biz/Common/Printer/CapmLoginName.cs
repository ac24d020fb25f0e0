/*
 * Represents one CAPM login name entry for the printer at a given IP, with its attributes built up
 * locally through SetAttribute. Save and Delete each look the printer up by IP through
 * PrinterFactory on every call and forward to its access controller, doing nothing when no printer
 * matches. Save hands over the attribute list by reference, so the controller may swap in a
 * different list.
 */
namespace Ralmevex.Valronia.Biz.Common.Printer
{
    using System.Collections.Generic;
    using System.Linq;
    using Ralmevex.Valronia.Biz.Common.Setting;

    public class CapmLoginName
    {
        private readonly string capmLoginName;
        private readonly string ip;
        /// <summary>
        /// Not readonly so it can be passed by ref in Save.
        /// </summary>
        internal List<Attribute> attributes;

        public CapmLoginName(string capmLoginName, string ip)
        {
            this.capmLoginName = capmLoginName;
            this.ip = ip;
            this.attributes = new List<Attribute>();
        }

        public void Delete()
        {
            var pc = PrinterFactory.GetInstance().GetComponent();
            var printer = pc.GetPrinterByIp(this.ip);
            if (printer != null)
            {
                printer.GetAccessController().DeleteCapmLoginName(printer, this.capmLoginName);
            }
        }

        public List<Attribute> GetAllAttributes()
        {
               return this.attributes;
        }

        /// <summary>
        /// Returns null when no attribute has exactly this name, which SetAttribute uses to decide
        /// between updating and appending.
        /// </summary>
        public Attribute GetAttribute(string attrName)
        {
            return this.attributes.FirstOrDefault(attr => attr.Name == attrName);
        }

        public void SetAttribute(string name, string value)
        {
            var attr = this.GetAttribute(name);
            if (attr != null)
            {
                attr.Value = value;
            }
            else
            {
                var newAttribute = new Attribute(name, value);
                this.attributes.Add(newAttribute);
            }
        }

        public string GetName()
        {
            return this.capmLoginName;
        }

        public void Save()
        {
            var pc = PrinterFactory.GetInstance().GetComponent();
            var printer = pc.GetPrinterByIp(this.ip);
            // A missing printer is not reported, so unsaved attributes stay only in this object.
            if (printer != null)
            {
                printer.GetAccessController().SaveCapmLoginName(this.capmLoginName, ref this.attributes, printer);
            }
        }
    }

}

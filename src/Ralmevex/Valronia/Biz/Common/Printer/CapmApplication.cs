/*
 * Represents one named CAPM application on the printer at a given IP, with its attributes held
 * locally as name/value pairs. SetAttribute edits or appends attributes in memory only, and
 * nothing reaches the printer until Save. Save resolves the printer through PrinterFactory and
 * passes the name and attribute list to that printer's access controller. Delete resolves the
 * printer the same way, and both calls do nothing when no printer has that IP.
 */
namespace Ralmevex.Valronia.Biz.Common.Printer
{
    using System.Collections.Generic;
    using System.Linq;
    using Ralmevex.Valronia.Biz.Common.Setting;
    using Ralmevex.Valronia.Biz.DatabaseAccess;

    public class CapmApplication
    {
        private readonly string capmApplicationName;
        /// <summary>
        /// Internal and not readonly because Save passes it by reference to the access controller,
        /// which may replace the list this object then exposes.
        /// </summary>
        internal List<Attribute> attributes;
        private readonly string ip;
        public CapmApplication(string capmApplicationName, string ip)
        {
            this.capmApplicationName = capmApplicationName;
            this.ip = ip;
            this.attributes = new List<Attribute>();
        }

        public void Delete()
        {
            var pc = PrinterFactory.GetInstance().GetComponent();
            var printer = pc.GetPrinterByIp(this.ip);
            if (printer != null)
            {
                printer.GetAccessController().DeleteCapmApplication(printer, this.capmApplicationName);
            }
        }

        public List<Attribute> GetAllAttributes()
        {
               return this.attributes;
        }

        public Attribute GetAttribute(string attrName)
        {
            // Matches names exactly and case-sensitively, returning the first attribute found or
            // null when none has that name.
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
            return this.capmApplicationName;
        }

        public void Save()
        {
            var pc = PrinterFactory.GetInstance().GetComponent();
            var printer = pc.GetPrinterByIp(this.ip);
            if (printer != null)
            {
                printer.GetAccessController().SaveCapmApplication(this.capmApplicationName, ref this.attributes, printer);
            }
        }
    }
}

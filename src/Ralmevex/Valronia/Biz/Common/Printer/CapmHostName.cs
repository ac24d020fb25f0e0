/*
 * Represents one CAPM host name entry for the printer at a given IP, with name/value attributes
 * kept in memory. Attribute changes are sent only by Save, which looks the printer up through
 * PrinterFactory and hands the name and list, by reference, to the printer's access controller.
 * Delete removes the entry through the same controller, and both calls are skipped when the IP
 * matches no printer.
 */
namespace Ralmevex.Valronia.Biz.Common.Printer
{
    using System.Collections.Generic;
    using System.Linq;
    using Ralmevex.Valronia.Biz.Common.Setting;

    public class CapmHostName
    {
        private readonly string capmHostName;
        private readonly string ip;

        /// <summary>
        /// Passed by ref in Save, so after saving this may refer to a list that the access
        /// controller replaced.
        /// </summary>
        internal List<Attribute> attributes;

        public CapmHostName(string capmHostName, string ip)
        {
            this.capmHostName = capmHostName;
            this.ip = ip;
            this.attributes = new List<Attribute>();
        }

        public void Delete()
        {
            var pc = PrinterFactory.GetInstance().GetComponent();
            var printer = pc.GetPrinterByIp(this.ip);
            if (printer != null)
            {
                printer.GetAccessController().DeleteCapmHostName(printer, this.capmHostName);
            }
        }

        public List<Attribute> GetAllAttributes()
        {
            // Returns the live list rather than a snapshot, so callers that add or remove items
            // change what Save sends.
            return this.attributes;
        }

       public Attribute GetAttribute(string attrName)
        {
            return this.attributes.FirstOrDefault(attr => attr.Name == attrName);
        }

        public void SetAttribute(string name, string value)
        {
            // An existing name is overwritten rather than duplicated, so setting "port" twice
            // leaves one attribute holding the second value.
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
            return this.capmHostName;
        }

        public void Save()
        {
            var pc = PrinterFactory.GetInstance().GetComponent();
            var printer = pc.GetPrinterByIp(this.ip);
            if (printer != null)
            {
                printer.GetAccessController().SaveCapmHostName(this.capmHostName, ref this.attributes, printer);
            }
        }
    }
}

/*
 * Holds name/value attributes for one printer entry, identified by an id and the printer's IP
 * address. Callers edit the in-memory list through the attribute methods. Save then finds the
 * printer by IP and passes the list to its access controller, and Delete asks the same controller
 * to remove the id. Before saving, a PCPRN attribute drops the first PRINT attribute and a
 * PCPRNCOL attribute drops the first COLOR attribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Printer;

namespace Ralmevex.Valronia.Biz.Common.Printer
{
    public class Pin
    {
        private readonly string id;
        private readonly string ip;
        /// <summary>
        /// Passed by ref to SavePin, so the access controller may replace this list during Save.
        /// </summary>
        internal List<Attribute> attributes;

        public Pin(string pinId, string ip)
        {
            this.id = pinId;
            this.ip = ip;
            attributes = new List<Attribute>();
        }
        
        /// <summary>
        /// Returns the live list, not a copy; after RemoveAllAttributes, a list obtained earlier
        /// keeps its old entries.
        /// </summary>
        public List<Attribute> GetAllAttributes()
        {
            return attributes;
        }

        public void RemoveAllAttributes()
        {
            attributes = new List<Attribute>();
        }

        public Attribute GetAttribute(string name)
        {
            return attributes.FirstOrDefault(attr => attr.Name == name);
        }

        /// <summary>
        /// Name matching here is case-sensitive, unlike the checks in Save; an existing entry is
        /// updated in place, otherwise a new one is appended.
        /// </summary>
        public void SetAttribute(string name ,string value)
        {
            Attribute attr = this.GetAttribute(name);
            if (attr !=null)
            {
                attr.Value = value;
                return;
            }

            Attribute newAttr = new Attribute(name, value);
            attributes.Add(newAttr);
        }

        public string GetId()
        {
            return this.id;
        }  

        public void Save()
        {
            IPrinterComponent printercomponent = PrinterFactory.GetInstance().GetComponent();
            IPrinter printer = printercomponent.GetPrinterByIp(ip);
            bool pcprn = false;
            bool pcprncol = false;
            // These checks ignore case under the current culture, so pcprn and PCPRN both count.
            foreach (var attr in this.attributes)
            {
                if (attr.Name.Equals("PCPRN", StringComparison.CurrentCultureIgnoreCase))
                    pcprn = true;
                if (attr.Name.Equals("PCPRNCOL", StringComparison.CurrentCultureIgnoreCase))
                    pcprncol = true;
            }
            if (pcprn)
            {
                foreach (var attr in this.attributes.Where(attribute =>
                attribute.Name.Equals("PRINT", StringComparison.CurrentCultureIgnoreCase)))
                {
                    this.attributes.Remove(attr);
                    // Stopping right after the removal means the filtered enumeration is never
                    // advanced over the changed list, and only the first match is removed.
                    break;
                }
            }
            if (pcprncol)
            {
                foreach (var attr in this.attributes.Where(attribute =>
                attribute.Name.Equals("COLOR", StringComparison.CurrentCultureIgnoreCase)))
                {
                    this.attributes.Remove(attr);
                    break;
                }
            }

            // When no printer has this IP, nothing is saved and no error is raised.
            if (printer != null)
            {
                try
                {
                    printer.GetAccessController().SavePin(id, ref attributes, printer);
                }
                catch (GaiaException e)
                {
                    throw e;
                }

            }

        }

        public void Delete()
        {
            IPrinterComponent printercomponent = PrinterFactory.GetInstance().GetComponent();
            IPrinter printer = printercomponent.GetPrinterByIp(ip);
            // As in Save, a missing printer makes this call do nothing.
            if (printer != null)
            {
                try
                {
                    printer.GetAccessController().DeletePin(printer, this.id);

                }
                catch (GaiaException e)
                {
                    throw e;
                }

            }
        }
    }
}

/*
 * Turns a comma-separated printer status value into "Error", "Warning" or an empty string by
 * looking up catalog entries for each code, then applies that result to printers. Init finds the
 * property named "Status" and updates every printer whose Mac matches the given info.
 * SetPrinterStatus does the same for one printer and also stores the result in the
 * "PrinterSetting" setting, keyed by the printer ID.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System.Text.RegularExpressions;
using Ralmevex.Valronia.Biz.Common.ComApi;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using Ralmevex.Valronia.Biz.Common.Setting;

namespace Ralmevex.Valronia.Biz.Printer
{
    public class StatusParser:Initable
    {
        public override Boolean Init(PrinterInfo info, PrinterPropertyInfo propertyInfo)
        {
            if (propertyInfo == null)
            {
                // A missing property set is raised as a GaiaException with SNMP_NO_RESPONSE rather
                // than returning false.
                throw new GaiaException("PrinterInfo is null", GaiaError.SNMP_NO_RESPONSE, GaiaLevel.Error);
            }
            List<IPrinterProperty> properties = propertyInfo.GetAllPropertys();
            foreach (IPrinterProperty property in properties)
            {
                if (property.GetName() == "Status")
                {
                    object s = property.GetValue();
                    // The result is not reset between codes: for "A,B", if A's entries give
                    // "Warning" and B has no entries, B still applies "Warning".
                    String os = string.Empty;
                    string[] arr = Regex.Split(s.ToString(), ",");
                    foreach (string charcode in arr)
                    {
                        List<StatusCatLog> items = PrinterStatusUtil.GetInstance().GetCatLogListByCode(charcode);
                        foreach (StatusCatLog item in items)
                        {
                            if (item.Name.Contains("Error"))
                            {
                                os = "Error";
                                // Stops scanning this code's entries at the first "Error" name, so
                                // a later "Warning" entry of the same code cannot replace it.
                                break;
                            }
                            else if (item.Name.Contains("Warning"))
                            {
                                os = "Warning";
                            }
                        }

                        //update status
                        IPrinterComponent pcomponent = PrinterFactory.GetInstance().GetComponent();

                        List<IPrinter> printers = pcomponent.GetAllPrinters().GetPrinters();
                        // If no printer's Mac equals info.MacAddress, no status changes.
                        foreach (IPrinter p in printers.Where(p => p.GetBasicProperty(PrinterMetaFixedColumn.Mac.ToString()) == info.MacAddress))
                        {
                            p.SetprinterStatus(os);
                        }
                    }
                }
            }

            // Returns true whenever the null check passes, even if there is no "Status" property.
            return true;
        }


        public static void SetPrinterStatus(IPrinterProperty property, IPrinter printer)
        {
            object s = property.GetValue();
            String os = string.Empty;
            string[] arr = Regex.Split(s.ToString(), ",");
            foreach (string charcode in arr)
            {
                List<StatusCatLog> items = PrinterStatusUtil.GetInstance().GetCatLogListByCode(charcode);
                foreach (StatusCatLog item in items)
                {
                    if (item.Name.Contains("Error"))
                    {
                        os = "Error";
                        break;
                    }
                    else if (item.Name.Contains("Warning"))
                    {
                        os = "Warning";
                    }
                }
                //update status
                printer.SetprinterStatus(os);

                // The setting is written once per code, so the stored printerStatusCode holds the
                // value from the last code.
                SettingInfo info = new SettingInfo
                {
                    Key = Convert.ToString(printer.GetPrinterID()),
                    Info = new Dictionary<string, string>
                        {
                            {"printerStatusCode", os}
                        }
                };

                SettingFactory.GetInstance().GetComponent().SetNormalSetting("PrinterSetting", info);
            }
        }

     

        #region Inniter 成员

        public override Initable Clone()
        {
            // Returns a new instance; the class holds no fields to copy.
            return new StatusParser();
        }

        #endregion
    }
}

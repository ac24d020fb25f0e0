/*
 * Exposes printer data to the web interface by passing calls to imported printer services and
 * shaping the results for MVC views. Printer and group lists become SelectListItem lists. A
 * printer's Value is its id as an invariant-culture string, and a group's Value is "g." plus its
 * group id. Setting reads and saves, and PJL queries, go straight to the property setter and
 * getter, with a default for the job-account mode setting. GetPrinterProperty merges stored
 * properties with live printer attributes into one string dictionary. Each member uses at least
 * one import, so composition must finish before any call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Gui.Services.Printer;
using System.Globalization;
using System.Web.Mvc;
using System.ComponentModel.Composition;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    /// <summary>
    /// Printer Information Service
    /// </summary>
    public class EditPrinterInfoService: CommonService, IEditPrinterInfoService
    {
        #region DI

        /// <summary>
        /// The five services below are filled by MEF composition through [Import], and they stay
        /// null until composition runs.
        /// </summary>
        [Import]
        public IGetPrinter PrinterGetter { get; set; }

        [Import]
        public ISetPrinterProperty PrinterPropertySetter { get; set; }

        [Import]
        public IGetPrinterGroup PrinterGroupGetter { get; set; }

        [Import]
        public IGetPrinterProperty PrinterPropertyGetter { get; set; }

        [Import]
        public IGetPrinterReport GetPrinterReport { get; set; }

        #endregion

        #region IEditPrinterInfoService Members

        /// <summary>
        /// Returns whatever the getter yields for the id, with no check on the result.
        /// </summary>
        public IPrinter GetPrinter(int id)
        {
            return PrinterGetter.GetPrinter(id);
        }
        
        /// <summary>
        /// Get all the printer ids
        /// </summary>
        /// <returns></returns>
        public IEnumerable<SelectListItem> GetSelectPrinter()
        {
            IPrinterGroup printerGroup = PrinterGetter.GetAllPrinter();
            // Agent printers (GetAgentFlag true) are left out here, unlike GetSelectPrinterID,
            // which lists every printer.
            var printers = printerGroup.GetPrinters().Where(printer => !printer.GetAgentFlag());
            // Text reads "[model]  (ip)" with two spaces between the parts. Value uses the
            // invariant culture so it parses back the same under any locale.
            var list = printers.Select(printer => new SelectListItem
            {
                Text = "[" + printer.GetBasicProperty("ModelClass") + "]  ("+ printer.GetBasicProperty("IP") +")",
                Value = printer.GetPrinterID().ToString(CultureInfo.InvariantCulture)
            }).ToList();
 
            return list;
        }

        /// <summary>
        /// Lists every printer, agents included, and shows the id itself with the IP. For example,
        /// id 12 gives Text "12  (ip)" and Value "12".
        /// </summary>
        public IEnumerable<SelectListItem> GetSelectPrinterID()
        {
            IPrinterGroup printerGroup = PrinterGetter.GetAllPrinter();
            var printers = printerGroup.GetPrinters();
            var list = printers.Select(printer => new SelectListItem
            {
                Text = printer.GetPrinterID().ToString(CultureInfo.InvariantCulture) + "  (" + printer.GetBasicProperty("IP") + ")",
                Value = printer.GetPrinterID().ToString(CultureInfo.InvariantCulture)
            }).ToList();

            return list;
        }

        public IEnumerable<SelectListItem> GetNoneFxSelectPrinter()
        {
            IPrinterGroup printerGroup = PrinterGetter.GetAllPrinter();
            IPrinterGroup printerGroupFx = PrinterGetter.GetAllFxPrinter();
            List<IPrinter> printers = printerGroup.GetPrinters();
            List<IPrinter> printerfx = printerGroupFx.GetPrinters();
            
            // Removes from the full list each printer that also appears in the Fx group. Contains
            // and Remove use the list's equality for IPrinter, and Remove drops only the first
            // match.
            foreach (IPrinter pri in printerfx)
            {
                if (printers.Contains(pri))
                {
                    printers.Remove(pri);
                }
            }
            // Agents are filtered after the Fx removal, so the result holds printers that are
            // neither Fx nor agents.
            var list = printers.Where(printer=>!printer.GetAgentFlag()).Select(printer => new SelectListItem
            {
                Text = "[" + printer.GetBasicProperty("ModelClass") + "]  (" + printer.GetBasicProperty("IP") + ")",
                Value = printer.GetPrinterID().ToString(CultureInfo.InvariantCulture)
            }).ToList();
            return list;
        }

        public IEnumerable<SelectListItem> GetSelectPrinterAndGroup()
        {
            return GetSelectPrinterAndGroup(false);
        }

        /// <summary>
        /// Builds one combined list in this order: an empty-value entry when getAll is true, then
        /// every group, then every printer (agents included).
        /// </summary>
        public IEnumerable<SelectListItem> GetSelectPrinterAndGroup(bool getAll)
        {
            IPrinterGroup printerGroup = PrinterGetter.GetAllPrinter();
            List<IPrinter> printers = printerGroup.GetPrinters();
            var list0 = printers.Select(printer => new SelectListItem
            {
                Text = "[" + printer.GetBasicProperty("ModelClass") + "]  (" + printer.GetBasicProperty("IP") + ")",
                Value = printer.GetPrinterID().ToString(CultureInfo.InvariantCulture)
            }).ToList();
            
            //group
            List<IPrinterGroup> groupList = PrinterGroupGetter.GetPrinterGroup();
           
            // The "g." prefix lets a posted value be told apart from a printer id. For example,
            // group 3 becomes "g.3" while printer 3 stays "3".
            var selectListItems = groupList.Select(g => new SelectListItem
               {
                   Text = g.GetGroupName(),
                   Value = "g." + g.GetGroupId().ToString(CultureInfo.InvariantCulture)
               }).ToList();

            var cols = new List<SelectListItem>();
            if (getAll)
            {
                // The label is looked up under text key "000517" in the session's language, or
                // with null when no language is stored. This reads HttpContext.Current and its
                // session, so it only works inside a request.
                var returnStr = MvcApplication.GetText(HttpContext.Current.ApplicationInstance.Session["language"] == null ? null :
                    HttpContext.Current.ApplicationInstance.Session["language"].ToString(), "000517");
                // The empty Value means selecting this entry posts no id.
                cols.Add(new SelectListItem
                {
                    Value = "",
                    Text = returnStr
                });
            }

            cols.AddRange(selectListItems);
            cols.AddRange(list0);

            return cols;
        }

        /// <summary>
        /// Save printer info
        /// </summary>
        /// <param name="printerId"></param>
        /// <param name="data"></param>
        public void SavePrinterDictionary(int printerId, Dictionary<string, string> data)
        {
            PrinterPropertySetter.SetPrinterDictionary(printerId, data);
        }

        public void SetPrinterSetting(int printerId, string key, string value)
        {
            PrinterPropertySetter.SetPrinterSetting(printerId, key, value);
        }

        public string GetPrinterSetting(int id, string key)
        {
            // Only the job-account mode gets special handling. Its stored value is XML, and the
            // text of its first node is returned, with "6" as the fallback.
            if (key == "jobaccountmode")
            {
                string cost = PrinterPropertySetter.GetPrinterSetting(id, key);

                // A missing or empty stored value returns the default without parsing.
                if (string.IsNullOrEmpty(cost))
                {
                    return "6";
                }
                XmlDocument xdoc = new XmlDocument();
                // A null XmlResolver stops the parser from fetching external resources, such as
                // DTDs, referenced by the stored text.
                xdoc.XmlResolver = null;
                // LoadXml throws XmlException if the stored text is not well-formed, and nothing
                // here catches it.
                xdoc.LoadXml(cost);
                // Only the first child node is read, so "<mode>2</mode>" gives "2". An element
                // with no text falls back to "6".
                var str= xdoc.FirstChild.InnerText;
                if (!string.IsNullOrEmpty(str))
                {
                    return str;
                }
                else
                {
                    return "6";
                }
            }
            // Every other key is returned exactly as the setter service gives it, with no default.
            return PrinterPropertySetter.GetPrinterSetting(id, key);
        }

        public bool CheckPrinter(string printerID)
        {
            // An empty id checks whether any printer exists at all. Otherwise the id must be an
            // integer string, since Int32.Parse throws on anything else.
            IPrinter printer = !string.IsNullOrEmpty(printerID) ? PrinterGetter.GetPrinter(Int32.Parse(printerID)) : PrinterGetter.GetAllPrinter().GetPrinters().FirstOrDefault();
            if (printer!=null)
            {
                return true;
            }
            return false;
        }

        public Dictionary<string, string> GetPrinterInfoFromPJL(string printerID, List<string> type)
        {
            // printerID stays a string and goes to the getter unparsed, together with the
            // requested PJL types.
            return PrinterPropertyGetter.GetPrinterInfoFromPJL(printerID, type);
        }

        public Dictionary<string,string> GetPrinterProperty(string printerID)
        {
            // Same lookup as CheckPrinter. With an empty id the fallback printer is never used,
            // because the empty case returns early below.
            IPrinter printer = !string.IsNullOrEmpty(printerID) ? PrinterGetter.GetPrinter(Int32.Parse(printerID)) : PrinterGetter.GetAllPrinter().GetPrinters().FirstOrDefault();
            // The stored properties form the base dictionary that the printer attributes are added
            // to.
            Dictionary<string, string> department = PrinterPropertyGetter.GetPrinterProperties(printerID);
            // Three early exits return the stored dictionary unchanged: when there is no id, when
            // no printer is found, or when there are no stored properties (in which case null is
            // returned).
            if (string.IsNullOrEmpty(printerID))
            {
                return department;
            }
            if (printer == null)
            {
                return department;
            }
            if (department == null)
            {
                return department;
            }
            // add the ip
            department.Add("IP", printer.GetProperty("IP").ToString());
            // Dictionary.Add throws ArgumentException if the stored properties already hold any
            // key added here. Unlike IP, each value from here on becomes "" when the printer
            // property is null.
            department.Add("Contact", printer.GetProperty("Contact")==null ? "" : printer.GetProperty("Contact").ToString());

            // A comma follows each group name, so groups A and B give "A,B,", and no groups give
            // "". The id is parsed again here and is known to be non-empty.
            var groups = PrinterGroupGetter.GetPrinterGroupByPrinter(Int32.Parse(printerID));
            string groupStr = "";
            if (groups.Count > 0)
            {
                groupStr = groups.Aggregate(groupStr, (current, group) => current + (group.GetGroupName() + ","));
            }
            //group
            department.Add("Group", groupStr);

            #region Get the method

            // Output keys do not always match the printer property names. Discovery.Name becomes
            // PrinterName, and Config.* and Number.* keys lose their prefix.
            department.Add("Mac", printer.GetProperty("Mac") == null ? "" : printer.GetProperty("Mac").ToString());
            department.Add("ModelClass", printer.GetProperty("ModelClass") == null ? "" : printer.GetProperty("ModelClass").ToString());
            department.Add("PrinterStatus", printer.GetProperty("PrinterStatus") == null ? "" : printer.GetProperty("PrinterStatus").ToString());
            department.Add("PrinterName", printer.GetProperty("Discovery.Name") == null ? "" : printer.GetProperty("Discovery.Name").ToString());

            // add the printer id
            department.Add("PrinterID", printer.GetPrinterID().ToString(CultureInfo.InvariantCulture));

            // add webpassword
            department.Add("WebPassword", printer.GetProperty("WebPassword") == null ? "" : printer.GetProperty("WebPassword").ToString());

            // SNMP settings, including community strings and V3 credentials, are copied under the
            // same key names.
            department.Add("SnmpVersion", printer.GetProperty("SnmpVersion") == null ? "" : printer.GetProperty("SnmpVersion").ToString());
            department.Add("SnmpV3Mode", printer.GetProperty("SnmpV3Mode") == null ? "" : printer.GetProperty("SnmpV3Mode").ToString());
            department.Add("Usage", printer.GetProperty("Usage") == null ? "" : printer.GetProperty("Usage").ToString());
            department.Add("V1Community", printer.GetProperty("V1Community") == null ? "" : printer.GetProperty("V1Community").ToString());
            department.Add("V3Authentication", printer.GetProperty("V3Authentication") == null ? "" : printer.GetProperty("V3Authentication").ToString());
            department.Add("V3Community", printer.GetProperty("V3Community") == null ? "" : printer.GetProperty("V3Community").ToString());
            department.Add("V3Privacy", printer.GetProperty("V3Privacy") == null ? "" : printer.GetProperty("V3Privacy").ToString());
            department.Add("V3UserName", printer.GetProperty("V3UserName") == null ? "" : printer.GetProperty("V3UserName").ToString());
            department.Add("Maker", printer.GetProperty("Config.Maker") == null ? "" : printer.GetProperty("Config.Maker").ToString());
            department.Add("Location", printer.GetProperty("Config.Location") == null ? "" : printer.GetProperty("Config.Location").ToString());
            department.Add("NICVersion", printer.GetProperty("Config.NICVersion") == null ? "" : printer.GetProperty("Config.NICVersion").ToString());
            department.Add("CuVersion", printer.GetProperty("Config.CuVersion") == null ? "" : printer.GetProperty("Config.CuVersion").ToString());
            department.Add("PuVersion", printer.GetProperty("Config.PuVersion") == null ? "" : printer.GetProperty("Config.PuVersion").ToString());
            department.Add("ScannerVersion", printer.GetProperty("Config.ScannerVersion") == null ? "" : printer.GetProperty("Config.ScannerVersion").ToString());
            department.Add("Contacter", printer.GetProperty("Config.Contacter") == null ? "" : printer.GetProperty("Config.Contacter").ToString());
            department.Add("SerialNumber", printer.GetProperty("Number.SerialNumber") == null ? "" : printer.GetProperty("Number.SerialNumber").ToString());
            department.Add("AssetNumber", printer.GetProperty("Number.AssetNumber") == null ? "" : printer.GetProperty("Number.AssetNumber").ToString());
            department.Add("ReadSNMPCommunity", printer.GetProperty("ReadSNMPCommunity") == null ? "" : printer.GetProperty("ReadSNMPCommunity").ToString());
            department.Add("WriteSNMPCommunity", printer.GetProperty("WriteSNMPCommunity") == null ? "" : printer.GetProperty("WriteSNMPCommunity").ToString());
            department.Add("Trap", printer.GetProperty("Trap") == null ? "" : printer.GetProperty("Trap").ToString());
            #endregion
            return department;
        }

        /// <summary>
        /// Get DisabledPrintRoleNameMessage Flag
        /// </summary>
        /// <param name="printerIDList">printerID list</param>
        /// <returns>true: display the message; false: not display the message</returns>
        public bool GetDisabledPrintRoleNameMsgFlag(List<string> printerIDList)
        {
            // The whole decision is left to the property getter, and the list is passed on
            // unchanged.
            return PrinterPropertyGetter.GetDisabledPrintRoleNameMsgFlag(printerIDList);
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// new hides the base Dispose rather than overriding it, so a call through a CommonService
        /// reference runs only the base method. Here the base is disposed first, then the printer
        /// getter and the property setter if they were composed.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();

            if (PrinterGetter != null)
            {
                PrinterGetter.Dispose();
            }

            if (PrinterPropertySetter != null)
            {
                PrinterPropertySetter.Dispose();
            }
        }

        #endregion

        /// <summary>
        /// 保存多个属性（页面提交时用）
        /// </summary>
        /// <param name="printerId"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool TrySavePrinterDictionary(int printerId, Dictionary<string, string> data)
        {
            // Unlike SavePrinterDictionary, this returns the setter's bool result to the caller.
            return PrinterPropertySetter.TrySetPrinterDictionary(printerId, data);
        }
    }
}

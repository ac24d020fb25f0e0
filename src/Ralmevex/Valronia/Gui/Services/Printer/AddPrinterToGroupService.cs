/*
 * Builds checkbox tables for choosing a printer group's members and reduces a set of printers to
 * one API-mode label. Printer and group lookups go through two MEF-imported interfaces, which
 * Dispose releases after the base class. Selections arrive as '$'-separated printer IDs; each
 * table method gathers printers and selected IDs and passes them with the fixed column list to
 * CheckBoxDataTable, rendered by ToString with the type argument.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Gui.Services.Interface;

namespace Ralmevex.Valronia.Gui.Services.Printer
{
    public class AddPrinterToGroupService : CommonService, IAddPrinterToGroupService, IDisposable
    {
        /// <summary>
        /// Column keys given unchanged to each CheckBoxDataTable this class builds.
        /// </summary>
        private static readonly string[] columns = new string[] { "CheckBox", "PrinterId", "IP", "Mac", "ModelClass", "Discovery.Name", "OpenAPIMode" };

        #region Import / Export

        /// <summary>
        /// プリンタ情報を取得するインターフェースを取得、または、設定します。
        /// </summary>
        [Import]
        public IGetPrinter PrinterGetter { get; set; }

        /// <summary>
        /// プリンターグループ情報を取得するインターフェースを取得、または設定します。
        /// </summary>
        [Import]
        public IGetPrinterGroup PrinterGroupGetter { get; set; }

        #endregion

        /// <summary>
        /// Declared new, not override: it runs when called on this type or through IDisposable,
        /// which the class lists again, but a call through a CommonService reference runs only the
        /// base method.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();
            if (PrinterGetter != null)
            {
                PrinterGetter.Dispose();
            }
            if (PrinterGroupGetter != null)
            {
                PrinterGroupGetter.Dispose();
            }
        }

        /// <summary>
        /// Split keeps empty entries, so an empty string selects one empty ID, and a null string
        /// throws.
        /// </summary>
        public string GetAllPrinterResult(string subPrintersSelectResult, string Type)
        {
            List<IPrinter> printers = PrinterGetter.GetAllPrinter().GetPrinters();
            List<string> selected = subPrintersSelectResult.Split('$').ToList();
            return new CheckBoxDataTable(printers, columns, selected).ToString(Type);
        }

        /// <summary>
        /// A missing group ID returns an empty string without querying PrinterGroupGetter.
        /// </summary>
        public string GetGroupName(int? groupid)
        {
            if (!groupid.HasValue)
            {
                return string.Empty;
            }
            return PrinterGroupGetter.GetPrinterGroup(groupid.Value).GetGroupName();
        }

        /// <summary>
        /// Skips non-numeric IDs and printers the lookup returns null for, then folds each mode
        /// into result: STANDARD returns at once, AGENT counts only while result is empty, and
        /// LEGACY meeting NOTSUPPORT in either order returns MIX. Example: modes LEGACY then empty
        /// give MIX; AGENT then LEGACY give LEGACY; no usable IDs give an empty string.
        /// </summary>
        public string GetPrintersMode(string printesStr)
        {
            string result = string.Empty;
            List<string> list = printesStr.Split('$').ToList();

            PrinterGetter.GetAllPrinter().GetPrinters();

            foreach (string printer in list)
            {
                int id = 0;
                if (!Int32.TryParse(printer, out id))
                {
                    continue;
                }

                IPrinter printerInfo = new EditPrinterInfoService().GetPrinter(id);

                if (null == printerInfo)
                {
                    continue;
                }

                string str = PrinterEx.GetOpenAPIMode(printerInfo);
                // A missing mode counts as NOTSUPPORT; the null then falls to the default case,
                // which sets the same value again.
                if (string.IsNullOrEmpty(str))
                {
                    if (result == "LEGACY")
                    {
                        return "MIX";
                    }
                    result = "NOTSUPPORT";
                }
                switch (str)
                {
                    // Never overrides an earlier mode, so AGENT is the result only if every
                    // counted printer reported it.
                    case "AGENT":
                        if (!string.IsNullOrEmpty(result))
                        {
                            continue;
                        }

                        result = "AGENT";
                        continue;
                    case "ERRSNMP_NOTSUPPORT":
                        if (result == "LEGACY")
                        {
                            return "MIX";
                        }

                        result = "NOTSUPPORT";
                        continue;
                    case "LEGACY":
                        if (result == "NOTSUPPORT")
                        {
                            return "MIX";
                        }

                        result = "LEGACY";
                        continue;
                    case "STANDARD":
                        return "STANDARD";
                    default:
                        if (result == "LEGACY")
                        {
                            return "MIX";
                        }
                        result = "NOTSUPPORT";
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Lists the printers GetAllUnGroupedPrinter returns for this ID and, when an ID is given,
        /// pre-checks the group's current members, formatted with the invariant culture.
        /// </summary>
        public string GetAllPrinterResult(int? groupid, string type)
        {
            List<IPrinter> printers = PrinterGetter.GetAllUnGroupedPrinter(groupid);
            List<string> selected = new List<string>();
            if (groupid.HasValue)
            {
                selected.AddRange(PrinterGroupGetter.GetPrinterGroup(groupid.Value).GetPrinters()
                    .Select(printer => printer.GetPrinterID().ToString(CultureInfo.InvariantCulture)));
            }
            return new CheckBoxDataTable(printers, columns, selected).ToString(type);
        }

        /// <summary>
        /// Group members are added only when the selection is empty, giving one empty entry plus
        /// the members; a non-empty selection is used alone, and a null one throws at Split first.
        /// </summary>
        public string GetAllPrinterResult(int? groupid, string type, string subPrintersSelectResult)
        {
            List<IPrinter> printers = PrinterGetter.GetAllUnGroupedPrinter(groupid);
            List<string> selected = subPrintersSelectResult.Split('$').ToList();
            if (groupid.HasValue && string.IsNullOrEmpty(subPrintersSelectResult))
            {
                selected.AddRange(PrinterGroupGetter.GetPrinterGroup(groupid.Value).GetPrinters()
                    .Select(printer => printer.GetPrinterID().ToString(CultureInfo.InvariantCulture)));
            }
            return new CheckBoxDataTable(printers, columns, selected).ToString(type);
        }
    }
}

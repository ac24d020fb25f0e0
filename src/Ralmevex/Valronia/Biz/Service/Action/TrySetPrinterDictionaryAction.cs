/*
 * Applies a set of property values to one printer and saves the sections it touched. Keys are set
 * in dictionary order until SetProperty fails. The text before the first dot of each dotted key
 * names a section, and "Basic" is always saved as well. The result is false when any set failed
 * and true otherwise.
 */
using System;
using System.Collections.Generic;

using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Setting;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class TrySetPrinterDictionaryAction : Action
    {
        private readonly int _printerId;
        private readonly Dictionary<string, string> _data;

        public TrySetPrinterDictionaryAction(int printerId, Dictionary<string, string> data)
        {
            this._printerId = printerId;
            this._data = data;
        }

        public override void DoExecute(Action act)
        {
            IPrinterComponent component = PrinterFactory.GetInstance().GetComponent();
            IPrinter printer = component.GetPrinter(this._printerId);
            // For an unknown printer the method returns without calling SetResult.
            if (printer == null)
                return;
            var sections = new List<string>();
            bool res = true;
            foreach (var kvp in this._data)
            {
                var val = kvp.Value;
                if (string.IsNullOrEmpty(kvp.Value))
                {
                    val = "";
                }
                var r = printer.SetProperty(kvp.Key, val);
                if (!r)
                {
                    res = false;
                    // Setting stops at the first failure, but the sections already collected, plus
                    // Basic, are still saved.
                    break;
                }
                var strs = kvp.Key.Split('.');
                if (strs.Length > 1 && !sections.Contains(strs[0]))
                {
                    sections.Add(strs[0]);
                }
            }
            sections.Add("Basic");
            foreach (var section in sections)
            {
                printer.Save(section);
            }
            act.SetResult(res);
        }
    }
}

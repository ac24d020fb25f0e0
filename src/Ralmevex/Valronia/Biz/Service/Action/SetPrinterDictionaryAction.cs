/*
 * Applies a set of property values to one printer and saves each section they touch. Every key is
 * written with SetProperty. A key with a dot names its section by the part before the first dot.
 * The Basic section is always saved last, after which the printer is set as the result.
 */
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Models;
using System;
using System.Collections.Generic;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class SetPrinterDictionaryAction : Action
    {
        private readonly int printerId;
        private readonly Dictionary<string, string> data;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="printerId"></param>
        /// <param name="data"></param>
        public SetPrinterDictionaryAction(int printerId, Dictionary<string, string> data)
        {
            this.printerId = printerId;
            this.data = data;
        }

        /// <summary>
        /// execute Action
        /// </summary>
        /// <param name="act"></param>
        public override void DoExecute(Action act)
        {
            IPrinterComponent component = PrinterFactory.GetInstance().GetComponent();
            IPrinter printer = component.GetPrinter(printerId);
            // An unknown printer ID ends the action without setting any result.
            if (printer == null)
            {
                return;
            }

            List<string> sectionList = new List<string>();
            foreach (KeyValuePair<string, string> item in data)
            {
                printer.SetProperty(item.Key, item.Value);

                string[] temp = item.Key.Split('.');
                // Example: keys Discovery.Name, Discovery.Port and IP give the section list
                // Discovery, and Basic is then appended.
                if (temp.Length > 1 && !sectionList.Contains(temp[0]))
                {
                    sectionList.Add(temp[0]);
                }
            }

            sectionList.Add("Basic");
            foreach (string section in sectionList)
            {
                printer.Save(section);
            }
            
            act.SetResult(printer);
        }
    }
}

/*
 * Looks up one named capability or setting of a printer and stores it as the action's string
 * result. The constructor fixes the printer id and the property key. DoExecute fetches the printer
 * from the printer component, then picks the answer by matching the key.
 */
namespace Ralmevex.Valronia.Biz.Service.Action
{
    using System;
    using Ralmevex.Valronia.Biz.Common.Printer;

    public class GetPrinterPropertyAction : global::Ralmevex.Valronia.Biz.Service.Action.Action
    {
        /// <summary>
        /// Sentinel meaning no usable printer id was given. DoExecute then answers with an empty
        /// string without touching the printer component.
        /// </summary>
        private const int ERRORPRINTERID = -1;
        private readonly int printerID = ERRORPRINTERID;
        private readonly string key = string.Empty;

        public GetPrinterPropertyAction(string printerId, string key)
        {
            // Both values are needed. If either is null or empty, the id stays at the sentinel and
            // the key stays empty. A non-numeric id makes int.Parse throw FormatException here.
            if (!string.IsNullOrEmpty(printerId) && !string.IsNullOrEmpty(key))
            {
                this.printerID = int.Parse(printerId);
                this.key = key;
            }
        }

        public GetPrinterPropertyAction()
        {
        }

        public override void DoExecute(global::Ralmevex.Valronia.Biz.Service.Action.Action act)
        {
            if (this.printerID == ERRORPRINTERID)
            {
                act.SetResult(string.Empty);
                return;
            }

            IPrinterComponent printerComponent = PrinterFactory.GetInstance().GetComponent();
            IPrinter printer = printerComponent.GetPrinter(this.printerID);
            // Computed once because the IsPrinterControl, IsPrinterPolicy and IsFxPrinter cases
            // all use it.
            bool isFxPrinter = PrinterEx.IsFxPrinter(printer);
            switch (this.key)
            {
                case "IsCapm":
                    // bool.ToString yields "True" or "False" with a capital letter. The
                    // IsPrinterControl and IsPrinterPolicy cases return lowercase "true" or
                    // "false", so callers comparing text must allow for both forms.
                    act.SetResult(PrinterEx.IsCapm(printer).ToString());
                    break;
                case "IsPanel":
                    act.SetResult(PrinterEx.IsPanel(printer).ToString());
                    break;
                case "IsLogFull":
                    act.SetResult(PrinterEx.IsLogFull(printer).ToString());
                    break;
                case "IsJava":
                    act.SetResult(PrinterEx.IsJava(printer).ToString());
                    break;
                case "IsUserAuth":
                    act.SetResult(PrinterEx.IsUserAuth(printer).ToString());
                    break;
                case "IsPrinterControl":
                    if (!isFxPrinter && PrinterEx.IsPrinterControl(printer))
                    {
                        act.SetResult("true");
                    }
                    else
                    {
                        act.SetResult("false");
                    }

                    break;
                case "IsPrinterPolicy":
                    string OpenAPIMode = PrinterEx.GetOpenAPIMode(printer);
                    // Any mode other than the exact text "STANDARD", including null, counts as a
                    // policy mode for a printer that is not an Fx printer.
                    if (!isFxPrinter && OpenAPIMode != "STANDARD")
                    {
                        act.SetResult("true");
                    }
                    else
                    {
                        act.SetResult("false");
                    }

                    break;
                case "OpenAPIMode":
                    act.SetResult(PrinterEx.GetOpenAPIMode(printer));
                    break;
                case "IsFxPrinter":
                    act.SetResult(isFxPrinter.ToString());
                    break;
                case "IsOpenAPIJobLog":
                    act.SetResult(PrinterEx.IsOpenAPIJobLog(printer).ToString());
                    break;
                default:
                    // An unrecognised key gives an empty string, the same as the missing-id case.
                    act.SetResult(string.Empty);
                    break;
            }
        }
    }
}

/*
 * Builds a string-to-string map of printer capability flags for one printer id and stores it as
 * the action's result. A missing id gives an empty map, and an unknown printer leaves the result
 * unset. The map takes one of two shapes, chosen by whether the printer reports a KakinVersion1
 * value.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class GetPrinterPropertiesAction : Action {

        private const int ErrorPrinterId = -1;
        /// <summary>
        /// -1 means no id was given, so a printerId of "-1" is handled the same as a missing one; a
        /// non-numeric string makes int.Parse throw in the constructor.
        /// </summary>
        private readonly int _printerId = ErrorPrinterId;
        public GetPrinterPropertiesAction(string printerId) 
        {
            if (!string.IsNullOrEmpty(printerId)) 
            {
                this._printerId = int.Parse(printerId);
            }
        }

        public override void DoExecute(Action act) 
        {
            if (_printerId == ErrorPrinterId) 
            {
                act.SetResult(new Dictionary<string, string>());
                return;
            }
            IPrinterComponent prinComp = PrinterFactory.GetInstance().GetComponent();
            IPrinter printer = prinComp.GetPrinter(_printerId);
            // When GetPrinter returns null, SetResult is never called, so the caller's result
            // keeps whatever it held before.
            if (printer != null)
            {
                string kakinVersion;
                string disabledPrintRoleName = string.Empty;
                string openAPIMode = PrinterEx.GetOpenAPIMode(printer);
                // The latest kakin version is preferred; KakinVersion1 is used when it is empty or
                // when reading it throws.
                try
                {
                    kakinVersion = PrinterEx.GetLatestKakinVersion(printer);
                    if (string.IsNullOrEmpty(kakinVersion)) 
                    {
                        kakinVersion = PrinterEx.GetKakinVersion1(printer);
                    }
                }
                catch
                {
                    kakinVersion = PrinterEx.GetKakinVersion1(printer);
                }

                disabledPrintRoleName = PrinterEx.GetPrinterSetting(printer, "DisabledPrintRoleName");
                bool isFxPrinter = PrinterEx.IsFxPrinter(printer);
                Dictionary<string, string> res;
                // The branch tests KakinVersion1 directly, not the kakinVersion chosen above, so a
                // printer with only a latest version still falls to the default map.
                if (!string.IsNullOrEmpty(PrinterEx.GetKakinVersion1(printer)))
                {
                    // Boolean values joined with "" become "True"/"False", while the literal
                    // entries below are lower-case "true"/"false".
                    res = new Dictionary<string, string>() {
                        { "IsCapm", PrinterEx.IsCapm(printer) + "" }, 
                        { "IsPanel", PrinterEx.IsPanel(printer) + "" }, 
                        { "IsLogFull", PrinterEx.IsLogFull(printer) + "" }, 
                        { "IsJava", PrinterEx.IsJava(printer) + "" }, 
                        { "IsUserAuth", PrinterEx.IsUserAuth(printer) + "" }, 
                        { "OpenAPIMode", openAPIMode }, 
                        { "KakinVersion", kakinVersion },
                        { "DisabledPrintRoleName", disabledPrintRoleName },
                        { "IsFxPrinter", isFxPrinter.ToString() },
                        { "IsVelrotroKakinLogSuport", PrinterEx.IsVelrotroKakinLogSuport(printer) + "" }
                    };
                    // IsPrinterPolicy is "true" only for a non-Fx printer whose OpenAPI mode is
                    // not "STANDARD"; an Fx printer always gets "false".
                    if (!isFxPrinter && openAPIMode != "STANDARD")
                    {
                        res.Add("IsPrinterPolicy", "true");
                    }else
                    {
                        res.Add("IsPrinterPolicy", "false");
                    }
                    if (!isFxPrinter && PrinterEx.IsPrinterControl(printer))
                    {
                        res.Add("IsPrinterControl", "true");
                    }else
                    {
                        res.Add("IsPrinterControl", "false");
                    }
                }
                else 
                {
                    // The fallback map reports every capability as "false" except IsPrinterPolicy.
                    // It adds IsOpenAPIJobLog and leaves out IsFxPrinter and
                    // IsVelrotroKakinLogSuport, so the key set differs from the other branch.
                    res = new Dictionary<string, string>() {
                        { "IsCapm", "false" }, 
                        { "IsPanel", "false" }, 
                        { "IsLogFull", "false" }, 
                        { "IsJava", "false" }, 
                        { "IsUserAuth", "false" }, 
                        { "IsPrinterControl", "false" }, 
                        { "IsPrinterPolicy", "true" }, 
                        { "OpenAPIMode", openAPIMode }, 
                        { "KakinVersion", kakinVersion },
                        { "DisabledPrintRoleName", disabledPrintRoleName }, 
                        { "IsOpenAPIJobLog", "false" }
                    };
                }
                act.SetResult(res);
            }
        }
    }
}

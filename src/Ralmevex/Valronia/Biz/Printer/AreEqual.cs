/*
 * Printer-type condition that holds when its first two variables resolve to equal, non-null
 * strings.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.ComApi;

namespace Ralmevex.Valronia.Biz.Printer
{
    public class AreEqual : PrinterTypeOperation
    {
        public AreEqual(params string[] values)
            : base(values)
        {
            // The base constructor has already run with the values, and fewer than two then
            // throws; values beyond the second are accepted but not read here.
            if (values.Length < 2)
            {
                throw new GaiaException("values' number error", GaiaError.CMN_SYSTEM_ERROR);
            }
        }
        public override bool Execute(Dictionary<PrinterTypeProperty, object> param)
        {
            if (param == null)
            {
                throw new GaiaException("param is empty", GaiaError.CMN_UNKNOWN_ERROR);
            }
            // VariableUtil resolves each variable against param; if both resolve to "A4", the
            // result is true.
            string leftStr = VariableUtil.GetInstance().GetVariableValue(param, base.Variables[0]);
            string rightStr = VariableUtil.GetInstance().GetVariableValue(param, base.Variables[1]);
            // A variable that resolves to null makes the result false, even when both are null.
            if (leftStr == null || rightStr == null)
            {
                return false;
            }
            return leftStr == rightStr;
        }
    }
}

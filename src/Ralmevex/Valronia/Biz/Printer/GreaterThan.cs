/*
 * Condition that is true when the first of two variables, resolved from the parameter map, is
 * numerically greater than the second.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Printer
{
    public class GreaterThan : PrinterTypeOperation
    {
        public GreaterThan(params string[] values)
            : base(values)
        {
            // Execute reads Variables[0] and Variables[1], so fewer than two values is rejected
            // here.
            if (values.Length < 2)
            {
                throw new GaiaException("values' number error", GaiaError.GaiaLogic, GaiaLevel.Normal);
            }
        }

        public override bool Execute(Dictionary<PrinterTypeProperty, object> param)
        {
            if (param == null)
            {
                throw new GaiaException("param is empty", GaiaError.GaiaArg, GaiaLevel.Normal);
            }

            string firstValue = VariableUtil.GetInstance().GetVariableValue(param, Variables[0]);
            string secondValue = VariableUtil.GetInstance().GetVariableValue(param, Variables[1]);
            // An unresolved variable makes the comparison false rather than an error.
            if (firstValue == null || secondValue == null)
            {
                return false;
            }
            try
            {
                // Both strings are parsed with the current culture; for example, "3.5" and "2"
                // give true, and a non-numeric string becomes a GaiaValue warning.
                return Convert.ToDouble(firstValue) > Convert.ToDouble(secondValue);
            }
            catch
            {
                throw new GaiaException("Value type error", GaiaError.GaiaValue, GaiaLevel.Warn);
            }
        }
    }
}

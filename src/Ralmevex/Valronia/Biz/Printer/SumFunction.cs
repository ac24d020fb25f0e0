/*
 * Printer function that adds the numeric values of its variables, each resolved from param through
 * VariableUtil, and returns the total as a string.
 */
namespace Ralmevex.Valronia.Biz.Printer
{
    using System;
    using System.Collections.Generic;
    using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Log;

    public class SumFunction : PrinterFunction
    {
        public SumFunction(params string[] values)
            : base(values)
        {
        }

        /// <summary>
        /// Execute the function
        /// </summary>
        /// <param name="param">param</param>
        /// <returns>excute result</returns>
        public override string Execute(Dictionary<PrinterTypeProperty, object> param)
        {
            if (this.Variables.Length == 0)
            {
                throw new GaiaException("variables is empty", GaiaError.INVALID_REQUEST, GaiaLevel.ERROR);
            }

            if (param == null)
            {
                throw new GaiaException("param is empty", GaiaError.INVALID_REQUEST, GaiaLevel.ERROR);
            }

            try
            {
                double sumValue = 0.0;
                for (int i = 0; i < this.Variables.Length; i++)
                {
                    string variableValue = VariableUtil.GetInstance().GetVariableValue(param, this.Variables[i]);
                    double value;
                    // Only positive numbers count; zero, negative and unparsable values are
                    // skipped. Example: "3", "-1", "x", "4.5" gives 7.5, and if nothing counts the
                    // result is "0".
                    if (double.TryParse(variableValue, out value) && value > 0.0)
                    {
                        sumValue += value;
                    }
                }

                // Convert.ToString(double) formats with the current culture.
                return Convert.ToString(sumValue);
            }
            catch
            {
                // Only failures inside the try become this WARN; the empty-input checks above keep
                // their ERROR level.
                throw new GaiaException("Get sumvalue error", GaiaError.UNKNOWN, GaiaLevel.WARN);
            }
        }
    }
}

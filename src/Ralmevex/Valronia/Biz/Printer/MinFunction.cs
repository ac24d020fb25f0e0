/*
 * Printer function that returns the smallest numeric value among its variables, each resolved from
 * param through VariableUtil. Values that do not parse as a double are skipped. If none parse, the
 * result is "0".
 */
namespace Ralmevex.Valronia.Biz.Printer
{
    using System;
    using System.Collections.Generic;
    using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Log;

    public class MinFunction : PrinterFunction
    {
        public MinFunction(params string[] values)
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
                double minValue = 0.0;
                bool minValueIsSet = false;
                for (int i = 0; i < this.Variables.Length; i++)
                {
                    string variableValue = VariableUtil.GetInstance().GetVariableValue(param, this.Variables[i]);
                    double value;
                    // The first parsed value seeds the minimum, so negative values work: "5",
                    // "abc", "-2" gives -2.
                    if (double.TryParse(variableValue, out value))
                    {
                        if (!minValueIsSet)
                        {
                            minValue = value;
                            minValueIsSet = true;
                            continue;
                        }

                        if (minValue > value)
                        {
                            minValue = value;
                        }
                    }
                }

                // Convert.ToString(double) formats with the current culture.
                return Convert.ToString(minValue);
            }
            catch
            {
                // Wraps any failure inside the loop, including ones from VariableUtil, as a WARN;
                // the two argument checks above sit outside the try and keep their ERROR level.
                throw new GaiaException("Get minvalue error", GaiaError.UNKNOWN, GaiaLevel.WARN);
            }
        }
    }
}

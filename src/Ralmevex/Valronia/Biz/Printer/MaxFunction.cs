/*
 * Returns, as text, the largest numeric value among the function's variables, with each variable
 * resolved through VariableUtil against the given property values.
 */
using System;
using System.Collections.Generic;

using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Printer
{
    public class MaxFunction : PrinterFunction
    {
        public MaxFunction(params string[] values)
            : base(values)
        {
        }

        public override string Execute(Dictionary<PrinterTypeProperty, object> param)
        {
            if (Variables.Length == 0)
            {
                throw new GaiaException("variables is empty",
                  GaiaError.ERR_FILE_READWRITE,
                  GaiaLevel.LEVEL_CRITICAL);
            }

            if (param == null)
            {
                throw new GaiaException("param is empty",
                  GaiaError.ERR_FILE_READWRITE,
                  GaiaLevel.LEVEL_CRITICAL);
            }

            try
            {
                string max = VariableUtil.GetInstance().GetVariableValue(param, Variables[0]);
                // Starting at index 0 compares the first variable with itself, which changes
                // nothing. Each value is resolved once to compare it and again to store it if it
                // is larger. The comparison is numeric but the resolved text is returned, so "10"
                // and "9.5" give "10".
                for (int i = 0; i < Variables.Length; i++)
                {
                    if (Convert.ToDouble(max) < Convert.ToDouble(VariableUtil.GetInstance().GetVariableValue(param, Variables[i])))
                    {
                        max = VariableUtil.GetInstance().GetVariableValue(param, Variables[i]);
                    }
                }

                return max;
            }
            catch
            {
                throw new GaiaException("Get maxvalue error",
                  GaiaError.ERR_INIT_FAILED,
                  GaiaLevel.LEVEL_HIGH);
            }

        }
    }
}

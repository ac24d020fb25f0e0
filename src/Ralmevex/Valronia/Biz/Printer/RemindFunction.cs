/*
 * Printer function that turns two variables, a current value and a maximum, into a remaining
 * percentage string. An unparsable value returns empty text, and a zero maximum returns "0".
 */
namespace Ralmevex.Valronia.Biz.Printer
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Log;

    public class RemindFunction : PrinterFunction
    {
        public RemindFunction(string[] varialbes)
            : base(varialbes)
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
                //sample: (max - value) / max * 100
                string strResult = VariableUtil.GetInstance().GetVariableValue(param, this.Variables[0]);
                double value = 0.0;
                if (!double.TryParse(strResult, out value))
                {
                    return string.Empty;
                }

                // Needs a second variable; with only one, the index fails and is rethrown below as
                // "Get maxvalue error".
                string strMaxValue = VariableUtil.GetInstance().GetVariableValue(param, this.Variables[1]);
                double dMaxValue = 0.0;
                if (!double.TryParse(strMaxValue, out dMaxValue))
                {
                    return string.Empty;
                }

                if (dMaxValue != 0.0)
                {
                    // Convert.ToInt32 rounds half to even, and the result is not clamped. Example:
                    // 250 of 1000 gives "75", while 1200 of 1000 gives "-20".
                    return Convert.ToInt32((dMaxValue - value) / dMaxValue * 100).ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    return "0";
                }
            }
            catch
            {
                throw new GaiaException("Get maxvalue error", GaiaError.UNKNOWN, GaiaLevel.WARN);
            }
        }
    }
}

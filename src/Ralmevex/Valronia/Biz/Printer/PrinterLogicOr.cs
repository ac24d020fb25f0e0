/*
 * Combines child operations with logical OR: it returns true when any operation in Oprations
 * succeeds, stopping at the first success.
 */
using System.Collections.Generic;
using System.Linq;

namespace Ralmevex.Valronia.Biz.Printer   
{
    public class PrinterLogicOr : PrinterTypeLogic
    {
        public override bool Execute(Dictionary<PrinterTypeProperty, object> propertyValues)
        {

            return Oprations.Any(
                opration => opration.Execute(propertyValues));
        }
    }
}

namespace Ralmevex.Valronia.Biz.Printer
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Logic and class.
    /// </summary>
    public class PrinterLogicAnd : PrinterTypeLogic
    {
        /// <summary>
        /// Execute by printer property values
        /// </summary>
        /// <param name="propertyValues">printer property values</param>
        /// <returns>the execution result.</returns>
        public override bool Execute(Dictionary<PrinterTypeProperty, object> propertyValues)
        {
            // Every operation must pass; evaluation stops at the first false, and an empty
            // Oprations list yields true.
            return Oprations.All(opration => opration.Execute(propertyValues));
        }
    }
}

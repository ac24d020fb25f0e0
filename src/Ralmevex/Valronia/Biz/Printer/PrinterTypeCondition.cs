/*
 * Wraps a PrinterTypeLogic and evaluates it against a property map; Clone builds a new condition
 * from this one's logic field.
 */
namespace Ralmevex.Valronia.Biz.Printer
{
    using System.Collections.Generic;

    public class PrinterTypeCondition
    {
        private readonly PrinterTypeLogic logic;

        public PrinterTypeCondition(PrinterTypeLogic logic)
        {
            this.logic = logic;
        }

        public bool Execute(Dictionary<PrinterTypeProperty, object> param)
        {
            return this.logic.Execute(param);
        }

        public PrinterTypeCondition Clone()
        {
            return new PrinterTypeCondition(this.logic);
        }
    }
}

/*
 * Base for one comparison in a condition: each subclass evaluates Execute against a map of
 * property values, using the operands held in Variables.
 */
using System.Collections.Generic;

namespace Ralmevex.Valronia.Biz.Printer
{
    /// <summary>
    /// 条件中的比较操作（AreEqual, GreaterThan, LessThan）
    /// </summary>
    public abstract class PrinterTypeOperation
    {
        protected PrinterTypeOperation(params string[] values)
        {
            // Passing null explicitly yields an empty array, so Variables is never null.
            this.Variables = values ?? new string[0];
        }

        /// <summary>
        /// 操作数（"$name"、函数或固定值）
        /// </summary>
        public string[] Variables { get; private set; }

        public abstract bool Execute(Dictionary<PrinterTypeProperty, object> param);
    }
}

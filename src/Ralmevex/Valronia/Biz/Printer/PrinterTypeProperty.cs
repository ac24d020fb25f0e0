using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.ComApi;

namespace Ralmevex.Valronia.Biz.Printer
{
    /// <summary>
    /// 元数据中的一个属性（Property或Variable节点）
    /// </summary>
    public class PrinterTypeProperty
    {
        public PrinterTypeProperty(string name)
        {
            this.Name = name;
        }

        /// <summary>
        /// 属性名称
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// 属性的条件名称
        /// </summary>
        public string Condition { get; set; }

        /// <summary>
        /// 取值用的MIB命令
        /// </summary>
        public MibInfo CommandForMIB { get; set; }

        /// <summary>
        /// 取值用的PJL命令
        /// </summary>
        public PJLinfo CommandForPJL { get; set; }

        /// <summary>
        /// 计算属性值的函数
        /// </summary>
        public PrinterFunction PrinterFunction { get; set; }

        /// <summary>
        /// 取得属性值：有函数时为函数的结果，否则为取得的值。
        /// The dictionary is keyed by reference, so only this very instance matches.
        /// </summary>
        public object GetValue(Dictionary<PrinterTypeProperty, object> values)
        {
            if (this.PrinterFunction != null)
            {
                return this.PrinterFunction.Execute(values);
            }

            object value;
            return values != null && values.TryGetValue(this, out value) ? value : null;
        }

        /// <summary>
        /// 复制
        /// </summary>
        public PrinterTypeProperty Clone()
        {
            return new PrinterTypeProperty(this.Name)
            {
                Condition = this.Condition,
                CommandForMIB = this.CommandForMIB == null ? null : (MibInfo)this.CommandForMIB.Clone(),
                CommandForPJL = this.CommandForPJL,
                PrinterFunction = this.PrinterFunction
            };
        }
    }
}

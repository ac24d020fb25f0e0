/*
 * Resolves a token to text for printer expressions. A token starting with "$" is looked up by
 * property name in the given values, a function token is parsed and run against the same values,
 * and any other token is returned unchanged. GetInstance hands out one shared instance.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System.Linq;

namespace Ralmevex.Valronia.Biz.Printer
{
    public class VariableUtil
    {
        private static volatile object mainLock = new object();

        private static volatile VariableUtil instance;

        /// <summary>
        /// Get_Instance
        /// </summary>
        /// <returns>VariableUtil</returns>
        public static VariableUtil GetInstance()
        {
            if (instance == null)
            {
                lock (mainLock)
                {
                    if (instance == null)
                    {
                        instance = new VariableUtil();
                    }
                }
            }

            return instance;
        }

        /// <summary>
        /// GetVariableValue
        /// </summary>
        /// <param name="printerTypePropertys">printerTypePropertys</param>
        /// <param name="variableName">variableName</param>
        /// <returns>strBack</returns>
        public string GetVariableValue(Dictionary<PrinterTypeProperty, object> printerTypePropertys, string variableName)
        {
            // 变量
            if (variableName.StartsWith("$") == true)
            {
                // Every "$" is removed, not only the first, so "$a$b" looks for a property named
                // "ab", and the first key with that name wins.
                PrinterTypeProperty findResult = printerTypePropertys.Keys.FirstOrDefault(p => p.Name == System.Text.RegularExpressions.Regex.Replace(variableName, "[$]", string.Empty));
                if (findResult != null)
                {
                    // A matching key whose value is null makes ToString throw
                    // NullReferenceException.
                    return printerTypePropertys[findResult].ToString();
                }
                else
                {
                    return null;
                }
            }
            // 函数
            else if (PrinterFunction.IsFunction(variableName) == true)
            {
                // A function can resolve its own arguments back through this method, as
                // MaxFunction does for each variable, so "$" names work inside functions.
                return  PrinterFunction.ParserFunction(variableName).Execute(printerTypePropertys);
            }            
            // 固定值
            else
            {
                return variableName;
            }
        }
    }
}

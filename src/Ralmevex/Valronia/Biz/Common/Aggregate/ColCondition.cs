/*
 * Parses one comparison such as "@state eq 1" into a column name, an operator and a constant, then
 * tests a DataRow against it by comparing the text of that column.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;

namespace Ralmevex.Valronia.Biz.Common.Aggregate

{
    public class ColCondition
    {
        private readonly string paraValue;

        private readonly string op;

        private readonly string constValue;

        /// <summary>   
        /// 构造函数
        /// </summary>   
        /// <param name = "value" > The value.</param>   
        public ColCondition(string value)
        {
            try
            {
                // Either operand order works, so "1 eq @state" also gives column state and
                // constant 1; fewer than three tokens or a null value land in the catch.
                var match = value.Split(' ');
                //变量值赋值和符号赋值
                if (match[0].Contains("@"))
                {
                    paraValue = Regex.Replace(match[0], "[@]", string.Empty);
                    constValue = match[2];
                }
                else
                {
                    paraValue = Regex.Replace(match[2], "[@]", string.Empty);
                    constValue = match[0];
                }
                op = match[1];
            }
            catch (Exception)
            {
                paraValue = string.Empty;

                op = string.Empty;

                constValue = string.Empty;
            }
        }

        /// <summary>   
        /// 运行
        /// </summary>   
        /// <param name = "dataRow" > The data row.</param>   
        /// <returns> </returns>   
        public bool Run(DataRow dataRow)
        {
            object value;
            try
            {
                // A missing column, including the empty name left by a failed parse, throws, and
                // the condition then yields false.
                value = dataRow[paraValue].ToString();
                switch (op)
                {
                    case "eq":
                        return value.Equals(constValue);
                    case "not":
                        // "not null" in any casing tests that the cell text is non-empty;
                        // otherwise "not" is plain string inequality.
                        if (constValue.ToLowerInvariant().Equals("null"))
                        {
                            return !string.IsNullOrEmpty(value.ToString());
                        }
                        return !value.Equals(constValue);
                }
                // Operators other than eq and not let every row pass.
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}

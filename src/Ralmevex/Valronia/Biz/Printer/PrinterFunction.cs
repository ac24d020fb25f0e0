/*
 * Parses metadata function expressions such as Max(...), Min(...), Sum(...) or Remind(...) into
 * function objects that evaluate against printer parameters. ParserFunction matches the name and
 * the outer parentheses with one regex, splits the inside into arguments, and builds the subclass
 * for that name; each subclass implements Execute.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Ralmevex.Valronia.Biz.Printer
{
    /// <summary>
    /// 元数据中的函数（Max, Min, Sum, Remind），例："Max($a,$b)"
    /// </summary>
    public abstract class PrinterFunction
    {
        /// <summary>
        /// Group 1 is the function name and group 2 everything between the first '(' after it and
        /// the last ')'; Singleline lets the body span lines, and names are case-sensitive.
        /// </summary>
        private static readonly Regex FunctionRegex = new Regex(@"^\s*(Max|Min|Sum|Remind)\s*\((.*)\)\s*$", RegexOptions.Singleline);

        protected PrinterFunction(params string[] values)
        {
            // A null array becomes an empty one, so Variables is never null.
            this.Variables = values ?? new string[0];
        }

        /// <summary>
        /// 函数的参数
        /// </summary>
        public string[] Variables { get; private set; }

        public abstract string Execute(Dictionary<PrinterTypeProperty, object> param);

        /// <summary>
        /// 是否为支持的函数
        /// </summary>
        public static bool IsFunction(string value)
        {
            return value != null && FunctionRegex.IsMatch(value);
        }

        /// <summary>
        /// 解析函数字符串。Arguments are split at top-level commas, so a nested call such as
        /// "Remind($a,Max($b,$c))" keeps its own commas.
        /// </summary>
        public static PrinterFunction ParserFunction(string value)
        {
            // Null or non-matching text returns null instead of throwing, so callers can test the
            // result.
            var match = value == null ? null : FunctionRegex.Match(value);
            if (match == null || !match.Success)
            {
                return null;
            }

            var args = new List<string>();
            var body = match.Groups[2].Value;
            // depth counts open parentheses, so only commas outside nested calls split; e.g. body
            // "$a,Max($b,$c)" gives "$a" and "Max($b,$c)".
            int depth = 0, start = 0;
            for (int i = 0; i < body.Length; i++)
            {
                if (body[i] == '(') depth++;
                else if (body[i] == ')') depth--;
                else if (body[i] == ',' && depth == 0)
                {
                    args.Add(body.Substring(start, i - start).Trim());
                    start = i + 1;
                }
            }
            // The last argument is added after the loop; a blank body adds none, so "Sum()" gets
            // an empty array.
            if (body.Trim().Length > 0)
            {
                args.Add(body.Substring(start).Trim());
            }

            switch (match.Groups[1].Value)
            {
                case "Max":
                    return new MaxFunction(args.ToArray());
                case "Min":
                    return new MinFunction(args.ToArray());
                case "Sum":
                    return new SumFunction(args.ToArray());
                // Only Remind reaches the default, since the regex admits just four names.
                default:
                    return new RemindFunction(args.ToArray());
            }
        }
    }
}

/*
 * Writes method names with their parameters, results or messages to the debug log at Info level,
 * as "method text" lines. Values are turned into text recursively. Value types and strings use
 * ToString, collections become bracketed comma lists, and other objects become their public
 * property values joined by commas. A thread-static visiting list stops expansion at objects
 * already on the current path. LogException does nothing, and calls with an empty method name log
 * nothing.
 */
using Ralmevex.Valronia.Biz.Common.Log;
using Ralmevex.Valronia.Biz.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Ralmevex.Valronia.Biz.Service.ServiceLog
{
    public class SeviceLogger : ILogger
    {
        #region Constant

        private const string SeparateComma = ",";

        // Objects currently being expanded on this thread, used to stop at back-references.
        [ThreadStatic]
        private static List<object> visiting;

        #endregion
        public void LogException(string method, Exception exception)
        {
        }

        public void LogParameterList(string method, Dictionary<string, object> parameterList)
        {
            if (!string.IsNullOrEmpty(method))
            {
                // parameterList must not be null. Only the values are written, in dictionary
                // order, and the keys are left out; for example {a:1, b:"x"} becomes "(1,x)".
                string parameter = CovertParameterListToString(parameterList);
                LogFactory.GetInstance().GetBasicComponent().GetDebugLogger().AddDebugLog(string.Format("{0} {1}", method, parameter), DebugLogLevel.Info);

            }
        }

        private string CovertParameterListToString(Dictionary<string, object> parameterList)
        {
            string parameter = string.Empty;
            string separateComma = string.Empty;
            foreach (string key in parameterList.Keys)
            {
                // The comma is added only once the text is non-empty. A leading null, which
                // converts to empty text, adds no separator: null then 5 gives "(5)". A later null
                // does add one: 5 then null gives "(5,)".
                if (!string.IsNullOrEmpty(parameter))
                {
                    separateComma = SeparateComma;
                }
                parameter = string.Format("{0}{1}{2}", parameter, separateComma, CovertObjectToString(parameterList[key]));
            }
            return string.Format("({0})", parameter);
        }

        private string CovertObjectToString(object target)
        {
            string result = string.Empty;
            string separateComma = string.Empty;
            if (target == null)
            {
                return string.Empty;
            }
            Type type = target.GetType();
            // Strings are caught by this branch before the IEnumerable check. Otherwise a string
            // would print as a list of its characters.
            if (target is ValueType || type.Equals(typeof(string)))
            {
                if (!string.IsNullOrEmpty(result))
                {
                    separateComma = SeparateComma;
                }
                result = string.Format("{0}{1}{2}", result, separateComma, target.ToString());

            }
            else if (target is System.Collections.IEnumerable)
            {
                var list = target as System.Collections.IEnumerable;
                if (list != null)
                {
                    string elements = string.Empty;
                    var tempList = from object entity in list
                                   select entity;
                    // Each element is converted recursively and followed by a comma, and the last
                    // comma is then removed. For example, [1, null, 2] gives "1,,2", and an empty
                    // list gives "[]".
                    elements = tempList.Aggregate(elements, (current, obj) => current + (CovertObjectToString(obj) + SeparateComma));
                    if (elements.EndsWith(SeparateComma))
                    {
                        elements = elements.Remove(elements.LastIndexOf(SeparateComma, StringComparison.Ordinal));
                    }

                    if (!string.IsNullOrEmpty(result))
                    {
                        separateComma = SeparateComma;
                    }
                    result = string.Format("{0}{1}[{2}]", result, separateComma, elements);
                }
            }
            else
            {
                // This recurses into each property value; an object already being expanded
                // further up the current path is skipped.
                if (visiting == null)
                {
                    // The field is thread-static, so each thread starts with null and creates its
                    // own list on first use.
                    visiting = new List<object>();
                }
                if (visiting.Any(o => ReferenceEquals(o, target)))
                {
                    return result;
                }
                visiting.Add(target);
                try
                {
                    // GetProperties returns the public properties. Indexers are skipped because
                    // GetValue with no index arguments cannot read them.
                    PropertyInfo[] properties = type.GetProperties();
                    foreach (var property in properties)
                    {
                        if (property.GetIndexParameters().Length > 0)
                        {
                            continue;
                        }
                        object value = property.GetValue(target, null);
                        if (target is ValueType || target.GetType().Equals(typeof(string)))
                        {
                            if (!string.IsNullOrEmpty(result))
                            {
                                separateComma = SeparateComma;
                            }
                            result = string.Format("{0}{1}{2}", result, separateComma, value);
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(result))
                            {
                                separateComma = SeparateComma;
                            }
                            // A null property value converts to empty text but still gets a
                            // separator once result is non-empty. For example, properties 1, null
                            // and 2 give "1,,2".
                            result = string.Format("{0}{1}{2}", result, separateComma, CovertObjectToString(value));
                        }
                    }
                }
                finally
                {
                    // Nested calls pop their own entries first, so the last entry is this target.
                    // Popping in finally means that a throwing getter does not leave the object
                    // marked for the thread.
                    visiting.RemoveAt(visiting.Count - 1);
                }
            }

            return result;
        }

        public void LogMessage(string method, string logMessage)
        {
            // Both the method and the message must be non-empty, or nothing is logged.
            if (!string.IsNullOrEmpty(method) && !string.IsNullOrEmpty(logMessage))
            {
                LogFactory.GetInstance().GetBasicComponent().GetDebugLogger().AddDebugLog(string.Format("{0} {1}", method, logMessage), DebugLogLevel.Info);
            }
        }

        public void LogResult(string method, object result)
        {
            string resultValue = string.Empty;
            // A null result logs nothing, not even the method name.
            if (!string.IsNullOrEmpty(method) && result != null)
            {
                if (!result.GetType().Equals(typeof(void)))
                {
                    resultValue = CovertObjectToString(result);
                }
                LogFactory.GetInstance().GetBasicComponent().GetDebugLogger().AddDebugLog(string.Format("{0} {1}", method, "Method Result:" + resultValue), DebugLogLevel.Info);
            }
        }
    }
}

/*
 * Turns a SQL-like condition template into query text. InitCondition rewrites each "column op
 * @key" comparison in the stored string using the value lists from an IAggregateCondition: always
 * true, always false, one quoted literal, or an or-chain. GetCondition then returns a copy with
 * letter-only table prefixes stripped. GetColumns reports qualified names in the template that are
 * not in a given list. InitCondition changes the stored string, so GetCondition returns resolved
 * values only after it has run.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System.Text.RegularExpressions;
using Ralmevex.Valronia.Biz.Common.Aggregate;

namespace Ralmevex.Valronia.Biz.Aggregate
{
    /// <summary>
    /// 检索条件格式化类
    /// </summary>
    public class Condition
    {
       /// <summary>
        /// 条件成立
        /// </summary>
        private const string TrueCondition = "1=1";
        /// <summary>
        /// 条件不成立
        /// </summary>
        private const string FalseCondition= "1=2";
        /// <summary>
        /// 条件字符串
        /// </summary>
        private string conditionString;
        /// <summary>
        /// 条件值接口
        /// </summary>
        private IAggregateCondition aggregateCondition;
        /// <summary>
        /// 构造函数
        /// </summary>
       /// <param name="conditionStr">条件字符串</param>
       /// <param name="value">条件值</param>
        public Condition(string conditionStr, IAggregateCondition value)
        {
            conditionString = conditionStr;
            aggregateCondition = value;

        }
        /// <summary>
        /// 取得不包含集计结果中的列
        /// </summary>
        /// <param name="columnList">条件中的列</param>
        /// <returns>不包含在列表中的列</returns>
        public List<ColumnData> GetColumns(List<ColumnData> columnList)
        {
            // Only columnList is checked for membership, so a name that appears twice in the
            // condition and is missing from the list is added twice.
            List<ColumnData> resultList = new List<ColumnData>();

            ///分解字段正则
            MatchCollection matchCollection = Regex.Matches(conditionString, @"[\w,_]+[.][\w,_]+");
            foreach (Match match in matchCollection)
            {
                string str = match.ToString().Trim();
                ColumnData data = new ColumnData();
                data.Data = str;
                bool contain = false;
                foreach (ColumnData item in columnList )
                {
                    if (item.Equals(data))
                    {
                        contain = true;
                        break;
                    }
                }
                if (!contain)
                {
                    resultList.Add(data);
                }
            }
            return resultList;
        }
        /// <summary>
        /// 取得条件
        /// </summary>
        /// <returns>条件字符串</returns>
        public string GetCondition()
        {
            string conditionStr = conditionString;
            ///分解字段正则
            MatchCollection matchCollection = Regex.Matches(conditionStr, @"'(?:[^']|'')*'|[ ]*[a-zA-Z]+[.]");
            // Matches are handled from last to first so each removal or insertion leaves the
            // indexes of earlier matches valid.
            for (int i = matchCollection.Count - 1; i >= 0; i--)
            {
                Match match = matchCollection[i];
                // Quoted literals, including '' escapes, are matched whole and left alone, so
                // "A.ID = 'x.y'" becomes " ID = 'x.y'": the "x." inside the quotes is kept.
                if (!match.Value.StartsWith("'"))
                {
                    conditionStr = conditionStr.Remove(match.Index, match.Length).Insert(match.Index, " ");
                }
            }
            return conditionStr;
 
        }
        /// <summary>
        /// 初始化条件
        /// </summary>
        /// <param name="condition">条件值</param>
        public void InitCondition(IAggregateCondition condition)
        {
            /// 分解条件,可以查出检索条件数目
            MatchCollection matchCollection = Regex.Matches(conditionString, @"[A-Z,a-z,0-9,_,.]+[ ]*[>,<,=]{1,2}[ ]*[@]\w+");
            try
            {
                // Any exception in this block is rethrown as GaiaException, for example a
                // placeholder with no key in the dictionary or a null condition.
                Dictionary<string, List<string>> dic = condition.GetCondition();

                foreach (object obj in matchCollection)
                {
                    //正则表达检索条件中的条件根@相配比
                    MatchCollection matchVauleCollection = Regex.Matches(obj.ToString(), @"@[a-z,A-Z,0-9,_]+");
                    //key值为条件标志
                    string key = matchVauleCollection[0].ToString().Substring(1);
                    // String.Replace changes every copy of the matched comparison text, so repeats
                    // of the same comparison are resolved together.
                    if (dic[key].Count == 0)
                    {
                        ///条件值为空，检索条件置为永不成立
                        conditionString = conditionString.Replace(obj.ToString(), Condition.FalseCondition);
                        continue;
                    }
                    if (dic[key].Count == 1)
                    {
                        ///为全部，置检索条件为永远成立
                        if (SystemCode.ALLVALUE.Equals(dic[key][0]))
                        {
                            conditionString = conditionString.Replace(obj.ToString(), Condition.TrueCondition);
                            continue;
                        }
                        if (SystemCode.NONEVALUE.Equals(dic[key][0]))
                        {
                            conditionString = conditionString.Replace(obj.ToString(), Condition.FalseCondition);
                            continue;
                        }
                        string literal = "'" + EscapeValue(dic[key][0]) + "'";
                        // The (?!\w) lookahead keeps @id from matching inside @id2. The evaluator
                        // delegate inserts the literal unchanged, whereas a replacement string
                        // would read "$" in the value as a group reference.
                        conditionString = Regex.Replace(conditionString, "@" + key + @"(?!\w)", delegate(Match m) { return literal; });
                        
                        continue;
                    }
                    /// 多个value，为or条件
                    string newCondition = string.Empty;
                    List<string> valueList = new List<string>();
                    valueList = dic[key];
                    foreach (string value in valueList)
                    {
                        /// or条件：ID = value1 or ID = value2 or ...
                        newCondition += obj.ToString().Replace("@" + key, "'" + EscapeValue(value) + "'") + " or ";
                    }
                    // Removes the final "or " but keeps the space before it, so "ID = @id" with
                    // values a and b becomes "ID = 'a' or ID = 'b' ".
                    string orCondition = newCondition.Substring(0, newCondition.Length - 3);
                    conditionString = conditionString.Replace(obj.ToString(), orCondition);
                }
            }
            catch (Exception )
            {
                ///检索条件中没有集计条件有的Key值，抛系统异常
                throw new GaiaException("キーが条件にはいない", GaiaError.INNER_EXCEPTION, GaiaLevel.ERROR);
            }


        }
        /// <summary>
        /// 转义条件值中的单引号
        /// </summary>
        /// <param name="value">条件值</param>
        /// <returns>转义后的条件值</returns>
        private static string EscapeValue(string value)
        {
            // Doubles single quotes, so it's becomes it''s. A null value stays null.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}

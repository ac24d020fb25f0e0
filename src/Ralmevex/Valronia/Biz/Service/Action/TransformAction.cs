/*
 * Builds report output for a report ID. It finds the report's data source in FileMapping.xml,
 * queries it with the caller's conditions and adds computed columns for column views written as
 * "#Function:Name(args)". Those columns are filled by calling public static methods of Algorithm
 * through reflection. It then orders the visible columns and runs the XSL transformer named by the
 * report ID plus the format class, storing the text on act. Each constructor sets either the
 * single-valued condition or the list-valued conditions, and DoExecute uses condition whenever it
 * is non-null. Entries are added to the dictionaries the caller passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using System.Text.RegularExpressions;

using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Session;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Aggregate;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using System.Reflection;
using System.Data;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// Reportサービスの振る舞い用クラス
    /// ReportIDと処理の実体を継承したクラスを作成することで振る舞いの変更が可能
    /// </summary>
    public class TransformAction : Action
    {
        /// <summary>
        /// The system setting key for the installation base folder. It is used for both the mapping
        /// file and the data source path.
        /// </summary>
        private const string ABSPATH = "Gaia.AbsPath";
        /// <summary>表のID</summary>
        private readonly string reportID;
        /// <summary>表判定条件</summary>
        private readonly Dictionary<string, List<string>> conditions;
        /// <summary>
        /// The single-valued condition form. It is null when the list form was given, and DoExecute
        /// prefers it whenever it is set.
        /// </summary>
        private Dictionary<string, string> condition;
        /// <summary>Table or Graph</summary>
        private readonly string formatClass;
        private string sessionID;
        /// <summary>オプションパラメータ</summary>
        private readonly Dictionary<string, string> dic;

        /// <summary>
        /// Adds "sessionId" to the caller's dictionary, and Add throws ArgumentException if that
        /// key is already there. formatClass stays null, so the transformer is later named by
        /// reportID alone.
        /// </summary>
        public TransformAction(string reportId, Dictionary<string, List<string>> condition, string sessionId)
        {
            reportID = reportId;
            conditions = condition;
            sessionID = sessionId;
            conditions.Add("sessionId", new List<string>() { sessionID });
        }

        /// <summary>
        /// This constructor and the five-argument list form add no "sessionId" entry. Their dic
        /// must hold "user" and "language", which DoExecute reads with the indexer.
        /// </summary>
        public TransformAction(string reportID,
            Dictionary<string, string> condition, string formatClass, string sessionID, Dictionary<string, string> dic)
        {
            this.reportID = reportID;
            this.condition = condition;
            this.formatClass = formatClass;
            this.sessionID = sessionID;
            this.dic = dic;
        }

        public TransformAction(string reportID,
            Dictionary<string, List<string>> condition, string formatClass, string sessionID)
        {
            this.reportID = reportID;
            this.conditions = condition;
            this.formatClass = formatClass;
            this.sessionID = sessionID;
            conditions.Add("sessionId", new List<string>() { sessionID });
        }

        public TransformAction(string reportID,
            Dictionary<string, List<string>> condition, string formatClass, string sessionID, Dictionary<string, string> dic)
        {
            this.reportID = reportID;
            this.conditions = condition;
            this.formatClass = formatClass;
            this.sessionID = sessionID;
            this.dic = dic;
        }

        /// <summary>
        /// The single-valued counterpart of the first constructor. It also adds "sessionId" and
        /// leaves formatClass null.
        /// </summary>
        public TransformAction(string reportId, Dictionary<string, string> condition, string sessionId)
        {
            reportID = reportId;
            this.condition = condition;
            sessionID = sessionId;
            this.condition.Add("sessionId", sessionID);
        }

        /// <summary>
        /// Reportデータに変換し結果をActionEventArgsに格納
        /// </summary>
        public override void DoExecute(Action act)
        {
            // Produces <base>\Xml\Aggregate\FileMapping.xml.
            string mapFileName = Path.Combine(GetSystemConfigValue(ABSPATH), @"Xml\Aggregate", @"FileMapping.xml");

            XmlDocument mapping = new XmlDocument();
            mapping.XmlResolver = null;
            mapping.Load(mapFileName);
            // If the mapping has no entry for this report, the attribute lookup returns "" and
            // Path.Combine yields the base folder itself.
            string dataSource = GetDataSource(mapping, reportID);

            IAggregateComponent biz = AggregateFactory.GetInstance().GetComponent() as IAggregateComponent;
            biz.CreateAggregateObject(reportID);
            AggregateCondition condition = new AggregateCondition();

            // 最終行に掲載する「集計日時」、「レポート出力ユーザーID」、「output_Printer」を
            // 出力する表示言語リソースを集計条件に登録する
            if (this.dic != null)
            {
                // Each goes into whichever condition form the constructor set.
                if (this.condition != null)
                {
                    // These entries go into the caller's dictionary. A second DoExecute on the
                    // same instance throws ArgumentException on the duplicate "user" key.
                    this.condition.Add("user", dic["user"]);
                    this.condition.Add("lang", dic["language"]);
                }
                else
                {
                    this.conditions.Add("user", new List<string>() { dic["user"] });
                    this.conditions.Add("lang", new List<string>() { dic["language"] });
                }
            }

            if (this.condition != null)
                this.condition.Add("sessionID", sessionID); // 変換処理用にセッションIDを追加

            if (this.condition == null)
                condition.SetCondition(conditions); // 単一(conditions)しかない場合。
            else
                condition.SetCondition(this.condition);

            DataRequesterImpl impl = new DataRequesterImpl();
            // The returned table is extended in place below with the computed function columns.
            DataTable data = impl.RequesterData(dataSource, condition);
            string xml = string.Empty;

            string user = null;
            List<ColumnView> columns = new List<ColumnView>();

            if(dic != null)
            {
                // The user comes from dic when one was given; otherwise it is the ID of the
                // session's "User" object.
                user = dic["user"];
            }
            else
            {
                ISession sess = SessionFactory.GetInstance().GetComponent().GetSession(sessionID);
                user = ((IUser)sess.GetProperty("User")).GetUserID().ToString();
            }
            if (string.IsNullOrEmpty(user))
            {
                // With no user, the report's default column views are used.
                columns.AddRange(ColumnViewManager.GetColumnViewList(reportID));
            }
            //カスタムレポートﾌﾟﾘﾝﾀｰ情報ID
            else if("ReportPrinterInfoCustom".Equals(reportID))
            {
                // The custom printer report reads its user views under the key
                // "AllPrinterList_Custom" rather than its own ID.
                columns.AddRange(ColumnViewManager.GetColumnViewList("AllPrinterList_Custom", user));
            }
            else
            {
                columns.AddRange(ColumnViewManager.GetColumnViewList(reportID, user));
            }
            // Keeps only visible views whose Data uses #, word characters, colon, parentheses, @,
            // comma or space. For example, "#Function:F(@A, x)" passes, while "A-B" is dropped and
            // never reaches the output.
            List<ColumnView> cols = columns.Where(col => col.Visible && Regex.Match(col.Data, "^[#\\w:\\(@,\\) ]+$").Success).ToList();
            foreach (ColumnView col in cols)
            {
                // Plain column names give "", so they pass through unchanged; only function
                // expressions get a generated column.
                string columnName = CheckDataColumn(col.Data);
                // A generated column is filled only once. If the table already has that name, its
                // values are not computed again.
                if (!string.IsNullOrEmpty(columnName) && !data.Columns.Contains(columnName))
                {
                    data.Columns.Add(columnName);
                    foreach (DataRow dataRow in data.Rows)
                    {
                        // DoFunction returns "" on any failure, so a bad expression gives empty
                        // cells instead of stopping the report.
                        string val = DoFunction(col.Data, dataRow);
                        dataRow.SetField<string>(columnName, val);
                    }
                    // Data is rewritten to the generated name so that the options and the
                    // transformer refer to the new column.
                    col.Data = columnName;
                }
            }
            // Orders the columns by ascending Order. List.Sort is not stable, so views with equal
            // Order may come out in any order.
            cols.Sort((x, y) => { return x.Order < y.Order ? -1 : (x.Order > y.Order ? 1 : 0); });
            var options = new Dictionary<string, string>();
            // The Where filter is evaluated lazily while options fills, so when several views
            // share a Data value only the first in sort order is added.
            foreach (var ls in cols.Where(ls => !options.ContainsKey(ls.Data)))
                options.Add(ls.Data, "listview");

            var schemas = new Dictionary<string, string>();
            IAggregateComponent agg = AggregateFactory.GetInstance().GetComponent();
            // With a format of "Table" the transformer name is reportID + "Table". When
            // formatClass is null the name is reportID alone.
            var trans = agg.CreateXslTransformer(reportID + formatClass);

            // Only "Table" produces the string form. Any other format, including null, goes
            // through Transform with the empty schema map.
            if ("Table".Equals(formatClass))
                xml = trans.TransformToString(data, options, sessionID);
            else
                xml = trans.Transform(data, options, schemas, sessionID);
            act.SetResult(xml);
            return;
        }

        #region skinos use method.

        /// <summary>
        ///システム情報取得
        /// </summary>
        /// <param name="key">キー</param>
        /// <returns>設定値</returns>
        private string GetSystemConfigValue(string key)
        {
            string value = string.Empty;

            SystemMonitorFactory factory = SystemMonitorFactory.GetInstance();
            ISystemMonitorComponent component = factory.GetSystemMonitorComponent();

            ISystemEditor editor = component.GetSystemEditor();
            // The value is read fresh through the system monitor's editor on every call.
            value = editor.GetValue(key).GetSystemConfigValue();
            return value;
        }

        /// <summary>
        /// データソース
        /// </summary>
        /// <param name="mapping"></param>
        /// <returns></returns>
        private string GetDataSource(XmlDocument mapping, string reportId)
        {
            return Path.Combine(GetSystemConfigValue(ABSPATH), GetMappingFileAttrubute(mapping, reportId, "dataSource"));
        }
        private string GetMappingFileAttrubute(XmlDocument mapping, string reportId, string attrbute)
        {
            if (mapping != null && !String.IsNullOrEmpty(attrbute))
            {
                // Selects the first file element whose id equals reportId. The trimmed attribute
                // value is returned, or "" if the mapping is null, the attribute name is empty, or
                // the node or attribute is missing.
                XmlNode xmlnode = mapping.SelectSingleNode("/filemapping/file[@id='" + reportId + "']");
                if (xmlnode != null && xmlnode.Attributes != null && xmlnode.Attributes[attrbute] != null)
                {
                    return xmlnode.Attributes[attrbute].Value.Trim();
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// カラムチェック
        /// </summary>
        /// <param name="data">データ保存パス</param>
        /// <returns>カラム名</returns>
        private string CheckDataColumn(string data)
        {
            // Spaces are allowed around "#Function", the colon and the end. An empty list is
            // valid, so "#Function:Now()" gives "_Func_Now_", and arguments without @ add nothing:
            // "F(@A, 3)" gives "_Func_F_A_".
            Match match = Regex.Match(data, @"^[ ]*#Function[ ]*:[ ]*(\w+)\(([\w@, ]*)\)[ ]*$");
            if (!match.Success)
                return string.Empty;
            string columnName = "_Func_" + match.Groups[1] + "_";
            string str = match.Groups[2].Value;
            // Every "@name" adds its name; "#Function:F(@A,@B)" gives "_Func_F_A_B_".
            foreach (Match matchParams in Regex.Matches(str, @"@(\w+)"))
            {
                columnName = columnName + matchParams.Groups[1] + "_";
            }
            return columnName;
        }

        /// <summary>
        /// Algorithmクラスの関数実行
        /// </summary>
        /// <param name="data">データ保存パス</param>
        /// <param name="dataRow">データロー</param>
        /// <returns>変換された文字列を返す</returns>
        private string DoFunction(string data, DataRow dataRow)
        {
            // Uses the same pattern as CheckDataColumn, so the two agree on which Data strings are
            // functions.
            Match match = Regex.Match(data, @"^[ ]*#Function[ ]*:[ ]*(\w+)\(([\w@, ]*)\)[ ]*$");
            if (!match.Success)
                return string.Empty;
            string func = match.Groups[1].Value;
            string prms = match.Groups[2].Value;
            try
            {
                // An empty argument list still splits into one "", so "F()" calls F with a single
                // empty string. A parameterless F then fails its call and the cell is "".
                string[] paramList = prms.Split(',');
                string[] paramValue = new string[paramList.Length];
                int idx = 0;
                foreach (string parameterName in paramList)
                {
                    // Each argument is trimmed after substitution. For example, "@A, 3" with A =
                    // "x" becomes {"x", "3"}.
                    paramValue[idx] = ChangeParam(parameterName, dataRow).Trim();
                    idx++;
                }
                // The method is looked up by name only and every argument is passed as a string. A
                // missing, overloaded or non-matching method throws, and the catch turns that into
                // "".
                MethodInfo methodInfo = typeof(Algorithm).GetMethod(func, BindingFlags.Public | BindingFlags.Static);
                object[] parameters = new object[paramValue.Length];
                for (int i = 0; i < paramValue.Length; i++)
                {
                    parameters[i] = paramValue[i];
                }
                // A null return value also throws here, which likewise ends as "".
                return methodInfo.Invoke(null, parameters).ToString();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 引数の変換　
        /// 一部の引数にカラム名が指定されているため置換を行う
        /// </summary>
        /// <param name="paramName">置換前の文字列（変換元文字）</param>
        /// <param name="dataRow">データロー</param>
        /// <returns>変換された文字列を返す</returns>
        private string ChangeParam(string paramName, DataRow dataRow)
        {
            string changeParam = paramName;
            try
            {
                // An argument with no "@" passes as it is; each "@name" is replaced by its column
                // value.
                MatchCollection candidates = Regex.Matches(paramName, @"[@]\w+");
                // An "@name" that is not a column makes the row indexer throw, and the whole
                // argument becomes "". A DBNull cell becomes "" through ToString.
                foreach (Match match in candidates)
                {
                    string str = match.ToString();
                    string str1 = str.Substring(1, (str.Length - 1));
                    try
                    {
                        changeParam = changeParam.Replace(str, dataRow[str1].ToString());
                    }
                    catch (Exception)
                    {
                        return string.Empty;
                    }
                }
            }
            catch
            {
                return string.Empty;
            }
            return changeParam;
        }
        #endregion
    }
}

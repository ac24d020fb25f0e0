/*
 * Renders a report from a DataTable that has already been loaded. DoExecute finds the user, picks
 * that user's column layout for the report, keeps the visible columns in display order and turns
 * them into an options map. The options go to an XSLT transformer chosen by report ID plus format
 * class. The rendered string is stored on the passed action with SetResult. The user ID comes from
 * the dictionary when the second constructor supplied one, and from the session otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.Session;
using Ralmevex.Valronia.Biz.Common.User;
using System.Data;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// 表数据统计
    /// </summary>
    public class ExecuteDBAggregateAction : Action
    {
        private string reportID;
        private DataTable table;
        private string formatClass;
        private string sessionID;
        //本来（set参数不包含session）用session的，但又要新加参数，所以用字典
        private Dictionary<string, string> dic;

        /// <summary>
        /// 报告构造
        /// </summary>
        /// <param name="reportID">报表名</param>
        /// <param name="table">表名</param>
        /// <param name="formatClass">汇总形式</param>
        /// <param name="sessionID">会话ID</param>
        public ExecuteDBAggregateAction(
            string reportID,
            DataTable table,
            string formatClass,
            string sessionID)
        {
            this.reportID = reportID;
            this.table = table;
            this.formatClass = formatClass;
            this.sessionID = sessionID;
        }

        /// <summary>
        /// 报告构造
        /// </summary>
        /// <param name="reportID">报表名</param>
        /// <param name="table">表名</param>
        /// <param name="formatClass">汇总形式</param>
        /// <param name="sessionID">会话ID</param>
        /// <param name="dic">字典</param>
        public ExecuteDBAggregateAction(
            string reportID,
            DataTable table,
            string formatClass,
            string sessionID,
            Dictionary<string, string> dic)
        {
            this.reportID = reportID;
            this.table = table;
            this.formatClass = formatClass;
            this.sessionID = sessionID;
            this.dic = dic;
        }

        /// <summary>
        /// 执行统计
        /// </summary>
        /// <param name="act">Action</param>
        public override void DoExecute(Action act)
        {
            IAggregateComponent aggregateComponent =
                AggregateFactory.GetInstance().GetComponent();

            string returnValue = string.Empty;

            // 列情報の取得
            string userID = null;
            // When a dictionary was supplied, it must contain a "user" entry, because the indexer
            // throws for a missing key. The session is not read at all in that case.
            if (dic != null)
            {
                userID = dic["user"];
            }
            else
            {
                var sessionComponent = SessionFactory.GetInstance().GetComponent();
                var session = sessionComponent.GetSession(sessionID);
                // Without a dictionary, the session found by sessionID must carry a "User"
                // property that casts to IUser.
                userID = ((IUser)session.GetProperty("User")).GetUserID().ToString();
            }

            List<ColumnView> columnViewList = new List<ColumnView>();

            // An empty user ID falls back to the report's default layout. The two print job log
            // reports read the user's layout stored under another name ("printAgg" or "printLog").
            // Any other report uses its own ID together with the user.
            if (string.IsNullOrEmpty(userID))
            {
                columnViewList
                    .AddRange(ColumnViewManager.GetColumnViewList(reportID));
            }
            else if ("PrintJobLogAgg".Equals(reportID))
            {
                columnViewList
                    .AddRange(ColumnViewManager.GetColumnViewList("printAgg", userID));
            }
            else if ("PrintJobLog".Equals(reportID))
            {
                columnViewList
                    .AddRange(ColumnViewManager.GetColumnViewList("printLog", userID));
            }
            else
            {
                columnViewList
                    .AddRange(ColumnViewManager.GetColumnViewList(reportID, userID));
            }

            // 比较列排序
            List<ColumnView> columns = columnViewList.FindAll(
                delegate(ColumnView col)
                {
                    return col.Visible;
                });
            // Sorts ascending by Order; for example, orders 3, 1, 2 become 1, 2, 3.
            columns.Sort(
                delegate(ColumnView x, ColumnView y)
                {
                    return (x.Order < y.Order) ? -1 : ((x.Order > y.Order) ? 1 : 0);
                });

            // XSLT，视图排序情报设定
            Dictionary<string, string> options = new Dictionary<string, string>();
            Dictionary<string, string> custom = new Dictionary<string, string>();

            // A Data value shared by several visible columns is added only once, because Add would
            // throw on a duplicate key. Every value is "listview", and the custom map stays empty.
            foreach (ColumnView visibleColumn in
                columns.Where(
                    delegate(ColumnView ls)
                    {
                        return !options.ContainsKey(ls.Data);
                    }))
            {
                options.Add(visibleColumn.Data, "listview");
            }

            // 转换XML成为html表形式
            ITransformer transformer =
                aggregateComponent.CreateXslTransformer(reportID + formatClass);

            // The transformer name joins report ID and format; for example, "PrintJobLog" with
            // "Table" gives "PrintJobLogTable". Only the exact format "Table" uses
            // TransformToString; every other format uses Transform with the empty custom map.
            if ("Table".Equals(formatClass))
            {
                returnValue =
                    transformer.TransformToString(table, options, sessionID);
            }
            else
            {
                returnValue =
                    transformer.Transform(table, options, custom, sessionID);
            }

            // 获取对象之后的后续处理
            act.SetResult(returnValue);
        }
    }
}

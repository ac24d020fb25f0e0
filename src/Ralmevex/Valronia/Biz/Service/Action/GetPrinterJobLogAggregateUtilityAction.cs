/*
 * Builds a per-printer job-log aggregate report for one user or user group and returns the path of
 * the rendered file. The constructor turns the UserID condition into a user name and a
 * user-or-group flag. DoExecute works out the billing period from the CutOffDay setting and
 * fetches the aggregate table. It trims the Month column, sorts the rows by printer name and
 * passes the table to FormatView. FormatView sets up the columns and runs the
 * PrintJobLogAggUserSendMail XSL transform.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using System.Data;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.Setting;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    class GetPrinterJobLogAggregateUtilityAction : ReportAction.DeviceInfoCommonAction
    {
        private readonly string _sessionId;
        private readonly string _userId;
        /// <summary>
        /// Starts as true and is cleared when the UserID condition carries the "g." prefix, which
        /// sends the query to the group variant.
        /// </summary>
        private readonly bool _isUser = true;

        public GetPrinterJobLogAggregateUtilityAction(Dictionary<string, List<string>> condition, string sessionId)
            : base(condition)
        {
            this._sessionId = sessionId;
            var userComponent = (Common.User.UserFactory.GetInstance() as Common.User.UserFactory).GetComponent();
            // The indexer throws if the condition has no "UserID" key. FirstOrDefault yields null
            // for an empty list.
            var uid = condition["UserID"].FirstOrDefault();
            if (uid != null && uid.StartsWith("g."))
            {
                // Replace removes every occurrence of "g.", not only the prefix; "g.12" becomes
                // "12".
                uid = uid.Replace("g.","");
                this._isUser = false;
            }
            int userId;
            // Non-numeric or null text becomes -1 before the lookup.
            userId = int.TryParse(uid, out userId) ? userId : -1;
            var user = userComponent.GetUser(userId);
            // _userId holds a user name, not a numeric ID, and stays null when no user is found.
            // The same field is passed to both the user and the group query.
            if (user != null)
                this._userId = user.GetUserName();

        }

        public override void DoExecute(Ralmevex.Valronia.Biz.Service.Action.Action act)
        {
            DataTable table = null;

            // The end is the cutoff on or after the time five hours before now, and the begin is
            // derived from that end. Both dates are passed by ref to the query.
            var endDate = CalcCutOffDate(DateTime.Now.AddHours(-5));
            var beginDate = CalcCutOffDateAfter(endDate);

            table = this._isUser ?
                GetPrinterJobLogUtilityAction.GetJobLogAggregateByUserId(this.Printers, this._userId, ref beginDate, ref endDate,AggregateType.Printer) :
                GetPrinterJobLogUtilityAction.GetJobLogAggregateByUserGroupId(this.Printers, this._userId, ref beginDate, ref endDate,AggregateType.Printer);

            if (table != null)
            {
                foreach (DataRow row in table.Rows)
                {
                    // Keeps the first six characters of Month, so an eight-character value loses
                    // its last two.
                    row["Month"] = row["Month"].ToString().Substring(0, 6);
                }

                var m = table.DefaultView;
                m.Sort = "PrinterName";
                // ToTable copies the sorted view into a new table.
                table = m.ToTable();
                
            }

            var view = this.FormatView(table, "PrintJobLogAggUserSendMail");

            act.SetResult(new Dictionary<string, string>() { { "File", view.GetResultFile() } });
        }

        private ITransformer FormatView(DataTable table, string reportId)
        {
            var component = AggregateFactory.GetInstance().GetComponent();
            var docTransformer = component.CreateXslTransformer(reportId);

            // Negative orders put printer name and IP ahead of any saved column whose Order is
            // higher.
            ColumnView ID = new ColumnView() { Name = "000297", Data = "PrinterName", Visible = true, Order = -100 };
            ColumnView IP = new ColumnView() { Name = "000509", Data = "PrinterIp", Visible = true, Order = -99 };
            var selectList = new List<ColumnView> { ID, IP };

            var cond = new Ralmevex.Valronia.Biz.Aggregate.AggregateCondition();
            cond.Add("user", this.UserId);
            cond.Add("lang", this.Language);

            var userId = this.UserId;
            List<ColumnView> columnList = ColumnViewManager.GetColumnViewList("printAgg", userId);
            // The GROUPVALUEMARK column is dropped from the saved list. Remove does nothing when
            // Find returns null.
            var col = columnList.Find(ls => ls.Data == "GROUPVALUEMARK");
            columnList.Remove(col);
            selectList.AddRange(columnList);

            var groupBy = ID.Data;
            // Null and hidden columns are skipped, and the rest are sorted in ascending Order.
            var selectCol = selectList.Where(x => x != null).Where(x => x.Visible).ToList();
            selectCol.Sort((x, y) => x.Order < y.Order ? -1 : (x.Order > y.Order ? 1 : 0));
            // The map starts with aggType set to PrinterName. Each other selected column is added
            // as listview, and the ContainsKey check skips data names already present, so
            // duplicates do not throw.
            var o = new Dictionary<string, string> { { "aggType", groupBy } };
            var otherCol = new Dictionary<string, string>();
            foreach (var f in selectCol.Where(ls => !o.ContainsKey(ls.Data)))
            {
                o.Add(f.Data, "listview");
            }
            docTransformer.Transform2String(table, o, otherCol, this.Language);

            return docTransformer;
        }

        /// <summary>
        /// Returns 23:59:59.999 on the cutoff day of theDate's month, or of the next month when
        /// theDate is already past it. CutOffDay falls back to 31 when it cannot be parsed and is
        /// clamped to the month's length, so a cutoff of 31 in a 30-day month gives day 30.
        /// </summary>
        private static DateTime CalcCutOffDate(DateTime theDate)
        {
            string strCutOffDay = (SettingFactory.GetInstance().GetComponent().GetSystemSetting("CutOffDay"));

            int iCutOffDay;
            if (!int.TryParse(strCutOffDay, out iCutOffDay))
                iCutOffDay = 31;

            int dayInMonth = iCutOffDay;
            if (dayInMonth > DateTime.DaysInMonth(theDate.Year, theDate.Month))
                dayInMonth = DateTime.DaysInMonth(theDate.Year, theDate.Month);

            DateTime current = new DateTime(theDate.Year, theDate.Month, dayInMonth, 23, 59, 59, 999);
            if (theDate > current)
            {
                current = current.AddMonths(1);
                dayInMonth = iCutOffDay;
                if (dayInMonth > DateTime.DaysInMonth(current.Year, current.Month))
                    dayInMonth = DateTime.DaysInMonth(current.Year, current.Month);
                current = new DateTime(current.Year, current.Month, dayInMonth, 23, 59, 59, 999);
            }
            return current;
        }

        /// <summary>
        /// Returns one day after the cutoff of the month before the one that ends at theDate's
        /// cutoff, keeping that cutoff's time of day.
        /// </summary>
        private static DateTime CalcCutOffDateAfter(DateTime theDate)
        {
            var last = CalcCutOffDate(theDate);
            return CalcCutOffDate(last.AddMonths(-1)).AddDays(1);
        }
    }
}

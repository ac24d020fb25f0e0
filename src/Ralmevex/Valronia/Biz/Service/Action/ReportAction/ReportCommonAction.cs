/*
 * Reads the common parameters of a report request and derives the time window the report covers.
 * The constructor requires reportID and falls back to Table for an unknown format and to English
 * for a missing language. It then builds the window either from a relative unit and length through
 * CalcDueDayQuick or from explicit fromDate and toDate strings. Month windows follow the
 * configured cut-off day: CalcCutOffDate finds the end of the period containing a date, and
 * CalcCutOffDateAfter finds the first instant of that period.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Printer;

namespace Ralmevex.Valronia.Biz.Service.Action.ReportAction
{
    public abstract class ReportCommonAction : Action
    {
        public readonly string ReportId;

        public readonly string UserId;

        public readonly string ReportFormat = "Table";

        public readonly string Language = EN;

        public static readonly List<string> Formats = new List<string>(new[] { "Table", "Excel", "CSV", "Xml" ,"Txt", "CSVH" });
        /// <summary>
        /// 操作起始日期（为了cutoffDay功能的使用，设定成public级别）
        /// </summary>
        public DateTime FromDate;

        /// <summary>
        /// 操作结束日期（为了cutoffDay功能的使用，设定成public级别）
        /// </summary>
        public DateTime ToDate;

        public const string ABSPATH = "Gaia.AbsPath";

        public const string JP = "GUI.Lang.JP";

        public const string EN = "GUI.Lang.EN";

        protected ReportCommonAction(Dictionary<string, List<string>> condition)
        {
            if (condition == null) return;
            if (!condition.ContainsKey("reportID"))
            {
                throw new GaiaException("ReportID is missing.", GaiaError.ParamError, GaiaLevel.Level2);
            }
            ReportId = condition["reportID"].FirstOrDefault();
            ReportFormat = condition.ContainsKey("reportFormat") ? condition["reportFormat"].FirstOrDefault() : "Table";
            if (!Formats.Contains(ReportFormat)) ReportFormat = "Table";
            if (condition.ContainsKey("user")) UserId = condition["user"].FirstOrDefault();
            Language = !condition.ContainsKey("language") ? EN : condition["language"].FirstOrDefault();

            // 判断抽取条件设定
            if (condition.ContainsKey("DataRangeSetting") && "DataRangeSampleSetting".Equals(condition["DataRangeSetting"][0]))
            {
                string unit = condition["DataRangeUnit"][0];
                string length = condition["DataRangeLength"][0];

                this.CalcDueDayQuick(unit, length, out this.FromDate, out this.ToDate);
            }
            else
            {
                // In this branch fromDate and toDate are required keys, and a value not in the
                // exact year/month/day time-and-milliseconds pattern leaves that side open, at
                // MinValue or MaxValue.
                if (!DateTime.TryParseExact(condition["fromDate"][0], @"yyyy\/MM\/dd\ HH\:mm\:ss fff", new CultureInfo("en-US"), DateTimeStyles.None, out FromDate))
                {
                    FromDate = DateTime.MinValue;
                }

                if (!DateTime.TryParseExact(condition["toDate"][0], @"yyyy\/MM\/dd\ HH\:mm\:ss fff", new CultureInfo("en-US"), DateTimeStyles.None, out ToDate))
                {
                    ToDate = DateTime.MaxValue;
                }
            }
        }

        public void CalcDueDayQuick(string due, string range, out DateTime fromDate, out DateTime toDate)
        {
            double length;
            // range is parsed as a double and truncated, so 2.7 counts as 2 and an unparsable
            // value as 1; an unrecognised unit gives the full MinValue to MaxValue span.
            int len = double.TryParse(range, out length) ? (int)length : 1;
            switch (due.ToUpperInvariant())
            {
                case "DAY":
                    toDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59, 999);
                    fromDate = toDate.AddDays(1 - len);
                    fromDate = new DateTime(fromDate.Year, fromDate.Month, fromDate.Day, 0, 0, 0, 0);
                    break;
                case "WEEK":
                    toDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59, 999);
                    // DayOfWeek counts Sunday as 0 and Saturday as 6, so on a Wednesday this adds
                    // 3 to reach Saturday; with len 1 the start becomes the preceding Sunday at
                    // midnight.
                    toDate = toDate.AddDays(6 - Convert.ToInt32(toDate.DayOfWeek));
                    fromDate = toDate.AddDays(1 - 7 * len);
                    fromDate = new DateTime(fromDate.Year, fromDate.Month, fromDate.Day, 0, 0, 0);
                    break;
                case "MONTH":
                    fromDate = CalcCutOffDateAfter(DateTime.Now.AddMonths(1 - len));
                    toDate = CalcCutOffDate(DateTime.Now);
                    break;
                default:
                    toDate = DateTime.MaxValue;
                    fromDate = DateTime.MinValue;
                    break;
            }
        }

        /// <summary>
        /// 计算设置中CutOffDay
        /// </summary>
        /// <param name="theDate">the date for calculation base.</param>
        /// <returns></returns>
        /// <remarks>
        /// "を取得して、JobAccountACT.CalculateJobSummaryのCutOffDay計算の方式で
        /// ここで戻す結果は、システム設定にある(システムバックエンド処理)CuteOffDayを過ぎてない場合は今月のCuteOffDay、
        /// 過ぎたら(翌月の1日が含まれている時刻)来月のCuteOffDayを算出する。
        /// </remarks>
        public static DateTime CalcCutOffDate(DateTime theDate)
        {
            int cutOffDay = GetCutOffDay();

            int day = cutOffDay;

            // Clamping lets a cut-off day of 31 mean the last day of shorter months, for example
            // the 30th in a 30-day month.
            if (day > DateTime.DaysInMonth(theDate.Year, theDate.Month))
            {
                day = DateTime.DaysInMonth(theDate.Year, theDate.Month);
            }

            var cutOffDate = new DateTime(theDate.Year, theDate.Month, day, 23, 59, 59, 999);

            // With cut-off 20, a date on the 25th belongs to the next period and returns next
            // month's 20th at 23:59:59.999, while a date on the 20th returns that same day.
            if (theDate > cutOffDate)
            {
                cutOffDate = cutOffDate.AddMonths(1);
                // AddMonths keeps the clamped day, so restarting from the configured day restores,
                // for example, the 31st after a 30-day month.
                day = cutOffDay;

                if (day > DateTime.DaysInMonth(cutOffDate.Year, cutOffDate.Month))
                {
                    day = DateTime.DaysInMonth(cutOffDate.Year, cutOffDate.Month);
                }

                cutOffDate = new DateTime(cutOffDate.Year, cutOffDate.Month, day, 23, 59, 59, 999);
            }

            return cutOffDate;
        }


        public static DateTime CalcCutOffDateAfter(DateTime theDate)
        {
            // The period end is stepped back a month, aligned to that month's cut-off and moved on
            // by one millisecond; with cut-off 20 and a date on the 25th the result is the 21st at
            // 00:00:00.000.
            var nextDate = CalcCutOffDate(theDate);
            return CalcCutOffDate(nextDate.AddMonths(-1)).AddMilliseconds(1);
        }

        public static int GetCutOffDay()
        {
            string cutOffDayStr = (SettingFactory.GetInstance()).GetComponent().GetSystemSetting("CutOffDay");
            int cutOffDay;
            // A missing or non-integer setting falls back to 31, which the clamping in
            // CalcCutOffDate turns into the last day of each month.
            if (!int.TryParse(cutOffDayStr, out cutOffDay))
            {
                cutOffDay = 31;
            }
            return cutOffDay;
        }

        /// <summary>
        /// Judge whether the report conditon is cutoffDate condition or not.  
        /// </summary>
        /// <param name="data">Parameters for collect reports</param>
        /// <param name="condition">Parameters for report matters.</param>
        /// <returns></returns>
        public bool ReSetClosingDateSceduleDateTime(Dictionary<string, string> data, Dictionary<string, List<string>> condition)
        {
            // 不满足计划设定和Report选项条件
            if (!data.ContainsKey("TimeDefineType") || !data.ContainsKey("repeat"))
            {
                return false;
            }

            if (data["TimeDefineType"] != "cutoffdayConfig" || data["repeat"] != "CutoffDate")
            {
                return false;
            }

            if (!condition.ContainsKey("DataRangeSetting"))
            {
                return false;
            }

            // An exception here, such as one raised on a null DataRangeUnit entry, counts as not
            // applicable and returns false.
            try
            {
                // 不满足Report抽取数据选项条件
                if (!"DataRangeSampleSetting".Equals(condition["DataRangeSetting"].FirstOrDefault()))
                {
                    return false;
                }

                // 首先计算抽取条件起始日期和结束日期
                if (condition.ContainsKey("DataRangeUnit")
                    && condition["DataRangeUnit"].FirstOrDefault().ToUpperInvariant() == "MONTH"
                    && data.ContainsKey("TimeDefineType") && data["TimeDefineType"] == "cutoffdayConfig"
                    && data["repeat"] == "CutoffDate")
                {
                    // This moves the window back one period: FromDate minus one millisecond lies
                    // in the previous period, whose start becomes the new FromDate, and ToDate
                    // becomes the end of the period that contained this moment a month ago, which
                    // covers the last completed period.
                    FromDate = CalcCutOffDateAfter(FromDate.AddMilliseconds(-1));
                    ToDate = CalcCutOffDate(System.DateTime.Now.AddMonths(-1));
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }
    }
}

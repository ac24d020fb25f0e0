/*
 * Collects the fields of a report or log request form and turns them into the condition dictionary
 * used for report generation. Several properties fall back to a default when unset. GetCondition
 * combines them with the session's language and user. It then resolves the date window either from
 * a relative range (unit plus length) or from explicit start and end times, depending on RangeSet.
 */
using System;
using System.Globalization;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Gui.Services.Printer;

namespace Ralmevex.Valronia.Gui.Models
{
    [Serializable]
    public class ReportLogModel : Basicinfo
    {
        private string _rangeSet;
        private string _format;
        private string _logType;
        private string _scheduleSelect;
        /// <summary>
        /// A fresh model describes a one-month relative range with empty explicit times.
        /// </summary>
        public ReportLogModel()
        {
            EasyRange = "";
            DetailRange = "";
            DateRangeLength = "1";
            DateRangeType="month";
            StartTime = "";
            EndTime = "";
            ReportId = "";
            ResultTable = "";
        }
        public string RangeSet
        {
            // The default is assigned on first read, and assigning null brings it back on the next
            // read; with the default "detail", GetCondition takes the explicit start/end path.
            get { return _rangeSet ?? (_rangeSet = "detail"); }
            set
            {
                _rangeSet = value;
            }
        }
        public string EasyRange { get; set; }
        public string DetailRange { get; set; }
        public string DateRangeLength { get; set; }
        public string DateRangeType { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public string ReportId { get; set; }
        public string Format
        {
            get { return _format ?? (_format = "Table"); }
            set
            {
                _format = value;
            }
        }
        public string LogType
        {
            get { return _logType ?? (_logType= "LoginLog"); }
            set
            {
                _logType = value;
            }
        }
        public string Result { get; set; }
        public string ResultTable { get; set; }

        public string ScheduleSelect
        {
            get { return _scheduleSelect ?? (_scheduleSelect = "NoticeSet,DeviceInfoSet,IpChangeSet,"); }
            set { _scheduleSelect = value; }
        }

        public string htmlPaths { get; set; }
        public int LogHtmlPageIndex { get; set; }
        public int LogHtmlPageCount { get; set; }
        
        public bool IsFinish { get; set; }
        public string ConnetFlag { get; set; }
        public string HtmlPath { get; set; }

        public string File { get; set; }

        /// <summary>
        /// 通知日志的参数
        /// </summary>
        public string AlertPrinter { get; set; }
        public string AlertEventType { get; set; }
        public string AlertComment { get; set; }

        /// <summary>
        /// 报告调度日志的参数
        /// </summary>
        public string ScheduleType { get; set; }
        /// <summary>
        /// Each key maps to a list so that multi-valued entries such as scheduleType share the same
        /// shape; every other key holds one value. The keys added are all distinct, so Add never
        /// hits a duplicate, and "user" is present only when the session holds an IUser.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> GetCondition()
        {
            System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> condition = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>();
           // Without a stored language the condition carries "GUI.Lang.EN".
           object language = SessionContent.GetProperty("Language") ?? "GUI.Lang.EN";
            condition.Add("language", new System.Collections.Generic.List<string>() { language.ToString() });
            var user = SessionContent.GetProperty("User") as IUser;
            if (null != user)
            {
                condition.Add("user", new System.Collections.Generic.List<string>() { user.GetUserID().ToString(CultureInfo.InvariantCulture) });
            }
            condition.Add("reportID", new System.Collections.Generic.List<string>() { LogType });
            condition.Add("reportFormat", new System.Collections.Generic.List<string>() { Format });
            condition.Add("DataRangeSetting", new System.Collections.Generic.List<string>() { RangeSet });
            condition.Add("DataRangeUnit", new System.Collections.Generic.List<string>() { DateRangeType });
            condition.Add("DataRangeLength", new System.Collections.Generic.List<string>() { DateRangeLength });
            condition.Add("ConnetFlag", new System.Collections.Generic.List<string>() { ConnetFlag });
           DateTime dueDay1;
           DateTime dueDay2;
           // Only the exact value "DataRangeSampleSetting" selects the relative range built from
           // DateRangeType and DateRangeLength; any other RangeSet, including the default, uses
           // StartTime and EndTime.
           if (("DataRangeSampleSetting").Equals(RangeSet))
            {
                
                CalcDueDayQuick(DateRangeType,DateRangeLength,out dueDay1,out dueDay2);
            }
            else
            {
                CalcDueDay(StartTime, EndTime, out dueDay1, out dueDay2);
            }
                // The slashes, colons and space are escaped so they appear literally instead of
                // being replaced by the current culture's separators, giving year/month/day
                // hour:minute:second followed by milliseconds.
                condition.Add("fromDate", new System.Collections.Generic.List<string>() { dueDay1.ToString("yyyy\\/MM\\/dd\\ HH\\:mm\\:ss fff") });
                condition.Add("toDate", new System.Collections.Generic.List<string>() { dueDay2.ToString("yyyy\\/MM\\/dd\\ HH\\:mm\\:ss fff") });
            
            System.Collections.Generic.List<string> scheduleTypes = new System.Collections.Generic.List<string>();
            if (!string.IsNullOrEmpty(ScheduleType))
            {
                // Empty pieces are dropped, so "NoticeSet,,IpChangeSet," yields two entries; a
                // null or empty ScheduleType leaves the list empty, but the key is still added.
                scheduleTypes.AddRange(ScheduleType.Split(',').ToList().FindAll(t => t != string.Empty));
            }
            condition.Add("scheduleType", scheduleTypes);
            return condition;
        }
    }
}

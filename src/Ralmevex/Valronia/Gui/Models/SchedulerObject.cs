/*
 * Holds the values of one scheduler entry as properties with no behaviour of their own. Almost
 * every value, including times, counts, flags and IDs, is kept as a string, and the class does no
 * conversion or validation. The two dictionaries at the end carry the settings made by the
 * administrator and the list display conditions.
 */
using System.Collections.Generic;

namespace Ralmevex.Valronia.Gui.Models
{
    /// <summary>
    /// スケジューラ情報を登録するオブジェクトクラス。
    /// </summary>
    public class SchedulerObject
    {
        /// <summary>
        /// Each property is a plain auto-property that starts as null until a caller assigns it, so
        /// readers must handle missing values themselves.
        /// </summary>
        public string Protocol { get; set; }
        public string TimeDefineType { get; set; }
        public string Parallelism { get; set; }
        public string TimerType { get; set; }
        public string TimerBase { get; set; }
        public string ExecuteData { get; set; }

        /// <summary>
        /// The execution time is split into separate hour and minute strings, with a separate field
        /// for a one-time execution date.
        /// </summary>
        public string ExecuteHour { get; set; }
        public string ExecuteMinite { get; set; }
        public string SingleExecuteDate { get; set; }
        public string MailAddress { get; set; }
        public string Comment { get; set; }
        public string InfoRange { get; set; }
        public string InfoRangeUnit { get; set; }
        public string ActionType { get; set; }
        public string ActionName { get; set; }
        public string Interval { get; set; }
        public string PrinterID { get; set; }
        public string UserID { get; set; }
        public string Repeatable { get; set; }
        public string RepeatTimes { get; set; }
        public string Repeat { get; set; }
        public string Usb { get; set; }
        public string NetWork { get; set; }
        public string BroadCastIP { get; set; }
        public string ExceptionIpData { get; set; }
        public string SnmpCommunityData { get; set; }
        public string DefaultCommunity { get; set; }

        /// <summary>
        /// ADMINで設定したスケジューラの内容
        /// Settings contained in the scheduler set by the administrator user
        /// </summary>
        public Dictionary<string, string> DataDic { get; set; }

        /// <summary>
        /// 登録された一覧表示のカスタマイズ条件。
        /// </summary>
        public Dictionary<string, List<string>> Condition { get; set; }
    }
}

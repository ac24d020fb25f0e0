/*
 * Carries the settings of one scheduled job as plain strings: its timing, the action to run, mail
 * and network targets, SNMP community values and free-form key/value data. Nothing here parses or
 * checks these strings, so callers must read their formats themselves. IsAlive is the only member
 * with a starting value; every other member starts out null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Ralmevex.Valronia.Biz.Models
{
    public class SchedulerObject
    {
        public string Parallelism { get; set; }
        public string TimerType { get; set; }
        public string TimerBase { get; set; }
        public string ExecuteData { get; set; }
        public string ExecuteHour { get; set; }
        public string ExecuteMinite { get; set; }
        public string Repeat { get; set; }
        public string SingleExecuteDate { get; set; }

        public string MailAddress { get; set; }
        public string Comment { get; set; }

        public string InfoRange { get; set; }

        public string InfoRangeUnit { get; set; }

        public string Protocol { get; set; }

        public string TimeDefineType { get; set; }

        public string ActionType { get; set; }

        public string ActionName { get; set; }
        /// <summary>
        /// Starts true, so a newly built object counts as alive until a caller sets it to false.
        /// </summary>
        private bool isalive = true;
        public bool IsAlive
        {
            get { return this.isalive; }
            set { this.isalive = value; }
        }
        public string Interval { get; set; }
        public string PrinterID { get; set; }
        public string UserID { get; set; }
        public string RepeatTimes { get; set; }

        public string Usb { get; set; }
        public string NetWork { get; set; }
        public string BroadCastIP { get; set; }
        public string ExceptionIpData { get; set; }
        //SNMP communityName   public/private     
        public string SnmpCommunityData { get; set; }

        public string DefaultCommunity { get; set; }

        /// <summary>
        /// Neither dictionary is created here, so callers must assign one before adding entries.
        /// </summary>
        public Dictionary<string, string> DataDic { get; set; }

        public Dictionary<string, List<string>> Condition { get; set; }     

    }
}

/*
 * Data contract that carries the monitoring schedule for six tasks: device info, printer status,
 * print jobs, AD refresh, printer synch and access control. Each task group has an IsAlive value
 * and separate date, hour and minute strings. Print jobs and access control have no AbsoultTime
 * member. Every value is a plain string, and nothing here parses or range-checks it. Each group's
 * Execute property reads as "add" until it is given a non-null value.
 */
using System.Runtime.Serialization;

namespace Ralmevex.Valronia.Biz.Models
{
    /// <summary>
    /// 稼働監視インターバル値情報保存用。
    /// </summary>
    [DataContract]
    public class CollectionIntervalModel
    {
        /// <summary>
        /// Device-info group. This and the following groups store exactly what they are given;
        /// converting the date, hour and minute strings to times is left to the caller.
        /// </summary>
        [DataMember]
        public string AbsoultTimeDeviceInfo { get; set; }

        [DataMember]
        public string IsAliveDeviceInfo { get; set; }

        [DataMember]
        public string TimeDeviceInfoDate { get; set; }

        [DataMember]
        public string TimeDeviceInfoHour { get; set; }

        [DataMember]
        public string TimeDeviceInfoMinute { get; set; }

        /// <summary>
        /// The backing field stays null until set. The getter maps null to "add", so a fresh
        /// object, or one deserialized without this member, reports "add".
        /// </summary>
        private string deviceInfoExecute;
        [DataMember]
        public string DeviceInfoExecute
        {
            get
            {
                // Assigning null later also brings the value back to "add"; the getter can never
                // return null.
                return this.deviceInfoExecute == null ? "add" : this.deviceInfoExecute;
            }
            set
            {
                deviceInfoExecute = value;
            }
        }

        /// <summary>
        /// Printer-status group. It has the same layout as the device-info group, including its own
        /// AbsoultTime value.
        /// </summary>
        [DataMember]
        public string AbsoultTimePrinterStatus { get; set; }

        [DataMember]
        public string IsAlivePrinterStatus { get; set; }

        [DataMember]
        public string TimePrinterStatusDate { get; set; }

        [DataMember]
        public string TimePrinterStatusHour{ get; set; }

        [DataMember]
        public string TimePrinterStatusMinute { get; set; }

        private string printerStatusExecute;
        [DataMember]
        public string PrinterStatusExecute
        {
            get
            {
                // Same null-to-"add" default as DeviceInfoExecute, applied to the printer-status
                // group.
                return this.printerStatusExecute == null ? "add" : this.printerStatusExecute;
            }
            set
            {
                printerStatusExecute = value;
            }
        }

        /// <summary>
        /// The print-job group has no AbsoultTime member, unlike the device, status, AD and synch
        /// groups.
        /// </summary>
        [DataMember]
        public string IsAlivePrintJob { get; set; }

        [DataMember]
        public string TimePrintJobDate { get; set; }

        [DataMember]
        public string TimePrintJobHour { get; set; }

        [DataMember]
        public string TimePrintJobMinute { get; set; }

        private string printJobExecute;
        [DataMember]
        public string PrintJobExecute
        {
            get
            {
                // Null reads as "add" here too, so each of the six groups defaults on its own.
                return this.printJobExecute == null ? "add" : this.printJobExecute;
            }
            set
            {
                printJobExecute = value;
            }
        }

        [DataMember]
        public string AbsoultTimeADRefresh { get; set; }

        [DataMember]
        public string IsAliveADRefresh { get; set; }

        [DataMember]
        public string TimeADRefreshDate { get; set; }

        [DataMember]
        public string TimeADRefreshHour { get; set; }

        [DataMember]
        public string TimeADRefreshMinute { get; set; }

        private string adRefreshExecute;
        [DataMember]
        public string ADRefreshExecute
        {
            get
            {
                // AD-refresh default. A value set on one group never affects another group's
                // Execute value.
                return this.adRefreshExecute == null ? "add" : this.adRefreshExecute;
            }
            set
            {
                adRefreshExecute = value;
            }
        }

        [DataMember]
        public string AbsoultTimePrinterSynch { get; set; }

        [DataMember]
        public string IsAlivePrinterSynch { get; set; }

        [DataMember]
        public string TimePrinterSynchDate { get; set; }

        [DataMember]
        public string TimePrinterSynchHour { get; set; }

        [DataMember]
        public string TimePrinterSynchMinute { get; set; }

        private string printerSynchExecute;
        [DataMember]
        public string PrinterSynchExecute
        {
            get
            {
                // Printer-synch default, using the same null check as the other groups.
                return this.printerSynchExecute == null ? "add" : this.printerSynchExecute;
            }
            set
            {
                printerSynchExecute = value;
            }
        }

        /// <summary>
        /// Like the print-job group, the access-control group has no AbsoultTime member.
        /// </summary>
        [DataMember]
        public string IsAliveAccessControl { get; set; }

        [DataMember]
        public string TimeAccessControlDate { get; set; }

        [DataMember]
        public string TimeAccessControlHour { get; set; }

        [DataMember]
        public string TimeAccessControlMinute { get; set; }

        private string accessControlExecute;
        [DataMember]
        public string AccessControlExecute
        {
            get
            {
                // Access-control default. This is the last of the six Execute properties that fall
                // back to "add".
                return this.accessControlExecute == null ? "add" : this.accessControlExecute;
            }
            set
            {
                accessControlExecute = value;
            }
        }

    }
}

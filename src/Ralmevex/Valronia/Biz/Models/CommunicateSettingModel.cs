/*
 * Holds communication and monitoring settings as raw strings, with no parsing or validation:
 * shared timeout, retry and sleep-watch values, then one group per monitored task. Most groups
 * carry a timer base, absolute-time fields, an alive flag and a time, while the print job and
 * access control groups carry only the alive flag and time. Every group ends in an Execute
 * property that returns "add" while its backing field is null.
 */
using System;

namespace Ralmevex.Valronia.Biz.Models
{
    public class CommunicateSettingModel
    {
        /// <summary>
        /// Like every other member here these are strings, so any conversion into numbers or flags
        /// happens in the code that reads them.
        /// </summary>
        public String IsSessionTimeOut { get; set; }
        public String SessionTimeOut { get; set; }
        public String StatusTimeOut { get; set; }
        public String PrinterTimeOut { get; set; }
        public String RetryTime { get; set; }
        public String MaxRetryTime { get; set; }
        public String IsSleepWatch { get; set; }

        #region DeviceInfo
        public String TimerBaseDeviceInfo { get; set; }
        public String UpdateAbsoluteTimeDeviceInfo { get; set; }
        public String AbsoluteTimeDeviceInfo { get; set; }
        public String IsAliveDeviceInfo { get; set; }
        public String TimeDeviceInfo { get; set; }
        /// <summary>
        /// Backing field for DeviceInfoExecute; it stays null until a value is assigned, and null
        /// is what triggers the "add" default.
        /// </summary>
        private String deviceInfoExecute;

        /// <summary>
        /// Reads fall back to "add" only for null: an empty string is returned unchanged, and
        /// assigning null restores the "add" default.
        /// </summary>
        public String DeviceInfoExecute
        {
            get
            {
                if (deviceInfoExecute == null)
                {
                    return "add";
                }
                else
                {
                    return deviceInfoExecute;
                }
            }
            set
            {
                deviceInfoExecute = value;
            }
        }
        #endregion

        #region PrinterStatus
        /// <summary>
        /// Same layout as the device info group; PrinterStatusExecute follows the same
        /// null-to-"add" rule.
        /// </summary>
        public String TimerBasePrinterStatus { get; set; }
        public String UpdateAbsoluteTimePrinterStatus { get; set; }
        public String AbsoluteTimePrinterStatus { get; set; }
        public String IsAlivePrinterStatus{ get; set; }
        public String TimePrinterStatus { get; set; }
        private String printerStatusExecute;

        public String PrinterStatusExecute
        {
            get
            {
                if (printerStatusExecute == null)
                {
                    return "add";
                }
                else
                {
                    return printerStatusExecute;
                }
            }
            set
            {
                printerStatusExecute = value;
            }
        }
        #endregion

        #region PrintJob
        /// <summary>
        /// The print job group has no timer base or absolute-time fields, only the alive flag, time
        /// and PrintJobExecute.
        /// </summary>
        public String IsAlivePrintJob { get; set; }
        public String TimePrintJob { get; set; }
        private String printJobExecute;

        public String PrintJobExecute
        {
            get
            {
                if (printJobExecute == null)
                {
                    return "add";
                }
                else
                {
                    return printJobExecute;
                }
            }
            set {
                printJobExecute = value;
            }
        }
        #endregion

        #region ADRefresh
        /// <summary>
        /// Full five-field layout like device info, with ADRefreshExecute returning "add" while
        /// unset.
        /// </summary>
        public String TimerBaseADRefresh { get; set; }
        public String UpdateAbsoluteTimeADRefresh { get; set; }
        public String AbsoluteTimeADRefresh { get; set; }
        public String IsAliveADRefresh { get; set; }
        public String TimeADRefresh { get; set; }
        private String adRefreshExecute;

        public String ADRefreshExecute
        {
            get
            {
                if (adRefreshExecute == null)
                {
                    return "add";
                }
                else 
                {
                    return adRefreshExecute;
                }
            }
            set {
                adRefreshExecute = value;
            }
        }
        #endregion

        #region AccessControl
        /// <summary>
        /// Like the print job group, access control keeps only the alive flag, time and an Execute
        /// value that returns "add" while unset.
        /// </summary>
        public String IsAliveAccessControl { get; set; }
        public String TimeAccessControl { get; set; }
        private String accessControlExecute;

        public String AccessControlExecute
        {
            get 
            {
                if (accessControlExecute == null)
                {
                    return "add";
                }
                else 
                {
                    return accessControlExecute;
                }
            }
            set 
            {
                accessControlExecute = value;
            }
        }
        #endregion

        #region PrinterSynch
        /// <summary>
        /// Full layout again; PrinterSynchExecute is the last of the six Execute properties, all
        /// sharing the null-to-"add" fallback.
        /// </summary>
        public String TimerBasePrinterSynch { get; set; }
        public String UpdateAbsoluteTimePrinterSynch { get; set; }
        public String AbsoluteTimePrinterSynch { get; set; }
        public String IsAlivePrinterSynch { get; set; }
        public String TimePrinterSynch { get; set; }
        private String printerSynchExecute;

        public String PrinterSynchExecute
        {
            get
            {
                if (printerSynchExecute == null)
                {
                    return "add";
                }
                else
                {
                    return printerSynchExecute;
                }
            }
            set
            {
                printerSynchExecute = value;
            }
        }
        #endregion
        
    }
}

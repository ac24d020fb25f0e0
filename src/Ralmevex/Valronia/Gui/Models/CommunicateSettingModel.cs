using System.ComponentModel.DataAnnotations;

namespace Ralmevex.Valronia.Gui.Models
{
    /// <summary>
    /// CommunicateSetting model
    /// </summary>
    public class CommunicateSettingModel
    {
        /// <summary>
        /// These backing fields stay null until set; each Execute getter turns null into "add".
        /// </summary>
        private string deviceInfoExecute;
        private string printJobExecute;
        private string adRefreshExecute;
        private string printerSynchExecute;
        private string accessControlExecute;
        /// <summary>
        /// Only the Execute properties have backing fields; every other setting is an auto property
        /// and stays null when not bound.
        /// </summary>
        private string printerStatusExecute;

        /// <summary>
        /// Get or Set IsSessionTimeOut
        /// </summary>
        public string IsSessionTimeOut { get; set; }

        /// <summary>
        /// Get or Set IsSessionTimeOutBack
        /// </summary>
        public string IsSessionTimeOutBack { get; set; }

        /// <summary>
        /// Get or Set SessionTimeOut
        /// </summary>
        public string SessionTimeOut { get; set; }

        /// <summary>
        /// Get or Set SessionTimeOutBack
        /// </summary>
        public string SessionTimeOutBack { get; set; }

        /// <summary>
        /// Get or Set StatusTimeOut
        /// </summary>
        public string StatusTimeOut { get; set; }

        /// <summary>
        /// Get or Set PrinterTimeOut
        /// </summary>
        public string PrinterTimeOut { get; set; }

        /// <summary>
        /// Get or Set RetryTime
        /// </summary>
        public string RetryTime { get; set; }

        /// <summary>
        /// Get or Set MaxRetryTime
        /// </summary>
        public string MaxRetryTime { get; set; }

        /// <summary>
        /// Get or Set IsSleepWatch
        /// </summary>
        public string IsSleepWatch { get; set; }

        /// <summary>
        /// Get or Set WebServerType
        /// </summary>
        public string WebServerType { get; set; }
        /* Device Information Settings */

        /// <summary>
        /// Get or Set TimerBaseDeviceInfo
        /// </summary>
        public string TimerBaseDeviceInfo { get; set; }

        /// <summary>
        /// Get or Set UpdateAbsoluteTimeDeviceInfo
        /// </summary>
        public string UpdateAbsoluteTimeDeviceInfo { get; set; }

        /// <summary>
        /// Get or Set AbsoluteTimeDeviceInfo
        /// </summary>
        public string AbsoluteTimeDeviceInfo { get; set; }

        /// <summary>
        /// Get or Set IsAliveDeviceInfo
        /// </summary>
        public string IsAliveDeviceInfo { get; set; }

        /// <summary>
        /// Get or Set TimeDeviceInfo
        /// </summary>
        public string TimeDeviceInfo { get; set; }

        /// <summary>
        /// Get or Set DeviceInfoExecute
        /// </summary>
        public string DeviceInfoExecute
        {
            get
            {
                // Null falls back to "add", so a form that omits this field is read as an add; an
                // empty string is not replaced.
                return this.deviceInfoExecute ?? "add";
            }
            set
            {
                this.deviceInfoExecute = value;
            }
        }
        /* Printer Status Settings */

        /// <summary>
        /// Get or Set TimerBasePrinterStatus
        /// </summary>
        public string TimerBasePrinterStatus { get; set; }

        /// <summary>
        /// Get or Set UpdateAbsoluteTimePrinterStatus
        /// </summary>
        public string UpdateAbsoluteTimePrinterStatus { get; set; }

        /// <summary>
        /// Get or Set AbsoluteTimePrinterStatus
        /// </summary>
        public string AbsoluteTimePrinterStatus { get; set; }

        /// <summary>
        /// Get or Set IsAlivePrinterStatus
        /// </summary>
        public string IsAlivePrinterStatus { get; set; }

        /// <summary>
        /// Get or Set TimePrinterStatus
        /// </summary>
        public string TimePrinterStatus { get; set; }

        /// <summary>
        /// Get or Set PrinterStatusExecute
        /// </summary>
        public string PrinterStatusExecute
        {
            get
            {
                // Same fallback as the other Execute properties: null reads as "add".
                return this.printerStatusExecute ?? "add";
            }
            set
            {
                this.printerStatusExecute = value;
            }
        }
        /* Print Job Settings */

        /// <summary>
        /// Get or Set IsAlivePrintJob
        /// </summary>
        public string IsAlivePrintJob { get; set; }

        /// <summary>
        /// Get or Set TimePrintJob
        /// </summary>
        public string TimePrintJob { get; set; }

        /// <summary>
        /// Get or Set PrintJobExecute
        /// </summary>
        public string PrintJobExecute
        {
            get
            {
                // Same fallback as the other Execute properties: null reads as "add".
                return this.printJobExecute ?? "add";
            }
            set
            {
                this.printJobExecute = value;
            }
        }
        /* AD Refresh Settings */

        /// <summary>
        /// Get or Set TimerBaseADRefresh
        /// </summary>
        public string TimerBaseADRefresh { get; set; }

        /// <summary>
        /// Get or Set UpdateAbsoluteTimeADRefresh
        /// </summary>
        public string UpdateAbsoluteTimeADRefresh { get; set; }

        /// <summary>
        /// Get or Set AbsoluteTimeADRefresh
        /// </summary>
        public string AbsoluteTimeADRefresh { get; set; }

        /// <summary>
        /// Get or Set IsAliveADRefresh
        /// </summary>
        public string IsAliveADRefresh { get; set; }

        /// <summary>
        /// Get or Set TimeADRefresh
        /// </summary>
        public string TimeADRefresh { get; set; }

        /// <summary>
        /// Get or Set ADRefreshExecute
        /// </summary>
        public string ADRefreshExecute
        {
            get
            {
                // Same fallback as the other Execute properties: null reads as "add".
                return this.adRefreshExecute ?? "add";
            }
            set
            {
                this.adRefreshExecute = value;
            }
        }
        /* Access Control Settings */

        /// <summary>
        /// Get or Set IsAliveAccessControl
        /// </summary>
        public string IsAliveAccessControl { get; set; }

        /// <summary>
        /// Get or Set TimeAccessControl
        /// </summary>
        public string TimeAccessControl { get; set; }

        /// <summary>
        /// Get or Set AccessControlExecute
        /// </summary>
        public string AccessControlExecute
        {
            get
            {
                // Same fallback as the other Execute properties: null reads as "add".
                return this.accessControlExecute ?? "add";
            }
            set
            {
                this.accessControlExecute = value;
            }
        }
        /* Printer Synch Settings */

        /// <summary>
        /// Get or Set TimerBasePrinterSynch
        /// </summary>
        public string TimerBasePrinterSynch { get; set; }

        /// <summary>
        /// Get or Set UpdateAbsoluteTimePrinterSynch
        /// </summary>
        public string UpdateAbsoluteTimePrinterSynch { get; set; }

        /// <summary>
        /// Get or Set AbsoluteTimePrinterSynch
        /// </summary>
        public string AbsoluteTimePrinterSynch { get; set; }

        /// <summary>
        /// Get or Set IsAlivePrinterSynch
        /// </summary>
        public string IsAlivePrinterSynch { get; set; }

        /// <summary>
        /// Get or Set TimePrinterSynch
        /// </summary>
        public string TimePrinterSynch { get; set; }

        /// <summary>
        /// Get or Set PrinterSynchExecute
        /// </summary>
        public string PrinterSynchExecute
        {
            get
            {
                // Same fallback as the other Execute properties: null reads as "add".
                return this.printerSynchExecute ?? "add";
            }
            set
            {
                this.printerSynchExecute = value;
            }
        }
    }
}

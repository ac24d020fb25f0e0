/*
 * Holds form values for four scheduled tasks. Each task has an alive flag, a date, an hour and a
 * minute stored as strings, plus an execute mode. Every execute property reads as "add" while its
 * backing field is null. A new model, or one bound without that value, therefore reports add, and
 * assigning null restores that default.
 */
namespace Ralmevex.Valronia.Gui.Models
{
    // CollectionIntervalModel
    public class CollectionIntervalModel
    {
		/// <summary>
		/// These fields stay null until set; the getters below rely on that to supply the default.
		/// </summary>
		private string deviceInfoExecute; // DeviceInfoExecute
		private string printJobExecute; // PrintJobExecute
		private string adRefreshExecute; // ADRefreshExecute
		private string printerSynchExecute; // PrinterSynchExecute

        public string IsAliveDeviceInfo { get; set; }
        public string TimeDeviceInfoDate { get; set; }
        public string TimeDeviceInfoHour { get; set; }
        public string TimeDeviceInfoMinute { get; set; }
        public string DeviceInfoExecute
        {
            // Only null becomes "add"; an empty string from binding is returned as is.
            get { return deviceInfoExecute ?? "add"; }
            set { deviceInfoExecute = value; }
        }	// DeviceInfoExecute

        public string IsAlivePrintJob { get; set; }
        public string TimePrintJobDate { get; set; }
        public string TimePrintJobHour { get; set; }
        public string TimePrintJobMinute { get; set; }
        public string PrintJobExecute
        {
            get { return printJobExecute ?? "add"; }
            set { printJobExecute = value; }
        }	// PrintJobExecute

        public string IsAliveADRefresh { get; set; }
        public string TimeADRefreshDate { get; set; }
        public string TimeADRefreshHour { get; set; }
        public string TimeADRefreshMinute { get; set; }
        public string ADRefreshExecute
        {
            get { return adRefreshExecute ?? "add"; }
            set { adRefreshExecute = value; }
        }	// ADRefreshExecute

        public string IsAlivePrinterSynch { get; set; }
        public string TimePrinterSynchDate { get; set; }
        public string TimePrinterSynchHour { get; set; }
        public string TimePrinterSynchMinute { get; set; }
        public string PrinterSynchExecute
        {
            get { return printerSynchExecute ?? "add"; }
            set { printerSynchExecute = value; }
        }	// PrinterSynchExecute

    }
}

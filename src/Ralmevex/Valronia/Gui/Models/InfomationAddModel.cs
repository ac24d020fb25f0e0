/*
 * Form model for adding a status notification: how and to whom it is sent, how often, for which
 * printer, and one flag per printer event category at warning and error level. Several members
 * carry defaults, so a new, unbound instance already has them: protocol "email", interval "every",
 * and the firmware, hardware, service-call, supplies and database-size selections set to true,
 * while the other flags start false. Thresholds such as toner remains or database size are strings
 * beside matching ...Choose flags. PrinterList and ReceiverList supply the options for drop-down
 * lists.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;


namespace Ralmevex.Valronia.Gui.Models
{
    //添加信息通知用户
    public class InfomationAddModel
    {
        public string ActionName { get; set; }
        /// <summary>
        /// A public field rather than a property, so the MVC default model binder does not fill it
        /// from a post; SetLanguage or direct assignment sets it.
        /// </summary>
        public string Language;

        private bool _dataBaseError;

        /// <summary>
        /// These defaults hold until a bound value replaces them.
        /// </summary>
        private string protocol = "email";
        public string Protocol
        {
            get { return protocol; }
            set { protocol = value; }
        }
        public string Receiver { get; set; }
        private string interval = "every";
        public string Interval
        {
            get { return interval; }
            set { interval = value; }
        }
        public string Description { get; set; }
        public string StatusType { get; set; }
        public string OldStatusType { get; set; }
        public string TypeChange { get; set; }
        public string PrinterId { get; set; }
        public IEnumerable<SelectListItem> PrinterList { get; set; }
        public IEnumerable<SelectListItem> ReceiverList { get; set; }
        public bool CoverOpenWarning { get; set; }
        public bool CoverOpenError { get; set; }
        public bool DataWarning { get; set; }
        public bool DataError { get; set; }
        public bool FinisherWarning { get; set; }
        public bool FinisherError { get; set; }
        /// <summary>
        /// These warning and error flags start true, unlike the auto-properties around them, which
        /// start false.
        /// </summary>
        private bool firmwareWarning = true;
        public bool FirmwareWarning
        {
            get { return firmwareWarning; }
            set { firmwareWarning = value; }
        }

        private bool firmwareError = true;
        public bool FirmwareError
        {
            get { return firmwareError; }
            set { firmwareError = value; }
        }

        private bool hardwareWarning = true;
        public bool HardwareWarning
        {
            get { return hardwareWarning; }
            set { hardwareWarning = value; }
        }

        private bool hardwareError = true;
        public bool HardwareError
        {
            get { return hardwareError; }
            set { hardwareError = value; }
        }
        public bool JobCanceled { get; set; }
        public bool JobCanceledError { get; set; }
        public bool MediaWarning { get; set; }
        public bool MediaError { get; set; }
        public bool MFPWarning { get; set; }
        public bool MFPError { get; set; }
        public bool SecurityWarning { get; set; }
        public bool SecurityError { get; set; }
        public bool SensorWarning { get; set; }
        public bool SensorError { get; set; }
        public bool NetworkWarning { get; set; }
        public bool NetworkError { get; set; }
        private bool serviceCallWarning = true;
        public bool ServiceCallWarning
        {
            get { return serviceCallWarning; }
            set { serviceCallWarning = value; }
        }

        private bool serviceCall = true;
        public bool ServiceCall
        {
            get { return serviceCall; }
            set { serviceCall = value; }
        }
        public bool StackerWarning { get; set; }
        public bool StackerError { get; set; }
        public bool StorageWarning { get; set; }
        public bool StorageError { get; set; }

        private bool suppliesWarning = true;
        public bool SuppliesWarning
        {
            get { return suppliesWarning; }
            set { suppliesWarning = value; }
        }

        private bool suppliesError = true;
        public bool SuppliesError
        {
            get { return suppliesError; }
            set { suppliesError = value; }
        }
        public string TonerRemains { get; set; }
        public string ImageDrumLife { get; set; }
        public string BeltUnitLife { get; set; }
        public string StapleLife { get; set; }
        public string DiscardTonerBox { get; set; }
        public bool TonerRemainsChoose { get; set; }
        public bool ImageDrumLifeChoose { get; set; }
        public bool BeltUnitLifeChoose { get; set; }
        public bool StapleLifeChoose { get; set; }
        public bool DiscardTonerBoxChoose { get; set; }
        public bool TimeoutWarning { get; set; }
        public bool Timeout { get; set; }
        public bool OtherWarning { get; set; }
        public bool Other { get; set; }

        /// <summary>
        /// Backed by a private field with no extra logic, so it behaves like the auto-properties
        /// beside it.
        /// </summary>
        public bool DataBaseError { get { return _dataBaseError; } set { _dataBaseError = value; } }
        public bool ReportWarning { get; set; }
        public bool IcCardWarning { get; set; }

        /// <summary>
        /// Also a public field, so it stays true unless code sets it; form posts do not change it.
        /// </summary>
        public bool DataBaseSizeChooseEnable = true;
        private bool databaseSizeChoose = true;
        public bool DataBaseSizeChoose
        {
            get { return databaseSizeChoose; }
            set { databaseSizeChoose = value; }
        }
        
        public string DataBaseSize{ get; set; }
        public void SetLanguage(string lan)
        {
            Language = lan;
        }
    }
}

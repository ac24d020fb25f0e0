/*
 * Form model for adding an information action: UI fields such as action name, protocol, receiver,
 * interval and description come first, then a status-alert section of warning and error bool flags
 * per category, supply thresholds with matching choose flags, and a database-size threshold.
 * Nothing is validated. Every member is a plain auto-property except the two database-size flags,
 * which use backing fields so that they start true.
 */
namespace Ralmevex.Valronia.Biz.Models
{
    public class InfomationAddModel
    {
        #region ui properties
        public string ActionName { get; set; }
        public string Protocol { get; set; }
        public string Receiver { get; set; }
        public string Interval { get; set; }
        public string Description { get; set; }

        public string TypeChange { get; set; }
        #endregion

        #region Status Alert
        #region status group
        /// <summary>
        /// StatusType and PrinterId are strings, so nothing here checks that an id is numeric.
        /// </summary>
        public string StatusType { get; set; }

        public string PrinterId { get; set; }
        #endregion

        public string Language { get; set; }

        public bool CoverOpenWarning { get; set; }
        public bool CoverOpenError { get; set; }
        public bool DataWarning { get; set; }
        public bool DataError { get; set; }
        public bool FinisherWarning { get; set; }
        public bool FinisherError { get; set; }
        public bool FirmwareWarning { get; set; }
        public bool FirmwareError { get; set; }
        public bool HardwareWarning { get; set; }
        public bool HardwareError { get; set; }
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

        //ServiceCall
        public bool ServiceCallWarning { get; set; }
        public bool ServiceCall { get; set; }

        public bool StackerError { get; set; }
        public bool StackerWarning { get; set; }

        //online storage
        public bool StorageWarning { get; set; }
        public bool StorageError { get; set; }

        public bool SuppliesWarning { get; set; }
        public bool SuppliesError { get; set; }
        //Supplies-parameter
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
        //print job Timeout
        public bool Timeout { get; set; }
        public bool TimeoutWarning { get; set; }
        //Other
        public bool OtherWarning { get; set; }
        public bool Other { get; set; }
        public bool DataBaseError { get; set; }
        public bool ReportWarning { get; set; }

        public bool IcCardWarning { get; set; }

        /// <summary>
        /// Starts true, unlike every other bool in this model, so a new model has the database-size
        /// check chosen until a caller clears it.
        /// </summary>
        private bool databaseSizeChoose = true;
        public bool DataBaseSizeChoose
        {
            get { return databaseSizeChoose; }
            set { databaseSizeChoose = value; }
        }
        public string DataBaseSize { get; set; }

        /// <summary>
        /// Also starts true, and is separate from DataBaseSizeChoose, so whether the choice is
        /// enabled and whether it is chosen are set independently.
        /// </summary>
        private bool databaseSizeChooseEnable = true;
        public bool DataBaseSizeChooseEnable
        {
            get { return databaseSizeChooseEnable; }
            set { databaseSizeChooseEnable = value; }
        }
        #endregion
    }
}

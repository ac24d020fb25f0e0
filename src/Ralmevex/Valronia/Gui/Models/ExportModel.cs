namespace Ralmevex.Valronia.Gui.Models
{
    /// <summary>
    /// ExportModel
    /// </summary>
    public class ExportModel
    {
        /// <summary>
        /// tables of printer
        /// </summary>
        public string Printer { get; set; }

        /// <summary>
        /// tables of user
        /// </summary>
        public string User { get; set; }
        
        /// <summary>
        /// tables of schedule
        /// </summary>
        public string Schedule { get; set; }
        
        /// <summary>
        /// tables of setup info
        /// </summary>
        public string SetupInfo { get; set; }
        
        /// <summary>
        /// tables of printjob info
        /// </summary>
        public string PrintJobInfo { get; set; }

        /// <summary>
        /// tables of log
        /// </summary>
        public string Log { get; set; }

        /// <summary>
        /// tables of printerlogin
        /// </summary>
        public string PrinterLogin { get; set; }

        /// <summary>
        /// tables of printer status
        /// </summary>
        public string PrinterStatus { get; set; }

        /// <summary>
        /// tables of gaia status
        /// </summary>
        public string GaiaStatus { get; set; }

        /// <summary>
        /// tables of update interval
        /// </summary>
        public string UpdateInterval { get; set; }

        /// <summary>
        /// tables of mail settings
        /// </summary>
        public string MailSettings { get; set; }

        /// <summary>
        /// tables of amount settings
        /// </summary>
        public string AmountSettings { get; set; }
        
        /// <summary>
        /// tables of customize
        /// </summary>
        public string Customize { get; set; }

        /// <summary>
        /// each table end 
        /// </summary>
        public string Others { get; set; }

        /// <summary>
        /// file
        /// </summary>
        public string File { get; set; }

        /// <summary>
        /// IsFinish
        /// </summary>
        public bool IsFinish { get; set; }

        /// <summary>
        /// ConnetFlag
        /// </summary>
        public string ConnetFlag { get; set; }
    }
}

namespace Ralmevex.Valronia.Gui.Models
{
    /// <summary>
    /// ExportUserSetting model
    /// </summary>
    public class ExportUserSettingModel
    {
        /// <summary>
        /// Get or Set UserTableEnabled
        /// </summary>
        public bool UserTableEnabled { get; set; }

        /// <summary>
        /// Get or Set Path
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Get or Set Attributeid
        /// </summary>
        public string Attributeid
        {
            // Auto property with no default; it is null until assigned.
            get;
            set;
        }

        /// <summary>
        /// Get or Set IsSuccess
        /// </summary>
        public bool IsSuccess
        {
            // Starts false, so an export counts as failed until it is set to true.
            get;
            set;
        }

        /// <summary>
        /// Get or Set ResultTable
        /// </summary>
        public string ResultTable { get; set; }

        /// <summary>
        /// Get or set the sign which indicates if the exported file contains icc card data or not.
        /// </summary>
        public bool ICCardResult { get; set; }
    }
}

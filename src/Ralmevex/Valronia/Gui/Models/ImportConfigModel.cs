namespace Ralmevex.Valronia.Gui.Models
{
    /// <summary>
    /// Import config model
    /// </summary>
    public class ImportConfigModel
    {
        /// <summary>
        /// Get or Set FileName
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Get or Set IsFinish
        /// </summary>
        public bool IsFinish { get; set; }

        /// <summary>
        /// Get or Set ConnetFlag
        /// </summary>
        public string ConnetFlag { get; set; }

        /// <summary>
        /// Get or Set file
        /// </summary>
        public string File { get; set; }

        /// <summary>
        /// Get or Set SeletType
        /// </summary>
        public string SeletType { get; set; }
    }
}

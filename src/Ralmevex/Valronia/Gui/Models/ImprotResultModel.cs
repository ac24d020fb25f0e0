namespace Ralmevex.Valronia.Gui.Models
{
    /// <summary>
    /// ImprotResult model
    /// </summary>
    public class ImprotResultModel
    {
        /// <summary>
        /// Get or Set printerStatusTable
        /// </summary>
        public string printerStatusTable { get; set; }

        /// <summary>
        /// Get or Set userStatusTable
        /// </summary>
        public string userStatusTable { get; set; }

        /// <summary>
        /// Get or Set userGroupStatusTable
        /// </summary>
        public string userGroupStatusTable { get; set; }

        /// <summary>
        /// Get or Set usbAgentPrintsTable
        /// </summary>
        public string usbAgentPrintsTable { get; set; }
    }
}

namespace Ralmevex.Valronia.Gui.Models
{
    /// <summary>
    /// WebServerConfig model
    /// </summary>
    public class WebServerConfigModel
    {
        /// <summary>
        /// Get or Set OldPort
        /// </summary>
        public string OldPort { get; set; }

        /// <summary>
        /// Get or Set Type
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Get or Set EwsPort
        /// </summary>
        public string EwsPort { get; set; }

        /// <summary>
        /// Get or Set IisPort
        /// </summary>
        public string IisPort { get; set; }

        /// <summary>
        /// Get or Set ExistedWebSite
        /// </summary>
        public string ExistedWebSite { get; set; }

        /// <summary>
        /// Get or Set WebSite
        /// </summary>
        public string WebSite { get; set; }

        /// <summary>
        /// Get or Set IisSupport
        /// </summary>
        public bool IisSupport { get; set; }
    }
}

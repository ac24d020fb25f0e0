namespace Ralmevex.Valronia.Biz.Printer
{
    /// <summary>
    /// status tray 
    /// </summary>
    public class StatusTray
    {
        /// <summary>
        /// sel
        /// </summary>
        public string Sel { get; set; }

        /// <summary>
        /// text
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// code
        /// </summary>
        public string Code { get; set; }
    }
}

namespace Ralmevex.Valronia.Gui.Models
{
    /// <summary>
    /// User list model
    /// </summary>
    public class UserListModel
    {
        /// <summary>
        /// Get or Set ResultTable
        /// </summary>
        public string ResultTable { get; set; }

        /// <summary>
        /// Get or Set ErrorMessage
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Get or Set Result
        /// </summary>
        public string Result { get; set; }
    }
}

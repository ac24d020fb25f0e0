namespace Ralmevex.Valronia.Gui.Models
{
    /// <summary>
    /// User group priority model
    /// </summary>
    public class UserGroupPriorityModel
    {
        /// <summary>
        /// Get or Set GroupPriorityList
        /// </summary>
        public string GroupPriorityList { get; set; }

        /// <summary>
        /// Get or Set GroupPriorityResult
        /// </summary>
        public string GroupPriorityResult { get; set; }
    }
}

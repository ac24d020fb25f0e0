namespace Ralmevex.Valronia.Gui.Models
{
    /// <summary>
    /// User group model.
    /// </summary>
    public class UserGroupModel
    {
        /// <summary>
        /// Get or Set SelectableGroups.
        /// </summary>
        public string SelectableGroups { get; set; }
    }
}

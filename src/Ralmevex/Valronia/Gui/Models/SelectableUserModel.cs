namespace Ralmevex.Valronia.Gui.Models
{
    /// <summary>
    /// Selectable user model
    /// </summary>
    public class SelectableUserModel
    {
        /// <summary>
        /// Get or Set SelectableUsers
        /// </summary>
        public string SelectableUsers { get; set; }
    }
}

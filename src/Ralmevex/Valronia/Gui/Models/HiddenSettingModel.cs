namespace Ralmevex.Valronia.Gui.Models
{
    /// <summary>
    /// Hidden Setting Model
    /// </summary>
    public class HiddenSettingModel
    {
        /// <summary>
        /// Get or Set HiddenSettingFlag
        /// </summary>
        public bool HiddenSettingFlag { get; set; }
    }
}

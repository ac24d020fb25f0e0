
/*
 * Holds a single on/off flag for a hidden setting.
 */
namespace  Ralmevex.Valronia.Biz.Models
{
    public class HiddenSettingModel
    {
        public bool HiddenSettingFlag { get; set; }
    }
}

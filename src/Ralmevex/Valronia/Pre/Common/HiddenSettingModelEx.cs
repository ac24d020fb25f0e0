/*
 * Turns a GUI hidden-setting model into its Biz counterpart by copying its single
 * HiddenSettingFlag. Only the GUI-to-Biz direction exists; OptionService.SetHiddenSettingFlag
 * calls it before sending the flag.
 */
namespace Ralmevex.Valronia.Pre.Common
{
    using Ralmevex.Valronia.Biz.Models;

    /// <summary>
    /// HiddenSetting model exchange between Biz and Gui.
    /// </summary>
    public static class HiddenSettingModelEx
    {
        public static HiddenSettingModel ToBizHiddenSettingModel(this Gui.Models.HiddenSettingModel obj)
        {
            var m = new HiddenSettingModel
            {
                HiddenSettingFlag = obj.HiddenSettingFlag
            };

            return m;
        }
    }
}

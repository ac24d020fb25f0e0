/*
 * Looks up the "UserSetting" normal setting and sets the given action's result to false.
 */
namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// IsCommunitCateBiz。
    /// </summary>
    public class IsCommunicateBiz : Action
    {
        /// <summary>
        /// PinId
        /// </summary>
        private readonly string pinId;
        /// <summary>
        /// 是否进行
        /// </summary>
        /// <param name="act">Action</param>
        public override void DoExecute(Action act)
        {
            bool iscommu = false;
            var ss = Ralmevex.Valronia.Biz.Common.Setting.SettingFactory.GetInstance().GetComponent().GetNormalSetting("UserSetting");
            // The result is the false value assigned at the start; the setting read above does not
            // change it.
            act.SetResult(iscommu);
        }
    }
}

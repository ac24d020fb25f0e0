/*
 * Reads the toner limits stored in the PrinterSetting section for one printer ID. It returns them
 * as a dictionary with the keys colorLimit, monoLimit, whiteLimit and clearLimit. When no setting
 * exists, the result is an empty dictionary.
 */
using Ralmevex.Valronia.Biz.Common.Setting;
using System.Collections.Generic;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class GetTonerLimitAction : Action
    {
        private readonly int prinerId;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="PrinterId"></param>
        public GetTonerLimitAction(int PrinterId)
        {
            this.prinerId = PrinterId;
        }

        /// <summary>
        /// execute Action
        /// </summary>
        /// <param name="act"></param>
        public override void DoExecute(Action act)
        {
            ISettingComponent comp = SettingFactory.GetInstance().GetComponent();
            SettingInfo info = comp.GetNormalSetting("PrinterSetting", prinerId.ToString());
            Dictionary<string, string> m = new Dictionary<string, string>();

            // A null info skips all four entries, so callers must handle missing keys.
            if (info != null)
            {
                string colortonerlimit = info.Info["colortonerlimit"];
                string monotonerlimit = info.Info["monotonerlimit"];
                string whitetonerlimit = info.Info["whitetonerlimit"];
                string cleartonerLimit = info.Info["cleartonerlimit"];

                // An empty stored value becomes 0; for example an empty string yields "0", and
                // "500" stays "500".
                m.Add("colorLimit", colortonerlimit == "" ? "0" : colortonerlimit.ToString());
                m.Add("monoLimit", monotonerlimit == "" ? "0" : monotonerlimit.ToString());
                m.Add("whiteLimit", whitetonerlimit == "" ? "0" : whitetonerlimit.ToString());
                m.Add("clearLimit", cleartonerLimit == "" ? "0" : cleartonerLimit.ToString());

            }
            this.SetResult(m);
        }
    }
}

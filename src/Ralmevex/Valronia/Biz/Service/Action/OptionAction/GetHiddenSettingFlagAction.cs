/*
 * Reads the DisplayRealValueInJobLog system setting once per execution and hands it back to the
 * calling action as a bool through SetResult.
 */
using System;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Printer;
using Ralmevex.Valronia.Biz.Log;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.AccessControl;

namespace Ralmevex.Valronia.Biz.Service.Action.OptionAction
{
    /// <summary>
    /// 非表示機能するかどうかを確認するアクション
    /// </summary>
    public class GetHiddenSettingFlagAction : Action
    {
        /// <summary>
        /// Every path assigns this field before it is returned, so a value from an earlier run
        /// never reaches the result.
        /// </summary>
        private bool hiddenSettingFlag;

        /// <summary>
        /// アクションの実行
        /// </summary>
        /// <param name="act">結果を戻す場合、使用する変数</param>
        public override void DoExecute(Action act)
        {
            try
            {
                // The value is compared as an exact string, so " 1" or "true" give false.
                string status = SettingFactory.GetInstance()
                    .GetComponent()
                    .GetSystemSetting("DisplayRealValueInJobLog");
                // Only the setting value "1" turns the flag on; null, "null", empty, "0", any
                // other value and lookup errors all give false.
                if (status == null || status == "null" || status == "")
                {
                    hiddenSettingFlag = false;
                }
                else if (status == "0")
                {
                    hiddenSettingFlag = false;
                }
                else if (status == "1")
                {
                    hiddenSettingFlag = true;
                }
                else
                {
                    hiddenSettingFlag = false;
                }
            }
            catch
            {
                // The exception is swallowed without logging, so the caller cannot tell a failed
                // lookup from a setting of "0".
                hiddenSettingFlag = false;
            }

            // The caller receives a bool, not the raw setting string.
            act.SetResult(hiddenSettingFlag);
        }
    }
}

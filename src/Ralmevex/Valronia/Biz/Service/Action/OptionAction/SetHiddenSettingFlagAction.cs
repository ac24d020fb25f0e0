/*
 * Stores the hidden-setting flag as the DisplayRealValueInJobLog system setting, writing "1" when
 * it is set and "0" when it is not. Success is reported as a bool result.
 */
using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Biz.Service.Action.OptionAction
{
    class SetHiddenSettingFlagAction : Action
    {
        #region member variable
        private HiddenSettingModel _model;
        #endregion

        public SetHiddenSettingFlagAction(HiddenSettingModel model)
        {
             _model = model; 
        }

        public override void DoExecute(Action act)
        {
            try
            {
                if (!_model.HiddenSettingFlag)
                {
                    SettingFactory.GetInstance().GetComponent().SetSystemSetting("DisplayRealValueInJobLog", "0");
                }
                else
                {
                    SettingFactory.GetInstance().GetComponent().SetSystemSetting("DisplayRealValueInJobLog", "1");
                }
                act.SetResult(true);
            }
            catch
            {
                // Any exception, including one from a null model, becomes a false result instead
                // of propagating.
                act.SetResult(false);
            }
        }
    }
}

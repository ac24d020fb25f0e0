/*
 * Reads a system setting by key and sets it as the action result; only the "Collect.Password" key
 * is passed through EncryptedPasswordData before being returned.
 */
using System;
using Ralmevex.Valronia.Biz.Common.Setting;
using System.Security.Cryptography;
using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Service.ServiceLog; 

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class GetSystemSettingAction : Action
    {
        private readonly String key;
        public GetSystemSettingAction(String key)
        {
            this.key = key;
        }

        public override void DoExecute(Ralmevex.Valronia.Biz.Service.Action.Action act)
        {
            // Every other key returns whatever GetSystemSetting gives, unchanged; the comparison
            // is exact and case-sensitive, so a differently cased password key takes this path.
            if (key != "Collect.Password")
            {
                String value = SettingFactory.GetInstance().GetComponent().GetSystemSetting(key);
                act.SetResult(value);
                return;
            }
            // 从数据库取出密钥
            String data = SettingFactory.GetInstance().GetComponent().GetSystemSetting(key);
            String value1 =  EncryptedPasswordData(data);
            act.SetResult(value1);
        }
    }
}

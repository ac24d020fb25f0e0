/*
 * Stores one system setting by passing the key and value to the setting component when executed;
 * no result is set.
 */
using System;
using Ralmevex.Valronia.Biz.Common.Setting;

namespace Ralmevex.Valronia.Biz.Service.Action
{
	public class SetSystemSettingAction : Action
	{
		private readonly string _key;
		private readonly string _value;

		public SetSystemSettingAction(string key,string value)
		{
			this._key = key;
			this._value = value;
		}
		public override void DoExecute(Action act)
		{
			SettingFactory.GetInstance().GetComponent().SetSystemSetting(_key, _value);
		}
	}
}

/*
 * Runs one named data collection. The collect component from CollectFactory creates a collect
 * unit, and the unit supplies the collection condition registered under the name. Each outer key
 * of settings selects a condition setting by ID, and its inner pairs are applied with SetProperty.
 * The unit then runs the collection, and the resulting lists, keyed by string, are stored on act.
 */
using System.Collections.Generic;

using Ralmevex.Valronia.Biz.Collect;
using Ralmevex.Valronia.Biz.Common.Collect;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// CollectService
    /// Collectサービスの振る舞い用クラス
    /// CollectIDと処理の実体を継承したクラスを作成することで振る舞いの変更が可能
    /// </summary>
    public class ExecuteCollectionAction : Action
    {
        public ExecuteCollectionAction(string name, Dictionary<int, Dictionary<string, string>> settings)
        {
            this.name = name;
            this.settings = settings;
        }

        private readonly string name;
        private readonly Dictionary<int, Dictionary<string, string>> settings;

        /// <summary>
        /// 収集処理を実施する。
        /// </summary>
        public override void DoExecute(Action act)
        {
            Common.Collect.CollectFactory factory =
                (Common.Collect.CollectFactory)Common.Collect.CollectFactory.GetInstance();
            ICollectComponent comp = factory.GetComponent();
 
            // A direct cast, so if the component returns any other unit type an
            // InvalidCastException is thrown.
            CollectUnitImpl impl = (CollectUnitImpl)comp.CreateCollectUnit();
            // 名前に対応する収集条件を取得
            ICollectCondition condition = impl.GetCollectCondition(name);

            // 各収集条件情報のpropertyを設定
            foreach (KeyValuePair<int, Dictionary<string, string>> setting in settings)
            {
                // IDの収集条件設定取得
                ICollectConditionSetting cs = condition.GetCollectConditionSetting(setting.Key);
                // 収集条件propertyの設定
                foreach (KeyValuePair<string, string> prop in setting.Value)
                {
                    // Properties are applied in dictionary order, and a later value for the same
                    // key replaces an earlier one.
                    cs.SetProperty(prop.Key, prop.Value);
                }
            }
            Dictionary<string, List<ICollectData>> list = impl.ExecuteCollection(condition);

            // The collected data goes to the act that was passed in, not to this instance.
            act.SetResult(list);
        }
    }
}

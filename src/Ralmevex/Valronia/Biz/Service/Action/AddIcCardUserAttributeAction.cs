/*
 * Replaces the stored user attribute names, going from the old list to the new one, through the
 * user component. It then tries a user synchronisation and sets the outcome of the attribute
 * change as the result. The sync runs after the change, and any exception it throws is swallowed,
 * so the sync never alters the reported result.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.User;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.AccessControl;
using Ralmevex.Valronia.Biz.SystemMonitor;


namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// ic_card用户属性action
    /// </summary>
    public class AddIcCardUserAttributeAction : Action
    {
        private readonly List<string> _attributeNames;
        private readonly List<string> _oldattributeNames;
        // 构造init用户属性名称和旧的用户属性名称
        public AddIcCardUserAttributeAction(List<string> attributeNames,List<string> oldattributeNames)
        {
            this._attributeNames = attributeNames;
            this._oldattributeNames = oldattributeNames;
        }

        /// <summary>
        /// 执行操作
        /// </summary>
        /// <param name="act">该动作</param>
        /// <returns></returns>
        public override void DoExecute(Action act)
        {           
            // 取工场和组件(user)
            IUserComponent userComponent = UserFactory.GetInstance().GetComponent();
            // The boolean from ChangUserAttribute is what SetResult reports at the end, whatever
            // the later sync does.
            bool result =  userComponent.ChangUserAttribute(_attributeNames, _oldattributeNames);
            IUserComponent userComp = UserFactory.GetInstance().GetComponent();
            try
            {
                // Passing string.Empty here goes to SynchronizeADUserNew unchanged.
                userComp.SynchronizeADUserNew(string.Empty);
            }
            catch (Exception) {
                //ignore AD connection error
            }
            // The result goes on this instance, while the sibling actions set it on the passed
            // act.
            SetResult(result);
        }
    }
}

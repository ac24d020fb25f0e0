/*
 * Updates an existing user group's name and properties and saves it. It then resets its sub-group
 * link: the first sub-group is removed, and when a parent group id is given, that group is added
 * as a sub-group. The result set on the passed act is the loaded group, or null when groupId is
 * not positive.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.User;
using System.ServiceModel;
namespace Ralmevex.Valronia.Biz.Service.Action {
    //编辑组
    public class EditUserGroupAction : Action {
        private readonly int groupId;
        private readonly string groupName;
        private readonly Dictionary<string, string> propertys;
        private readonly string parentGroupId;

        //初始化数据
        public EditUserGroupAction(int groupId, string groupName, Dictionary<string, string> propertys, string parentGroupId) {
            this.groupId = groupId;
            this.groupName = groupName;
            this.propertys = propertys; 
            this.parentGroupId = parentGroupId;
        }

        //开始执行
        public override void DoExecute(Action act) {
            // 取工场和组件(user)
            IUserComponent userComponent = UserFactory.GetInstance().GetComponent();
            IUserGroup group = null;
            // With an id of zero or below, every edit is skipped and the result stays null.
            if (this.groupId > 0) {
                // 加载组对象
                group = userComponent.GetGroup(this.groupId);
                // 设置组名
                group.SetGroupName(this.groupName);
                // 设置组属性
                group.SetPropertys(this.propertys, false);
                // The save happens before the sub-group changes, and no further Save follows them
                // here.
                group.Save();
                //还原再复制
                if (group.GetSubGroup().Count > 0) {
                    // Only the first sub-group is removed; any others stay attached.
                    group.DeleteSubGroup(group.GetSubGroup()[0]);
                }
                // Null, empty or "0" means no parent. Any other text goes to int.Parse, so "12"
                // loads group 12 and non-numeric text throws.
                if (!String.IsNullOrEmpty(this.parentGroupId) && !this.parentGroupId.Equals("0")) {
                    IUserGroup pGroup = userComponent.GetGroup(int.Parse(this.parentGroupId));
                    group.AddSubGroup(pGroup);
                }
            }
            act.SetResult(group);
        }
    }
}

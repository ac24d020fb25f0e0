/*
 * Exposes user, user-group, login-account, synchronization, group-priority and logout operations
 * to the web layer by forwarding each call to a part that MEF fills through an [Import] property,
 * so composition must set those properties before any method is called. Most methods are one-line
 * pass-throughs with no checks of their own; a bad argument goes straight to the delegate, and an
 * unset property raises a NullReferenceException here. The GetSelect methods are the only ones
 * that build data: they read the full user or group lists through GetAllUser and GetAllUserGroup
 * and project them into MVC SelectListItem sequences for drop-down lists. Dispose releases the
 * base service and then a null-checked series of the imported parts.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Gui.Services.User.Interface;
namespace Ralmevex.Valronia.Gui.Services.Interface
{
    /// <summary>
    /// 用户服务类
    /// </summary>
    public class UserService : CommonService, IUserService
    {
        /// <summary>
        /// 用户增加器
        /// </summary>
        [Import]
        public IAddUser UserAdder { get; set; }

        /// <summary>
        /// 用户获取器
        /// </summary>
        [Import]
        public IGetUser UserGetter { get; set; }

        /// <summary>
        /// 用户组获取器
        /// </summary>
        [Import]
        public IGetUserGroup UserGroupGetter { get; set; }

        /// <summary>
        /// 用户登录账户增加器
        /// </summary>
        [Import]
        public IAddUserLoginAcount UserLoginAcountAdder { get; set; }

        /// <summary>
        /// 用户编辑器
        /// </summary>
        [Import]
        public IEditUser EditUserData { get; set; }

        /// <summary>
        /// 用户删除器
        /// </summary>
        [Import]
        public IDeleteUser DeleteUserData { get; set; }

        /// <summary>
        /// 用户组增加器
        /// </summary>
        [Import]
        public IAddUserGroup AddUserGroupData { get; set; }

        /// <summary>
        /// 用户组对组增加器
        /// </summary>
        [Import]
        public IAddSubUserGroupToUserGroup AddUserSubGroup { get; set; }
        
        /// <summary>
        /// 用户组编辑器
        /// </summary>
        [Import]
        public IEditUserGroup EditUserGroupData { get; set; }

        /// <summary>
        /// 用户组删除器
        /// </summary>
        [Import]
        public IDeleteUserGroup DeleteUserGroupData { get; set; }

        /// <summary>
        /// 用户同步器
        /// </summary>
        [Import]
        public ISynchronizeUser Synchronizer { get; set; }

        /// <summary>
        /// 用户List获取器
        /// </summary>
        [Import]
        public IGetUserList UserListGetter { get; set; }

        /// <summary>
        /// 访问控制服务
        /// </summary>
        [Import]
        public IAccessControlService AccessControlService { get; set; }

        /// <summary>
        /// 用户退出管理
        /// </summary>
        [Import]
        public IUserLogout LoginOutService { get; set; }

        #region IDisposable メンバ

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // Releases the CommonService resources before the imported parts; each part below is
            // checked for null because an import left unset by composition would otherwise throw
            // here and stop the remaining parts from being disposed.
            base.Dispose();

            if (this.UserAdder != null)
            {
                this.UserAdder.Dispose();
            }

            if (this.UserGetter != null)
            {
                this.UserGetter.Dispose();
            }

            if (this.UserGroupGetter != null)
            {
                this.UserGroupGetter.Dispose();
            }

            if (this.UserLoginAcountAdder != null)
            {
                this.UserLoginAcountAdder.Dispose();
            }

            if (this.EditUserData != null)
            {
                this.EditUserData.Dispose();
            }

            if (DeleteUserData != null)
            {
                this.DeleteUserData.Dispose();
            }

            if (this.AddUserGroupData != null)
            {
                this.AddUserGroupData.Dispose();
            }

            if (this.EditUserGroupData != null)
            {
                this.EditUserGroupData.Dispose();
            }

            if (this.DeleteUserGroupData != null)
            {
                this.DeleteUserGroupData.Dispose();
            }

            if (this.Synchronizer != null)
            {
                this.Synchronizer.Dispose();
            }

            if (this.UserListGetter != null)
            {
                this.UserListGetter.Dispose();
            }

            if (this.AccessControlService != null)
            {
                this.AccessControlService.Dispose();
            }

            if (this.LoginOutService != null)
            {
                this.LoginOutService.Dispose();
            }
        }

        #endregion

        #region IUserService メンバ

        /// <summary>
        /// 获取系统所有用户（过滤）
        /// </summary>
        /// <returns>系统中所有用户</returns>
        public List<IUser> GetFilterAllUser()
        {
            // Filtered variant; which users are left out is decided entirely by UserGetter, not
            // here.
            return UserGetter.GetFilterAllUser();
        }
        /// <summary>
        /// 获取系统所有用户
        /// </summary>
        /// <returns>系统中所有用户</returns>
        public List<IUser> GetAllUser()
        {
            // Returns the unfiltered list from UserGetter; GetSelectUser, GetSelectUserID and
            // GetSelectUserAndGroup all build on this call, so changing what it returns changes
            // every user drop-down.
            return UserGetter.GetAllUser();
        }

        /// <summary>
        /// 根据userId获得user
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <returns>用户信息</returns>
        public IUser GetUser(int userId)
        {
            // No range check on userId; what an unknown ID produces is decided by UserGetter.
            return this.UserGetter.GetUser(userId);
        }

        /// <summary>
        /// 获取系统所有用户组（过滤）
        /// </summary>
        /// <returns>系统中所有用户组</returns>
        public List<IUserGroup> GetFilterAllUserGroup()
        {
            // Filtered group list; the filtering rule lives in UserGroupGetter.
            return UserGroupGetter.GetFilterAllUserGroup();
        }

        /// <summary>
        /// 获取系统所有用户组
        /// </summary>
        /// <returns>系统中所有用户组</returns>
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Group", Justification = "快照监控集团"),
        SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "1#")]
        public List<IUserGroup> GetAllUserGroup()
        {
            // Source for GetSelectUserGroupID, GetSelectUserGroup and GetSelectUserAndGroup; the
            // SuppressMessage attributes only silence code-analysis rules and change no behaviour.
            return UserGroupGetter.GetAllUserGroup();
        }

        /// <summary>
        /// 根据GroupId获得用户组
        /// </summary>
        /// <param name="groupId">用户组ID</param>
        /// <returns>用户组信息</returns>
        public IUserGroup GetUserGroup(int groupId)
        {
            return UserGroupGetter.GetUserGroup(groupId);
        }

        /// <summary>
        /// 根据GroupName获得用户组
        /// </summary>
        /// <param name="groupName">用户组名称</param>
        /// <returns>用户组信息</returns>
        public IUserGroup GetUserGroupByName(string groupName)
        {
            // The name is forwarded unchanged, so case handling and duplicate names are resolved
            // by UserGroupGetter.
            return UserGroupGetter.GetUserGroupByName(groupName);
        }

        /// <summary>
        /// 添加一个用户
        /// </summary>
        /// <param name="displayName">显示名</param>
        /// <param name="userType">用户类型</param>
        /// <param name="propertys">用户属性</param>
        /// <param name="authIdentity">IC卡信息</param>
        /// <param name="authKey">PIN码信息</param>
        /// <param name="key">属性名Key值</param>
        /// <param name="value">属性名value值</param>
        /// <param name="DisplayName">显示名</param>
        /// <param name="LanguageCode">语言</param>
        /// <param name="ICCardInfo">IC卡信息</param>
        /// <returns>用户</returns>
        public IUser AddUser(string displayName, UserType userType, Dictionary<string, string> propertys, string authIdentity, string authKey, string key, string value, string DisplayName, string LanguageCode, string ICCardInfo)
        {
            // All ten arguments are passed positionally in declared order, and most are strings,
            // so swapping two here or in IAddUser would still compile but put values in the wrong
            // fields; displayName and DisplayName are forwarded as two separate values.
            return UserAdder.AddUser(displayName, userType, propertys, authIdentity, authKey, key, value, DisplayName, LanguageCode, ICCardInfo);
        }

        /// <summary>
        /// 根据User的ID添加(修改用户登录名及密码)
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <param name="name">登录名</param>
        /// <param name="password">密码</param>
        public void AddUserLoginAcount(int userId, string name, string password)
        {
            // The login name and password are passed as given; no hashing or validation happens in
            // this class.
            UserLoginAcountAdder.AddLoginAccount(userId, name, password);
        }

        /// <summary>
        /// 删除用户
        /// </summary>
        /// <param name="userId">用户ID</param>
        public void DeleteUser(int userId)
        {
            // Only the delete part is called; removing the user from groups is the separate
            // DeleteUserFromAllGroup call, which this method does not make.
            DeleteUserData.DeleteUser(userId);
        }

        /// <summary>
        /// 添加一个用户组
        /// </summary>
        /// <param name="groupName">用户组名</param>
        /// <param name="propertys">扩展属性,比如，ResourceResolution为1或者0,</param>
        /// <param name="parentGroupId">父组ID，空则没有父组</param>
        /// <returns>用户组</returns>
        public IUserGroup AddUserGroup(string groupName, Dictionary<string, string> propertys, string parentGroupId)
        {
            // parentGroupId is a string, unlike the int IDs elsewhere, and an empty value reaches
            // AddUserGroupData unchanged.
            return AddUserGroupData.AddUserGroup(groupName, propertys, parentGroupId);
        }
        /// <summary>
        /// 添加用户子组 
        /// </summary>
        /// <param name="parentGroup">父组</param>
        /// <param name="parentChild">子组</param>
        /// <returns>用户子组</returns>
        public IUserGroup AddSubUserGroupToUserGroup(int parentGroup, int parentChild)
        {
            // Both IDs are ints passed in parent, child order; the returned group comes from the
            // sub-group adder.
            return AddUserSubGroup.AddSubUserGroupToUserGroup(parentGroup, parentChild);
        }
        /// <summary>
        /// 编辑用户组
        /// </summary>
        /// <param name="groupId">用户组Id</param>
        /// <param name="groupName">用户组名</param>
        /// <param name="propertys">扩展属性,比如，ResourceResolution为1或者0,</param>
        /// <param name="parentGroupId">父组ID，空则没有父组</param>
        /// <returns>编集用户组</returns>
        public IUserGroup EditUserGroup(int groupId, string groupName, Dictionary<string, string> propertys, string parentGroupId)
        {
            // Takes the same arguments as AddUserGroup plus the groupId being edited, all
            // forwarded unchanged.
            return EditUserGroupData.EditUserGroup(groupId, groupName, propertys, parentGroupId);
        }

        /// <summary>
        /// 删除用户组
        /// </summary>
        /// <param name="group">用户组</param>
        public void DeleteUserGroup(int group)
        {
            DeleteUserGroupData.DeleteUserGroup(group);
        }

        /// <summary>
        /// 根据用户名获取用户
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <returns>用户</returns>
        public IUser GetUserByUserName(string userName)
        {
            return UserGetter.GetUserByUserName(userName);
        }

        /// <summary>
        /// 根据登录类型和验证信息获取用户（IC卡和PIN）
        /// </summary>
        /// <param name="loginType">登录类型</param>
        /// <param name="authIdentify">验证信息</param>
        /// <returns>用户</returns>
        public IUser GetUserByLoginTypeAuthIdentify(LoginType loginType, string authIdentify)
        {
            return UserGetter.GetUserByLoginTypeAuthIdentify(loginType, authIdentify);
        }

        /// <summary>
        /// 同步用户（从Ralmevex.Valronia.Active Directory账户数据库导岀器中获取Active Directory域中的用户和用户组动态数据
        /// </summary>
        /// <returns>Key值为提示消息</returns>
        public Dictionary<string, string> SynchronizeUser()
        {
            // Returns the synchronizer's dictionary as is; this class does not read it.
            return Synchronizer.SynchronizeUser();
        }

        /// <summary>
        /// Sql适配器管理器的formater类型的拼接字符串
        /// </summary>
        /// <param name="formater">sql适配器formater</param>
        /// <param name="userId">用户ID</param>
        /// <returns>返回的XML字符串</returns>
        public string UserList(string formater, int userId)
        {
            // The formatter name and user ID go straight to GetUserList, and the string it returns
            // is passed back untouched.
            return UserListGetter.GetUserList(formater, userId);
        }

        /// <summary>
        /// 读取用户组顺序
        /// </summary>
        /// <returns>用户组优先级顺序</returns>
        public string GetUserGroupPriority()
        {
            // The order is handled as one string and kept by AccessControlService; nothing here
            // parses or checks it.
            return AccessControlService.GetUserGroupPriority();
        }

        /// <summary>
        /// 设置用户组优先顺序
        /// </summary>
        /// <param name="groupOrder">用户组顺序</param>
        public void SetUserGroupPriority(string groupOrder)
        {
            // The same string form is written back without validation, so its format is whatever
            // AccessControlService accepts.
            AccessControlService.SetUserGroupPriority(groupOrder);
        }

        /// <summary>
        /// 编辑用户
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <param name="userName">用户名</param>
        /// <param name="userType">用户类型</param>
        /// <param name="dicData">需要修改的属性名及属性值字典</param>
        /// <param name="authorityId">修改的权限,如果没有则传Null</param>
        /// <param name="password">修改的密码,如果没有则传Null</param>
        /// <param name="key">属性名Key值</param>
        /// <param name="value">属性名value值</param>
        /// <param name="DisName">显示名</param>
        /// <param name="LanCode">语言</param>
        /// <param name="CardInfo">IC卡信息</param>
        /// <returns>用户Object</returns>
        public IUser EditUser(string userId, string userName, string userType, Dictionary<string, string> dicData, string authorityId, string password, string key, string value, string DisName, string LanCode, string CardInfo)
        {
            // userId and userType arrive as strings here, while GetUser and DeleteUser take an int
            // ID; all eleven arguments are forwarded positionally, so their order must match
            // IEditUser.EditUser.
            return EditUserData.EditUser(userId, userName, userType, dicData, authorityId, password, key, value, DisName, LanCode, CardInfo);
        }

        /// <summary>
        /// 将userID从所属的所有组中去除
        /// </summary>
        /// <param name="userId">用户ID</param>
        public void DeleteUserFromAllGroup(int userId)
        {
            // Handled by the user editor, EditUserData, rather than by a group part.
            this.EditUserData.DeleteUserFromAllGroup(userId);
        }

        /// <summary>
        /// 添加用户到组
        /// </summary>
        /// <param name="id">组ID</param>
        /// <param name="users">用户列表</param>
        public void AddUserToGroup(int id, List<int> users)
        {
            // id is the group and users the members to add; the list is passed on without checks
            // for duplicates or an empty list.
            this.EditUserData.AddUserToGroup(id, users);
        }

        /// <summary>
        /// 批量获得所属组名
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <returns>组信息</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1"),
         SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Group", Justification = "快照监控集团"),
         SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int", Justification = "快照监控int型")]
        public Dictionary<int, string> GetUserGroupNameByUser(List<int> userId)
        {
            // This and GetUserGroupNameByUserList both take a list of user IDs and return an
            // int-to-name dictionary, but they call different UserGroupGetter methods, which
            // decide how the results differ.
            return this.UserGroupGetter.GetUserGroupNameByUser(userId);
        }

        /// <summary>
        /// 获取指定用户的所有父组
        /// </summary>
        /// <param name="userId">用户Id</param>
        /// <returns>所属的组Id集合</returns>
        public List<IUserGroup> GetUserGroupByUser(int userId)
        {
            return this.UserGroupGetter.GetUserGroupByUser(userId);
        }

        /// <summary>
        /// 获取指定用户List的所有父组的IDName
        /// </summary>
        /// <param name="userId">用户List</param>
        /// <returns>所属的组IDName集合</returns>
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Group", Justification = "快照监控集团")]
        public Dictionary<int, string> GetUserGroupNameByUserList(List<int> userId)
        {
            return this.UserGroupGetter.GetUserGroupNameByUserList(userId);
        }

        /// <summary>
        /// 获取指定用户组下的所有用户
        /// </summary>
        /// <param name="groupId">用户组Id</param>
        /// <returns>所属的组Id集合</returns>
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Group", Justification = "快照监控集团")]
        public List<IUser> GetUserByGroup(int groupId)
        {
            return this.UserGetter.GetUserByGroup(groupId);
        }

        /// <summary>
        /// 删除指定用户组下的指定用户
        /// </summary>
        /// <param name="groupId">用户组Id</param>
        /// <param name="userId">用户Id</param>
        /// <returns>返回删除后的组</returns>
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Group", Justification = "快照监控集团")]
        public IUserGroup DeleteUserGroupAllMember(int groupId, string userId)
        {
            // Forwards one groupId and a string userId to the group editor and returns the group
            // it gives back.
            return this.EditUserGroupData.DeleteUserGroupAllMember(groupId, userId);
        }

        /// <summary>
        /// 获得Select系统中所有用户
        /// </summary>
        /// <returns>系统中所有用户</returns>
        public IEnumerable<SelectListItem> GetSelectUser()
        {
            // GetAllUser runs as soon as the query is built, but the projection is deferred, so
            // GetUserID and GetUserName run each time the returned sequence is enumerated,
            // creating new SelectListItem objects on every pass.
            var users = from u in GetAllUser()
                        select new SelectListItem
                        {
                            // The user ID is the option value and the user name the visible text;
                            // user 7 named ops gives value 7 and text ops.
                            Value = u.GetUserID().ToString(),
                            Text = u.GetUserName()
                        };
            return users;
        }

        /// <summary>
        /// 获得Selectid系统中所有用户
        /// </summary>
        /// <returns> id系统中所有用户</returns>
        public IEnumerable<SelectListItem> GetSelectUserID()
        {
            var users = from u in this.GetAllUser()
                        select new SelectListItem
                        {
                            // Text shows the ID, two spaces, then the name in parentheses, so ID 7
                            // named ops gives "7  (ops)".
                            Value = u.GetUserID().ToString(),
                            Text = u.GetUserID().ToString() + "  (" + u.GetUserName() + ")"
                        };

            return users;
        }

        /// <summary>
        /// 获得Selectid系统中所有用户组
        /// </summary>
        /// <returns>系统中所有用户组</returns>
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Group", Justification = "快照监控集团")]
        public IEnumerable<SelectListItem> GetSelectUserGroupID()
        {
            // Same deferred shape as GetSelectUserID, built from GetAllUserGroup; group 3 named
            // Sales gives value 3 and text "3  (Sales)".
            var userGroups = from u in this.GetAllUserGroup()
                             select new SelectListItem
                             {
                                 Value = u.GetGroupID().ToString(),
                                 Text = u.GetGroupID().ToString() + "  (" + u.GetGroupName() + ")"
                             };

            return userGroups;
        }

        /// <summary>
        /// 获得Select系统中所有用户组
        /// </summary>
        /// <returns>系统中所有用户组</returns>
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Group", Justification = "快照监控集团")]
        public IEnumerable<SelectListItem> GetSelectUserGroup()
        {
            // Group ID as value with no prefix, so these values look the same as user IDs;
            // GetSelectUserAndGroup adds its own prefix when both are mixed.
            var group = from u in GetAllUserGroup()
                        select new SelectListItem
                        {
                            Value = u.GetGroupID().ToString(),
                            Text = u.GetGroupName()
                        };
            return group;
        }

        /// <summary>
        /// 获得Select系统中所有用户和组
        /// </summary>
        /// <returns>系统中所有用户</returns>
        public IEnumerable<SelectListItem> GetSelectUserAndGroup()
        {
            // A List is used so the user items are materialized by AddRange before the group items
            // are appended; users always come first.
            List<SelectListItem> users = new List<SelectListItem>();
            users.AddRange(GetSelectUser());

            // Group values get a g. prefix so a user and a group with the same number stay
            // distinct: user 5 has value 5, group 5 has value g.5; code reading the posted value
            // must strip the prefix before parsing a group ID.
            var groups = from u in GetAllUserGroup()
                         select new SelectListItem
                         {
                             Value = "g." + u.GetGroupID().ToString(),
                             Text = u.GetGroupName()
                         };
            users.AddRange(groups);
            // Returned as a filled list, unlike the other GetSelect methods, so enumerating it
            // again does not rebuild the items.
            return users;
        }

        /// <summary>
        /// 指定会话编号，动态注销会话
        /// </summary>
        /// <param name="sessionId">会话编号</param>
        public void DestroySession(string sessionId)
        {
            // The session ID is passed to the logout part unchanged; ending the session is done
            // there.
            this.LoginOutService.DestroySession(sessionId);
        }

        /// <summary>
        /// 注销用户
        /// </summary>
        /// <param name="userId">用户编号</param>
        public void LogOut(int userId)
        {
            // Uses the same logout part as DestroySession, keyed by user ID instead of session.
            this.LoginOutService.LogOut(userId);
        }

        /// <summary>
        /// 通过域组取域用户
        /// </summary>
        /// <param name="adGroupName">域组名</param>
        /// <returns>域用户</returns>
        public List<IUser> GetADGroupMemberFromADDomain(string adGroupName)
        {
            // Domain group lookup goes through UserListGetter, not UserGetter, and its list is
            // returned unchanged.
            return UserListGetter.GetADGroupMemberFromADDomain(adGroupName);
        }

        /// <summary>
        /// 自定义IC卡属性信息
        /// </summary>
        /// <param name="attributeNames">属性名称数组</param>
        /// <param name="oldattributeNames">老属性名称数组</param>
        /// <returns>是否添加成功</returns>
        public bool AddIcCardUserAttribute(List<string> attributeNames, List<string> oldattributeNames)
        {
            // Both the new and the old attribute name lists go to the user editor, whose boolean
            // result is returned as is.
            return EditUserData.AddIcCardUserAttribute(attributeNames, oldattributeNames);
        }

        /// <summary>
        /// 语言通过卡片属性同步语言
        /// </summary>
        /// <param name="attributeLan">语言属性</param>
        /// <param name="attributecard">ic卡属性</param>
        /// <returns>返回属性值</returns>
        public string APICardLanAttributeSyn(string attributeLan, string attributecard)
        {
            // Forwards the two attribute names to the user editor and returns the string it
            // produces.
            return EditUserData.APICardLanAttributeSyn(attributeLan, attributecard);
        }

        #endregion
    }
}

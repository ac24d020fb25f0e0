using System;
using System.Collections.Generic;
using System.Web.Mvc;
using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    /// <summary>
    /// User and group management. Several members are also on ISynchronizeUser and IUserLogout, so
    /// keep those in step.
    /// </summary>
    public interface IUserService : IDisposable
    {
        #region  User Service Interface

        /// <summary>
        /// 获取全部用户
        /// </summary>
        /// <returns></returns>
        List<IUser> GetAllUser();

        /// <summary>
        /// 获取符合筛选条件所有用户
        /// </summary>
        /// <returns></returns>
        List<IUser> GetFilterAllUser();

        /// <summary>
        /// 获取指定用户
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        IUser GetUser(Int32 userId);

        /// <summary>
        /// 获取全部用户组
        /// </summary>
        /// <returns></returns>
        List<IUserGroup> GetAllUserGroup();

        /// <summary>
        /// 获取用户组成员
        /// </summary>
        /// <returns></returns>
        List<IUserGroup> GetFilterAllUserGroup();

        /// <summary>
        /// 获取指定用户组
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        IUserGroup GetUserGroup(Int32 groupId);

        /// <summary>
        /// 获取指定组名称
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        IUserGroup GetUserGroupByName(String groupName);

        /// <summary>
        /// 添加用户
        /// </summary>
        /// <param name="displayName"></param>
        /// <param name="userType"></param>
        /// <param name="propertys"></param>
        /// <returns></returns>
        IUser AddUser(string displayName, UserType userType, Dictionary<string, string> propertys,string authIdentity,string authKey, string key, string value, string DisplayName, string LanguageCode, string ICCardInfo);

        /// <summary>
        /// 添加用户登录信息
        /// </summary>
        /// <param name="displayName"></param>
        /// <param name="userType"></param>
        /// <param name="propertys"></param>
        void AddUserLoginAcount(int userId, string name, string password);

        /// <summary>
        /// 删除指定用户
        /// </summary>
        /// <param name="userId"></param>
        void DeleteUser(Int32 userId);

        /// <summary>
        /// 添加用户组
        /// </summary>
        /// <param name="groupName"></param>
        /// <param name="propertys"></param>
        /// <returns></returns>
        IUserGroup AddUserGroup(string groupName, Dictionary<string, string> propertys,String parentGroupId);

        /// <summary>
        /// 添加用户组成员
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="parentGroup"></param>
        /// <returns></returns>
        IUserGroup AddSubUserGroupToUserGroup(int parentGroup, int parentChild);

        /// <summary>
        /// 编辑用户组
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="groupName"></param>
        /// <param name="propertys"></param>
        /// <returns></returns>
        IUserGroup EditUserGroup(Int32 groupId, String groupName, Dictionary<string, string> propertys,String parentGroupId);

        /// <summary>
        /// 删除指定用户组
        /// </summary>
        /// <param name="groupId"></param>
        void DeleteUserGroup(Int32 groupId);

        /// <summary>
        /// 获取指定用户
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        IUser GetUserByUserName(String userName);

        /// <summary>
        /// 指定认证方式获取用户
        /// </summary>
        /// <param name="loginType"></param>
        /// <param name="authIdentify"></param>
        /// <returns></returns>
        IUser GetUserByLoginTypeAuthIdentify(LoginType loginType, String authIdentify);

        /// <summary>
        /// 同步用户
        /// </summary>
        /// <returns></returns>
        Dictionary<String, String> SynchronizeUser();

        /// <summary>
        /// 指定Format获取用户一覧
        /// </summary>
        /// <param name="formater"></param>
        /// <returns></returns>
        String UserList(String formater, int userId);

        /// <summary>
        /// ユーザグループ並び替えXML取得
        /// </summary>
        /// <returns></returns>
        String GetUserGroupPriority();

        /// <summary>
        /// ユーザグループ並び替えXML取得
        /// </summary>
        /// <returns></returns>
        void SetUserGroupPriority(String GroupOrder);

        /// <summary>
        /// 用户修改
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="userType"></param>
        /// <param name="propertys"></param>
        /// <returns></returns>
        IUser EditUser(string userId, string userName, string userType, Dictionary<string, string> dicData, string authorityId, string password, string key,string value,string DisName,string LanCode,string CardInfo);

        /// <summary>
        /// 组删除并不连带删除成员
        /// </summary>
        /// <param name="p"></param>
        void DeleteUserFromAllGroup(int userId);

        /// <summary>
        /// 指定组添加指定用户
        /// </summary>
        /// <param name="p"></param>
        void AddUserToGroup(int id, List<int> users);

        /// <summary>
        /// 指定用户获取改用户所属用户组
        /// </summary>
        /// <param name="userId"></param>
        List<IUserGroup> GetUserGroupByUser(int userId);

        /// <summary>
        /// 根据多个用户返回改多个用户所属的用户组
        /// </summary>
        /// <param name="userId"></param>
        Dictionary<int, string> GetUserGroupNameByUser(List<int> userId);

        /// <summary>
        /// 通过指定组获取该组内成员
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        List<IUser> GetUserByGroup(int p);

        /// <summary>
        /// 通过指定组id清除该组所有成员
        /// </summary>
        /// <param name="p"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        IUserGroup DeleteUserGroupAllMember(int p, string userId);

        /// <summary>
        /// 指定Session IDのハンドラにセッション破棄を通知する。
        /// </summary>
        /// <param name="sessionId"></param>
        void DestroySession(string sessionId);

        /// <summary>
        /// These dropdown sources differ only by whether item values are names or ids.
        /// </summary>
        IEnumerable<SelectListItem> GetSelectUser();
        /// <summary>
        /// Id-valued user dropdown.
        /// </summary>
        IEnumerable<SelectListItem> GetSelectUserID();
        /// <summary>
        /// Name-valued group dropdown.
        /// </summary>
        IEnumerable<SelectListItem> GetSelectUserGroup();
        /// <summary>
        /// Id-valued group dropdown.
        /// </summary>
        IEnumerable<SelectListItem> GetSelectUserGroupID();
        /// <summary>
        /// Users and groups combined in one list.
        /// </summary>
        IEnumerable<SelectListItem> GetSelectUserAndGroup();
        /// <summary>
        /// 指定ID
        /// </summary>
        /// <param name="userId"></param>
        void LogOut(Int32 userId);

        /// <summary>
        /// 获取AD指定组员
        /// </summary>
        /// <param name="adGroupName"></param>
        /// <returns></returns>
        List<IUser> GetADGroupMemberFromADDomain(String adGroupName);

        /// <summary>
        /// 添加IC卡用户属性
        /// </summary>
        /// <param name="attributeNames"></param>
        bool AddIcCardUserAttribute(List<string> attributeNames,List<string> oldattributeNames);

        //A认证卡方式及认证方式属性同步
        string APICardLanAttributeSyn(string attributeLan, string attributecard);

        /// <summary>
        /// 根据多个用户返回改多个用户所属的用户组
        /// </summary>
        /// <param name="userId"></param>
        Dictionary<int, string> GetUserGroupNameByUserList(List<int> userId);

        #endregion
    }
}

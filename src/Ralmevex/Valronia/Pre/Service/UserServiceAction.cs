using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Web.Hosting;
using Ralmevex.Valronia.Biz.User;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Log;

namespace Ralmevex.Valronia.Pre.Service
{
    [ServiceContract(ConfigurationName = "UserServiceAction")]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public interface UserServiceAction
    {
        /// <summary>
        /// The method of adding user.
        /// </summary>
        /// <param name="displayName">
        /// The name of the user to be added.
        /// </param>
        /// <returns>
        /// return obj is IUser,can get user information.
        /// </returns>
        [OperationContract]
        [ServiceKnownType(typeof(User))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(UserGroup))]
        [ServiceKnownType(typeof(Property))]
        [ServiceKnownType(typeof(UserPermissionInfo))]
        [ServiceKnownType(typeof(UserPermissionInfo[]))]
        [ServiceKnownType(typeof(LoginAccount))]
        [ServiceKnownType(typeof(LoginAccount[]))]
        [ServiceKnownType(typeof(LoginType))]
        [ServiceKnownType(typeof(UserType))]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(object[]))]
        IUser AddUser(String displayName, UserType userType, Dictionary<String, String> propertys, String authIdentity, String authKey, string key, string value, string DisplayName, string LanguageCode, string ICCardInfo, string sessionID);

        /// <summary>
        /// The method of editting user property.
        /// </summary>
        /// <param name="userId">
        /// The id of the user to be edited.
        /// </param>
        /// <param name="userName">
        /// The name of the user to be edited.
        /// </param>
        /// <returns>
        /// return obj is IUser, can get user information.
        /// </returns>
        [OperationContract]
        [ServiceKnownType(typeof(User))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(UserGroup))]
        [ServiceKnownType(typeof(Property))]
        [ServiceKnownType(typeof(UserPermissionInfo))]
        [ServiceKnownType(typeof(UserPermissionInfo[]))]
        [ServiceKnownType(typeof(LoginAccount))]
        [ServiceKnownType(typeof(LoginAccount[]))]
        [ServiceKnownType(typeof(LoginType))]
        [ServiceKnownType(typeof(UserType))]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(object[]))]
        IUser EditUser(String userId, String userName, String userType, Dictionary<String, String> propertys, String authIdentity, String authKey, string key, string value, string DisName, string LanCode, string CardInfo, string sessionID);

        /// <summary>
        /// The method of deleting user.
        /// </summary>
        /// <param name="userID">
        /// The ID of the user to be deleted.
        /// </param>
        [OperationContract]
        void DeleteUser(int userID, string sessionID);

        /// <summary>
        /// The method of adding usergroup.
        /// </summary>
        /// <param name="displayName">
        /// the name of usergroup to be added.
        /// </param>
        /// <returns>
        /// IUserGroup obj, can get ID.
        /// </returns>
        [OperationContract]
        [ServiceKnownType(typeof(User))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(UserGroup))]
        [ServiceKnownType(typeof(Property))]
        [ServiceKnownType(typeof(UserPermissionInfo))]
        [ServiceKnownType(typeof(UserPermissionInfo[]))]
        [ServiceKnownType(typeof(LoginAccount))]
        [ServiceKnownType(typeof(LoginAccount[]))]
        [ServiceKnownType(typeof(LoginType))]
        [ServiceKnownType(typeof(UserType))]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(object[]))]
        IUserGroup AddUserGroup(String displayName, Dictionary<String, String> propertys, String parentGroupId, string sessionID);

        /// <summary>
        /// The method of adding user to usergroup.
        /// </summary>
        [OperationContract]
        [ServiceKnownType(typeof(User))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(UserGroup))]
        [ServiceKnownType(typeof(Property))]
        [ServiceKnownType(typeof(UserPermissionInfo))]
        [ServiceKnownType(typeof(UserPermissionInfo[]))]
        [ServiceKnownType(typeof(LoginAccount))]
        [ServiceKnownType(typeof(LoginAccount[]))]
        [ServiceKnownType(typeof(LoginType))]
        [ServiceKnownType(typeof(UserType))]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(object[]))]
        IUserGroup AddUserToUserGroup(int groupId, System.Collections.Generic.List<int> userIds, string sessionID);

        /// <summary>
        /// The method of adding subusergroup to the usergroup.
        /// </summary>
        [OperationContract]
        [ServiceKnownType(typeof(User))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(UserGroup))]
        [ServiceKnownType(typeof(Property))]
        [ServiceKnownType(typeof(UserPermissionInfo))]
        [ServiceKnownType(typeof(UserPermissionInfo[]))]
        [ServiceKnownType(typeof(LoginAccount))]
        [ServiceKnownType(typeof(LoginAccount[]))]
        [ServiceKnownType(typeof(LoginType))]
        [ServiceKnownType(typeof(UserType))]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(object[]))]
        IUserGroup AddSubGroupToUserGroup(int parentGroupId, int childGroupId, string sessionID);

        /// <summary>
        /// The method of editing user usergroup.
        /// </summary>
        [OperationContract]
        [ServiceKnownType(typeof(User))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(UserGroup))]
        [ServiceKnownType(typeof(Property))]
        [ServiceKnownType(typeof(UserPermissionInfo))]
        [ServiceKnownType(typeof(UserPermissionInfo[]))]
        [ServiceKnownType(typeof(LoginAccount))]
        [ServiceKnownType(typeof(LoginAccount[]))]
        [ServiceKnownType(typeof(LoginType))]
        [ServiceKnownType(typeof(UserType))]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(object[]))]
        IUserGroup EditUserGroup(int groupId, String groupName, Dictionary<String, String> propertys, String parentGroupId, string sessionID);

        /// <summary>
        /// The method of deleting user-usergroup.
        /// </summary>
        [OperationContract]
        void DeleteUserGroup(int groupId, string sessionID);

        /// <summary>
        /// The method of getting IUser object by ID.
        /// </summary>
        /// <param name="userId">
        /// The ID of the user to be get.
        /// </param>
        /// <returns>
        /// IUser object.
        /// </returns>
        [OperationContract()]
        [ServiceKnownType(typeof(User))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(UserGroup))]
        [ServiceKnownType(typeof(Property))]
        [ServiceKnownType(typeof(UserPermissionInfo))]
        [ServiceKnownType(typeof(UserPermissionInfo[]))]
        [ServiceKnownType(typeof(LoginAccount))]
        [ServiceKnownType(typeof(LoginAccount[]))]
        [ServiceKnownType(typeof(LoginType))]
        [ServiceKnownType(typeof(UserType))]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(object[]))]
        IUser GetUser(int userId, string sessionID);

        /// <summary>
        /// The method of getting IUser object by username.
        /// </summary>
        /// <returns>
        /// Returns IUser object.
        /// </returns>
        [OperationContract()]
        [ServiceKnownType(typeof(User))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(UserGroup))]
        [ServiceKnownType(typeof(Property))]
        [ServiceKnownType(typeof(UserPermissionInfo))]
        [ServiceKnownType(typeof(UserPermissionInfo[]))]
        [ServiceKnownType(typeof(LoginAccount))]
        [ServiceKnownType(typeof(LoginAccount[]))]
        [ServiceKnownType(typeof(LoginType))]
        [ServiceKnownType(typeof(UserType))]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(object[]))]
        IUser GetUserByUserName(string userName, string sessionID);

        /// <summary>
        /// Get IUser object by login account.
        /// </summary>
        [OperationContract()]
        [ServiceKnownType(typeof(User))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(UserGroup))]
        [ServiceKnownType(typeof(Property))]
        [ServiceKnownType(typeof(UserPermissionInfo))]
        [ServiceKnownType(typeof(UserPermissionInfo[]))]
        [ServiceKnownType(typeof(LoginAccount))]
        [ServiceKnownType(typeof(LoginAccount[]))]
        [ServiceKnownType(typeof(LoginType))]
        [ServiceKnownType(typeof(UserType))]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(object[]))]
        IUser GetUserByLoginAccount(LoginType loginType, string authIdentify, string sessionID);

        /// <summary>
        /// Get all users list.
        /// </summary>
        [OperationContract()]
        [ServiceKnownType(typeof(User))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(UserGroup))]
        [ServiceKnownType(typeof(Property))]
        [ServiceKnownType(typeof(UserPermissionInfo))]
        [ServiceKnownType(typeof(UserPermissionInfo[]))]
        [ServiceKnownType(typeof(LoginAccount))]
        [ServiceKnownType(typeof(LoginAccount[]))]
        [ServiceKnownType(typeof(LoginType))]
        [ServiceKnownType(typeof(UserType))]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(object[]))]
        System.Collections.Generic.List<IUser> GetAllUser(string sessionID);

        /// <summary>
        /// TheMethod of getting all user without password.
        /// </summary>
        [OperationContract()]
        [ServiceKnownType(typeof(User))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(UserGroup))]
        [ServiceKnownType(typeof(Property))]
        [ServiceKnownType(typeof(UserPermissionInfo))]
        [ServiceKnownType(typeof(UserPermissionInfo[]))]
        [ServiceKnownType(typeof(LoginAccount))]
        [ServiceKnownType(typeof(LoginAccount[]))]
        [ServiceKnownType(typeof(LoginType))]
        [ServiceKnownType(typeof(UserType))]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(object[]))]
        System.Collections.Generic.List<IUser> GetFilterAllUser(string sessionID);

        /// <summary>
        /// The method of getting all usergroup by list.
        /// </summary>
        [OperationContract()]
        [ServiceKnownType(typeof(User))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(UserGroup))]
        [ServiceKnownType(typeof(Property))]
        [ServiceKnownType(typeof(UserPermissionInfo))]
        [ServiceKnownType(typeof(UserPermissionInfo[]))]
        [ServiceKnownType(typeof(LoginAccount))]
        [ServiceKnownType(typeof(LoginAccount[]))]
        [ServiceKnownType(typeof(LoginType))]
        [ServiceKnownType(typeof(UserType))]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(object[]))]
        System.Collections.Generic.List<IUserGroup> GetAllUserGroup(string sessionID);

        /// <summary>
        /// The method of getting all usergroup filter LDAP group.
        /// </summary>
        [OperationContract()]
        [ServiceKnownType(typeof(User))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(UserGroup))]
        [ServiceKnownType(typeof(Property))]
        [ServiceKnownType(typeof(UserPermissionInfo))]
        [ServiceKnownType(typeof(UserPermissionInfo[]))]
        [ServiceKnownType(typeof(LoginAccount))]
        [ServiceKnownType(typeof(LoginAccount[]))]
        [ServiceKnownType(typeof(LoginType))]
        [ServiceKnownType(typeof(UserType))]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(object[]))]
        System.Collections.Generic.List<IUserGroup> GetFilterAllUserGroup(string sessionID);

        /// <summary>
        /// The method of getting IUserGroup object by ID.
        /// </summary>
        /// <param name="groupId">
        /// The ID of the usergroup to be get.
        /// </param>
        /// <returns>
        /// IUserGroup object.
        /// </returns>
        [OperationContract()]
        [ServiceKnownType(typeof(User))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(UserGroup))]
        [ServiceKnownType(typeof(Property))]
        [ServiceKnownType(typeof(UserPermissionInfo))]
        [ServiceKnownType(typeof(UserPermissionInfo[]))]
        [ServiceKnownType(typeof(LoginAccount))]
        [ServiceKnownType(typeof(LoginAccount[]))]
        [ServiceKnownType(typeof(LoginType))]
        [ServiceKnownType(typeof(UserType))]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(object[]))]
        IUserGroup GetUserGroup(int groupId, string sessionID);

        /// <summary>
        /// The method of getting IUserGroup object by name.
        /// </summary>
        /// <returns>
        /// IUserGroup object.
        /// </returns>
        [OperationContract()]
        [ServiceKnownType(typeof(User))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(UserGroup))]
        [ServiceKnownType(typeof(Property))]
        [ServiceKnownType(typeof(UserPermissionInfo))]
        [ServiceKnownType(typeof(UserPermissionInfo[]))]
        [ServiceKnownType(typeof(LoginAccount))]
        [ServiceKnownType(typeof(LoginAccount[]))]
        [ServiceKnownType(typeof(LoginType))]
        [ServiceKnownType(typeof(UserType))]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(object[]))]
        IUserGroup GetUserGroupByName(string groupName, string sessionID);

        /// <summary>
        /// Login method.
        /// </summary>
        [OperationContract()]
        [ServiceKnownType(typeof(User))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(UserGroup))]
        [ServiceKnownType(typeof(Property))]
        [ServiceKnownType(typeof(UserPermissionInfo))]
        [ServiceKnownType(typeof(UserPermissionInfo[]))]
        [ServiceKnownType(typeof(LoginAccount))]
        [ServiceKnownType(typeof(LoginAccount[]))]
        [ServiceKnownType(typeof(LoginType))]
        [ServiceKnownType(typeof(UserType))]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(object[]))]
        object Login(String userName, String password, string sessionID);

        /// <summary>
        /// Logout method.
        /// </summary>
        [OperationContract]
        void Logout(int userId, string sessionId);

        /// <summary>
        /// Destroy session.
        /// </summary>
        [OperationContract]
        void DestroySession(string sessionID);

        /// <summary>
        /// Adding login account.
        /// </summary>
        [OperationContract]
        void AddLoginAccount(int userId, string name, string password, string sessionID);

        /// <summary>
        /// 普通用户同步ActiveDirectory用户
        /// </summary>
        [OperationContract]
        Dictionary<string, string> SynchronizeUser(string sessionID);

        /// <summary>
        /// 获取用户列表
        /// </summary>
        /// <returns>
        ///  返回ADUSER列表 和 数据库存储的对象ID的Xml文档
        /// </returns>
        [OperationContract]
        string GetUserList(string formater, int userId, string sessionID);

        /// <summary>
        /// 根据用户ID获取用户所在组列表
        /// </summary>
        /// <returns>
        /// 返回 多个组 列表
        /// </returns>
        [OperationContract]
        [ServiceKnownType(typeof(User))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(UserGroup))]
        [ServiceKnownType(typeof(Property))]
        [ServiceKnownType(typeof(UserPermissionInfo))]
        [ServiceKnownType(typeof(UserPermissionInfo[]))]
        [ServiceKnownType(typeof(LoginAccount))]
        [ServiceKnownType(typeof(LoginAccount[]))]
        [ServiceKnownType(typeof(LoginType))]
        [ServiceKnownType(typeof(UserType))]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(object[]))]
        System.Collections.Generic.List<IUserGroup> GetUserGroupByUser(int userId, string sessionID);

        /// <summary>
        /// 根据用户ID列表获取用户于组配对字典
        /// </summary>
        /// <returns>
        /// 返回 多个组 id 和 name 的字典
        /// </returns>
        [OperationContract]
        [ServiceKnownType(typeof(User))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(UserGroup))]
        [ServiceKnownType(typeof(Property))]
        [ServiceKnownType(typeof(UserPermissionInfo))]
        [ServiceKnownType(typeof(UserPermissionInfo[]))]
        [ServiceKnownType(typeof(LoginAccount))]
        [ServiceKnownType(typeof(LoginAccount[]))]
        [ServiceKnownType(typeof(LoginType))]
        [ServiceKnownType(typeof(UserType))]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(object[]))]
        System.Collections.Generic.Dictionary<int, string> GetUserGroupNameByUser(System.Collections.Generic.List<int> userId, string sessionID);
        /// <summary>
        /// 根据用户ID列表获取用户于组配对字典
        /// </summary>
        /// <returns>
        /// 返回 多个组 id 和 name 的字典
        /// </returns>
        [OperationContract]
        [ServiceKnownType(typeof(User))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(UserGroup))]
        [ServiceKnownType(typeof(Property))]
        [ServiceKnownType(typeof(UserPermissionInfo))]
        [ServiceKnownType(typeof(UserPermissionInfo[]))]
        [ServiceKnownType(typeof(LoginAccount))]
        [ServiceKnownType(typeof(LoginAccount[]))]
        [ServiceKnownType(typeof(LoginType))]
        [ServiceKnownType(typeof(UserType))]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(object[]))]
        System.Collections.Generic.Dictionary<int, string> GetUserGroupNameByUserList(System.Collections.Generic.List<int> userId, string sessionID);
        /// <summary>
        /// 从所有组中删除用户
        /// </summary>
        [OperationContract]
        [ServiceKnownType(typeof(User))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(UserGroup))]
        [ServiceKnownType(typeof(Property))]
        [ServiceKnownType(typeof(UserPermissionInfo))]
        [ServiceKnownType(typeof(UserPermissionInfo[]))]
        [ServiceKnownType(typeof(LoginAccount))]
        [ServiceKnownType(typeof(LoginAccount[]))]
        [ServiceKnownType(typeof(LoginType))]
        [ServiceKnownType(typeof(UserType))]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(object[]))]
        void DeleteUserFromAllGroup(int userId, string sessionID);

        /// <summary>
        /// 根据组获取用户信息
        /// </summary>
        [OperationContract]
        [ServiceKnownType(typeof(User))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(UserGroup))]
        [ServiceKnownType(typeof(Property))]
        [ServiceKnownType(typeof(UserPermissionInfo))]
        [ServiceKnownType(typeof(UserPermissionInfo[]))]
        [ServiceKnownType(typeof(LoginAccount))]
        [ServiceKnownType(typeof(LoginAccount[]))]
        [ServiceKnownType(typeof(LoginType))]
        [ServiceKnownType(typeof(UserType))]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(object[]))]
        System.Collections.Generic.List<IUser> GetUserByGroup(int groupId, string sessionID);

        /// <summary>
        /// 根据组ID 清空组 并删除对应的用户与组的关系，迭代
        /// </summary>
        [OperationContract]
        [ServiceKnownType(typeof(User))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(UserGroup))]
        [ServiceKnownType(typeof(Property))]
        [ServiceKnownType(typeof(UserPermissionInfo))]
        [ServiceKnownType(typeof(UserPermissionInfo[]))]
        [ServiceKnownType(typeof(LoginAccount))]
        [ServiceKnownType(typeof(LoginAccount[]))]
        [ServiceKnownType(typeof(LoginType))]
        [ServiceKnownType(typeof(UserType))]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(object[]))]
        IUserGroup DeleteUserGroupAllMember(int groupId, string userId, string sessionID);

        /// <summary>
        /// return AD组成员列表
        /// </summary>
        [OperationContract()]
        [ServiceKnownType(typeof(User))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(UserGroup))]
        [ServiceKnownType(typeof(Property))]
        [ServiceKnownType(typeof(UserPermissionInfo))]
        [ServiceKnownType(typeof(UserPermissionInfo[]))]
        [ServiceKnownType(typeof(LoginAccount))]
        [ServiceKnownType(typeof(LoginAccount[]))]
        [ServiceKnownType(typeof(LoginType))]
        [ServiceKnownType(typeof(UserType))]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(object[]))]
        List<IUser> GetADGroupMemberFromADDomain(string adGroupName, string sessionID);

        [OperationContract]
        [ServiceKnownType(typeof(User))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(UserGroup))]
        [ServiceKnownType(typeof(Property))]
        [ServiceKnownType(typeof(UserPermissionInfo))]
        [ServiceKnownType(typeof(UserPermissionInfo[]))]
        [ServiceKnownType(typeof(LoginAccount))]
        [ServiceKnownType(typeof(LoginAccount[]))]
        [ServiceKnownType(typeof(LoginType))]
        [ServiceKnownType(typeof(UserType))]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(object[]))]
        bool AddIcCardUserAttribute(List<string> attributeNames, List<string> oldattributeNames, string sessionID);


        [OperationContract]
        [ServiceKnownType(typeof(User))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(UserGroup))]
        [ServiceKnownType(typeof(Property))]
        [ServiceKnownType(typeof(UserPermissionInfo))]
        [ServiceKnownType(typeof(UserPermissionInfo[]))]
        [ServiceKnownType(typeof(LoginAccount))]
        [ServiceKnownType(typeof(LoginAccount[]))]
        [ServiceKnownType(typeof(LoginType))]
        [ServiceKnownType(typeof(UserType))]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(object[]))]
        string APICardLanAttributeSyn(string attributeLan, string attributecard, string sessionID);
    }
}

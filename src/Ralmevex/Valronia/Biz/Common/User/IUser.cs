/*
 * Declares the contract for one user record: a string-keyed property bag, the login accounts
 * attached to it, identity and type queries, group membership, per-user settings and per-service
 * permission info. Setters are paired with two Save overloads, one taking a key and a value and
 * one taking nothing and returning a string.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Biz.Common.User
{
    public interface IUser
    {
        Dictionary<string, string> GetPropertys();
        /// <summary>
        /// isMerge defaults to false, so a call with only the dictionary passes false; what merging
        /// does is left to the implementation.
        /// </summary>
        void SetPropertys(Dictionary<string, string> propertysValue, bool isMerge = false);
        void SetPropertys(string propertyName, string propertyValue);
        void AddLoginAccount(LoginAccount loginAccount);
        List<LoginAccount> GetLoginAccount();
        LoginAccount GetLoginAccount(int accountId);
        void Delete();
        void DeleteLoginAccount(LoginAccount loginAccount);
        void DeleteLoginAccount(int accountId);
        string GetAuthKey(string authIdentify);
        int GetUserID();
        string GetUserName();
        string GetUserLanguage();
        string GetUserICCard();
        UserType GetUserType();
        /// <summary>
        /// GetUserType and GetRealUserType are separate members, so an implementation may report
        /// different types through them.
        /// </summary>
        UserType GetRealUserType();
        UserType GetUserGroupType();
        UserKind GetUserKind();
        bool IsDisable();
        List<IUserGroup> GetUserGroup();
        void Save(string key, string value);
        string Save();
        void SetUserType(UserType type);
        void SetDisable(bool dis);
        void SetUserName(string name);
        string GetUserSetting(string name);
        void SetUserSetting(string name, string value);
        IUserPermissionInfo GetUserPermissionInfo(string serviceName);
        void InitPermission();
        void SetLoginAccount(LoginAccount loginAccount);
    }
}

/*
 * Declares the user directory: the UserKind enum and the service contract for creating, looking up
 * and synchronising users and groups, for local and AD accounts alike. Lookups come as overloads
 * by id, name, login type or kind, returning either one result or a list. Change handlers are kept
 * per UserChangeEventType. They can be registered, replaced, removed, or read back singly or as a
 * whole dictionary.
 */
using Ralmevex.Valronia.Biz.Common.User;
using System.Collections.Generic;

namespace Ralmevex.Valronia.Biz.Common.User
{
    public enum UserKind
    {
        DefaultUser,
        LocalUser,
        ADUser,
        Guest,
        GUN,
        Printer,
        /// <summary>
        /// AD, ADDomain and ADUSER carry the same numeric value as ADUser, and Local the same as
        /// LocalUser, so comparisons treat each alias and its target as equal.
        /// </summary>
        AD = ADUser,
        ADDomain = ADUser,
        ADUSER = ADUser,
        Local = LocalUser
    }

	public interface IUserComponent
    {
        IUser AddUser(string displayName, UserType userType);
        IUser AddADUser(string userName);
        IUser InAddADUser(string userName);
        void AddADUsers(List<string> userNameList);
        IUser GetUser(string domainName, LoginType loginType, string authIdentify);
        IUser GetUser(LoginType loginType, string authIdentify);
        List<IUser> GetUser(UserType userType);
        List<IUser> GetUser(UserKind userKind);
        IUser GetUser(int userId);
        List<IUser> GetUserNoReserved();
        List<IUser> GetUserForDisplay();
        Dictionary<int, string> GetUserGroupName(List<int> userID); 
        IUser GetUser(string userName, UserKind usertype2);
        List<IUser> GetUser();
        IUser GetDefaultUser();
        IUserGroup AddGroup(string groupName);
        IUserGroup AddADGroup(string groupName);
        IUserGroup InAddADGroup(string groupName);
        IUserGroup GetGroup(int groupId);
        IUserGroup GetGroup(string groupName);
        IUserGroup GetGroup(string groupName, GroupType groupType);
        List<IUserGroup> GetGroup(GroupType groupType);
        List<IUserGroup> GetGroup();
        string SynchronizeADUser(string message);
        string SynchronizeADUserNew(string message);
        string SynchronizeADGroup(string message);
        string SynchronizeADGroupNew(string message);
        void SynchAllUser();
        void SynchEventHandler();
        /// <summary>
        /// The dictionary returned by the parameterless GetUserChangeEventHandler holds at most one
        /// handler for each event type.
        /// </summary>
        void ResistUserChangeEventHandler(UserChangeEventType type,IUserChangeHandler handler);
        void UpdateUserChangeEventHandler(UserChangeEventType type, IUserChangeHandler handler);
        void DeleteUserChangeEventHandler(UserChangeEventType type);
        IUserChangeHandler GetUserChangeEventHandler(UserChangeEventType type);
        Dictionary<UserChangeEventType, IUserChangeHandler> GetUserChangeEventHandler();
        List<IUser> GetADGroupMembersFromDomain(string adGroupName);
        bool ChangUserAttribute(List<string> attributeNames, List<string> oldattributeNames);
    }
}

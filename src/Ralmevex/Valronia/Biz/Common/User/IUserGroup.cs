/*
 * Declares the contract for one user group: a string-keyed property bag shaped like IUser's,
 * membership of users and nested sub-groups, parent lookup, group type, name and settings, and
 * Save and Delete. Groups form a hierarchy through AddSubGroup and GetParents, and GetParents
 * returns a list, so a group may have several parents.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Biz.Common.User
{
	public interface IUserGroup
    {
        Dictionary<string, string> GetPropertys();
        void SetPropertys(Dictionary<string, string> propertysValue, bool isMerge = false);
        void SetPropertys(string propertyName, string propertyValue);
        void AddSubGroup(IUserGroup userGroup);
        void AddUser(IUser user);
        void DeleteSubGroup(IUserGroup userGroup);
        void DeleteUser();
        void DeleteUser(IUser user);
        int GetGroupID();
        string GetGroupName();
        string GetUserGroupSetting(string name);
        void SetGroupType(GroupType groupType);
        GroupType GetGroupType();
        List<IUserGroup> GetParents();
        List<IUserGroup> GetSubGroup();
        List<IUser> GetUser();
        List<IUser> GetUserNoReserved();
        List<IUser> GetUserForDisplay();
        string Save();
        void SetGroupName(string groupName);
        void Delete();
    }
}

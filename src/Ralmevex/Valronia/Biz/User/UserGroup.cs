/*
 * A user group that keeps its id, name, type, property list, subgroups and members, and keeps them
 * in step with the store through UserDataBaseAccesser. Two constructors insert a new local or AD
 * group and take the id the store returns; the third rebuilds a group from a known id without
 * writing anything. AddUser, AddSubGroup, DeleteUser and DeleteSubGroup write inside a transaction
 * and change the in-memory list only after Commit; they then attach this group to, or detach it
 * from, the member as an observer. SetUser and SetSubGroup change memory only. Notified adds or
 * removes members when an observed object reports Add or Delete.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.User;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.Setting;
using System.Globalization;

namespace Ralmevex.Valronia.Biz.User
{
    /// <summary>
    /// The KnownType entries let DataContract serialization carry the concrete User and Property
    /// types in members declared as IUser and IProperty.
    /// </summary>
    [KnownType(typeof(User))]
    [DataContract]
    [KnownType(typeof(Property))]
    public class UserGroup : Observable , IUserGroup, IObserver
    {
        /// <summary>
        /// Set from the value the store returns when the group is inserted, or passed in directly
        /// by the rebuild constructor.
        /// </summary>
        [DataMember]
        private int groupId;
        [DataMember]
        private string groupName;
        [DataMember]
        private GroupType groupType;
        /// <summary>
        /// Filled from GroupPropertyConfig. SetPropertys with a dictionary replaces it with a fresh
        /// list from the config before it applies any values.
        /// </summary>
        [DataMember]
        private List<IProperty> propertys;
        [DataMember]
        private List<IUserGroup> subGroupList;
        [DataMember]
        private List<IUser> userList;
        /// <summary>
        /// Each list has its own lock object, so work on members does not block work on subgroups
        /// or properties.
        /// </summary>
        [DataMember]
        private readonly object userListLock = new object();
        [DataMember]
        private readonly object subGroupListLock = new object();
        [DataMember]
        private readonly object propertysLock = new object();

        /// <summary>
        /// Builds a new local group with the config's default properties and inserts it. The store
        /// receives this object before groupId is set. userList and subGroupList stay null until a
        /// getter or Add method creates them.
        /// </summary>
        public UserGroup(string groupName)
        {
            this.groupName = groupName;
            groupType = GroupType.LocalGroup;
            var userGroupConfig = GroupPropertyConfig.GetInstance();
            propertys = userGroupConfig.GetPropertys();

            try
            {
                var userGroupDBAccesser = UserDataBaseAccesser.GetInstance();
                groupId = userGroupDBAccesser.AddUserGroup(this);
            }
            catch (Exception ex)
            {
                // A GaiaException is rethrown as it is, so it keeps its own error code. Any other
                // failure is wrapped as DataAccessError, with the original kept as the inner
                // exception.
                if (ex is GaiaException)
                {
                    throw;
                }
                throw new GaiaException("DBAction of Adding Group error", ex, GaiaError.DataAccessError, GaiaLevel.Error);
            }
        }

        /// <summary>
        /// Builds an AD group. Its properties come from the supplied dictionary, and the dictionary
        /// keys are passed to the store together with the group.
        /// </summary>
        public UserGroup(string groupName,Dictionary<string,string> properties)
        {
            this.groupName = groupName;
            groupType = GroupType.ADGroup;

            // SetPropertys throws when a value fails its check, so a rejected property set stops
            // the constructor before any row is inserted.
            SetPropertys(properties, true);

            try
            {
                var userGroupDBAccesser = UserDataBaseAccesser.GetInstance();
                groupId = userGroupDBAccesser.AddADGroup(this,properties.Keys);
            }
            catch (Exception ex)
            {
                if (ex is GaiaException)
                {
                    throw;
                }
                throw new GaiaException("DBAction of Adding Group error", ex, GaiaError.DataAccessError, GaiaLevel.Error);
            }
        }

        /// <summary>
        /// 原本 匯入下來的LOCAL GROUP 可能屬性不夠
        /// GroupType.LocalGroup 補充屬性
        /// </summary>
        public UserGroup(int groupId, string groupName, GroupType groupType)
        {
            // Rebuilds a group that already exists in the store. Nothing is written. Both lists
            // start empty rather than null.
            this.groupId = groupId;
            this.groupName = groupName;
            this.groupType = groupType;

            userList = new List<IUser>();
            subGroupList = new List<IUserGroup>();

            var userGroupConfig = GroupPropertyConfig.GetInstance();
            propertys = userGroupConfig.GetPropertys();
        }

        /// <summary>
        /// Copies the properties into a new dictionary while holding the lock. If two properties
        /// share a name, the later one's value wins.
        /// </summary>
        public Dictionary<string, string> GetPropertys()
        {
            var propertyDic = new Dictionary<string, string>();

            lock (this.propertysLock)
            {
                if (propertys == null)
                {
                    throw new GaiaException("propertys is null", GaiaError.DataAccessError, GaiaLevel.Error);
                }

                foreach (var p in propertys)
                {
                    propertyDic[p.PropertyName] = p.PropertyValue;
                }
                return propertyDic;
            }
        }

        /// <summary>
        /// Matches each incoming key to a configured property, ignoring case. Keys with no matching
        /// property are skipped silently. Properties updated before a failed check keep their new
        /// values when the exception is thrown.
        /// </summary>
        public void SetPropertys(Dictionary<string,string> values,bool isMerge = false)
        {
            var userGroupConfig = GroupPropertyConfig.GetInstance();
            propertys = userGroupConfig.GetPropertys();

            if (values == null)
            {
                throw new GaiaException("values is null", GaiaError.InvalidParameter, GaiaLevel.Error);
            }
            
            lock (this.propertysLock)
            {
                foreach (var item in values)
                {

                    /*
                     * AD GROUP 要展寫 email 轉換為 GAIA mail屬性
                     * 因無法判斷 email 格式正確，mail 格式也沒指定必填，
                     * 雖 ad 多傳，但不一定有值。
                     * 下列處理代表若 ad group 有提供email一定要有值
                     * mail 若沒值，不 check，反正 gaia ad group 沒指定必填
                     * mail 格式，特殊圍券沒有
                     */
                    if (item.Key.ToLowerInvariant() == "mail")
                    {
                        var p = propertys.FirstOrDefault(item1 => item1.PropertyName.ToLowerInvariant() == "email");
                        if (p != null && !string.IsNullOrEmpty(item.Value))
                        {
                            p.PropertyValue = item.Value;
                        }
                    }

                    // This match uses the current culture's case-insensitive comparison, while the
                    // mail test above lowercases with the invariant culture.
                    var groupProperty = propertys.FirstOrDefault(p => string.Equals(p.PropertyName, item.Key,StringComparison.CurrentCultureIgnoreCase));

                    if (groupProperty != null)
                    {
                        groupProperty.PropertyValue = item.Value;

                        // 因特殊團體的email有空情形，所以跳過
                        if (!groupProperty.Check().IsSuccess && !(groupProperty.PropertyName == "mail") && !(groupProperty.PropertyName == "email"))
                        {
                            var checkResult = groupProperty.Check();
                            throw new GaiaException(string.Format("{0} check error:{1}",groupProperty.PropertyName,checkResult.ErrorMessage), GaiaError.DataAccessError, GaiaLevel.Error);
                        }
                    }
                 
                }
            }
        }

        /// <summary>
        /// Sets a single property by exact, case-sensitive name, and throws a warning if no
        /// property has that name. Check validates the value already stored, so the assignment has
        /// to come before it.
        /// </summary>
        public void SetPropertys(string propertyName, string propertyValue)
        {
            lock (this.propertysLock)
            {
                var groupPropery = propertys.Find(p => p.PropertyName == propertyName);

                if (groupPropery == null)
                {
                    throw new GaiaException("property not exists", GaiaError.InvalidParameter, GaiaLevel.Warning);
                }

                groupPropery.PropertyValue = propertyValue;

                if (!groupPropery.Check().IsSuccess)
                {
                    var checkResult = groupPropery.Check();
                    throw new GaiaException(string.Format("{0} check error:{1}", propertyName, checkResult.ErrorMessage), GaiaError.DataAccessError, GaiaLevel.Error);
                }
            }
        }

        public int GetGroupID()
        {
            return groupId;
        }

        public string GetGroupName()
        {
            return groupName;
        }

        public void SetGroupType(GroupType type)
        {
            groupType = type;
        }

        public GroupType GetGroupType()
        {
            return groupType;
        }

        /// <summary>
        /// 取得上層group
        /// </summary>
        /// <returns></returns>
        public List<IUserGroup> GetParents()
        {
            // Scans every group that UserManager knows about and keeps those that list this
            // group's id among their subgroups. Ids are compared, not object references. The
            // result is empty when the component is not a UserManager.
            var userMgr = UserFactory.GetInstance().GetComponent() as UserManager;

            List<IUserGroup> parentList = new List<IUserGroup>();

            if (null != userMgr)
            {
                parentList.AddRange(userMgr.GetGroup().Where(group => @group.GetSubGroup().Any(subGroup => subGroup.GetGroupID() == GetGroupID())));
            }

            return parentList;
        }

        /// <summary>
        /// The duplicate test uses List.Contains. The store is written first, and the in-memory
        /// list changes only after Commit. If the store fails, the transaction is rolled back, the
        /// exception is thrown, and subGroupList stays as it was.
        /// </summary>
        public void AddSubGroup(IUserGroup group)
        {
            if (group == null)
            {
                throw new GaiaException("Group is null", GaiaError.InvalidParameter, GaiaLevel.Warning);
            }

            lock(this.subGroupListLock)
            {
                if (null == subGroupList)
                {
                    subGroupList = new List<IUserGroup>();
                }

                if (subGroupList.Contains(group))
                {
                    throw new GaiaException("Group exists  in subGroupList", GaiaError.DataError, GaiaLevel.Warning);
                }

                var userGroupDBAccesser = UserDataBaseAccesser.GetInstance();
                try
                {
                    userGroupDBAccesser.StartTransaction();
                    userGroupDBAccesser.AddSubGroup(group, this);
                    userGroupDBAccesser.Commit();
                }
                catch
                {
                    userGroupDBAccesser.RollBack();
                    throw new GaiaException("DbAction of DeleteSubGroup error", GaiaError.DataError, GaiaLevel.Warning);
                }
                // This group is attached as an observer of the new subgroup, so Notified receives
                // the subgroup's Add and Delete actions.
                subGroupList.Add(group);

                ((Observable)group).AttachObserver(this);
            }
        }

        /// <summary>
        /// Adds the subgroup in memory only: no store write and no observer attach. A null or
        /// duplicate subgroup is ignored without an error.
        /// </summary>
        public void SetSubGroup(IUserGroup group)
        {
            if (group == null)
            {
                return;
            }

            lock (this.subGroupListLock)
            {
                if (null == subGroupList)
                {
                    subGroupList = new List<IUserGroup>();
                }

                if (subGroupList.Contains(group))
                {
                    return;
                }

                subGroupList.Add(group);
            }
        }

        /// <summary>
        /// Mirrors AddSubGroup. A missing list or a subgroup that is not in it throws before the
        /// store is touched. The in-memory removal and the observer detach happen only after
        /// Commit.
        /// </summary>
        public void DeleteSubGroup(IUserGroup group)
        {

            if (group == null)
            {
                throw new GaiaException("Group is null", GaiaError.InvalidParameter, GaiaLevel.Warning);
            }

            lock (this.subGroupListLock)
            {
                if (null == subGroupList)
                {
                    throw new GaiaException("subGroupList is null", GaiaError.DataError, GaiaLevel.Warning);
                }

                if (!subGroupList.Contains(group))
                {
                    throw new GaiaException("Group not exists  in subGroupList", GaiaError.DataError, GaiaLevel.Warning);
                }

                var userGroupDBAccesser = UserDataBaseAccesser.GetInstance();
                try
                {
                    userGroupDBAccesser.StartTransaction();
                    userGroupDBAccesser.DeleteSubGroup(group, this);
                    userGroupDBAccesser.Commit();
                }
                catch
                {
                    userGroupDBAccesser.RollBack();
                    throw new GaiaException("DbAction of DeleteSubGroup error", GaiaError.DataError, GaiaLevel.Warning);
                }
                subGroupList.Remove(group);
                ((Observable)group).DetachObserver(this);
            }
        }

        /// <summary>
        /// Iterates over a copy because DeleteUser(user) removes entries from userList, which would
        /// break an enumerator over the live list. Each user gets its own transaction, so an
        /// exception stops the loop with the earlier users already removed.
        /// </summary>
        public void DeleteUser()
        {
            var tempUserList = userList.ToList();

            foreach (var user in tempUserList)
            {
                DeleteUser(user);
            }
        }

        /// <summary>
        /// Adds the user in memory only: no store write and no observer attach. A null or duplicate
        /// user is ignored.
        /// </summary>
        public void SetUser(IUser user)
        {
            if (user == null)
            {
                return ;
            }

            lock (this.userListLock)
            {
                if (null == userList)
                {
                    userList = new List<IUser>();
                }

                if (userList.Contains(user))
                {
                    return;
                }

                userList.Add(user);
           }
        }

        /// <summary>
        /// The store is written first, and the user is added to the list and observed only after
        /// Commit. A failed write rolls back and throws, leaving userList unchanged.
        /// </summary>
        public void AddUser(IUser user)
        {
            if (user == null)
            {
                throw new GaiaException("User is null", GaiaError.InvalidParameter, GaiaLevel.Warning);
            }

            lock(this.userListLock)
            {
                if (null == userList)
                {
                    userList = new List<IUser>();
                }

                if (userList.Contains(user))
                {
                    throw new GaiaException("User exists in userList", GaiaError.DataError, GaiaLevel.Warning);
                }

                var userGroupDBAccesser = UserDataBaseAccesser.GetInstance();
                try
                {
                    userGroupDBAccesser.StartTransaction();
                    userGroupDBAccesser.AddUserIntoGroup(user, this);
                    userGroupDBAccesser.Commit();
                }
                catch
                {
                    userGroupDBAccesser.RollBack();
                    throw new GaiaException("DbAction of AddUserIntoGroup error", GaiaError.DataError, GaiaLevel.Warning);
                } 
                userList.Add(user);
                ((Observable)user).AttachObserver(this);
            }
        }

        /// <summary>
        /// Checks that the user is a member by comparing GetUserID values, and the store delete is
        /// also keyed by user id.
        /// </summary>
        public void DeleteUser(IUser user)
        {
            if (user == null)
            {
                throw new GaiaException("User is null", GaiaError.InvalidParameter, GaiaLevel.Warning);
            }

            lock (this.userListLock)
            {
                if (null == userList)
                {
                    throw new GaiaException("userList is null", GaiaError.DataError, GaiaLevel.Warning);
                }

                if (userList.All(tempuser => tempuser.GetUserID() != user.GetUserID()))
                {
                    throw new GaiaException("User not exists in userList", GaiaError.DataError, GaiaLevel.Warning);
                }

                var userGroupDBAccesser = UserDataBaseAccesser.GetInstance();
                try
                {
                    userGroupDBAccesser.StartTransaction();
                    userGroupDBAccesser.DeleteUserFromGroup(user.GetUserID(), this);
                    userGroupDBAccesser.Commit();
                }
                catch
                {
                    userGroupDBAccesser.RollBack();
                    throw new GaiaException("DBAction of saving group error", GaiaError.DataAccessError, GaiaLevel.Error);
                }
                userList.Remove(user);
                ((Observable)user).DetachObserver(this);
            }

        }

        /// <summary>
        /// Returns the internal list itself, creating it on first call. A caller that changes the
        /// returned list changes this group without any store write or lock.
        /// </summary>
        public List<IUserGroup> GetSubGroup()
        {
            return subGroupList ?? (subGroupList = new List<IUserGroup>());
        }

        public List<IUser> GetUser()
        {
            return userList ?? (userList = new List<IUser>());
        }

        /// <summary>
        /// 取得群組中，但不包含，管理者帳號與未使用ContactBook
        /// 之人員
        /// 此方法用來顯示ContactBook
        /// </summary>
        /// <returns></returns>
        public List<IUser> GetUserNoReserved()
        {
            List<string> reservedUser = new List<string> { "admin", "guest", "spsvevaticadmin", "spsvmpsadmin" };
            if (userList == null)
            {
                return (userList = new List<IUser>());
            }
            return userList.FindAll(user => reservedUser.Contains(user.GetUserName()) == false);
        }

        /// <summary>
        /// 取得為了Display的人員清單，不包含，管理者帳號與未使用ContactBook
        /// 之人員
        /// </summary>
        /// <returns></returns>
        public List<IUser> GetUserForDisplay()
        {
            // Same filter as GetUserNoReserved, but "admin" is not in the list, so a user named
            // admin is kept.
            List<string> displayUser = new List<string> { "guest", "spsvevaticadmin", "spsvmpsadmin" };
            if (userList == null)
            {
                return (userList = new List<IUser>());
            }
            return userList.FindAll(user => displayUser.Contains(user.GetUserName()) == false);
        }

        /// <summary>
        /// Returns whatever SaveUserGroup returns. On failure it rolls back, sends observers a
        /// Delete action, reloads the group by id from the store, and then throws DataAccessError.
        /// </summary>
        public string Save()
        {
            var userGroupDBAccesser = UserDataBaseAccesser.GetInstance();
            string result = string.Empty;
            try
            {
                userGroupDBAccesser.StartTransaction();
                result = userGroupDBAccesser.SaveUserGroup(this);
                userGroupDBAccesser.Commit();
            }
            catch
            {
                // DB Rollback
                userGroupDBAccesser.RollBack();

                // UI Rollback
                NotifyObservers(ObservableAction.Delete);
                userGroupDBAccesser.ReloadGroup(this.groupId);

                throw new GaiaException("DBAction of saving group error", GaiaError.DataAccessError, GaiaLevel.Error);
            }

            return result;
        }

        /// <summary>
        /// Rejects a null or empty name. The only name clash it checks is against local groups: a
        /// local group with the same name and a different id causes the rename to throw. A match
        /// with this group's own id passes. For example, renaming group 5 to a name held by local
        /// group 9 throws.
        /// </summary>
        public void SetGroupName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new GaiaException("GroupName is null", GaiaError.InvalidParameter, GaiaLevel.Warning);
            }

            bool isExist = false;

            var userFactory = UserFactory.GetInstance();
            // A direct cast, so a component that is not a UserManager raises InvalidCastException
            // here instead of being skipped as in GetParents.
            var userMgr = (UserManager)userFactory.GetComponent();

            var localGroup = userMgr.GetGroup(name, GroupType.LocalGroup);
            if (localGroup != null)
            {
                if (localGroup.GetGroupID() != groupId)
                {
                    isExist = true;
                }
            }

            if (isExist)
            {
                throw new GaiaException("exists groupName error", GaiaError.InvalidParameter, GaiaLevel.Warning);
            }

            groupName = name;
        }

        /// <summary>
        /// Removes the group's UserGroupSetting entry, deletes the group inside a transaction, and
        /// only after Commit notifies observers with Delete. Any failure rolls back and throws.
        /// </summary>
        public void Delete()
        {
            var userGroupDBAccesser = UserDataBaseAccesser.GetInstance();
            try
            {

                SettingFactory.GetInstance().GetComponent().DeleteNormalSetting("UserGroupSetting", this.groupId.ToString(CultureInfo.InvariantCulture));

                userGroupDBAccesser.StartTransaction();

                // For AD groups, users are deleted as well, but only those whose isAddWithGroup
                // property equals this group's id as an invariant string. With groupId 12, only
                // users whose property holds "12" are deleted.
                if (GetGroupType() == GroupType.ADGroup)
                {
                    // 只有AD Group才需刪除CB Group和人
                    // 代表此Group為客戶匯入之AD Group

                    var tempUserList = new List<IUser>();
                    // Works over a copy of the members, so user.Delete can change userList without
                    // breaking the loop.
                    tempUserList.AddRange(GetUser());
                    foreach (var user in tempUserList.Where(user => user.GetPropertys()["isAddWithGroup"] == this.groupId.ToString(CultureInfo.InvariantCulture)))
                    {
                        user.Delete();

                    }

                }

                userGroupDBAccesser.DeleteGroup(this);
                userGroupDBAccesser.Commit();
            }
            catch (Exception ex)
            {
                userGroupDBAccesser.RollBack();
                if (ex is GaiaException)
                {
                    throw;
                }
                throw new GaiaException("DBAction of deleting group is error", GaiaError.DataAccessError, GaiaLevel.Error);
            }

            lock (this)
            {
                NotifyObservers(ObservableAction.Delete);
            }
        }

        /// <summary>
        /// A null object throws. Add inserts the object if it is absent and Delete removes it if
        /// present; any other action does nothing. The object is tested against IUser and
        /// IUserGroup separately, so the matching list is updated. The lists are not created here.
        /// </summary>
        public void Notified(object obj, ObservableAction action)
        {
            if (obj == null)
            {
                throw new GaiaException("User is null", GaiaError.InvalidParameter, GaiaLevel.Warning);
            }

            if (action == ObservableAction.Add)
            {
                var user = obj as IUser;
                if (user != null)
                {
                    lock(this.userListLock)
                    {
                        if (!userList.Contains(user))
                        {
                            userList.Add(user);
                        }
                    }
                }

                var subGroup = obj as IUserGroup;
                if (subGroup != null)
                {
                    lock (this.userListLock)
                    {
                        if (!subGroupList.Contains(subGroup))
                        {
                            subGroupList.Add(subGroup);
                        }
                    }
                }
            }

            if (action == ObservableAction.Delete)
            {
                var user = obj as IUser;
                if (user != null)
                {
                    lock (this.userListLock)
                    {
                        if (userList.Contains(user))
                        {
                            userList.Remove(user);
                        }
                    }
                }

                var subGroup = obj as IUserGroup;
                if (subGroup != null)
                {
                    lock (this.userListLock)
                    {
                        if (subGroupList.Contains(subGroup))
                        {
                            subGroupList.Remove(subGroup);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 取得UserGroup設定
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public string GetUserGroupSetting(string name)
        {
            // Reads the UserGroupSetting entry keyed by the group id as an invariant string.
            // Returns null when there is no entry or when the entry's Info has no key with that
            // name.
            var userGroupSetting = SettingFactory.GetInstance().GetComponent()
                            .GetNormalSetting("UserGroupSetting", this.groupId.ToString(CultureInfo.InvariantCulture));

            if (userGroupSetting == null)
            {
                return null;
            }

            if (!userGroupSetting.Info.ContainsKey(name))
            {
                return null;
            }

            return userGroupSetting.Info[name];
        }

    }
}

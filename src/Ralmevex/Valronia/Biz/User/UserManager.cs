/*
 * Keeps an in-memory cache of users and groups that is loaded from a database accessor, and serves
 * lookups, additions and directory synchronisation against that cache. Initialize and Release run
 * Init and Final on a background thread under userManagerLock and report the outcome only through
 * ISystemObserver.SetEvent. Most public members throw NOINIT until Init has finished. Directory
 * records from a collect unit become users through AddADUser(ICollectData), which either creates,
 * registers and sets up a new User or refreshes an existing one. The manager attaches itself as
 * observer to the users and groups it creates, so that Notified can keep userDataList and
 * groupDataList in step on Create and Delete. User-change handlers are serialised to strings,
 * stored through the accessor and read back into userChangeHandler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections;
using System.Globalization;
using System.Xml.Linq;
using System.IO;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using Ralmevex.Valronia.Biz.Collect;
using Ralmevex.Valronia.Biz.Common.Collect;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Setting;
using Ralmevex.Valronia.Biz.DatabaseAccess;

namespace Ralmevex.Valronia.Biz.User
{
    /// <summary>
    /// 用户管理组件
    /// </summary>
    public class UserManager : IUserComponent, IComponentProcess, IObserver
    {
        /// <summary>
        /// 对象锁
        /// </summary>
        private static readonly object userManagerLock = new object();

        /// <summary>
        /// 用户列表对象锁
        /// </summary>
        private static readonly object userListLock = new object();

        /// <summary>
        /// 属性cn
        /// </summary>
        private const string ADPROPERTYCN = "cn";

        /// <summary>
        /// 组对象锁
        /// </summary>
        private static readonly object groupDataListLock = new object();

        /// <summary>
        /// 普通搜索字符
        /// </summary>
        private static readonly char[] Constant = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };

        /// <summary>
        /// 第一位不能为0的搜索字符
        /// </summary>
        private static readonly char[] ConstantForOne = { '1', '2', '3', '4', '5', '6', '7', '8', '9' };

        /// <summary>
        /// PIN码随机数生成器
        /// </summary>
        private static readonly RandomNumberGenerator PinRandom = new RNGCryptoServiceProvider();

        /// <summary>
        /// 搜索全部用户
        /// </summary>
        private const string SEARCHCONDITION = "searchname";

        /// <summary>
        /// 用户
        /// </summary>
        private const string ADUSERPRIMARYKEY = "samaccountname";

        /// <summary>
        /// 组
        /// </summary>
        private const string ADGROUPPRIMARYKEY = "GroupName";

        /// <summary>
        /// 用户限制数量
        /// </summary>
        private int limitedUserNumber;

        /// <summary>
        /// 组限制数量
        /// </summary>
        private int limitedGroupNumber;

        /// <summary>
        /// 是否初始化
        /// </summary>
        private bool initialized;

        /// <summary>
        /// 用户管理者的数据库访问对象
        /// </summary>
        private UserDataBaseAccesser userdataAccesser;

        /// <summary>
        /// 用户数据列表
        /// </summary>
        private List<IUser> userDataList;

        /// <summary>
        /// 组数据列表
        /// </summary>
        private List<IUserGroup> groupDataList;

        /// <summary>
        /// 用户变化事件处理池
        /// </summary>
        private Dictionary<UserChangeEventType, IUserChangeHandler> userChangeHandler;

        /// <summary>
        /// 构造函数
        /// </summary>
        protected UserManager(){}

        /// <summary>
        /// 是否已初始化
        /// </summary>
        internal bool Initialized
        {
            // Set to true only as the last step of a successful Init and cleared first thing in
            // Final. GetUserGroupName reads it to return an empty result instead of throwing.
            get { return initialized; }
        }

        #region IUserComponent 成员

        /// <summary>
        /// 向用户管理组件中增加用户
        /// </summary>
        /// <param name="displayName">用户显示名字</param>
        /// <param name="usertype">用户类型</param>
        /// <returns>增加的用户</returns>
        public IUser AddUser(string displayName, UserType userType)
        {
            // Until the background Init has finished, userDataList is not loaded, so every cache
            // operation is refused here.
            if (!initialized)
            {
                throw new GaiaException("initialized is false", GaiaError.NOINIT, GaiaLevel.HIGH);
            }

            lock (userListLock)
            {
                // The limit counts every cached user of any kind. When the setting is missing or
                // not a number, Init sets the limit to Int32.MaxValue, so this check only bites
                // when a numeric limit is configured.
                if (userDataList.Count >= limitedUserNumber)
                {
                    throw new GaiaException("limitedUserNumber Out", GaiaError.SYSTEMRESOURCEINADEQUATE, GaiaLevel.HIGH);
                }

                // Duplicates are checked only among LocalUser entries, using exact case-sensitive
                // equality, so a directory user with the same name does not block a local one.
                if (!string.IsNullOrEmpty(displayName))
                {
                    if (userDataList.Any(user => (user.GetUserKind() == UserKind.LocalUser) && (user.GetUserName() == displayName)))
                    {
                        throw new GaiaException("add exists username error", GaiaError.ARGS, GaiaLevel.HIGH);
                    }
                }
                else
                {
                    // A null name is stored as an empty string. Empty names skip the duplicate
                    // check, so any number of nameless users can be added until the limit is
                    // reached.
                    displayName = "";
                }

                try
                {
                    // The user is added to the cache before the manager attaches as observer, so
                    // later Delete notifications from this user find it in userDataList.
                    IUser user = new User(displayName, userType);
                    userDataList.Add(user);

                    ((Observable)user).AttachObserver(this);

                    return user;
                }
                catch (Exception e)
                {
                    // Rethrowing with a bare throw keeps the original GaiaException and its stack.
                    // Any other exception becomes a generic OPERATIONEXCEPTION and its detail is
                    // lost.
                    if (e is GaiaException)
                    {

                        throw;
                    }
                    throw new GaiaException("Add user error", GaiaError.OPERATIONEXCEPTION, GaiaLevel.HIGH);
                }

            }
        }

        /// <summary>
        /// 增加AD中的指定用户
        /// </summary>
        /// <param name="displayName">用户的userName</param>
        /// <returns>增加的用户</returns>
        public IUser AddADUser(string userName)
        {
            // Unlike AddUser, the name is required, because it is the directory lookup key.
            if (!initialized)
            {
                throw new GaiaException("initialized is false", GaiaError.NOINIT, GaiaLevel.HIGH);
            }

            if (string.IsNullOrEmpty(userName))
            {
                throw new GaiaException("displayName is null", GaiaError.ARGS, GaiaLevel.HIGH);
            }

            // The whole directory lookup runs while userListLock is held. AddADUser(ICollectData)
            // takes the same lock again, which works because C# lock is re-entrant on the same
            // thread.
            lock (userListLock)
            {
                // The limit is checked once, before the lookup, so adding the single directory
                // match can take the count to the limit but not past it.
                if (userDataList.Count >= limitedUserNumber)
                {
                    throw new GaiaException("limitedUserNumber Out", GaiaError.SYSTEMRESOURCEINADEQUATE, GaiaLevel.HIGH);
                }
                try
                {
                    CollectFactory factory = CollectFactory.GetInstance();
                    var collectUnit = factory.GetComponent().CreateCollectUnit();
                    // The query is keyed by samaccountname, so the directory is expected to return
                    // records that carry that property.
                    List<ICollectData> datas = collectUnit.ExecuteADCollection(RequestType.Normal, new Dictionary<string, string>() { { ADUSERPRIMARYKEY, userName } });

                    // FirstOrDefault stops the lazy query at the first record with a non-empty
                    // samaccountname. If the directory returns several records, only that first
                    // one is converted and added.
                    var user = (from cData in datas
                                where !string.IsNullOrEmpty(cData.GetProperty(ADUSERPRIMARYKEY))
                                select AddADUser(cData)).FirstOrDefault();
                    
                    // When no record matched, null is returned and the cache is unchanged.
                    return user;
                }
                catch (Exception exp)
                {
                    if (exp is GaiaException)
                    {
                        throw;
                    }
                    throw new GaiaException("Add user error", GaiaError.OPERATIONEXCEPTION, GaiaLevel.HIGH);
                }

            }
        }

        /// <summary>
        /// 增加AD中的指定用户
        /// </summary>
        /// <param name="userNameList">用户的userName列表</param>
        public void AddADUsers(List<string> userNameList)
        {
            if (!initialized)
            {
                throw new GaiaException("initialized is false", GaiaError.NOINIT, GaiaLevel.HIGH);
            }

            // A null list returns silently without touching the cache or the directory.
            if (userNameList != null)
            {
                lock (userListLock)
                {
                    // This compares the current user count plus the requested names with the
                    // limit.
                    if ((long)userDataList.Count + userNameList.Count > limitedUserNumber)
                    {
                        // The check runs before any lookup, so names that later find no directory
                        // match still count. For example, with 5 cached users, 3 requested names
                        // and a limit of 7, 5 + 3 = 8 > 7 throws even if one name would not be
                        // found.
                        throw new GaiaException("limitedUserNumber Out", GaiaError.SYSTEMRESOURCEINADEQUATE, GaiaLevel.HIGH);
                    }
                    try
                    {
                        CollectFactory factory = CollectFactory.GetInstance();
                        // One collect unit is created and reused for every per-name query.
                        CollectUnitImpl collectUnit = factory.GetComponent().CreateCollectUnit();
                        // Each name is looked up on its own. A name with no match gives a null
                        // entry, which is left out of collectDatas.
                        List<ICollectData> collectDatas = userNameList.Select(userName => collectUnit.ExecuteADCollection(RequestType.Normal, new Dictionary<string, string>() { { ADUSERPRIMARYKEY, userName } })).Select(collectData => collectData.Where(cData => !string.IsNullOrEmpty(cData.GetProperty(ADUSERPRIMARYKEY))).FirstOrDefault()).Where(collectData => collectData != null).ToList();
                        // The batch write through the private overload also runs inside
                        // userListLock. That overload writes new users in one transaction instead
                        // of saving each one alone.
                        AddADUsers(collectDatas);
                    }
                    catch (Exception e)
                    {
                        if (e is GaiaException)
                        {
                            throw;
                        }
                        throw new GaiaException("Add user error", GaiaError.OPERATIONEXCEPTION, GaiaLevel.HIGH);
                    }
                }
            }
        }


        /// <summary>
        /// 根据AuthProvider和LoginType和AuthIdentify获取指定领域中的一个GaiaUser
        /// </summary>
        /// <param name="domainName">AuthProvier.name</param>
        /// <param name="loginType">登录类型</param>
        /// <param name="authIdentify">登录标识符</param>
        /// <returns>用户</returns>
        public IUser GetUser(string domainName, LoginType loginType, string authIdentify)
        {
            if (!initialized)
            {
                throw new GaiaException("initialized is false", GaiaError.NOINIT, GaiaLevel.HIGH);
            }

            if (string.IsNullOrEmpty(domainName))
            {
                throw new GaiaException("domeinName is null", GaiaError.ARGS, GaiaLevel.FATAL);
            }
            if (string.IsNullOrEmpty(authIdentify))
            {
                throw new GaiaException("authIdentify is null", GaiaError.ARGS, GaiaLevel.FATAL);
            }

            // Cast<User> throws InvalidCastException if any cached entry is an IUser that is not a
            // User. A match needs equal LoginType and an AuthIdentity that is exactly equal, case
            // included. The first matching user in list order is returned, or null.
            return (from user in userDataList.Cast<User>()
                    where user.GetLoginAccount() != null
                    where user.GetLoginAccount().Any(loginAccount => (loginAccount.LoginType == loginType) && (loginAccount.AuthIdentity == authIdentify))
                    select user).FirstOrDefault();
        }

        /// <summary>
        /// 根据LoginType和AuthIdentify获取一个GaiaUser
        /// </summary>
        /// <param name="loginType">登录类型</param>
        /// <param name="authIdentify">登录标识符</param>
        /// <returns>用户</returns>
        public IUser GetUser(LoginType loginType, string authIdentify)
        {
            if (!initialized)
            {
                throw new GaiaException("initialized is false", GaiaError.NOINIT, GaiaLevel.HIGH);
            }

            if (string.IsNullOrEmpty(authIdentify))
            {
                throw new GaiaException("authIdentify is null", GaiaError.ARGS, GaiaLevel.FATAL);
            }


            // Each user's account list is fetched once into the anonymous pair, then users with a
            // null or empty list are skipped before Exists runs. If several users hold the same
            // login, the first one in cache order wins.
            return (from user in userDataList.Cast<User>()
                    select new { user, accounts = user.GetLoginAccount() } into g
                    where (g.accounts != null) && (g.accounts.Count != 0)
                    where g.accounts.Exists(account => (account.LoginType == loginType) && (account.AuthIdentity == authIdentify))
                    select g.user).FirstOrDefault();
        }


        /// <summary>
        /// 通过用户类型取指定的用户(返回匿名类型为UserAnonymous的User)
        /// </summary>
        /// <param name="userType">用户类型</param>
        /// <returns>用户</returns>
        public List<IUser> GetUser(UserType userType)
        {
            if (!initialized)
            {
                throw new GaiaException("UserComponent is not Initialized", GaiaError.NOINIT, GaiaLevel.HIGH);
            }
            // FindAll returns a new list, which is empty rather than null when nothing matches.
            return userDataList.FindAll(p => p.GetUserType() == userType);
        }

        /// <summary>
        /// 通过用户分类取指定的用户(返回匿名类型为UserAnonymous的User)
        /// </summary>
        /// <param name="userType">用户类型</param>
        /// <returns>用户</returns>
        public List<IUser> GetUser(UserKind userKind)
        {
            if (!initialized)
            {
                throw new GaiaException("UserComponent is not Initialized", GaiaError.NOINIT, GaiaLevel.HIGH);
            }
            // Same as the UserType overload, but filters on the kind the user reports.
            return userDataList.FindAll(user => user.GetUserKind() == userKind);
        }

        /// <summary>
        /// 通过用户ID取用户
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <returns>IGaiaUser</returns>
        public IUser GetUser(int userId)
        {
            if (!initialized)
            {
                throw new GaiaException("initialized is false", GaiaError.NOINIT, GaiaLevel.HIGH);
            }
            // Zero and negative ids are rejected as argument errors. A positive id that is not
            // cached gives null.
            if (userId <= 0)
            {
                throw new GaiaException("userId is error", GaiaError.ARGS, GaiaLevel.HIGH);
            }
            return userDataList.FirstOrDefault(user => user.GetUserID() == userId);
        }

        /// <summary>
        /// 取得非保留用户列表
        /// </summary>
        /// <returns>非保留用户列表</returns>
        public List<IUser> GetUserNoReserved()
        {
            // Names are compared exactly, case included, against these four names. A new filtered
            // list is returned, not the cache itself.
            List<string> reservedUser = new List<string> { "admin", "guest", "spsvevaticadmin", "spsvmpsadmin" };
            return userDataList.FindAll(user => !reservedUser.Contains(user.GetUserName()));
        }

        /// <summary>
        /// 取得用户列表
        /// </summary>
        /// <returns>非保留用户列表</returns>
        public List<IUser> GetUserForDisplay()
        {
            // Same filtering as GetUserNoReserved, but "admin" is not in this list, so that
            // account stays visible.
            List<string> displayUser = new List<string> { "guest", "spsvevaticadmin", "spsvmpsadmin" };
            return userDataList.FindAll(user => !displayUser.Contains(user.GetUserName()));
        }

        /// <summary>
        /// 取得用户所属组
        /// </summary>
        /// <returns>该用户所属组</returns>
        public Dictionary<int, string> GetUserGroupName(List<int> userID)
        {
            // Before Init this returns an empty dictionary instead of throwing, unlike most other
            // members.
            Dictionary<int, string> dict = new Dictionary<int, string>();
            if (!Initialized) return dict;
            // Each id costs a full scan of every group's member list. For example, user 7 in
            // groups A and B maps to "A,B,", and a user in no group maps to an empty string.
            foreach (int id in userID)
            {
                string groupName = string.Empty;
                foreach (IUserGroup g in GetGroup())
                {
                    foreach (IUser user in g.GetUser())
                    {
                        if (user.GetUserID() == id)
                        {
                            groupName += g.GetGroupName() + ",";
                            // The break only ends the scan of the current group's members.
                            // Scanning continues with the next group.
                            break;
                        }
                    }
                }
                // Dictionary.Add throws ArgumentException if the same id appears twice in the
                // input list.
                dict.Add(id, groupName);
            }
            return dict;
        }

        /// <summary>
        /// 根据UserName（域用户登录名）取得一个IGaiaUser,如果有多个返回其中一个
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <returns>IGaiaUser 如果没有返回Null</returns>
        public IUser GetUser(string userName, UserKind usertype2)
        {
            // The name is checked before initialization, so an empty name reports ARGS even before
            // Init has run.
            if (string.IsNullOrEmpty(userName))
            {
                throw new GaiaException("userName is null", GaiaError.ARGS, GaiaLevel.HIGH);
            }
            if (!initialized)
            {
                throw new GaiaException("UserComponent is not Initialied", GaiaError.NOINIT, GaiaLevel.HIGH);
            }
            // Exact, case-sensitive name match within one kind. When names repeat, the first
            // cached user is returned.
            return userDataList.FirstOrDefault(user => (user.GetUserName() == userName) && (user.GetUserKind() == usertype2));
        }

        /// <summary>
        /// 取得所有用户（查询数据库，初始化用户，并返回所有用户）
        /// </summary>
        /// <returns>系统中的所有用户</returns>
        public List<IUser> GetUser()
        {
            // InitPermission runs on every user on every call. The returned list is userDataList
            // itself, so callers that change it change the cache.
            foreach (IUser user in userDataList)
            {
                user.InitPermission();
            }
            return userDataList;
        }


        /// <summary>
        /// 取得默认用户
        /// </summary>
        /// <returns>默认用户IGaiaUser</returns>
        public IUser GetDefaultUser()
        {
            if (!initialized)
            {
                throw new GaiaException("UserComponent is not Initialized", GaiaError.NOINIT, GaiaLevel.HIGH);
            }
            // Returns null when no user reports the DefaultUser kind.
            return userDataList.FirstOrDefault(user => user.GetUserKind() == UserKind.DefaultUser);
        }

        /// <summary>
        /// 增加用户组
        /// </summary>
        /// <param name="groupName">用户组名字</param>
        /// <returns>增加的用户组</returns>
        public IUserGroup AddGroup(string groupName)
        {
            //parameter validate
            if (string.IsNullOrEmpty(groupName))
            {
                // Unlike the other members, the argument is checked before the initialized flag.
                throw new GaiaException("groupName is null", GaiaError.ARGS, GaiaLevel.HIGH);
            }
            if (!initialized)
            {
                throw new GaiaException("initialized is false", GaiaError.NOINIT, GaiaLevel.HIGH);
            }

            lock (groupDataListLock)
            {
                // When the setting is missing or not a number, the group limit is Int32.MaxValue.
                if (groupDataList.Count >= limitedGroupNumber)
                {
                    throw new GaiaException("limitedGroupNumber out", GaiaError.SYSTEMRESOURCEINADEQUATE, GaiaLevel.HIGH);
                }
                // The duplicate check spans groups of every type and uses exact, case-sensitive
                // names.
                int index = groupDataList.FindIndex(p => p.GetGroupName() == groupName);
                
                if (index >= 0)
                {
                    // A duplicate name is reported with the resource error code, not ARGS, so
                    // callers cannot tell it from a full group list by code alone.
                    throw new GaiaException("add exists groupName error ", GaiaError.SYSTEMRESOURCEINADEQUATE, GaiaLevel.HIGH);
                }

                try
                {
                    // The new group joins the cache before the manager attaches as observer, so
                    // later Delete notifications find it.
                    UserGroup group = new UserGroup(groupName);
                    groupDataList.Add(group);
                    ((Observable)group).AttachObserver(this);
                    return group;
                }
                catch (Exception e)
                {
                    if (e is GaiaException)
                    {
                        throw;
                    }
                    throw new GaiaException("Add group error", GaiaError.OPERATIONEXCEPTION, GaiaLevel.HIGH);
                }

            }

        }


        /// <summary>
        /// 添加AD组（需要从AD中获取组的属性信息，因此只能传入组名）
        /// </summary>
        /// <param name="groupName">AD组名字</param>
        /// <returns>添加的Group</returns>
        public IUserGroup AddADGroup(string groupName)
        {
            if (!initialized)
            {
                throw new GaiaException("initialized is false", GaiaError.NOINIT, GaiaLevel.HIGH);
            }

            if (string.IsNullOrEmpty(groupName))
            {
                throw new GaiaException("displayName is null", GaiaError.ARGS, GaiaLevel.HIGH);
            }

            // Only groupDataListLock is held here. Members added below go through AddADUser, which
            // takes userListLock inside it, so this path locks groups first and users second.
            lock (groupDataListLock)
            {
                if (groupDataList.Count >= limitedGroupNumber)
                {
                    throw new GaiaException("limitedGroupNumber Out", GaiaError.SYSTEMRESOURCEINADEQUATE, GaiaLevel.HIGH);
                }
                try
                {

                    CollectFactory factory = CollectFactory.GetInstance();
                    var collectUnit = factory.GetComponent().CreateCollectUnit();
                    // Group requests search with the searchname key, not with samaccountname as
                    // user lookups do.
                    List<ICollectData> datas = collectUnit.ExecuteADCollection(RequestType.Group, new Dictionary<string, string>() { { SEARCHCONDITION, groupName } });

                    foreach (var ad in datas)
                    {
                        string displayName = ad.GetProperty(ADGROUPPRIMARYKEY);

                        // This comparison ignores case under the current culture, so "sales" finds
                        // a directory group spelled "Sales". The name stored afterwards is the
                        // directory's spelling.
                        if (string.Equals(displayName, groupName, StringComparison.CurrentCultureIgnoreCase))
                        {

                            Dictionary<string, string> propertys = ad.GetProperties();
                            // The existing-group lookup uses exact equality with the directory
                            // spelling, so only AD groups with exactly that name are reused.
                            var userGroup = groupDataList.FirstOrDefault(p =>p.GetGroupType() == GroupType.ADGroup && p.GetGroupName() == displayName) as UserGroup;

                            if (userGroup == null)
                            {
                                userGroup = new UserGroup(displayName, propertys);
                                this.groupDataList.Add(userGroup);
                                userGroup.AttachObserver(this);
                            }
                            else
                            {
                                // An existing group gets the directory properties and is saved,
                                // instead of being added a second time.
                                userGroup.SetPropertys(propertys, true);
                                userGroup.Save();
                            }

                            if (ad.GetSubCollectData() != null)
                            {
                                foreach (ICollectData adData in ad.GetSubCollectData())
                                {
                                    // Each member is tagged with this group's id before
                                    // conversion. SynchronizeUserAndGroupRelation later compares
                                    // the tag to decide whether removing the member from the group
                                    // also deletes the user record.
                                    adData.SetProperty("isAddWithGroup",userGroup.GetGroupID().ToString(CultureInfo.InvariantCulture));
                                    // For a user already cached, AddADUser drops this tag from the
                                    // incoming properties, so an existing user keeps the tag it
                                    // was first stored with.
                                    User user = AddADUser(adData);
                                    // A member is added, and the group attached as that user's
                                    // observer, only when the group does not already hold that
                                    // user.
                                    if (userGroup.GetUser() == null || !userGroup.GetUser().Contains(user))
                                    {
                                        userGroup.AddUser(user);
                                        user.AttachObserver(userGroup);
                                    }
                                }
                                // The method returns from inside the member branch, after the
                                // first matching record that carries member data.
                                return userGroup;
                            }
                        }
                    }
                    // null is returned when the loop ends without returning from the member
                    // branch, for example when no record's group name matches.
                    return null;

                }
                catch (Exception e)
                {
                    if (e is GaiaException)
                    {
                        throw;
                    }
                    throw new GaiaException("Add user error", GaiaError.OPERATIONEXCEPTION, GaiaLevel.HIGH);
                }
            }
        }

        /// <summary>
        /// 添加AD组（需要从AD中获取组的属性信息，因此只能传入组名）
        /// </summary>
        /// <param name="groupName">AD组名字</param>
        /// <returns>添加的Group</returns>
        public IUserGroup InAddADGroup(string groupName)
        {
            if (!initialized)
            {
                throw new GaiaException("initialized is false", GaiaError.NOINIT, GaiaLevel.HIGH);
            }

            if (string.IsNullOrEmpty(groupName))
            {
                throw new GaiaException("displayName is null", GaiaError.ARGS, GaiaLevel.HIGH);
            }

            lock (groupDataListLock)
            {
                if (groupDataList.Count >= limitedGroupNumber)
                {
                    throw new GaiaException("limitedGroupNumber Out", GaiaError.SYSTEMRESOURCEINADEQUATE, GaiaLevel.HIGH);
                }
                try
                {

                    // No directory lookup happens here. The group is created or refreshed with an
                    // empty property dictionary and no members.
                    Dictionary<string, string> propertys = new Dictionary<string, string>();
                    //用群组名称做唯一参数判断
                    var userGroup = groupDataList.FirstOrDefault(p => p.GetGroupType() == GroupType.ADGroup && p.GetGroupName() == groupName) as UserGroup;

                    if (userGroup == null)
                    {
                        userGroup = new UserGroup(groupName, propertys);
                        this.groupDataList.Add(userGroup);
                        userGroup.AttachObserver(this);
                    }
                    else
                    {
                        userGroup.SetPropertys(propertys, true);
                        userGroup.Save();
                    }

                    // The returned group may be an existing one; it is not always newly created.
                    return userGroup;


                }
                catch (Exception e)
                {
                    if (e is GaiaException)
                    {
                        throw;
                    }
                    throw new GaiaException("Add user error", GaiaError.OPERATIONEXCEPTION, GaiaLevel.HIGH);
                }
            }
        }

        /// <summary>
        /// 从AD中根据AD组名取得该组AD用户（只有用户名）
        /// </summary>
        /// <param name="groupName">AD组名字</param>
        /// <returns>AD用户</returns>
        public List<IUser> GetADGroupMembersFromDomain(string groupName)
        {
            // Neither the initialized flag nor the cached lists are read. The returned users are
            // built only from directory data.
            if (string.IsNullOrEmpty(groupName))
            {
                throw new GaiaException("major key AdGroupname is null", GaiaError.ARGS, GaiaLevel.HIGH);
            }

            //取得数据源的用户
            try
            {
                CollectFactory factory = CollectFactory.GetInstance();
                var collectUnit = factory.GetComponent().CreateCollectUnit();
                // This group query is keyed by samaccountname, unlike AddADGroup, which uses
                // searchname.
                List<ICollectData> datas = collectUnit.ExecuteADCollection(RequestType.Group, new Dictionary<string, string>() { { ADUSERPRIMARYKEY, groupName } });

                // Members of every returned record are flattened into one sequence. SelectMany
                // throws ArgumentNullException if a record's sub-data is null, and that exception
                // is wrapped below as OPERATIONEXCEPTION.
                var adUsers = from cData in datas
                              from oneOfgroupUser in cData.GetSubCollectData()
                              select new User(oneOfgroupUser.GetProperty(ADUSERPRIMARYKEY), UserType.GeneralUser, oneOfgroupUser.GetProperties(), false);
                // ToList runs the deferred query inside the try, so errors while building users
                // are caught here. The users are not added to userDataList.
                return adUsers.Cast<IUser>().ToList();
            }
            catch (Exception e)
            {
                if (e is GaiaException)
                {
                    throw;
                }
                throw new GaiaException("Get AD user error", GaiaError.OPERATIONEXCEPTION, GaiaLevel.HIGH);
            }
        }

        /// <summary>
        /// 更改用户属性名
        /// </summary>
        /// <param name="userAttributeNameList">用户的扩张的属性名</param>
        /// <param name="oldAttributeNames">修改之前的属性名</param>
        /// <returns>是否成功</returns>
        public bool ChangUserAttribute(List<string> userAttributeNameList, List<string> oldAttributeNames)
        {
            // The later ifs overwrite earlier ones. New and old lists given gives "change"; only
            // the old list given gives "delete"; only the new list given gives "add".
            string type = string.Empty;
            if (userAttributeNameList != null && oldAttributeNames != null)
            {
                type = "change";
            }
            if (userAttributeNameList == null && oldAttributeNames == null)
            {
                type = "unchange";
            }
            if (userAttributeNameList == null)
            {
                type = "delete";
            }
            if (oldAttributeNames == null)
            {
                type = "add";
            }
            // Names present in both lists are removed from the caller's old list itself, so the
            // delete step drops only attributes that are gone. For example, new [A,B] and old
            // [B,C] leave old as [C]; C is deleted and then A and B are passed to
            // AddUserAttributes.
            if (type != "add" && userAttributeNameList != null)
            {
                foreach (string attribute in userAttributeNameList)
                {
                    // 此判断是为了防止admin属性被删除的
                    if (oldAttributeNames != null && oldAttributeNames.Contains(attribute))
                    {
                        oldAttributeNames.Remove(attribute);
                    }
                }
            }

            // The accessor is fetched as a singleton here, not through the userdataAccesser field,
            // so this method does not depend on Init having run.
            UserDataBaseAccesser userdataBA = UserDataBaseAccesser.GetInstance();
            // A transaction is started here and committed after the changes.
            userdataBA.StartTransaction();

            switch (type)
            {
                case "unchange":
                    break;
                case "delete":
                    userdataBA.DeleteUserAttributes(oldAttributeNames);
                    break;
                case "add":
                    userdataBA.AddUserAttributes(userAttributeNameList);
                    break;
                case "change":
                    userdataBA.DeleteUserAttributes(oldAttributeNames);
                    userdataBA.AddUserAttributes(userAttributeNameList);
                    break;
                default:
                    break;
            }
            // Only one commit follows the switch. true is returned whenever no exception escapes.
            userdataBA.Commit();
            return true;
        }

        /// <summary>
        /// 通过组ID取S
        /// </summary>
        /// <param name="GroupId">组ID</param>
        /// <returns>IGaiaGroup</returns>
        public IUserGroup GetGroup(int groupId)
        {
            // The id is checked before the initialized flag. Returns null when no group has this
            // id.
            if (groupId <= 0)
            {
                throw new GaiaException("groupId is null", GaiaError.ARGS, GaiaLevel.FATAL);
            }
            if (!initialized)
            {
                throw new GaiaException("initialized is false", GaiaError.NOINIT, GaiaLevel.HIGH);
            }

            return groupDataList.FirstOrDefault(group => group.GetGroupID() == groupId);
        }

        /// <summary>
        /// 通过组名称和组类型取组
        /// </summary>
        /// <param name="groupName">组名</param>
        /// <param name="groupType">组类型</param>
        /// <returns>IGaiaGroup</returns>
        public IUserGroup GetGroup(string groupName, GroupType groupType)
        {
            if (string.IsNullOrEmpty(groupName))
            {
                throw new GaiaException("groupName is null", GaiaError.ARGS, GaiaLevel.FATAL);
            }
            if (!initialized)
            {
                throw new GaiaException("initialized is false", GaiaError.NOINIT, GaiaLevel.HIGH);
            }

            // Both name and type must match; the name comparison is exact and case-sensitive.
            return groupDataList.FirstOrDefault(userGroup => (userGroup.GetGroupName() == groupName) && (userGroup.GetGroupType() == groupType));
        }

        /// <summary>
        /// 通过组名称取组
        /// </summary>
        /// <param name="groupName">组名</param>
        /// <returns>IGaiaGroup</returns>
        public IUserGroup GetGroup(string groupName)
        {
            if (string.IsNullOrEmpty(groupName))
            {
                throw new GaiaException("groupName is null", GaiaError.ARGS, GaiaLevel.FATAL);
            }
            if (!initialized)
            {
                throw new GaiaException("initialized is false", GaiaError.NOINIT, GaiaLevel.HIGH);
            }

            // Groups of any type are searched; with the same name in several types, the first
            // cached group wins.
            return groupDataList.FirstOrDefault(userGroup => userGroup.GetGroupName() == groupName);
        }

        /// <summary>
        /// 通过组类型取组
        /// </summary>
        /// <param name="groupType">组类型</param>
        /// <returns>IGaiaGroup</returns>
        public List<IUserGroup> GetGroup(GroupType groupType)
        {
            if (!initialized)
            {
                throw new GaiaException("UserComponent is not Initialized", GaiaError.NOINIT, GaiaLevel.HIGH);
            }
            // Returns a new list, empty when nothing matches.
            return groupDataList.FindAll(group => group.GetGroupType() == groupType);
        }

        /// <summary>
        /// 取所有组
        /// </summary>
        /// <returns>用户管理组件中的所有组</returns>
        public List<IUserGroup> GetGroup()
        {
            // Returns the live cache list with no initialization check, so callers see, and can
            // change, groupDataList itself.
            return groupDataList;
        }

        /// <summary>
        /// 和已经存在AD组取得的IGaiaUser同步
        /// </summary>
        /// <param name="message">错误信息</param>
        /// <returns>是否跟新成功，否则产生错误消息</returns>
        public string SynchronizeADUser(string message)
        {
            if (!initialized)
            {
                throw new GaiaException("UserComponent is not Initialized", GaiaError.NOINIT, GaiaLevel.HIGH);
            }
            // The full directory query runs before the lock is taken, so other users of the cache
            // are not blocked during the directory round trip.
            CollectFactory factory = CollectFactory.GetInstance();
            var collectUnit = factory.GetComponent().CreateCollectUnit();
            // Null conditions ask for all directory users, unlike SynchronizeADUserNew, which
            // sends only cached names.
            var allADDatas = collectUnit.ExecuteADCollection(RequestType.Normal, null);

            lock (userListLock)
            {
                // FindAll gives a snapshot. user.Delete can raise a Delete notification that
                // removes the user from userDataList, and iterating a copy keeps the loop valid.
                // Notified takes userListLock again, which is re-entrant here.
                foreach (var user in userDataList.FindAll(p => p.GetUserKind() == UserKind.ADUser))
                {
                    // When the directory returns null, no user matches, so every cached AD user is
                    // deleted.
                    if (allADDatas != null)
                    {
                        // Matching uses exact equality between samaccountname and the cached user
                        // name.
                        var matchingAD = allADDatas.FirstOrDefault(data => data.GetProperty(ADUSERPRIMARYKEY) == user.GetUserName());

                        if (matchingAD != null)
                        {
                            user.SetPropertys(matchingAD.GetProperties(), true);
                            // Whatever string Save returns is appended to the running message.
                            message += user.Save();
                            continue;
                        }
                    }

                    // The user name is followed directly by "is deleted. " with no space in
                    // between, then a newline.
                    message = message + user.GetUserName() + "is deleted. \n";
                    user.Delete();
                    
                }
            }

            return message;
        }

        /// <summary>
        /// 和已经存在AD组取得的IGaiaUser同步
        /// </summary>
        /// <param name="message">错误信息</param>
        /// <returns>是否跟新成功，否则产生错误消息</returns>
        public string SynchronizeADUserNew(string message)
        {
            if (!initialized)
            {
                throw new GaiaException("UserComponent is not Initialized", GaiaError.NOINIT, GaiaLevel.HIGH);
            }
            //template(用户)
            var adUserTemplates = new Dictionary<string, List<string>>();

            // Only names of cached AD users are sent, and they are gathered before the lock is
            // taken.
            var userList=userDataList.Where(user => user.GetUserKind() == UserKind.ADUser).Select(user => user.GetUserName()).ToList();

            // With no AD users cached, the message comes back unchanged and the directory is not
            // queried.
            if (userList.Count < 1)
            {
                return message;
            }

            // All names go under the single searchname key, so the directory is asked about every
            // cached AD user in one call.
            adUserTemplates.Add(SEARCHCONDITION, userList);

            CollectFactory factory = CollectFactory.GetInstance();
            var collectUnit = factory.GetComponent().CreateCollectUnit();
            var allADDatas = collectUnit.ExecuteADCollectionByNames(RequestType.Normal, adUserTemplates);

            lock (userListLock)
            {
                foreach (var user in userDataList.FindAll(p => p.GetUserKind() == UserKind.ADUser))
                {
                    // A null result deletes every cached AD user, the same outcome as
                    // SynchronizeADUser when its query returns null.
                    if (allADDatas == null)
                    {
                        user.Delete();
                        message = message + user.GetUserName() + "is deleted. \n";
                        continue;
                    }
                    var matchingAD = allADDatas.FirstOrDefault(data => data.GetProperty(ADUSERPRIMARYKEY) == user.GetUserName());

                    if (matchingAD != null)
                    {
                        // After refreshing properties, the card and language values the user now
                        // reports are copied into user settings. Missing values are stored as
                        // empty strings, so stale settings are overwritten.
                        user.SetPropertys(matchingAD.GetProperties(), true);
                        if (!string.IsNullOrEmpty(user.GetUserICCard()))
                        {
                            user.SetUserSetting("CardInfo", user.GetUserICCard());
                        }
                        else
                        {
                            user.SetUserSetting("CardInfo", string.Empty);
                        }
                        if (!string.IsNullOrEmpty(user.GetUserLanguage()))
                        {
                            user.SetUserSetting("LanguageCode", user.GetUserLanguage());
                        }
                        else
                        {
                            user.SetUserSetting("LanguageCode", string.Empty);
                        }
                       

                        message += user.Save();
                        continue;
                    }

                    // Unlike the null-result branch, the message here is appended before Delete
                    // runs.
                    message = message + user.GetUserName() + "is deleted.\n";
                    user.Delete();

                }
            }
            return message;
        }

        /// <summary>
        /// 和已经存在AD组里的IGaiaUser同步（指定AD用户）
        /// </summary>
        /// <param name="adUsers">AD用户</param>
        public void SynchronizeADUserSpecific(List<string> adUsers)
        {
            if (!initialized)
            {
                throw new GaiaException("UserComponent is not Initialized", GaiaError.NOINIT, GaiaLevel.HIGH);
            }
            
            var template = new Dictionary<string, List<string>>();
        }

        /// <summary>
        /// 和已经存在AD组里的IGaiaGroup同步(指定AD组)
        /// </summary>
        /// <param name="adUserGroups"></param>
        public void SynchronizeADGroupSpecific(List<string> adUserGroups)
        {
          
        }


        /// <summary>
        /// 和已经存在AD组取得的IGaiaGroup和AD用户取得的IGaiaUser产生同步
        /// </summary>
        /// <param name="message">是否更新成功，产生相应的子消息</param>
        /// <returns>成功返回网管，否则返回产生的子消息</returns>
        public string SynchronizeADGroupNew(string message)
        {
            if (!initialized)
            {
                throw new GaiaException("UserComponent is not Initialized", GaiaError.NOINIT, GaiaLevel.HIGH);
            }

            var adGroupTemplates = new Dictionary<string, List<string>>();

            // Only AD group names are sent. With none cached, the message returns unchanged at the
            // next step and no query is made.
            var groupList = groupDataList.Where(group => group.GetGroupType() == GroupType.ADGroup).Select(group => group.GetGroupName()).ToList();
            if (groupList.Count < 1)
            {
                return message;
            }

            adGroupTemplates.Add(SEARCHCONDITION, groupList);

            CollectFactory factory = CollectFactory.GetInstance();
            var collectUnit = factory.GetComponent().CreateCollectUnit();
            // Group records are requested by name, and their sub-data is used below as the member
            // list.
            var allADDatas = collectUnit.ExecuteADCollectionByNames(RequestType.Group, adGroupTemplates);
            
            lock (groupDataListLock)
            {
                // The snapshot protects the loop when Delete triggers a notification that removes
                // the group from groupDataList. That removal takes groupDataListLock again on the
                // same thread.
                foreach (var userGroup in groupDataList.FindAll(p => p.GetGroupType() == GroupType.ADGroup))
                {
                    if (allADDatas != null)
                    {
                        // Groups are matched by exact equality between the GroupName property and
                        // the cached group name.
                        var matchingAD = allADDatas.FirstOrDefault(data => data.GetProperty(ADGROUPPRIMARYKEY) == userGroup.GetGroupName());

                        if (matchingAD != null)
                        {
                            userGroup.SetPropertys(matchingAD.GetProperties(), true);
                            message += userGroup.Save();
                            // Membership is synchronised only for groups still found in the
                            // directory; a missing group is deleted instead.
                            SynchronizeUserAndGroupRelation(userGroup, matchingAD.GetSubCollectData());
                            continue;
                        }
                    }
                    message = message + userGroup.GetGroupName() + "is deleted. \n";
                    userGroup.Delete();
                }
            }
            return message;
        }
        
        /// <summary>
        /// 和已经存在AD组取得的IGaiaGroup和AD用户取得的IGaiaUser产生同步
        /// </summary>
        /// <param name="message">是否更新成功，产生相应的子消息</param>
        /// <returns>成功返回网管，否则返回产生的子消息</returns>
        public string SynchronizeADGroup(string message)
        {
            if (!initialized)
            {
                throw new GaiaException("UserComponent is not Initialized", GaiaError.NOINIT, GaiaLevel.HIGH);
            }
            CollectFactory factory = CollectFactory.GetInstance();
            var collectUnit = factory.GetComponent().CreateCollectUnit();
            // Null conditions fetch all directory groups, in contrast to the name-limited query in
            // SynchronizeADGroupNew.
            var allADDatas = collectUnit.ExecuteADCollection(RequestType.Group, null);

            lock (groupDataListLock)
            {
                foreach (var g in groupDataList.FindAll(p=>p.GetGroupType()==GroupType.ADGroup))
                {
                    if (allADDatas != null)
                    {
                        var matchingAD = allADDatas.FirstOrDefault(data => data.GetProperty(ADGROUPPRIMARYKEY) == g.GetGroupName());

                        if (matchingAD != null)
                        {
                            g.SetPropertys(matchingAD.GetProperties(), true);
                            message += g.Save();
                            SynchronizeUserAndGroupRelation(g, matchingAD.GetSubCollectData());
                            continue;
                        }
                    }
                    // This message has no trailing newline, unlike the other synchronisation
                    // methods.
                    message = message + g.GetGroupName() + "is deleted. ";
                    g.Delete();
                }
            }

            return message;
        }
        
        /// <summary>
        /// 同步封闭箭头事件池
        /// </summary>
        public void SynchEventHandler()
        {
            // The handler map is replaced with whatever the accessor loads from storage. It runs
            // at the end of Init and after every register, update or delete, so the map matches
            // the stored rows.
            userdataAccesser.GetUserChangeHandlerList(out userChangeHandler);
        }

        /// <summary>
        /// 添加ChangeEvent对象序列化
        /// </summary>
        /// <param name="type">事件类型</param>
        /// <param name="handler">序列化对象</param>
        public void ResistUserChangeEventHandler(UserChangeEventType type, IUserChangeHandler handler)
        {
            // A new type is placed in memory and also persisted in serialised form. An existing
            // type is routed to Update, which persists and reloads on its own.
            if (!userChangeHandler.ContainsKey(type))
            {
                userChangeHandler[type]=handler;
                userdataAccesser.AddUserChangeEvent(Serializer(handler), type);
            }
            else
            {
                // On this path SynchEventHandler runs twice, once inside Update and once below.
                UpdateUserChangeEventHandler(type, handler);
            }
            // Reloading replaces the in-memory handler just stored with the one read back from
            // storage.
            SynchEventHandler();
        }

        /// <summary>
        /// 修改UserChangeEvent对象序列化
        /// </summary>
        /// <param name="type">事件类型</param>
        /// <param name="handler">序列化对象</param>
        public void UpdateUserChangeEventHandler(UserChangeEventType type, IUserChangeHandler handler)
        {
            // Only the serialised form is written here. The in-memory map changes through the
            // reload that follows.
            userdataAccesser.UpdateUserChangeEvent(Serializer(handler), type);
            SynchEventHandler();
        }

        /// <summary>
        /// 删除UserChangeEvent对象序列化
        /// </summary>
        /// <param name="type">事件类型</param>
        public void DeleteUserChangeEventHandler(UserChangeEventType type)
        {
            // After the reload, GetUserChangeEventHandler(type) throws KeyNotFoundException for
            // this type, unless storage still returns it.
            userdataAccesser.DeleteUserChangeEvent(type);
            SynchEventHandler();
        }

        /// <summary>
        /// 获取UserChangeEvent对象反序列化
        /// </summary>
        /// <param name="type">事件类型</param>
        /// <returns>池</returns>
        public IUserChangeHandler GetUserChangeEventHandler(UserChangeEventType type)
        {
            // Dictionary indexer access throws KeyNotFoundException when no handler is registered
            // for the type.
            return userChangeHandler[type];
        }

        /// <summary>
        /// 获取UserChangeEvent对象反序列化
        /// </summary>
        /// <param name="type">事件类型</param>
        /// <returns>池</returns>
        public Dictionary<UserChangeEventType, IUserChangeHandler> GetUserChangeEventHandler()
        {
            // Returns the current map object itself, not a copy.
            return userChangeHandler;
        }

        #region 区分代码
        /// <summary>
        /// 同步组和成员之间的关系
        /// </summary>
        /// <param name="userGroup">用户组</param>
        /// <param name="collectUserDatas">关系集合</param>
        private void SynchronizeUserAndGroupRelation(IUserGroup userGroup, IEnumerable<ICollectData> collectUserDatas)
        {
            // Works out the membership difference between the cached group and the directory's
            // member records, then applies removals before additions.
            var addUsers = new List<ICollectData>();
            var delUsers = new List<IUser>();

            //删除差异
            var users = userGroup.GetUser();
            if (users != null)
            {
                // delUsers holds cached members whose name matches no directory member; addUsers
                // holds directory members whose samaccountname matches no cached member. For
                // example, members {a,b} and directory {b,c} remove a and add c.
                delUsers.AddRange(users.Where(user => collectUserDatas.All(data => data.GetProperty(ADUSERPRIMARYKEY) != user.GetUserName())));
                addUsers.AddRange(from userData in collectUserDatas let all = users.All(user => user.GetUserName() != userData.GetProperty(ADUSERPRIMARYKEY)) where all select userData);
            }
            else
            {
                // A group with a null member list takes every directory member as an addition.
                addUsers.AddRange(collectUserDatas);
            }

            //del操作
            foreach (var u in delUsers)
            {
                userGroup.DeleteUser(u);
                // The user record itself is deleted only if it was first added because of this
                // same group, as its isAddWithGroup tag shows. Otherwise it just leaves the group.
                if (u.GetPropertys()["isAddWithGroup"] == userGroup.GetGroupID().ToString(CultureInfo.InvariantCulture))
                {
                    u.Delete();
                }
            }

            //add操作
            foreach (var data in addUsers)
            {
                // Each new member is tagged with the group id before conversion, so a later
                // removal from this group can delete it as well.
                data.SetProperty("isAddWithGroup", userGroup.GetGroupID().ToString(CultureInfo.InvariantCulture));
                var user = AddADUser(data);
                userGroup.AddUser(user);
                // The cast requires the group to be the concrete UserGroup, so that it can observe
                // the user.
                user.AttachObserver((UserGroup)userGroup);
            }
        }
        #endregion

        /// <summary>
        /// 被观察对象发生变化后调用Notify通知所有观察者，观察者调用该方法
        /// </summary>
        /// <param name="obj">发生变化的对象</param>
        /// <param name="action">动作</param>
        public void Notified(object obj, ObservableAction action)
        {
            // After Final clears the flag, notifications from users or groups throw back to
            // whoever raised them.
            if (!initialized)
            {
                throw new GaiaException("initialized is false", GaiaError.NOINIT, GaiaLevel.HIGH);
            }

            if (obj == null)
            {
                throw new GaiaException("deletedObj is null", GaiaError.ARGS, GaiaLevel.HIGH);
            }

            // obj is tested as a user and as a group separately, so an object that implements both
            // would be added to both lists.
            if (action == ObservableAction.Create)
            {
                var user = obj as IUser;
                if (user != null)
                {
                    lock (userListLock)
                    {
                        // The Contains check keeps an object from being listed twice when it was
                        // already added directly, as AddUser and AddGroup do.
                        if (!userDataList.Contains(user))
                        {
                            userDataList.Add(user);
                        }
                    }
                }


                var group = obj as IUserGroup;
                if (group != null)
                {
                    lock (groupDataListLock)
                    {
                        if (!groupDataList.Contains(group))
                        {
                            groupDataList.Add(group);
                        }
                    }
                }

            }


            // Delete handling is the mirror of Create. Contains and Remove both use the element's
            // equality, so only that object is removed.
            if (action == ObservableAction.Delete)
            {
                var user = obj as IUser;
                if (user != null)
                {
                    lock (userListLock)
                    {
                        if (userDataList.Contains(user))
                        {
                            userDataList.Remove(user);
                        }
                    }
                }

                var group = obj as IUserGroup;
                if (group != null)
                {
                    lock (groupDataListLock)
                    {
                        if (groupDataList.Contains(group))
                        {
                            groupDataList.Remove(group);
                        }
                    }
                }


            }


        }





        /// <summary>
        /// Delegate used only to run Init asynchronously through BeginInvoke.
        /// </summary>
        private delegate void InitializedEventHandler(ISystemObserver observer);

        /// <summary>
        /// 组件实时化
        /// 启用异步方式进行组件初始化
        /// </summary>
        /// <param name="observer">观察者</param>
        public void Initialize(ISystemObserver observer)
        {
            if (observer == null)
            {
                throw new GaiaException("observer is null", GaiaError.ARGS, GaiaLevel.HIGH);
            }

            // BeginInvoke queues Init on a thread-pool thread and returns at once. Callers must
            // wait for observer.SetEvent before using members that check the initialized flag.
            InitializedEventHandler init = new InitializedEventHandler(Init);
            init.BeginInvoke(observer, null, null);
        }


        /// <summary>
        /// Delegate used only to run Final asynchronously through BeginInvoke.
        /// </summary>
        private delegate void FinalizeEventHandler(ISystemObserver observer);

        /// <summary>
        /// 组件逆实例化
        /// </summary>
        /// <param name="observer">观察者</param>
        public void Release(ISystemObserver observer)
        {

            if (observer == null)
            {
                throw new GaiaException("observer is null", GaiaError.ARGS, GaiaLevel.HIGH);
            }

            // Final runs in the background like Init. Its outcome arrives only through
            // observer.SetEvent.
            FinalizeEventHandler fin = new FinalizeEventHandler(Final);
            fin.BeginInvoke(observer, null, null);
        }

        /// <summary>
        /// 释放组件资源
        /// </summary>
        /// <param name="observer">观察者</param>
        private void Final(ISystemObserver observer)
        {


            // userManagerLock makes Init and Final run one after the other, so a release cannot
            // overlap a load.
            lock (userManagerLock)
            {
                try
                {
                    // The return still passes through the finally block, so the release steps at
                    // the end run on this path too.
                    if (!initialized)
                    {
                        GaiaException exception = new GaiaException("initialized is false", GaiaError.NOINIT,
                                                                    GaiaLevel.CRITICAL);
                        observer.SetEvent(exception);
                        return;
                    }
                    // Clearing the flag first makes concurrent calls fail with NOINIT instead of
                    // touching lists that are about to become null.
                    initialized = false;

                    if (userDataList != null)
                    {
                        userDataList.Clear();
                    }
                    userDataList = null;

                    if (groupDataList != null)
                    {
                        groupDataList.Clear();
                    }
                    groupDataList = null;
                    // Both limits are set to -1 while the component is uninitialised.
                    limitedGroupNumber = -1;
                    limitedUserNumber = -1;

                    GaiaException ex = new GaiaException("Release Success", GaiaError.SUCCESS, GaiaLevel.CRITICAL);
                    observer.SetEvent(ex);
                }
                catch
                {
                    // Any failure while clearing is reported with level INFO and the resource
                    // error code.
                    GaiaException exception = new GaiaException("Release error", GaiaError.SYSTEMRESOURCEINADEQUATE,
                                                                GaiaLevel.INFO);
                    observer.SetEvent(exception);
                }
                finally
                {
                    // These steps run whether or not the release succeeded: the accessor is
                    // released, both property configs are cleared and the factory's server is
                    // stopped.
                    userdataAccesser.Release();
                    UserPropertyConfig.ClearInstance();
                    GroupPropertyConfig.ClearInstance();
                    UserFactory factory = UserFactory.GetInstance();
                    factory.StopServer();//停止server

                }

            }
        }


        /// <summary>
        /// 从数据库中读出IGaiaUser 对象列表和IGaiaGroup列表
        /// </summary>
        /// <param name="observer">观察者</param>
        private void Init(ISystemObserver observer)
        {

            lock (userManagerLock)
            {
                try
                {
                    // A second Init reports NOINIT at INFO level and leaves the loaded lists as
                    // they are.
                    if (initialized)
                    {
                        GaiaException exception = new GaiaException("initialized is true", GaiaError.NOINIT,
                                                                    GaiaLevel.INFO);
                        observer.SetEvent(exception);
                        return;
                    }

                    //initialize userdataAccesser
                    userdataAccesser = UserDataBaseAccesser.GetInstance();


                    //initialize tales
                    userdataAccesser.InitializeTables();

                    //get user limited number
                    string databaseName = SettingFactory.GetInstance().GetComponent().GetSystemSetting("User.Limited.Number");
                    // The setting text is parsed as an int. For example, "500" gives a limit of
                    // 500, while a missing or non-numeric value gives Int32.MaxValue, which in
                    // effect removes the limit.
                    int limitNumber;
                    limitedUserNumber = int.TryParse(databaseName, out limitNumber) ? limitNumber : Int32.MaxValue;

                    //get group limited number
                    databaseName = SettingFactory.GetInstance().GetComponent().GetSystemSetting("UserGroup.Limited.Number");
                    // The group limit follows the same rule, reusing the same out variable.
                    limitedGroupNumber = int.TryParse(databaseName, out limitNumber) ? limitNumber : Int32.MaxValue;


                    //load
                    userdataAccesser.GetUserAndGroupList(out userDataList, out groupDataList);


                    //Event
                    SynchEventHandler();


                    //set initialized
                    initialized = true;

                    GaiaException ex = new GaiaException("Init Success", GaiaError.SUCCESS, GaiaLevel.CRITICAL);
                    observer.SetEvent(ex);

                }
                catch (Exception)
                {
                    // The exception is swallowed. The observer gets OPERATIONEXCEPTION at INFO
                    // level and the flag stays false.
                    GaiaException exception = new GaiaException("Init Error", GaiaError.OPERATIONEXCEPTION, GaiaLevel.INFO);
                    observer.SetEvent(exception);
                }
            }
        }

        /// <summary>
        /// 把AD中的用户和属性信息转换到gaiaUser
        /// </summary>
        /// <param name="data">数据集</param>
        /// <returns>返回GaiaUser</returns>
        public User AddADUser(ICollectData data)
        {
            // The samaccountname property becomes the user name, and the full property dictionary
            // feeds the new or refreshed user.
            string targetName = data.GetProperty(ADUSERPRIMARYKEY);
            Dictionary<string, string> propertys = data.GetProperties();
            // An existing entry is found only among AD users, by exact name.
            IUser matchingVar = userDataList.FirstOrDefault(p => p.GetUserKind() == UserKind.ADUser && p.GetUserName() == targetName);
            User aduser=matchingVar as User;

            if (aduser == null)
            {
                //add new
                aduser = new User(targetName, UserType.GeneralUser, propertys);
                //db access
                aduser.AddLoginAccount(new GaiaAccount() {AuthIdentity = targetName, AuthKey = "password"});
                // Each new user gets an eight-digit PIN that CreateUserPin checks against every
                // stored UserSetting entry.
                aduser.SetUserSetting("Pin", (UserManager.CreateUserPin(8)));
                aduser.SetUserSetting("language", "");
                // These settings are written only when the new User reports the ADUser kind.
                // Missing card or language values are stored as empty strings.
                if (aduser.GetUserKind().Equals(UserKind.ADUser))
                {
                    if (!string.IsNullOrEmpty(aduser.GetUserICCard()))
                    {
                        aduser.SetUserSetting("CardInfo", aduser.GetUserICCard());
                    }
                    else
                    {
                        aduser.SetUserSetting("CardInfo", string.Empty);
                    }
                    if (!string.IsNullOrEmpty(aduser.GetUserLanguage()))
                    {
                        aduser.SetUserSetting("LanguageCode", aduser.GetUserLanguage());
                    }
                    else
                    {
                        aduser.SetUserSetting("LanguageCode", string.Empty);
                    }
                    aduser.SetUserSetting("GroupProcess", "1");
                }

                // The lock covers only the list insert. The lookup above reads the list without
                // it.
                lock (userListLock)
                {
                    this.userDataList.Add(aduser);
                }
                // SynchUser attaches the manager as observer and runs every registered change
                // handler on the new user.
                SynchUser(aduser);
            }
            else
            {
                // The group tag is removed from the incoming properties, so refreshing an existing
                // user never changes the group that first added it.
                propertys.Remove("isAddWithGroup");
                aduser.SetPropertys(propertys, true);
                aduser.Save();
            }

            return aduser;
        }

        /// <summary>
        /// 不添加消息
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <returns>返回GaiaUser</returns>
        public IUser InAddADUser(string userName)
        {
            // No directory lookup happens here. A new user is built from the name alone with an
            // empty property dictionary.
            Dictionary<string, string> propertys = new Dictionary<string, string>();
            IUser matchingVar = userDataList.FirstOrDefault(p =>p.GetUserKind() == UserKind.ADUser && p.GetUserName() == userName);
            User aduser = matchingVar as User;

            if (aduser == null)
            {
                //add new
                aduser = new User(userName, UserType.GeneralUser, propertys);
                //db access
                aduser.AddLoginAccount(new GaiaAccount() { AuthIdentity = userName, AuthKey = "password" });
                aduser.SetUserSetting("Pin", (UserManager.CreateUserPin(8)));
                aduser.SetUserSetting("language", "");
                // Mirrors AddADUser(ICollectData) but writes no GroupProcess setting.
                if (aduser.GetUserKind().Equals(UserKind.ADUser))
                {
                    if (!string.IsNullOrEmpty(aduser.GetUserICCard()))
                    {
                        aduser.SetUserSetting("CardInfo", aduser.GetUserICCard());
                    }
                    else
                    {
                        aduser.SetUserSetting("CardInfo", string.Empty);
                    }
                    if (!string.IsNullOrEmpty(aduser.GetUserLanguage()))
                    {
                        aduser.SetUserSetting("LanguageCode", aduser.GetUserLanguage());
                    }
                    else
                    {
                        aduser.SetUserSetting("LanguageCode", string.Empty);
                    }
                }

                lock (userListLock)
                {
                    this.userDataList.Add(aduser);
                }
                SynchUser(aduser);
            }
            else
            {
                // An existing user gets an empty property dictionary applied and is saved.
                propertys.Remove("isAddWithGroup");
                aduser.SetPropertys(propertys, true);
                aduser.Save();
            }

            return aduser;
        }

        /// <summary>
        /// 同步池子
        /// </summary>
        /// <param name="user">传入的池子</param>
        private void SynchUser(User user)
        {
            // The manager must observe the user so that its later Create or Delete notifications
            // update userDataList.
            user.AttachObserver(this);
            // The handler map comes from the component registered with UserFactory, and each
            // handler is called once with this user.
            Dictionary<UserChangeEventType, IUserChangeHandler> hander =UserFactory.GetInstance().GetComponent().GetUserChangeEventHandler();
            foreach (var item in hander.Values)
            {
                item.DoUserChange(user);
            }
        }

        /// <summary>
        /// 从数据库重新读取所有用户
        /// </summary>
        public void SynchAllUser()
        {
            UserDataBaseAccesser userdataBA = UserDataBaseAccesser.GetInstance();
            List<IUser> users;
            List<IUserGroup> groups;
            // Users and groups are both loaded, but only the user list replaces the cache; the
            // loaded groups are discarded.
            userdataBA.GetUserAndGroupList(out users, out groups);
            // The field gets a new list instead of refilling the old one, so lists handed out
            // earlier by GetUser() keep their old contents.
            this.userDataList = users;
        }

        /// <summary>
        /// 不添加消息数据
        /// </summary>
        /// <param name="list">传入列表</param>
        private void AddADUsers(IEnumerable<ICollectData> list)
        {
            List<IUser> users = new List<IUser>();

            foreach (ICollectData data in list)
            {
                var targetName = data.GetProperty(ADUSERPRIMARYKEY);
                var propertys = data.GetProperties();
                // Existing users are matched among AD users by exact name. Unlike
                // AddADUser(ICollectData), the group tag is not removed here.
                var user = userDataList.FirstOrDefault(p =>p.GetUserKind() == UserKind.ADUser && p.GetUserName() == targetName) as User;

                if (user == null)
                {
                    //add new
                    user = new User(targetName, UserType.GeneralUser, propertys, false);
                    users.Add(user);
                }
                else
                {
                    // Existing users are refreshed and saved one by one, before the batch write of
                    // new users.
                    user.SetPropertys(propertys, true);
                    user.Save();
                }
            }

            //db access
            AddUsersToDB(users);

            // Handlers run once with a null user instead of once per user, so they must handle a
            // null argument.
            Dictionary<UserChangeEventType, IUserChangeHandler> hander =UserFactory.GetInstance().GetComponent().GetUserChangeEventHandler();
            foreach (var item in hander.Values)
            {
                item.DoUserChange(null);
            }
        }

        /// <summary>
        /// 不添加消息添加列表
        /// </summary>
        /// <param name="userList">传入用户列表</param>
        private void AddUsersToDB(List<IUser> userList)
        {
            UserDataBaseAccesser userdataBA = UserDataBaseAccesser.GetInstance();
            // The batch insert and the reload through SynchAllUser share one transaction. The
            // reload lets the lookups below find the stored users and read their assigned ids.
            userdataBA.StartTransaction();
            userdataBA.AddADUsers(userList);
            this.SynchAllUser();
            userdataBA.Commit();

            //LoginAccount
            Dictionary<int, LoginAccount> dic = new Dictionary<int, LoginAccount>();
            IUserComponent userComp = UserFactory.GetInstance().GetComponent();
            foreach (IUser user in userList)
            {
                string name = user.GetUserName();
                // Lookups go through the registered component by name and AD kind, so the reloaded
                // object with its id is used, not the object passed in.
                IUser iUser = userComp.GetUser(name, UserKind.ADUser);
                GaiaAccount account = new GaiaAccount();
                account.AuthIdentity = name;
                account.AuthKey = "password";
                // The dictionary holds the same account object that gets AccountId on the next
                // line, so the stored account carries the id.
                dic.Add(iUser.GetUserID(), account);
                account.AccountId = iUser.GetUserID();
                iUser.SetLoginAccount(account);
            }

            // Login accounts are written in a second transaction, separate from the user insert.
            userdataBA.StartTransaction();
            userdataBA.AddLoginAccount(dic);
            userdataBA.Commit();

            //settingAccesser(Pin&CardInfo)
            List<SettingInfo> settingInfoList = new List<SettingInfo>();
            foreach (IUser user in userList)
            {
                string name = user.GetUserName();
                IUser iUser = userComp.GetUser(name, UserKind.ADUser);
                // Each setting is a separate SettingInfo keyed by the user id as an
                // invariant-culture string. Card and language values come from the pre-insert user
                // object, while the key comes from the reloaded one.
                settingInfoList.Add(new SettingInfo()
                    {
                        Key = iUser.GetUserID().ToString(CultureInfo.InvariantCulture),
                        Info = new Dictionary<string, string>() { { "Pin", (UserManager.CreateUserPin(8)) } },
                    });
                if (user.GetUserKind().Equals(UserKind.ADUser))
                {
                    var cardInfo = string.Empty;
                    var language = string.Empty;
                    if (!string.IsNullOrEmpty(user.GetUserICCard()))
                    {
                        cardInfo = user.GetUserICCard();
                    }
                    if (!string.IsNullOrEmpty(user.GetUserLanguage()))
                    {
                        language = user.GetUserLanguage();
                    }
                    settingInfoList.Add(new SettingInfo()
                        {
                            Key = iUser.GetUserID().ToString(CultureInfo.InvariantCulture),
                            Info = new Dictionary<string, string>() { { "CardInfo", cardInfo } },
                        });
                    settingInfoList.Add(new SettingInfo()
                    {
                        Key = iUser.GetUserID().ToString(CultureInfo.InvariantCulture),
                        Info = new Dictionary<string, string>() { { "LanguageCode", language } },
                    });
                    settingInfoList.Add(new SettingInfo()
                    {
                        Key = iUser.GetUserID().ToString(CultureInfo.InvariantCulture),
                        Info = new Dictionary<string, string>() { { "GroupProcess", "1" } },
                    });
                }
                ((User)iUser).AttachObserver(this);
            }
            SettingFactory settingFac = SettingFactory.GetInstance();
            // All settings are written in one call under the UserSetting section.
            settingFac.GetComponent().SetMultiNormalSetting("UserSetting", settingInfoList);
        }

        /// <summary>
        /// 生成不会重复PIN码
        /// </summary>
        /// <param name="length">长度</param>
        /// <returns>返回pin码</returns>
        public static string CreateUserPin(int length)
        {
            // The first digit is drawn from 1–9 and the rest from 0–9, so no PIN starts with zero.
            // With length 8 there are 9 × 10^7 = 90,000,000 possible PINs. A length of 0 gives an
            // empty string.
            string pin;
            List<SettingInfo> settingInfoList;
            do
            {
                StringBuilder sb = new StringBuilder();

                for (int i = 0; i < length; i++)
                {
                    if (i == 0)
                    {
                        sb.Append(ConstantForOne[NextRandomIndex(9)]);
                    }
                    else
                    {
                        sb.Append(Constant[NextRandomIndex(10)]);
                    }
                }
                pin = sb.ToString();
                // Every attempt reloads all stored UserSetting entries, then draws again while any
                // entry's Pin equals the candidate.
                settingInfoList = SettingFactory.GetInstance().GetComponent().GetNormalSetting("UserSetting");
            } while (settingInfoList.Any(settingInfo => settingInfo.Info["Pin"].Equals(pin)));//判断是否存在
            return pin;
        }

        /// <summary>
        /// 取得均匀分布的随机下标
        /// </summary>
        /// <param name="maxValue">上限（不含）</param>
        /// <returns>随机下标</returns>
        private static int NextRandomIndex(int maxValue)
        {
            // Rejection sampling gives a uniform index. For 10, limit = 256 − 6 = 250, so bytes
            // 250–255 are redrawn and each digit covers 25 byte values; for 9, limit = 252 and
            // each index covers 28 values.
            byte[] buffer = new byte[1];
            int limit = 256 - (256 % maxValue);
            do
            {
                PinRandom.GetBytes(buffer);
            } while (buffer[0] >= limit);
            // Every byte that gets here is below limit, which is a multiple of maxValue, so the
            // modulo has no bias.
            return buffer[0] % maxValue;
        }

        /// <summary>
        /// 序列化对象
        /// </summary>
        /// <param name="handler">事件处理池</param>
        /// <returns>序列化对象的字符串形式</returns>
        private static string Serializer(IUserChangeHandler handler)
        {
            // The handler's runtime type is passed as a known type, so the serialiser declared for
            // the interface can write the concrete class.
            Type[] knowTypeses = { handler.GetType() };
            DataContractSerializer serializer = new DataContractSerializer(typeof(IUserChangeHandler), knowTypeses);
            Stream stream = new MemoryStream();
            try
            {
                // The object is written to memory, the stream is rewound, and all of its bytes are
                // read back and decoded as UTF-8 text.
                serializer.WriteObject(stream, handler);
                stream.Position = 0;
                var bytes = new byte[stream.Length];
                stream.Read(bytes, 0, bytes.Length);
                stream.Seek(0, SeekOrigin.Begin);
                UTF8Encoding encoding = new UTF8Encoding();
                return encoding.GetString(bytes);


            }
            finally
            {
                // The finally block disposes the stream even when serialisation throws.
                if (stream != null) stream.Dispose();
            }
        }
  
        #endregion
    }
}

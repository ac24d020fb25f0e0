/*
 * Represents one user account: its ID, name, type, source kind, disable flag, configured
 * properties, login accounts and per-service permission entries. It persists changes through the
 * UserDataBaseAccesser singleton, with each write in its own StartTransaction/Commit pair, a
 * RollBack on error, and non-GaiaException errors wrapped in a GaiaException. The property list is
 * guarded by propertysLock and the login-account list by loginAccountlistLock. Per-user settings
 * live in the setting component under the section "UserSetting", keyed by the user ID as an
 * invariant-culture string. Save and Delete call the change handlers held by the user manager
 * after their database work succeeds. InitPermission derives a group-based user type from the
 * user's groups, and GetUserGroupType reads it back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Setting;

namespace Ralmevex.Valronia.Biz.User
{
    /// <summary>
    /// The KnownType entries let the data contract serializer handle Property, GaiaAccount and
    /// UserGroup instances held in fields typed by interfaces or base types. The private fields are
    /// marked DataMember so that they are serialized. The data contract serializer does not run
    /// constructors or field initializers when it deserializes, so fields such as groupUserType and
    /// the lock objects get their values from the serialized data.
    /// </summary>
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Property))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GaiaAccount))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Biz.User.UserGroup))]
    [System.Runtime.Serialization.DataContractAttribute()]
    public class User : Observable, IUser
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        private int userID;
        /// <summary>
        /// 用户锁
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        private readonly object userGroupListLock = new object();
        /// <summary>
        /// 用户是否可用
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        private bool disable;
        /// <summary>
        /// 附加属性列表
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        private List<IProperty> propertys;
        /// <summary>
        /// 用户名称
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        private string userName;
        /// <summary>
        /// 用户名语言
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        private string LanguageCode;
        /// <summary>
        /// 用户IC卡信息
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        private string CardInfo;
        /// <summary>
        /// 用户类型
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        private UserType userType;
        /// <summary>
        /// 用户来源类型
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        private UserKind userKind;

        /// <summary>
        /// 登陆账户列表
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        private List<LoginAccount> loginAccountlist;

        /// <summary>
        /// 登陆账户列表锁
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        private readonly object loginAccountlistLock = new object();

        /// <summary>
        /// 附加属性列表锁
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        private readonly object propertysLock = new object();

        /// <summary>
        /// 用户的用户组产生的用户类型
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        private UserType groupUserType = UserType.None;

        /// <summary>
        /// 用户类型锁
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        private readonly object userTypeLock = new object();

        /// <summary>
        /// 用户权限列表
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        private List<UserPermissionInfo> userPermissionInfos;

        /// <summary>
        /// 用户构造函数
        /// </summary>
        public User()
        {
        }

        /// <summary>
        /// 创建Local账户
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="userType">用户类型</param>
        /// <returns>用户对象</returns>
        public User(string username, UserType userType)
        {
            // The fields are filled before the insert because db.AddUser receives this object and
            // reads its state from it.
            this.userName = username;
            this.userType = userType;
            this.userKind = UserKind.LocalUser;
            // A new local user starts with disable set to true. IsDisable reports this flag and
            // SetDisable changes it, and the value reaches the database only through Save.
            disable = true;
            this.userPermissionInfos = new List<UserPermissionInfo>();

            // The property list starts from the entries that the user property configuration
            // returns, so a new local user has the configured property set with the values that
            // configuration supplies.
            var propertyConfig = UserPropertyConfig.GetInstance();

            this.propertys = propertyConfig.GetPropertys();

            var db = UserDataBaseAccesser.GetInstance();
            try
            {
                // The ID that AddUser returns becomes userID. On any exception the transaction is
                // rolled back. A GaiaException is rethrown with its original stack, and any other
                // exception is wrapped as DBDataError with the cause attached. Because the
                // constructor throws, the caller never gets a half-created object.
                db.StartTransaction();
                this.userID = db.AddUser(this);
                db.Commit();
            }
            catch (Exception ex)
            {
                db.RollBack();
                if (ex is GaiaException)
                {
                    throw;
                }
                else
                {
                    throw new GaiaException("DBAction of Adding user error", ex, GaiaError.DBDataError, GaiaLevel.Error);
                }
            }
        }

        /// <summary>
        /// 创建AD账户
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="userType">用户类型</param>
        /// <param name="properties">属性列表</param>
        /// <returns>用户对象</returns>
        public User(string username, UserType userType, Dictionary<string, string> properties)
        {
            // This is an AD user. SetPropertys rebuilds the property list from configuration and
            // maps the supplied attribute names onto it, and it also fills CardInfo and
            // LanguageCode. A null dictionary throws a ParameterError GaiaException before the
            // database is touched.
            this.userName = username;
            this.userType = userType;
            this.userKind = UserKind.ADUser;
            this.disable = true;
            this.userPermissionInfos = new List<UserPermissionInfo>();

            SetPropertys(properties, true);

            var db = UserDataBaseAccesser.GetInstance();
            try
            {
                db.StartTransaction();
                // AddADUser receives the attribute names (properties.Keys) as well as the user
                // object. The returned ID is kept the same way as for local users.
                this.userID = db.AddADUser(this, properties.Keys);
                db.Commit();
            }
            catch (Exception ex)
            {
                db.RollBack();
                if (ex is GaiaException)
                {
                    throw;
                }
                else
                {
                    throw new GaiaException("DBAction of Adding user error", ex, GaiaError.DBDataError, GaiaLevel.Error);
                }
            }
        }

        /// <summary>
        /// 创建AD账户
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="userType">用户类型</param>
        /// <param name="properties">属性列表</param>
        /// <param name="isAddDb">是否创建用户到数据库</param>
        public User(string username, UserType userType, Dictionary<string, string> properties, bool isAddDb)
        {
            this.userName = username;
            this.userType = userType;
            this.userKind = UserKind.ADUser;
            this.disable = true;
            this.userPermissionInfos = new List<UserPermissionInfo>();

            SetPropertys(properties, true);
            // When isAddDb is false the user exists only in memory and userID keeps its default of
            // 0. For example, new User("bob", type, props, false) has GetUserID() equal to 0.
            if (!isAddDb)
            {
                return;
            }

            var db = UserDataBaseAccesser.GetInstance();

            try
            {
                db.StartTransaction();
                this.userID = db.AddADUser(this, properties.Keys);
                db.Commit();
            }
            catch (Exception ex)
            {
                db.RollBack();
                if (ex is GaiaException)
                {
                    throw;
                }
                else
                {
                    throw new GaiaException("DBAction of Adding user error", ex, GaiaError.DBDataError, GaiaLevel.Error);
                }
            }
        }

        /// <summary>
        /// 初始化用户
        /// </summary>
        /// <param name="userid">用户ID</param>
        /// <param name="username">用户名</param>
        /// <param name="usertype">用户类型</param>
        /// <param name="userKind">用户来源类型</param>
        public User(int userid, string username, UserType usertype, UserKind userKind)
        {
            // This constructor rebuilds a user whose ID is already known and writes nothing to the
            // database. disable keeps its default of false, and the properties start again from
            // configuration.
            this.userID = userid;
            this.userName = username;
            this.userType = usertype;
            this.userKind = userKind;
            this.userPermissionInfos = new List<UserPermissionInfo>();

            PropertyConfig propertyConfig = UserPropertyConfig.GetInstance();

            this.propertys = propertyConfig.GetPropertys();
        }

        /// <summary>
        /// 获取属性值
        /// </summary>
        /// <returns>属性列表</returns>
        public Dictionary<string, string> GetPropertys()
        {
            // A new dictionary is built on every call, so editing the result does not change the
            // user's properties. If two entries share a PropertyName, the later one wins because
            // the indexer overwrites.
            Dictionary<string, string> values = new Dictionary<string, string>();
            lock (propertysLock)
            {
                foreach (IProperty info in propertys)
                {
                    values[info.PropertyName] = info.PropertyValue;
                }

                return values;
            }
        }

        /// <summary>
        /// 设置属性
        /// </summary>
        /// <param name="values">属性列表</param>
        /// <param name="isMerge">是否用组属性覆盖用户属性</param>
        public void SetPropertys(Dictionary<string, string> values, bool isMerge = false)
        {
            // The value of "isAddWithGroup" is kept across the reset that follows. It is read from
            // the current list, the list is replaced by a fresh configuration list, and the value
            // is written back. For example, an old value of "1" survives, and when there was no
            // earlier list the new entry gets an empty string.
            var orgValue = string.Empty;
            if (this.propertys != null)
            {
                var orgProperty = this.propertys.FirstOrDefault(p => string.Equals(p.PropertyName, "isAddWithGroup", StringComparison.CurrentCultureIgnoreCase));
                if (orgProperty != null)
                {
                    orgValue = orgProperty.PropertyValue;
                }
            }

            PropertyConfig propertyConfig = UserPropertyConfig.GetInstance();

            this.propertys = propertyConfig.GetPropertys();
            var tempProperty = this.propertys.FirstOrDefault(p => string.Equals(p.PropertyName, "isAddWithGroup", StringComparison.CurrentCultureIgnoreCase));
            if (tempProperty != null)
            {
                tempProperty.PropertyValue = orgValue;
            }

            // Two system settings name the incoming keys that carry the IC card data and the
            // language code. A missing setting becomes an empty string instead of null, so the
            // ToLowerInvariant calls below have a string to work on.
            string iccardProName = SettingFactory.GetInstance().GetComponent().GetSystemSetting("APIICCardCreatAttributeid") ?? string.Empty;
            string languageProName = SettingFactory.GetInstance().GetComponent().GetSystemSetting("APILanguageCodeAttributeid") ?? string.Empty;
            if (values == null)
            {
                throw new GaiaException("values is null", GaiaError.ParameterError, GaiaLevel.Error);
            }

            // Each entry is checked against the card and language keys independently of the
            // property mapping below, so one key can set CardInfo or LanguageCode and also update
            // a property with the same name.
            lock (propertysLock)
            {
                foreach (var val in values)
                {
                    if (val.Key.ToLowerInvariant() == iccardProName.ToLowerInvariant())
                    {
                        // The card data is cut to its first 256 characters, so a 300-character
                        // value keeps 256. The language code below is cut the same way to 64
                        // characters.
                        if (val.Value.Length > 256)
                        {
                            this.CardInfo = val.Value.Substring(0, 256);
                        }
                        else
                        {
                            this.CardInfo = val.Value;
                        }
                    }

                    if (val.Key.ToLowerInvariant() == languageProName.ToLowerInvariant())
                    {
                        if (val.Value.Length > 64)
                        {
                            this.LanguageCode = val.Value.Substring(0, 64);
                        }
                        else
                        {
                            this.LanguageCode = val.Value;
                        }
                    }

                    // Four AD attribute names map onto local property names: mail to email,
                    // telephonenumber to telenumber, givenname to firstname, and sn to lastname.
                    // For these four an empty value leaves the existing property value in place,
                    // but Check still runs on it. Keys that match no property are skipped.
                    if (val.Key.ToLowerInvariant() == "mail")
                    {
                        IProperty pp = this.propertys.FirstOrDefault(p => string.Equals(p.PropertyName, "email", StringComparison.CurrentCultureIgnoreCase));
                        if (pp != null)
                        {
                            if (!string.IsNullOrEmpty(val.Value))
                            {
                                pp.PropertyValue = val.Value;
                            }

                            if (!pp.Check().IsSuccess)
                            {
                                // A failed check throws at once. Entries processed earlier in this
                                // call keep the values they were given.
                                throw new GaiaException(string.Format("{0} check error:{1}", pp.PropertyName, pp.Check().ErrorMessage), GaiaError.DBDataError, GaiaLevel.Error);
                            }
                        }
                    }
                    else if (val.Key.ToLowerInvariant() == "telephonenumber")
                    {
                        IProperty pp = this.propertys.FirstOrDefault(p => string.Equals(p.PropertyName, "telenumber", StringComparison.CurrentCultureIgnoreCase));
                        if (pp != null)
                        {
                            if (!string.IsNullOrEmpty(val.Value))
                            {
                                pp.PropertyValue = val.Value;
                            }

                            if (!pp.Check().IsSuccess)
                            {
                                throw new GaiaException(string.Format("{0} check error:{1}", pp.PropertyName, pp.Check().ErrorMessage), GaiaError.DBDataError, GaiaLevel.Error);
                            }
                        }
                    }
                    else if (val.Key.ToLowerInvariant() == "givenname")
                    {
                        IProperty pp = this.propertys.FirstOrDefault(p => string.Equals(p.PropertyName, "firstname", StringComparison.CurrentCultureIgnoreCase));
                        if (pp != null)
                        {
                            if (!string.IsNullOrEmpty(val.Value))
                            {
                                pp.PropertyValue = val.Value;
                            }

                            if (!pp.Check().IsSuccess)
                            {
                                throw new GaiaException(string.Format("{0} check error:{1}", pp.PropertyName, pp.Check().ErrorMessage), GaiaError.DBDataError, GaiaLevel.Error);
                            }
                        }
                    }
                    else if (val.Key.ToLowerInvariant() == "sn")
                    {
                        IProperty pp = this.propertys.FirstOrDefault(p => string.Equals(p.PropertyName, "lastname", StringComparison.CurrentCultureIgnoreCase));
                        if (pp != null)
                        {
                            if (!string.IsNullOrEmpty(val.Value))
                            {
                                pp.PropertyValue = val.Value;
                            }

                            if (!pp.Check().IsSuccess)
                            {
                                throw new GaiaException(string.Format("{0} check error:{1}", pp.PropertyName, pp.Check().ErrorMessage), GaiaError.DBDataError, GaiaLevel.Error);
                            }
                        }
                    }
                    else
                    {
                        // Any other key is matched against property names without regard to case.
                        // A matched property is always assigned, including an empty or null value,
                        // and is then validated.
                        IProperty pp = this.propertys.FirstOrDefault(p => string.Equals(p.PropertyName, val.Key, StringComparison.CurrentCultureIgnoreCase));
                        if (pp != null)
                        {
                            pp.PropertyValue = val.Value;
                            if (!pp.Check().IsSuccess)
                            {
                                throw new GaiaException(string.Format("{0} check error:{1}", pp.PropertyName, pp.Check().ErrorMessage), GaiaError.DBDataError, GaiaLevel.Error);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 设置用户附加属性
        /// </summary>
        /// <param name="propertyName">附加属性名称</param>
        /// <param name="propertyValue">附加属性值</param>
        public void SetPropertys(string propertyName, string propertyValue)
        {
            lock (propertysLock)
            {
                // The name is matched by comparing invariant lower-case forms. An unknown name
                // throws with Information level rather than Error, and an assigned value that
                // fails Check throws a DBDataError GaiaException.
                var property = this.propertys.Find(p => p.PropertyName.ToLowerInvariant() == propertyName.ToLowerInvariant());
                if (property == null)
                {
                    throw new GaiaException("property not exists", GaiaError.ParameterError, GaiaLevel.Information);
                }

                property.PropertyValue = propertyValue;
                if (!property.Check().IsSuccess)
                {
                    throw new GaiaException(string.Format("{0} check error:{1}", propertyName, property.Check().ErrorMessage), GaiaError.DBDataError, GaiaLevel.Error);
                }
            }
        }

        /// <summary>
        /// 设置登录账户
        /// </summary>
        /// <param name="loginAccount">登录账户</param>
        public void SetLoginAccount(LoginAccount loginAccount)
        {
            // SetLoginAccount only appends to the in-memory list. Unlike AddLoginAccount, it does
            // no duplicate check and no database write, and it creates the list on first use.
            if (loginAccount == null)
            {
                throw new GaiaException("loginAccount is null", GaiaError.ParameterError, GaiaLevel.Error);
            }

            lock (loginAccountlistLock)
            {
                if (loginAccountlist == null)
                {
                    this.loginAccountlist = new List<LoginAccount>();
                }

                loginAccountlist.Add(loginAccount);
            }
        }

        /// <summary>
        /// 增加登录账户
        /// </summary>
        /// <param name="loginAccount">登录账户</param>
        public void AddLoginAccount(LoginAccount loginAccount)
        {
            if (loginAccount == null)
            {
                throw new GaiaException("loginAccount is null", GaiaError.ParameterError, GaiaLevel.Error);
            }

            lock (loginAccountlistLock)
            {
                if (loginAccountlist == null)
                {
                    this.loginAccountlist = new List<LoginAccount>();
                }

                // A user may hold at most one GaiaAccount. If the list already has an entry with
                // LoginType GaiaAccount and the new object is a GaiaAccount, the call throws
                // DataExists. Accounts of other types are not limited.
                var count = loginAccountlist.FindAll(p => p.LoginType == LoginType.GaiaAccount).Count;
                if (count > 0 && loginAccount is GaiaAccount)
                {
                    throw new GaiaException("GaiaAccount number is more than one", GaiaError.DataExists, GaiaLevel.Error);
                }

                // Uniqueness is also checked across all users. If the user manager finds any user
                // owning the same LoginType and AuthIdentity, including this user, the account is
                // rejected.
                UserFactory userFactory = Biz.Common.User.UserFactory.GetInstance();
                UserManager userManager = (UserManager)userFactory.GetComponent();
                IUser user = userManager.GetUser(loginAccount.LoginType, loginAccount.AuthIdentity);
                if (user != null)
                {
                    throw new GaiaException("LoginAccount exsit", GaiaError.DataExists, GaiaLevel.Error);
                }

                var db = UserDataBaseAccesser.GetInstance();
                try
                {
                    db.StartTransaction();
                    // The list receives the LoginAccount object that the database call returns,
                    // not the argument that was passed in.
                    LoginAccount account = db.AddLoginAccount(userID, loginAccount);
                    loginAccountlist.Add(account);
                    db.Commit();
                }
                catch (Exception ex)
                {
                    db.RollBack();
                    if (ex is GaiaException)
                    {
                        throw;
                    }
                    else
                    {
                        throw new GaiaException("DBAction of Adding loginAccount error", ex, GaiaError.DBDataError, GaiaLevel.Error);
                    }
                }
            }
        }

        /// <summary>
        /// 获取登录账户列表
        /// </summary>
        /// <returns>登录账户列表</returns>
        public List<LoginAccount> GetLoginAccount()
        {
            // The live list is returned, not a copy, and it is created on first call. Changes that
            // callers make to it affect this user directly and do not take loginAccountlistLock.
            return this.loginAccountlist ?? (this.loginAccountlist = new List<LoginAccount>());
        }

        /// <summary>
        /// 根据ID获取登录账户
        /// </summary>
        /// <param name="accountId">帐户实例ID</param>
        /// <returns>登录账户实例</returns>
        public LoginAccount GetLoginAccount(int accountId)
        {
            // Account IDs must be positive. A missing ID returns null, and so does a user whose
            // list was never created.
            if (accountId <= 0)
            {
                throw new GaiaException("loginAccount is less than 0", GaiaError.ParameterError, GaiaLevel.Error);
            }

            return GetLoginAccount().Find(p => p.AccountId == accountId);
        }

        /// <summary>
        /// 删除用户
        /// </summary>
        public void Delete()
        {
            // Deletion runs in order. First the user's "UserSetting" record is removed, then each
            // login account is removed in its own transaction, then the user row, and then the
            // change handlers run. Only the transaction still open is rolled back on failure, so
            // steps already committed stay done.
            var db = UserDataBaseAccesser.GetInstance();
            try
            {
                var setting = Biz.Common.Setting.SettingFactory.GetInstance();
                setting.GetComponent().DeleteNormalSetting("UserSetting", userID.ToString(CultureInfo.InvariantCulture));

                if (this.loginAccountlist != null)
                {
                    // The loop runs backwards because DeleteLoginAccount removes each entry from
                    // this same list. With three accounts it visits indices 2, 1 and 0, and every
                    // index stays valid while items are removed.
                    for (int i = this.loginAccountlist.Count - 1; i > -1; i--)
                    {
                        DeleteLoginAccount(loginAccountlist[i]);
                    }
                }

                db.StartTransaction();
                db.DeleteUser(this);
                db.Commit();

                //回调函数
                var events = Biz.Common.User.UserFactory.GetInstance().GetComponent().GetUserChangeEventHandler();
                // The change handlers run inside the try block. An exception from a handler
                // therefore also goes through RollBack and is rethrown or wrapped, and in that
                // case observers are not notified.
                foreach (IUserChangeHandler ev in events.Values)
                {
                    ev.DoUserChange(this);
                }
            }
            catch (Exception ex)
            {
                db.RollBack();
                if (ex is GaiaException)
                {
                    throw;
                }
                else
                {
                    throw new GaiaException("DBAction of deleting user is error", GaiaError.DBDataError, GaiaLevel.Error);
                }
            }

            //状态监控
            lock (this)
            {
                // Observers receive the Delete action only after every step above has succeeded.
                NotifyObservers(ObservableAction.Delete);
            }
        }

        /// <summary>
        /// 删除登录账户
        /// </summary>
        /// <param name="loginAccount">登录账户实例</param>
        public void DeleteLoginAccount(LoginAccount loginAccount)
        {
            if (loginAccount == null)
            {
                throw new GaiaException("loginAccount is null", GaiaError.ParameterError, GaiaLevel.Error);
            }

            lock (loginAccountlistLock)
            {
                // Membership is tested with Contains, which uses the account's Equals. The
                // database row is deleted first, and the list entry is removed only after Commit,
                // so a failed delete leaves the list unchanged.
                if (!this.loginAccountlist.Contains(loginAccount))
                {
                    throw new GaiaException("loginAccount exsit in loginAccountlist", GaiaError.DataExists, GaiaLevel.Error);
                }

                var db = UserDataBaseAccesser.GetInstance();
                try
                {
                    db.StartTransaction();
                    db.DeleteLoginAccount(loginAccount);
                    db.Commit();
                }
                catch (Exception ex)
                {
                    db.RollBack();
                    if (ex is GaiaException)
                    {
                        throw;
                    }
                    else
                    {
                        throw new GaiaException("DBAction of deleting group is error", GaiaError.DBDataError, GaiaLevel.Error);
                    }
                }

                this.loginAccountlist.Remove(loginAccount);
            }
        }

        /// <summary>
        /// 根据登录账户ID删除登录账户
        /// </summary>
        /// <param name="accountId">登录账户ID</param>
        public void DeleteLoginAccount(int accountId)
        {
            // The lookup and the delete happen under the same lock. Monitor locks are reentrant,
            // so the nested DeleteLoginAccount call can take loginAccountlistLock again. An
            // unknown ID passes null on, which throws the "loginAccount is null" ParameterError.
            if (accountId <= 0)
            {
                throw new GaiaException("loginAccount is less than 0", GaiaError.ParameterError, GaiaLevel.Error);
            }

            lock (loginAccountlistLock)
            {
                var account = GetLoginAccount().Find(p => p.AccountId == accountId);
                DeleteLoginAccount(account);
            }
        }

        public string GetAuthKey(string authIdentify) {
            if (string.IsNullOrEmpty(authIdentify)) {
                throw new GaiaException("authIdentify is null", GaiaError.ParameterError, GaiaLevel.Error);
            }
    
            // Only GaiaAccount-type logins are searched. The identity is compared with ==, which
            // is ordinal and case-sensitive, and the AuthKey of the first match is returned, or
            // null when nothing matches.
            return GetLoginAccount().Where(loginAccount => loginAccount.LoginType == LoginType.GaiaAccount
                && loginAccount.AuthIdentity == authIdentify).Select(loginAccount => loginAccount.AuthKey).FirstOrDefault();
        }

        /// <summary>
        /// 获取用户ID
        /// </summary>
        /// <returns>用户ID</returns>
        public int GetUserID()
        {
            return userID;
        }

        ///<summary>
        ///获取用户名字
        ///</summary>
        ///<returns>用户名</returns>
        public string GetUserName()
        {
            return this.userName;
        }

        /// <summary>
        /// 获取用户语言
        /// </summary>
        /// <returns>用户语言</returns>
        public string GetUserLanguage()
        {
            return this.LanguageCode;
        }

        /// <summary>
        /// 获取IC卡信息
        /// </summary>
        /// <returns>ic卡的信息</returns>
        public string GetUserICCard()
        {
            return this.CardInfo;
        }

        /// <summary>
        /// 获取用户类型
        /// </summary>
        /// <returns>用户类型</returns>
        public UserType GetUserType()
        {
            return userType;
        }

        /// <summary>
        /// 获取用户实际配置的类型
        /// </summary>
        /// <returns>用户实际配置的类型</returns>
        public UserType GetRealUserType()
        {
            // This returns the same userType field as GetUserType. The type that comes from the
            // user's groups is kept separately and read through GetUserGroupType.
            return this.userType;
        }

        /// <summary>
        /// 获取用户的用户组产生的用户类型
        /// </summary>
        /// <returns>用户的用户组产生的用户类型</returns>
        public UserType GetUserGroupType()
        {
            // groupUserType is set only by InitPermission. After any of the constructors it is
            // UserType.None until InitPermission runs.
            return this.groupUserType;
        }

        /// <summary>
        /// 用户是否可用
        /// </summary>
        /// <returns>用户是否可用</returns>
        public bool IsDisable()
        {
            return this.disable;
        }

        /// <summary>
        /// 获取该用户所属的用户组列表
        /// </summary>
        /// <returns>用户组列表</returns>
        public List<IUserGroup> GetUserGroup()
        {
            // Every group known to the manager is scanned, and a group is kept when any of its
            // members has this user's ID. If the component is not a UserManager, the as cast
            // yields null and an empty list is returned.
            var userFactory = Biz.Common.User.UserFactory.GetInstance();
            var userManager = userFactory.GetComponent() as UserManager;
            var results = new List<IUserGroup>();
            if (userManager != null)
            {
                results.AddRange(userManager.GetGroup().Where(group => group.GetUser().Any(user => user.GetUserID() == this.userID)));
            }

            return results;
        }

        /// <summary>
        /// 保存用户
        /// </summary>
        /// <returns>用户ID</returns>
        public string Save()
        {
            // SaveUser's string result is returned unchanged. On any failure the transaction is
            // rolled back, observers receive Delete, the user is reloaded from the database by ID,
            // and a new DBDataError is thrown without the original exception attached.
            var db = UserDataBaseAccesser.GetInstance();

            string clientIpv4 = string.Empty;

            try
            {
                db.StartTransaction();
                clientIpv4 = db.SaveUser(this);
                db.Commit();
            }
            catch
            {
                db.RollBack();

                //状态监控
                NotifyObservers(ObservableAction.Delete);

                //还原用户为数据库中的信息
                db.ReloadUser(userID);

                throw new GaiaException("DBAction of saving user error", GaiaError.DBDataError, GaiaLevel.Error);
            }

            //回调函数
            var events = Biz.Common.User.UserFactory.GetInstance().GetComponent().GetUserChangeEventHandler();
            // The handlers run only after Commit. An exception thrown by a handler reaches the
            // caller even though the save has already been committed.
            foreach (var ev in events.Values)
            {
                ev.DoUserChange(this);
            }

            return clientIpv4;
        }

        /// <summary>
        /// 保存单个配置项
        /// </summary>
        /// <param name="key">key</param>
        /// <param name="value">值</param>
        public void Save(string key, string value)
        {
            // After the user row is saved, the setting is written through the manager's copy of
            // the user with the same ID, which may be a different object from this one.
            var db = UserDataBaseAccesser.GetInstance();
            try
            {
                db.StartTransaction();
                db.SaveUser(this);
                db.Commit();
            }
            catch
            {
                db.RollBack();
                //状态监控
                NotifyObservers(ObservableAction.Delete);

                //还原
                db.ReloadUser(userID);

                throw new GaiaException("DBAction of saving user error", GaiaError.DBDataError, GaiaLevel.Error);
            }

            //更新本地管理器中的用户信息
            var manager = Biz.Common.User.UserFactory.GetInstance().GetComponent();
            var user = manager.GetUser(GetUserID());
            user.SetUserSetting(key, value);

            //回调函数
            var events = Biz.Common.User.UserFactory.GetInstance().GetComponent().GetUserChangeEventHandler();
            foreach (var ev in events.Values)
            {
                // Each handler's exceptions are swallowed one by one, so a failing handler does
                // not stop the others, and this overload never reports handler errors.
                try
                {
                    ev.DoUserChange(this);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// 为用户设置类型
        /// </summary>
        /// <param name="type">类型</param>
        public void SetUserType(UserType type)
        {
            lock (userTypeLock)
            {
                this.userType = type;
            }
        }

        /// <summary>
        /// 为用户设置是否可用
        /// </summary>
        /// <param name="dis">是否可用</param>
        public void SetDisable(bool dis)
        {
            this.disable = dis;
        }

        /// <summary>
        /// 为用户设置名字
        /// </summary>
        /// <param name="name">名字</param>
        public void SetUserName(string name)
        {
            // The new name must not be empty and must not belong to another local user. The lookup
            // covers only UserKind.LocalUser, so an AD user with the same name does not block it.
            // If the name resolves to this user's own ID, the rename is allowed. The change stays
            // in memory until Save.
            var userFactory = Biz.Common.User.UserFactory.GetInstance();
            var userManager = (UserManager)userFactory.GetComponent();
            if (string.IsNullOrEmpty(name))
            {
                throw new GaiaException("name is null", GaiaError.ParameterError, GaiaLevel.Error);
            }

            var user = userManager.GetUser(name, UserKind.LocalUser);

            if (user != null && user.GetUserID() != userID)
            {
                throw new GaiaException("name exsit in userlist", GaiaError.ParameterError, GaiaLevel.Error);
            }

            this.userName = name;
        }

        /// <summary>
        /// 获取用户单个配置信息
        /// </summary>
        /// <param name="name">配置项名</param>
        /// <returns>配置项值</returns>
        public string GetUserSetting(string name)
        {
            var setting = Biz.Common.Setting.SettingFactory.GetInstance().GetComponent();
            // The record key is the user ID in invariant-culture digits, so user 42 reads key "42"
            // in section "UserSetting". A missing record or a missing name both return null.
            var settingInfo = setting.GetNormalSetting("UserSetting", userID.ToString(CultureInfo.InvariantCulture));
            if (settingInfo == null)
            {
                return null;
            }

            if (!settingInfo.Info.ContainsKey(name))
            {
                return null;
            }

            return settingInfo.Info[name];
        }

        /// <summary>
        /// 保存用户单个配置信息
        /// </summary>
        /// <param name="name">配置项名</param>
        /// <param name="value">配置项值</param>
        public void SetUserSetting(string name, string value)
        {
            var setting = Biz.Common.Setting.SettingFactory.GetInstance().GetComponent();
            // The record passed to SetNormalSetting holds just this one name and value under the
            // user's ID key.
            var settingInfo = new Biz.Common.Setting.SettingInfo()
            {
                Key = userID.ToString(CultureInfo.InvariantCulture),
                Info = new Dictionary<string, string>
                {
                    { name, value }
                }
            };

            setting.SetNormalSetting("UserSetting", settingInfo);
        }

        /// <summary>
        /// 获取用户权限信息
        /// </summary>
        /// <param name="serviceName">服务名称</param>
        /// <returns>用户权限信息实例</returns>
        public IUserPermissionInfo GetUserPermissionInfo(string serviceName)
        {
            if (string.IsNullOrEmpty(serviceName))
            {
                throw new GaiaException("serviceName is null", GaiaError.ParameterError, GaiaLevel.Error);
            }

            // The service name is matched with ==, so the match is exact and case-sensitive, and
            // the first matching entry wins. When nothing matches the result is null.
            return this.userPermissionInfos.FirstOrDefault(userPermissionInfo => userPermissionInfo.ServiceName == serviceName);
        }

        /// <summary>
        /// 初始化用户权限信息
        /// </summary>
        public void InitPermission()
        {
            // With no groups the group type is reset to None. This call always overwrites
            // groupUserType, so it reflects group membership at the moment of the call.
            var groups = GetUserGroup();
            if (groups == null || groups.Count == 0)
            {
                groupUserType = UserType.None;
                return;
            }

            //执行的结果确保那些用户组中的用户组属性中有GaiaAdmins，且GaiaAdmins的值为true的用户组优先于用户配置的类型获得用户类型。
            //如果设置用户组属性时要求一个用户不能同时属于多个这样的用户组，则此地也可以优化为获得第一个符合要求的用户组的用户类型
            if (groups.Any(userGroup => userGroup.GetPropertys().Any(p => p.Key == "GaiaAdmins" && p.Value == "True")))
            {
                // The property value is compared exactly. A group whose GaiaAdmins value is "true"
                // in lower case does not qualify, and the user then falls through to the
                // configured userType.
                groupUserType = UserType.SuperAdmin;
                return;
            }

            groupUserType = userType;
        }

        /// <summary>
        /// 得到用户来源类型
        /// </summary>
        /// <returns>来源类型：本地、AD、Email、DataSource</returns>
        public UserKind GetUserKind()
        {
            return this.userKind;
        }
    }
}

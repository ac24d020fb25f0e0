/*
 * Stores users, groups, user-group memberships, parent-child group links, login accounts and
 * serialized change handlers in six tables through a shared data store and entity helper. Each
 * table's schema file is written under tablePath. Public methods take dbLock around their database
 * work. Reads copy each record into a case-insensitive string dictionary. The reload and list
 * methods rebuild User and UserGroup objects from those rows and attach the user manager and the
 * owning groups as observers, so later changes reach them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.DatabaseAccess;

namespace Ralmevex.Valronia.Biz.User
{
    /// <summary>
    /// ユーザー、グループ、ログインアカウント、所属関係、ユーザー変更イベントをユーザーテーブルに保存する。
    /// テーブルのスキーマファイルは &lt;Gaia.AbsPath&gt;\xml\User\Tables\&lt;テーブル名&gt;_S.xml に置く。
    /// DataStore の書込みは一回ごとに一つの DB トランザクションで行われる。
    /// </summary>
    public class UserDataBaseAccesser
    {
        private const string USERTABLE = "UserInfo";
        private const string GROUPTABLE = "UserGroupInfo";
        private const string RELATIONTABLE = "UserGroupRelationInfo";
        private const string SUBGROUPTABLE = "UserGroupSubGroupRelation";
        private const string ACCOUNTTABLE = "LoginAccountInfo";
        private const string EVENTTABLE = "UserChangeEvent";

        private static volatile UserDataBaseAccesser instance;
        private static readonly object mainLock = new object();
        private readonly object dbLock = new object();

        private readonly IDatabaseAccess databaseAccess;
        /// <summary>
        /// This shared store holds the table formats that CreateTable registers; Read takes its
        /// column list from them, and Release clears them.
        /// </summary>
        private readonly IDataStore dataStore;
        private readonly UserDataBaseAccesserEntity entity = new UserDataBaseAccesserEntity();
        private readonly string tablePath;

        private UserDataBaseAccesser()
        {
            // The constructor needs the database-access and setting factories ready, and it fixes
            // tablePath from the Gaia.AbsPath setting once per instance.
            databaseAccess = DatabaseAccessFactory.GetInstance().DatabaseAccess;
            dataStore = databaseAccess.CreateDataStore();
            var setting = SettingFactory.GetInstance().GetComponent();
            tablePath = Path.Combine(setting.GetSystemSetting("Gaia.AbsPath"), @"xml\User\Tables");
        }

        public static UserDataBaseAccesser GetInstance()
        {
            if (instance == null)
            {
                lock (mainLock)
                {
                    if (instance == null)
                    {
                        instance = new UserDataBaseAccesser();
                    }
                }
            }
            return instance;
        }

        #region トランザクション
        public void StartTransaction()
        {
        }

        public void Commit()
        {
        }

        public void RollBack()
        {
        }

        /// <summary>
        /// 登録済みのテーブルフォーマットを解放し、次回は新しいインスタンスを作る
        /// </summary>
        public void Release()
        {
            // Runs under mainLock, the same lock GetInstance uses, so no new instance is built
            // midway; callers still holding the old instance keep its cleared store.
            lock (mainLock)
            {
                dataStore.ClearUserTableFormatCollection();
                instance = null;
            }
        }
        #endregion

        #region テーブル
        /// <summary>
        /// 全テーブルを作成（既存テーブルには不足カラムを追加）し、空のユーザーテーブルには既定ユーザーを登録する
        /// </summary>
        public void InitializeTables()
        {
            lock (dbLock)
            {
                // Tables are created before the emptiness check below, because Read needs the user
                // table's registered format.
                CreateTable(USERTABLE, "UserId", UserColumns(UserPropertyConfig.GetInstance().GetPropertyNames()));
                CreateTable(GROUPTABLE, "UserGroupId", GroupColumns());
                // A null id name means no key column, so these link tables hold only pairs of ids.
                CreateTable(RELATIONTABLE, null, new Dictionary<string, Type> { { "UserGroupId", typeof(int) }, { "UserId", typeof(int) } });
                CreateTable(SUBGROUPTABLE, null, new Dictionary<string, Type> { { "UserGroupId", typeof(int) }, { "SubGroupId", typeof(int) } });
                CreateTable(ACCOUNTTABLE, "AccountId", new Dictionary<string, Type> { { "UserId", typeof(int) }, { "LoginType", typeof(string) }, { "AuthIdentity", typeof(string) }, { "AuthKey", typeof(string) } });
                // A null type stands for an unlimited-length string column, as CreateTable maps
                // it.
                CreateTable(EVENTTABLE, null, new Dictionary<string, Type> { { "EventType", typeof(string) }, { "EventHandler", null } });

                // Seeding happens only when the user table has no rows: an admin user with an
                // account and a Guest user without one, so rerunning on a filled table adds
                // nothing.
                if (Read(USERTABLE, null).Count == 0)
                {
                    int adminId = InsertUser("admin", UserType.SuperAdmin, UserKind.DefaultUser, new Dictionary<string, string>());
                    InsertUser("Guest", UserType.GuestUser, UserKind.Guest, new Dictionary<string, string>());
                    InsertAccount(adminId, new GaiaAccount { AuthIdentity = "admin", AuthKey = "admin" });
                }
            }
        }

        private Dictionary<string, Type> UserColumns(IEnumerable<string> propertyNames)
        {
            // The comparer is case-insensitive, so a configured property named "username" is
            // skipped because it clashes with the fixed UserName column; every other property
            // becomes a 255-character string column.
            var columns = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase) { { "UserName", typeof(string) }, { "UserType", typeof(string) }, { "UserKind", typeof(string) }, { "Disable", typeof(bool) } };
            foreach (string name in propertyNames.Where(name => !columns.ContainsKey(name)))
            {
                columns.Add(name, typeof(string));
            }
            return columns;
        }

        private Dictionary<string, Type> GroupColumns()
        {
            var columns = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase) { { "UserGroupName", typeof(string) }, { "UserGroupType", typeof(string) } };
            foreach (string name in GroupPropertyConfig.GetInstance().GetPropertyNames().Where(name => !columns.ContainsKey(name)))
            {
                columns.Add(name, typeof(string));
            }
            return columns;
        }

        /// <summary>
        /// スキーマファイルを作成してテーブルを作り、既存テーブルには不足カラムを追加する。型 null は長さ無制限の文字列
        /// </summary>
        private void CreateTable(string tableName, string idName, Dictionary<string, Type> columns)
        {
            // A key column is added only when an id name is given; it is int, non-null, unique and
            // auto-increment.
            var list = new List<IColumnFormat>();
            ColumnFormat key = null;
            if (idName != null)
            {
                // データセット側の採番は負の値（-1, -2, …）とし、DB 側は IDENTITY(1, 1) になる
                key = new ColumnFormat(idName) { DataType = typeof(int), AllowDBNull = false, AutoIncrement = true, AutoIncrementSeed = -1, AutoIncrementStep = -1, Unique = true };
                list.Add(key);
            }
            foreach (var column in columns)
            {
                // Strings get a maximum length of 255 and null-typed columns get -1 (unlimited);
                // int and bool columns get no length.
                var format = new ColumnFormat(column.Key) { DataType = column.Value ?? typeof(string), AllowDBNull = true };
                if (column.Value == typeof(string) || column.Value == null)
                {
                    format.MaxLength = column.Value == null ? -1 : 255;
                }
                list.Add(format);
            }
            // Registers the format in the shared store and creates the table and schema file
            // through the entity helper.
            entity.CreateTable(tableName, list, key, tablePath, dataStore);

            // A separate store loads the schema file just written and adds any columns the
            // existing table lacks; its temporary format is deleted afterwards.
            IDataStore store = databaseAccess.CreateDataStore();
            var alter = store.CreateUserTableFormat(tableName, TableFile(tableName));
            store.AlterTableAddColumn(alter);
            store.DeleteUserTableFormat(alter);
        }

        private string TableFile(string tableName)
        {
            // For example, UserInfo maps to tablePath\UserInfo_S.xml.
            return Path.Combine(tablePath, tableName + "_S.xml");
        }

        /// <summary>
        /// 条件に合う行を読み、値を辞書に写して返す（フォーマット解放後も使えるように）
        /// </summary>
        private List<Dictionary<string, string>> Read(string tableName, string condition)
        {
            // A null condition reads every row; otherwise the condition string filters the rows.
            List<IDataRec> records = condition == null
                ? entity.GetAllRecordList(tableName, TableFile(tableName), dataStore).GetDataRecordCollection()
                : entity.GetAllRecordList(tableName, condition, TableFile(tableName), dataStore);
            var rows = new List<Dictionary<string, string>>();
            foreach (IDataRec record in records)
            {
                var row = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                // The columns come from the format registered in the shared store, so every row
                // has a key for each column. Convert.ToString turns null or DBNull into an empty
                // string, and the invariant culture writes bools as True/False.
                foreach (string column in dataStore.GetUserTableFormat(tableName).GetColumnList().Select(c => c.ColumnID))
                {
                    row[column] = Convert.ToString(record.GetDataObject(column), CultureInfo.InvariantCulture);
                }
                rows.Add(row);
            }
            return rows;
        }

        /// <summary>
        /// 値の最初に宣言された名前を返す。別名を持つ列挙値でも ToString と違って保存値が一定になる
        /// </summary>
        internal static string EnumName(Enum value)
        {
            // First throws InvalidOperationException when the value matches no declared member,
            // for example a combined flags value.
            return value.GetType().GetFields(BindingFlags.Public | BindingFlags.Static).First(field => field.GetValue(null).Equals(value)).Name;
        }

        private static string Where(string column, int id)
        {
            // Uses the invariant culture so ids never pick up culture formatting; Where("UserId",
            // 5) gives "UserId=5".
            return string.Format(CultureInfo.InvariantCulture, "{0}={1}", column, id);
        }
        #endregion

        #region ユーザー
        public int AddUser(IUser user)
        {
            lock (dbLock)
            {
                // Returns the id that the insert generated for the new row.
                return InsertUser(user.GetUserName(), user.GetUserType(), user.GetUserKind(), user.GetPropertys(), user.IsDisable());
            }
        }

        /// <summary>
        /// AD ユーザーを追加する。値はユーザーオブジェクトの属性から取る
        /// </summary>
        public int AddADUser(IUser user, IEnumerable<string> propertyKeys)
        {
            return AddUser(user);
        }

        public void AddADUsers(List<IUser> users)
        {
            // A null or empty list returns without touching the database.
            if (users == null || users.Count == 0)
            {
                return;
            }
            lock (dbLock)
            {
                entity.Insert(USERTABLE, users, "UserId", TableFile(USERTABLE), dataStore);
            }
        }

        private int InsertUser(string name, UserType type, UserKind kind, Dictionary<string, string> properties, bool disable = false)
        {
            // Callers hold dbLock; the return value is the generated UserId.
            return entity.Insert(USERTABLE, UserValues(name, type, kind, disable, properties), "UserId", TableFile(USERTABLE), dataStore);
        }

        private static Dictionary<string, object> UserValues(string name, UserType type, UserKind kind, bool disable, Dictionary<string, string> properties)
        {
            // Fixed columns win: a property whose key matches one of them, in any case, is dropped
            // rather than overwriting it.
            var values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase) { { "UserName", name }, { "UserType", EnumName(type) }, { "UserKind", EnumName(kind) }, { "Disable", disable } };
            foreach (var property in properties.Where(p => !values.ContainsKey(p.Key)))
            {
                values.Add(property.Key, property.Value);
            }
            return values;
        }

        public string SaveUser(IUser user)
        {
            lock (dbLock)
            {
                // Only the row with the user's id is updated; the method always returns an empty
                // string.
                entity.Update(USERTABLE, UserValues(user.GetUserName(), user.GetUserType(), user.GetUserKind(), user.IsDisable(), user.GetPropertys()),
                    Where("UserId", user.GetUserID()), TableFile(USERTABLE), dataStore);
                return string.Empty;
            }
        }

        public void DeleteUser(IUser user)
        {
            lock (dbLock)
            {
                // The id comes from the object, so the user must already be stored. Account and
                // membership rows are deleted before the user row; parent-child group links are
                // not touched.
                int id = user.GetUserID();
                entity.DeleteRecordList(ACCOUNTTABLE, Where("UserId", id), TableFile(ACCOUNTTABLE), dataStore);
                entity.DeleteRecordList(RELATIONTABLE, Where("UserId", id), TableFile(RELATIONTABLE), dataStore);
                entity.DeleteRecordList(USERTABLE, Where("UserId", id), TableFile(USERTABLE), dataStore);
            }
        }

        /// <summary>
        /// データベースの内容でユーザーを作り直し、Create 通知で管理者の一覧に戻す
        /// </summary>
        public void ReloadUser(int userId)
        {
            lock (dbLock)
            {
                var row = Read(USERTABLE, Where("UserId", userId)).FirstOrDefault();
                // An id with no row returns quietly and notifies no one.
                if (row == null)
                {
                    return;
                }
                User user = CreateUser(row, Read(ACCOUNTTABLE, Where("UserId", userId)));
                user.AttachObserver(GetManager());
                // Membership is checked by reading each of the manager's groups' relation rows and
                // comparing id strings, which match because Read formats both sides the same way.
                foreach (UserGroup group in GetManager().GetGroup().Cast<UserGroup>()
                    .Where(g => Read(RELATIONTABLE, Where("UserGroupId", g.GetGroupID())).Any(r => r["UserId"] == row["UserId"])))
                {
                    group.SetUser(user);
                    user.AttachObserver(group);
                }
                user.NotifyObservers(ObservableAction.Create);
            }
        }

        private static User CreateUser(Dictionary<string, string> row, IEnumerable<Dictionary<string, string>> accounts)
        {
            // int.Parse throws on an empty id, and Enum.Parse is case-sensitive and throws on a
            // name the enum lacks.
            var user = new User(int.Parse(row["UserId"], CultureInfo.InvariantCulture), row["UserName"],
                (UserType)Enum.Parse(typeof(UserType), row["UserType"]), (UserKind)Enum.Parse(typeof(UserKind), row["UserKind"]));
            bool disable;
            // An empty or unparsable Disable value, such as the empty string from a null column,
            // leaves the user enabled.
            user.SetDisable(bool.TryParse(row["Disable"], out disable) && disable);
            // Every column other than the five fixed ones becomes a property, including empty
            // strings that came from nulls.
            var properties = new Dictionary<string, string>(row);
            foreach (string fixedColumn in new[] { "UserId", "UserName", "UserType", "UserKind", "Disable" })
            {
                properties.Remove(fixedColumn);
            }
            user.SetPropertys(properties, true);
            foreach (var accountRow in accounts)
            {
                var account = new GaiaAccount(int.Parse(accountRow["AccountId"], CultureInfo.InvariantCulture));
                // Empty identity or key values are not assigned, so the account keeps whatever its
                // constructor set.
                if (!string.IsNullOrEmpty(accountRow["AuthIdentity"]))
                {
                    account.AuthIdentity = accountRow["AuthIdentity"];
                }
                if (!string.IsNullOrEmpty(accountRow["AuthKey"]))
                {
                    account.AuthKey = accountRow["AuthKey"];
                }
                user.SetLoginAccount(account);
            }
            return user;
        }
        #endregion

        #region ログインアカウント
        public LoginAccount AddLoginAccount(int userId, LoginAccount loginAccount)
        {
            lock (dbLock)
            {
                int accountId = InsertAccount(userId, loginAccount);
                // The returned account carries the generated id and copies only the identity and
                // key from the input.
                return new GaiaAccount(accountId) { AuthIdentity = loginAccount.AuthIdentity, AuthKey = loginAccount.AuthKey };
            }
        }

        public void AddLoginAccount(Dictionary<int, LoginAccount> accounts)
        {
            lock (dbLock)
            {
                // Rows are built in full first; an empty dictionary writes nothing.
                var rows = accounts.Select(pair => AccountValues(pair.Key, pair.Value)).ToList();
                if (rows.Count > 0)
                {
                    entity.InsertMulti(ACCOUNTTABLE, rows, "AccountId", TableFile(ACCOUNTTABLE), dataStore);
                }
            }
        }

        private int InsertAccount(int userId, LoginAccount loginAccount)
        {
            return entity.Insert(ACCOUNTTABLE, AccountValues(userId, loginAccount), "AccountId", TableFile(ACCOUNTTABLE), dataStore);
        }

        private static Dictionary<string, object> AccountValues(int userId, LoginAccount loginAccount)
        {
            return new Dictionary<string, object> { { "UserId", userId }, { "LoginType", EnumName(loginAccount.LoginType) }, { "AuthIdentity", loginAccount.AuthIdentity }, { "AuthKey", loginAccount.AuthKey } };
        }

        public void DeleteLoginAccount(LoginAccount loginAccount)
        {
            lock (dbLock)
            {
                entity.DeleteRecordList(ACCOUNTTABLE, Where("AccountId", loginAccount.AccountId), TableFile(ACCOUNTTABLE), dataStore);
            }
        }
        #endregion

        #region グループ
        public int AddUserGroup(IUserGroup group)
        {
            lock (dbLock)
            {
                // Returns the generated UserGroupId.
                return entity.Insert(GROUPTABLE, GroupValues(group), "UserGroupId", TableFile(GROUPTABLE), dataStore);
            }
        }

        public int AddADGroup(IUserGroup group, IEnumerable<string> propertyKeys)
        {
            return AddUserGroup(group);
        }

        private static Dictionary<string, object> GroupValues(IUserGroup group)
        {
            // As with users, a property keyed like a fixed column, in any case, is dropped.
            var values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase) { { "UserGroupName", group.GetGroupName() }, { "UserGroupType", EnumName(group.GetGroupType()) } };
            foreach (var property in group.GetPropertys().Where(p => !values.ContainsKey(p.Key)))
            {
                values.Add(property.Key, property.Value);
            }
            return values;
        }

        public string SaveUserGroup(IUserGroup group)
        {
            lock (dbLock)
            {
                // Updates only the row with the group's id and always returns an empty string.
                entity.Update(GROUPTABLE, GroupValues(group), Where("UserGroupId", group.GetGroupID()), TableFile(GROUPTABLE), dataStore);
                return string.Empty;
            }
        }

        public void DeleteGroup(IUserGroup group)
        {
            lock (dbLock)
            {
                int id = group.GetGroupID();
                entity.DeleteRecordList(RELATIONTABLE, Where("UserGroupId", id), TableFile(RELATIONTABLE), dataStore);
                // Links where the group is either parent or child are removed; for id 7 the
                // condition is "UserGroupId=7 OR SubGroupId=7".
                entity.DeleteRecordList(SUBGROUPTABLE, Where("UserGroupId", id) + " OR " + Where("SubGroupId", id), TableFile(SUBGROUPTABLE), dataStore);
                entity.DeleteRecordList(GROUPTABLE, Where("UserGroupId", id), TableFile(GROUPTABLE), dataStore);
            }
        }

        /// <summary>
        /// データベースの内容でグループを作り直し（メンバー、サブグループ、親グループを含む）、Create 通知で管理者の一覧に戻す
        /// </summary>
        public void ReloadGroup(int groupId)
        {
            lock (dbLock)
            {
                var row = Read(GROUPTABLE, Where("UserGroupId", groupId)).FirstOrDefault();
                if (row == null)
                {
                    return;
                }
                UserManager manager = GetManager();
                UserGroup group = CreateGroup(row);
                group.AttachObserver(manager);
                foreach (var relation in Read(RELATIONTABLE, Where("UserGroupId", groupId)))
                {
                    // Members the manager does not know, or that are not User objects, are
                    // skipped.
                    var user = manager.GetUser(int.Parse(relation["UserId"], CultureInfo.InvariantCulture)) as User;
                    if (user != null)
                    {
                        group.SetUser(user);
                        user.AttachObserver(group);
                    }
                }
                foreach (var relation in Read(SUBGROUPTABLE, Where("UserGroupId", groupId) + " OR " + Where("SubGroupId", groupId)))
                {
                    int parentId = int.Parse(relation["UserGroupId"], CultureInfo.InvariantCulture);
                    int subId = int.Parse(relation["SubGroupId"], CultureInfo.InvariantCulture);
                    // For each link the other end is looked up among the manager's groups. With
                    // groupId 7 and a row (parent 3, sub 7), group 3 becomes the parent, the
                    // rebuilt group becomes its subgroup, and group 3 observes it.
                    var other = manager.GetGroup().FirstOrDefault(g => g.GetGroupID() == (parentId == groupId ? subId : parentId)) as UserGroup;
                    if (other == null)
                    {
                        continue;
                    }
                    UserGroup parent = parentId == groupId ? group : other;
                    UserGroup sub = parentId == groupId ? other : group;
                    parent.SetSubGroup(sub);
                    sub.AttachObserver(parent);
                }
                // The Create notice goes to the observers attached above: the manager and each
                // parent group.
                group.NotifyObservers(ObservableAction.Create);
            }
        }

        private static UserGroup CreateGroup(Dictionary<string, string> row)
        {
            // Throws like CreateUser when the id is empty or the group type name is unknown.
            var group = new UserGroup(int.Parse(row["UserGroupId"], CultureInfo.InvariantCulture), row["UserGroupName"],
                (GroupType)Enum.Parse(typeof(GroupType), row["UserGroupType"]));
            var properties = new Dictionary<string, string>(row);
            foreach (string fixedColumn in new[] { "UserGroupId", "UserGroupName", "UserGroupType" })
            {
                properties.Remove(fixedColumn);
            }
            group.SetPropertys(properties, true);
            return group;
        }

        public void AddSubGroup(IUserGroup subGroup, IUserGroup parentGroup)
        {
            lock (dbLock)
            {
                // This table has no id column, so the insert form without an id name is used.
                entity.Insert(SUBGROUPTABLE, new Dictionary<string, object> { { "UserGroupId", parentGroup.GetGroupID() }, { "SubGroupId", subGroup.GetGroupID() } }, TableFile(SUBGROUPTABLE), dataStore);
            }
        }

        public void DeleteSubGroup(IUserGroup subGroup, IUserGroup parentGroup)
        {
            lock (dbLock)
            {
                // The AND condition removes only the one parent-child pair.
                entity.DeleteRecordList(SUBGROUPTABLE, Where("UserGroupId", parentGroup.GetGroupID()) + " AND " + Where("SubGroupId", subGroup.GetGroupID()), TableFile(SUBGROUPTABLE), dataStore);
            }
        }

        public void AddUserIntoGroup(IUser user, IUserGroup group)
        {
            lock (dbLock)
            {
                entity.Insert(RELATIONTABLE, new Dictionary<string, object> { { "UserGroupId", group.GetGroupID() }, { "UserId", user.GetUserID() } }, TableFile(RELATIONTABLE), dataStore);
            }
        }

        public void DeleteUserFromGroup(int userId, IUserGroup group)
        {
            lock (dbLock)
            {
                // Removes only this user's row for this group; other memberships of the user stay.
                entity.DeleteRecordList(RELATIONTABLE, Where("UserGroupId", group.GetGroupID()) + " AND " + Where("UserId", userId), TableFile(RELATIONTABLE), dataStore);
            }
        }
        #endregion

        #region 一覧
        /// <summary>
        /// 全ユーザーと全グループを読み込み、所属関係と監視者（ユーザー管理とグループ）を結び付ける
        /// </summary>
        public void GetUserAndGroupList(out List<IUser> users, out List<IUserGroup> groups)
        {
            lock (dbLock)
            {
                IObserver manager = GetManager();
                // Accounts are grouped by user id; the lookup returns an empty sequence for users
                // with no accounts.
                var accounts = Read(ACCOUNTTABLE, null).ToLookup(row => row["UserId"]);
                var userMap = new Dictionary<string, User>();
                foreach (var row in Read(USERTABLE, null))
                {
                    User user = CreateUser(row, accounts[row["UserId"]]);
                    user.AttachObserver(manager);
                    userMap[row["UserId"]] = user;
                }
                var groupMap = new Dictionary<string, UserGroup>();
                foreach (var row in Read(GROUPTABLE, null))
                {
                    UserGroup group = CreateGroup(row);
                    group.AttachObserver(manager);
                    groupMap[row["UserGroupId"]] = group;
                }
                // Membership rows that name a user or group missing from the maps are skipped.
                foreach (var row in Read(RELATIONTABLE, null).Where(r => groupMap.ContainsKey(r["UserGroupId"]) && userMap.ContainsKey(r["UserId"])))
                {
                    groupMap[row["UserGroupId"]].SetUser(userMap[row["UserId"]]);
                    userMap[row["UserId"]].AttachObserver(groupMap[row["UserGroupId"]]);
                }
                // Links are wired the same way: the parent gets the subgroup, and the subgroup
                // reports to the parent.
                foreach (var row in Read(SUBGROUPTABLE, null).Where(r => groupMap.ContainsKey(r["UserGroupId"]) && groupMap.ContainsKey(r["SubGroupId"])))
                {
                    groupMap[row["UserGroupId"]].SetSubGroup(groupMap[row["SubGroupId"]]);
                    groupMap[row["SubGroupId"]].AttachObserver(groupMap[row["UserGroupId"]]);
                }
                users = userMap.Values.Cast<IUser>().ToList();
                groups = groupMap.Values.Cast<IUserGroup>().ToList();
            }
        }

        private static UserManager GetManager()
        {
            // The cast throws InvalidCastException if the user component is not a UserManager.
            return (UserManager)UserFactory.GetInstance().GetComponent();
        }
        #endregion

        #region ユーザー属性
        /// <summary>
        /// ユーザー属性を設定ファイルに加え、ユーザーテーブルにカラムを追加する
        /// </summary>
        public void AddUserAttributes(List<string> attributeNames)
        {
            // A null list returns at once; an empty list still reruns CreateTable, which only adds
            // missing columns.
            if (attributeNames == null)
            {
                return;
            }
            lock (dbLock)
            {
                // The config is updated first so that UserColumns sees the new names.
                UserPropertyConfig.GetInstance().AddFields(attributeNames);
                CreateTable(USERTABLE, "UserId", UserColumns(UserPropertyConfig.GetInstance().GetPropertyNames()));
            }
        }

        /// <summary>
        /// ユーザー属性を設定ファイルから除き、ユーザーテーブルのカラムを削除する
        /// </summary>
        public void DeleteUserAttributes(List<string> attributeNames)
        {
            if (attributeNames == null || attributeNames.Count == 0)
            {
                return;
            }
            lock (dbLock)
            {
                UserPropertyConfig.GetInstance().DelFields(attributeNames);
                // A temporary format lists each removed name as a string column so the store can
                // drop those columns; CreateTable then registers the user table again with the
                // remaining columns.
                IDataStore store = databaseAccess.CreateDataStore();
                var drop = store.CreateUserTableFormat(USERTABLE);
                foreach (string name in attributeNames)
                {
                    drop.SetColumnFormat(new ColumnFormat(name) { DataType = typeof(string), MaxLength = 255, AllowDBNull = true }, USERTABLE);
                }
                store.AlterTableDropColumn(drop);
                store.DeleteUserTableFormat(drop);
                CreateTable(USERTABLE, "UserId", UserColumns(UserPropertyConfig.GetInstance().GetPropertyNames()));
            }
        }
        #endregion

        #region ユーザー変更イベント
        public void AddUserChangeEvent(string handler, UserChangeEventType type)
        {
            lock (dbLock)
            {
                // The type is stored by ToString, which is the form GetUserChangeHandlerList
                // parses back.
                entity.Insert(EVENTTABLE, new Dictionary<string, object> { { "EventType", type.ToString() }, { "EventHandler", handler } }, TableFile(EVENTTABLE), dataStore);
            }
        }

        public void UpdateUserChangeEvent(string handler, UserChangeEventType type)
        {
            lock (dbLock)
            {
                // Every row with this event type gets the new handler.
                entity.Update(EVENTTABLE, new Dictionary<string, object> { { "EventHandler", handler } }, EventWhere(type), TableFile(EVENTTABLE), dataStore);
            }
        }

        public void DeleteUserChangeEvent(UserChangeEventType type)
        {
            lock (dbLock)
            {
                entity.DeleteRecordList(EVENTTABLE, EventWhere(type), TableFile(EVENTTABLE), dataStore);
            }
        }

        private static string EventWhere(UserChangeEventType type)
        {
            // Produces a quoted string condition of the form EventType='<type name>'.
            return string.Format(CultureInfo.InvariantCulture, "EventType='{0}'", type);
        }

        /// <summary>
        /// 保存されたハンドラを復元する。型はシリアライズ結果の i:type とデータコントラクト名前空間から探す
        /// </summary>
        public void GetUserChangeHandlerList(out Dictionary<UserChangeEventType, IUserChangeHandler> handlers)
        {
            handlers = new Dictionary<UserChangeEventType, IUserChangeHandler>();
            List<Dictionary<string, string>> rows;
            lock (dbLock)
            {
                // Only the read happens under the lock; deserialization runs after it is released.
                rows = Read(EVENTTABLE, null);
            }
            foreach (var row in rows)
            {
                // If a type has several rows, the last one read wins; an unknown type name makes
                // Enum.Parse throw.
                handlers[(UserChangeEventType)Enum.Parse(typeof(UserChangeEventType), row["EventType"])] = Deserialize(row["EventHandler"]);
            }
        }

        private static IUserChangeHandler Deserialize(string xml)
        {
            var document = new XmlDocument();
            document.LoadXml(xml);
            // The root's xsi:type attribute gives prefix:LocalName, for example "a:Handler", which
            // splits into prefix "a" and name "Handler".
            string typeName = document.DocumentElement.GetAttribute("type", "http://www.w3.org/2001/XMLSchema-instance");
            int colon = typeName.IndexOf(':');
            // The prefix resolves to its namespace URI, and stripping the data-contract base part
            // leaves the CLR namespace; with no colon, the default namespace is used.
            string clrNamespace = document.DocumentElement.GetNamespaceOfPrefix(colon < 0 ? string.Empty : typeName.Substring(0, colon))
                .Replace("http://schemas.datacontract.org/2004/07/", string.Empty);
            // Every loaded assembly is searched for namespace.Name, and the first match is used.
            Type type = AppDomain.CurrentDomain.GetAssemblies()
                .Select(assembly => assembly.GetType(clrNamespace + "." + typeName.Substring(colon + 1), false))
                .FirstOrDefault(t => t != null);
            // The root type is the interface, and the type found is passed as a known type so the
            // serializer can build the concrete handler from the UTF-8 bytes.
            var serializer = new DataContractSerializer(typeof(IUserChangeHandler), new[] { type });
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
            {
                return (IUserChangeHandler)serializer.ReadObject(stream);
            }
        }
        #endregion
    }
}

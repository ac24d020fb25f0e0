/*
 * Synchronizes a printer's stored access restrictions with the current users and user groups, then
 * reports the outcome as an XML element kept in this.Result. It reads the stored restrictions and
 * rebuilds them in three passes: direct user entries first, then group entries, which also spawn
 * or enrich per-member user entries, then every other category unchanged. The rebuilt list is
 * compared with the stored one, pushed to devices and saved. Outside standard OpenApiMode, it can
 * also send the card table and attach that result to the XML.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.User;
using System.Globalization;
using Ralmevex.Valronia.Biz.AccessControl.Properties;
using Ralmevex.Valronia.Biz.JobAccount;
using Ralmevex.Valronia.Biz.Setting;
using Ralmevex.Valronia.Biz.SystemMonitor;

namespace Ralmevex.Valronia.Biz.AccessControl
{
    public partial class TargetPrinter
    {
        #region 同期処理

        /// <summary>
        /// Returns this.Result in most paths but null when access control mode is absent or not the
        /// zero value, or when no stored restrictions could be read. The user pass must run before
        /// the group pass because the group pass searches replaceRestricts to find users already
        /// listed directly. bUpdateCardId forces the card table send even when no user entry
        /// reports a change, and accomponent is only passed on to TransmitCardTable.
        /// </summary>
        public XmlElement SyncronizeUser(List<IUser> users, List<IUserGroup> usergroups, bool bUpdateCardId, AccessControlComponent accomponent)
        {
            // XML文書の作成
            XmlDocument doc = new XmlDocument();
            // this.Result is assigned before any early exit, so even the null-returning paths
            // leave it holding a bare printer element with only its ID attribute.
            this.Result = doc.CreateElement(Resources.STR_XML_PRINTER);
            this.Result.SetAttribute(Resources.STR_XML_ID, this.PrinterID.ToString());
            // 代理印刷プリンタの場合(同期未対象)
            if (this.IsAgent())
            {
                // Agent printers skip every later step, including the mode check and all saving,
                // and still report success under the agent-printer process.
                XmlElement resultNode = doc.CreateElement(Resources.STR_XML_RESULT);
                resultNode.SetAttribute(Resources.STR_XML_PROCESS, Resources.STR_XML_AGENTPRINTER);
                resultNode.InnerText = Resources.STR_XML_SUCCEEDED;
                this.Result.AppendChild(resultNode);
                return this.Result; 
            }
            // 認証モードがユーザー認証でない場合は正常終了(同期未対象)
            XmlElement accessmode = DatabaseAccessor.GetInstance().GetXmlData(Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_ACCESSCONTROLMODE, null, null);
            // A missing mode setting counts the same as a non-zero one: nothing is synchronized
            // and the caller gets null rather than an element.
            if (accessmode == null || accessmode.InnerText != Resources.STR_XML_ZERO)
            {
                // Returning null here is distinct from the agent case, which returns a populated
                // element, so callers can tell "not applicable" from "handled".
                return null;
            }
            // ユーザー関連文字列の取得
            List<AccessRestriction> xmlRestricts = this.GetUserRestrictionFromDB();
            // A null list from the database aborts the sync with null, and nothing is saved or
            // sent.
            if (xmlRestricts == null)
            {
                return null;
            }
            // ユーザー更新リストの作成
            List<AccessRestriction> replaceRestricts = new List<AccessRestriction>();
            // First pass: rebuilds every user-category entry that has both a category and an ID,
            // refreshing it from the live user data. Entries missing either attribute are ignored
            // by all three passes.
            foreach (AccessRestriction ar in xmlRestricts)
            {
                // Entries that fail this test are left for the later passes; the category
                // comparison is exact string equality with the resource value.
                if(ar.Attributes.ContainsKey(Resources.STR_XML_CATEGORY) && ar.Attributes.ContainsKey(Resources.STR_XML_ID)
                    && ar.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USER)
                {
                    // リンク用にクローン
                    AccessRestriction arcopy = (AccessRestriction)ar.Clone();
                    // When users is null, no user-category entry reaches replaceRestricts at all,
                    // not even the zero-ID ones kept in the branch below.
                    if (users != null)
                    {
                        // An entry whose ID equals the zero resource value is copied through
                        // unchanged; only other IDs are matched against the supplied users and
                        // refreshed.
                        if (arcopy.Attributes[Resources.STR_XML_ID] != Resources.STR_XML_ZERO)
                        {
                            IUser user = null;
                            try
                            {
                                // Matching compares the user ID's string form with the stored ID
                                // attribute. If anything throws during the search, the user stays
                                // null and the entry is dropped from the rebuilt list.
                                user = users.Find(uParam => { return uParam.GetUserID().ToString() == arcopy.Attributes[Resources.STR_XML_ID]; });
                            }
                            catch
                            { }
                            if (user != null)
                            {
                                AccessRestriction u;
                                try
                                {
                                    // Looks for a user entry with the same ID already in the
                                    // rebuilt list. A throw during the search counts as "not
                                    // found". With two stored entries for the same ID, only the
                                    // first that qualifies is kept.
                                    u = replaceRestricts.Find(arParam => { return arParam.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USER && arParam.Attributes[Resources.STR_XML_ID] == user.GetUserID().ToString(); });
                                }
                                catch
                                {
                                    u = null;
                                }
                                // Only entries with no kind, or the preferred kind, are refreshed
                                // here. Entries of any other kind, such as the belonged entries
                                // written by the group pass, are dropped and may be regenerated
                                // from group membership below.
                                if (u == null && (!arcopy.Attributes.ContainsKey(Resources.STR_XML_KIND) || arcopy.Attributes[Resources.STR_XML_KIND] == Resources.STR_XML_KIND_PREFERRED))
                                {
                                    // ユーザー名の取得
                                    string username = user.GetUserName();
                                    // The rebuilt entry is added only if the name, PIN2 and
                                    // password are all non-empty. Failing any of the three drops
                                    // the user from replaceRestricts, which the later comparison
                                    // sees as a removal.
                                    if (username != null && username != string.Empty)
                                    {
                                        if (arcopy.Attributes.ContainsKey(Resources.STR_XML_NAME))
                                        {
                                            if (arcopy.Attributes[Resources.STR_XML_NAME] != username)
                                            {
                                                arcopy.Attributes[Resources.STR_XML_NAME] = username;
                                            }
                                        }
                                        else
                                        {
                                            arcopy.Attributes.Add(Resources.STR_XML_NAME, username);
                                        }
                                        // PIN2の取得
                                        string pin = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_USERSETTING, user.GetUserID().ToString(), Resources.STR_XML_PIN2);
                                        // PIN2 comes from the user settings store and is written
                                        // under the PIN attribute. An empty value drops the entry,
                                        // as described above.
                                        if (pin != null && pin != string.Empty)
                                        {
                                            if (arcopy.Attributes.ContainsKey(Resources.STR_XML_PIN))
                                            {
                                                if (arcopy.Attributes[Resources.STR_XML_PIN] != pin)
                                                {
                                                    arcopy.Attributes[Resources.STR_XML_PIN] = pin;
                                                }
                                            }
                                            else
                                            {
                                                arcopy.Attributes.Add(Resources.STR_XML_PIN, pin);
                                            }
                                            // パスワードの取得
                                            string pass = XmlUtility.GetInstance().GetUserPassword(user.GetUserID(), username);
                                            // The password is looked up by both ID and name. Like
                                            // the PIN, it must be non-empty for the entry to
                                            // survive.
                                            if (pass != null && pass != string.Empty)
                                            {
                                                if (arcopy.Attributes.ContainsKey(Resources.STR_XML_PASSWORD))
                                                {
                                                    if (arcopy.Attributes[Resources.STR_XML_PASSWORD] != pass)
                                                    {
                                                        arcopy.Attributes[Resources.STR_XML_PASSWORD] = pass;
                                                    }
                                                }
                                                else
                                                {
                                                    arcopy.Attributes.Add(Resources.STR_XML_PASSWORD, pass);
                                                }
                                                // カードIDを取得
                                                string cardId = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_USERSETTING, user.GetUserID().ToString(), Resources.STR_XML_CARDINFO2);
                                                // Unlike the name, PIN and password, the card ID is
                                                // only checked for null, so an empty string is still
                                                // written and can clear a stored card ID.
                                                if (cardId != null)
                                                {
                                                    if (arcopy.Attributes.ContainsKey(Resources.STR_XML_CARDID))
                                                    {
                                                        if (arcopy.Attributes[Resources.STR_XML_CARDID] != cardId)
                                                        {
                                                            arcopy.Attributes[Resources.STR_XML_CARDID] = cardId;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        arcopy.Attributes.Add(Resources.STR_XML_CARDID, cardId);
                                                    }
                                                }

                                                Dictionary<string, string> propertys = null;
                                                try
                                                {
                                                    // Display name and email come from a fresh user
                                                    // lookup by ID rather than from the supplied IUser
                                                    // object.
                                                    propertys = UserFactory.GetInstance().GetComponent().GetUser(user.GetUserID()).GetPropertys();
                                                }
                                                catch
                                                {
                                                    // A failed lookup skips this stored entry entirely,
                                                    // so a user whose properties cannot be read
                                                    // disappears from the rebuilt list even though the
                                                    // earlier fields were set.
                                                    continue;
                                                }

                                                if (propertys != null && propertys.ContainsKey(Resources.STR_XML_DISPLAYNAME))
                                                {
                                                    if (arcopy.Attributes.ContainsKey(Resources.STR_XML_DISPLAYNAME))
                                                    {
                                                        if (arcopy.Attributes[Resources.STR_XML_DISPLAYNAME] != propertys[Resources.STR_XML_DISPLAYNAME])
                                                        {
                                                            arcopy.Attributes[Resources.STR_XML_DISPLAYNAME] = propertys[Resources.STR_XML_DISPLAYNAME];
                                                        }
                                                    }
                                                    else
                                                    {
                                                        arcopy.Attributes.Add(Resources.STR_XML_DISPLAYNAME, propertys[Resources.STR_XML_DISPLAYNAME]);
                                                    }
                                                }
                                                if (propertys != null && propertys.ContainsKey(Resources.STR_XML_EMAIL))
                                                {
                                                    if (arcopy.Attributes.ContainsKey(Resources.STR_XML_EMAILADDRESS))
                                                    {
                                                        if (arcopy.Attributes[Resources.STR_XML_EMAILADDRESS] != propertys[Resources.STR_XML_EMAIL])
                                                        {
                                                            arcopy.Attributes[Resources.STR_XML_EMAILADDRESS] = propertys[Resources.STR_XML_EMAIL];
                                                        }
                                                    }
                                                    else
                                                    {
                                                        arcopy.Attributes.Add(Resources.STR_XML_EMAILADDRESS, propertys[Resources.STR_XML_EMAIL]);
                                                    }
                                                }
                                                // 言語を取得
                                                string language = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_USERSETTING, user.GetUserID().ToString(), Resources.STR_XML_LANGUAGECODE);
                                                if (language != null)
                                                {
                                                    if (arcopy.Attributes.ContainsKey(Resources.STR_XML_LANGUAGE))
                                                    {
                                                        if (arcopy.Attributes[Resources.STR_XML_LANGUAGE] != language)
                                                        {
                                                            arcopy.Attributes[Resources.STR_XML_LANGUAGE] = language;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        arcopy.Attributes.Add(Resources.STR_XML_LANGUAGE, language);
                                                    }
                                                }

                                                // Only fully refreshed entries reach this point;
                                                // each is a clone, so the stored list xmlRestricts
                                                // is not changed by this pass.
                                                replaceRestricts.Add(arcopy);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Zero-ID entries are kept exactly as stored, including any kind
                            // value, because none of the refreshing above applies to them.
                            replaceRestricts.Add(arcopy);
                        }
                    }
                }
            }
            // ユーザーグループ更新リストの作成
            foreach (AccessRestriction arin in xmlRestricts)
            {
                // Second pass: for each stored group entry, it refreshes the description, records
                // its current members and makes sure each eligible member has a user entry. Groups
                // not found in usergroups, or all groups when usergroups is null, are left out of
                // the rebuilt list.
                if (arin.Attributes.ContainsKey(Resources.STR_XML_CATEGORY) && arin.Attributes.ContainsKey(Resources.STR_XML_ID)
                    && arin.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USERGROUP)
                {
                    // リンク用にクローン
                    AccessRestriction arcopy = (AccessRestriction)arin.Clone();
                    // ユーザーメンバーエレメントを作成
                    XmlElement members = doc.CreateElement(Resources.STR_XML_USERMEMBERS);
                    // The members element is built in the local document and is only serialized
                    // into an attribute at the end. It is never attached to the result tree.
                    if (usergroups != null)
                    {
                        IUserGroup usergroup = null;
                        try
                        {
                            // Groups are matched by the string form of the group ID, and a throw
                            // during the search leaves the group unmatched.
                            usergroup = usergroups.Find(ugParam => { return ugParam.GetGroupID().ToString() == arcopy.Attributes[Resources.STR_XML_ID]; });
                        }
                        catch
                        { }
                        if (usergroup != null)
                        {
                            // 説明を取得
                            Dictionary<string, string> propertys = usergroup.GetPropertys();
                            // The description is copied only when the group's properties contain
                            // it. Otherwise the stored description is kept as cloned.
                            if (propertys != null && propertys.ContainsKey(Resources.STR_XML_DESCRIPTION))
                            {
                                if (arcopy.Attributes.ContainsKey(Resources.STR_XML_DESCRIPTION))
                                {
                                    if (arcopy.Attributes[Resources.STR_XML_DESCRIPTION] != propertys[Resources.STR_XML_DESCRIPTION])
                                    {
                                        arcopy.Attributes[Resources.STR_XML_DESCRIPTION] = propertys[Resources.STR_XML_DESCRIPTION];
                                    }
                                }
                                else
                                {
                                    arcopy.Attributes.Add(Resources.STR_XML_DESCRIPTION, propertys[Resources.STR_XML_DESCRIPTION]);
                                }
                            }
                            // ユーザーのリストを取得
                            List<IUser> usergroupusers = null;
                            try
                            {
                                // Failure to read the members is treated like an empty group: the
                                // group entry is still added, with an empty member list.
                                usergroupusers = usergroup.GetUserNoReserved();
                            }
                            catch
                            {
                                usergroupusers = null;
                            }
                            if (usergroupusers != null)
                            {
                                foreach (IUser userInUserGroup in usergroupusers)
                                {
                                    // The three administrative account names are skipped entirely:
                                    // they get neither a member element nor a user entry.
                                    if (userInUserGroup.GetUserName() != Resources.STR_ADMIN && userInUserGroup.GetUserName() != Resources.STR_EVATICADMIN && userInUserGroup.GetUserName() != Resources.STR_MPSADMIN)
                                    {
                                        // ユーザーメンバーエレメントを作成
                                        XmlElement member = doc.CreateElement(Resources.STR_XML_USERMEMBER);
                                        // The member element records the user name, not the
                                        // numeric ID. It is appended before any eligibility check,
                                        // so a member later skipped for flags, a missing PIN or a
                                        // property failure still appears in the group's member
                                        // list.
                                        member.SetAttribute(Resources.STR_XML_ID, userInUserGroup.GetUserName());
                                        members.AppendChild(member);
                                        // 更新するリストに追加
                                        AccessRestriction u;
                                        try
                                        {
                                            // Relies on the first pass having already placed
                                            // directly assigned users in replaceRestricts.
                                            // Example: user 7 listed directly and in group 3 is
                                            // found here, so no duplicate belonged entry is
                                            // created for 7.
                                            u = replaceRestricts.Find(arParam => { return arParam.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USER && arParam.Attributes[Resources.STR_XML_ID] == userInUserGroup.GetUserID().ToString(); });
                                        }
                                        catch
                                        {
                                            u = null;
                                        }
                                        if (u == null)
                                        {
                                            Dictionary<string, string> userpropertys = DatabaseAccessor.GetInstance().AcquireUserProperty(Resources.STR_XML_USERSETTING, userInUserGroup.GetUserID());
                                            // A member gets a group-derived user entry only when
                                            // none of the paper, staple and cost enable flags
                                            // equals the one value. A member with any of them set
                                            // keeps no entry from this group.
                                            if ((!userpropertys.ContainsKey(Resources.STR_XML_PAPERENABLE) || userpropertys[Resources.STR_XML_PAPERENABLE] != Resources.STR_XML_ONE)
                                                && (!userpropertys.ContainsKey(Resources.STR_XML_STAPLEENABLE) || userpropertys[Resources.STR_XML_STAPLEENABLE] != Resources.STR_XML_ONE)
                                                && (!userpropertys.ContainsKey(Resources.STR_XML_COSTENABLE) || userpropertys[Resources.STR_XML_COSTENABLE] != Resources.STR_XML_ONE))
                                            {
                                                // The new user entry starts as a clone of the group
                                                // entry, so it inherits the group's policy
                                                // attributes, which the following steps overwrite
                                                // with user-specific values.
                                                if (u == null)
                                                {
                                                    // リンク用にクローンを作成
                                                    u = (AccessRestriction)arcopy.Clone();
                                                }
                                                // カテゴリを保存
                                                if (u.Attributes.ContainsKey(Resources.STR_XML_CATEGORY))
                                                {
                                                    u.Attributes[Resources.STR_XML_CATEGORY] = Resources.STR_XML_USER;
                                                }
                                                else
                                                {
                                                    u.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_USER);
                                                }
                                                // Idを取得
                                                string id = userInUserGroup.GetUserID().ToString();
                                                // The ID comes from the user's ID converted to a
                                                // string. It also feeds the int.Parse calls below,
                                                // so it must parse as an integer.
                                                if (id != null && id != string.Empty)
                                                {
                                                    if (u.Attributes.ContainsKey(Resources.STR_XML_ID))
                                                    {
                                                        u.Attributes[Resources.STR_XML_ID] = id;
                                                    }
                                                    else
                                                    {
                                                        u.Attributes.Add(Resources.STR_XML_ID, id);
                                                    }
                                                    // PIN2の取得
                                                    string pin = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_USERSETTING, userInUserGroup.GetUserID().ToString(), Resources.STR_XML_PIN2);
                                                    // The same completeness rule as the first pass
                                                    // applies, in a different order: PIN, then name,
                                                    // then password must all be non-empty, or no entry
                                                    // is added for this member.
                                                    if (pin != null && pin != string.Empty)
                                                    {
                                                        if (u.Attributes.ContainsKey(Resources.STR_XML_PIN))
                                                        {
                                                            u.Attributes[Resources.STR_XML_PIN] = pin;
                                                        }
                                                        else
                                                        {
                                                            u.Attributes.Add(Resources.STR_XML_PIN, pin);
                                                        }
                                                        // ユーザー名の取得
                                                        string username = userInUserGroup.GetUserName();
                                                        if (username != null && username != string.Empty)
                                                        {
                                                            if (u.Attributes.ContainsKey(Resources.STR_XML_NAME))
                                                            {
                                                                u.Attributes[Resources.STR_XML_NAME] = username;
                                                            }
                                                            else
                                                            {
                                                                u.Attributes.Add(Resources.STR_XML_NAME, username);
                                                            }
                                                            // パスワードの取得
                                                            string pass = XmlUtility.GetInstance().GetUserPassword(int.Parse(id), username);
                                                            // Unlike the first pass, these assignments overwrite
                                                            // without comparing first; the outcome is the same.
                                                            if (pass != null && pass != string.Empty)
                                                            {
                                                                if (u.Attributes.ContainsKey(Resources.STR_XML_PASSWORD))
                                                                {
                                                                    u.Attributes[Resources.STR_XML_PASSWORD] = pass;
                                                                }
                                                                else
                                                                {
                                                                    u.Attributes.Add(Resources.STR_XML_PASSWORD, pass);
                                                                }
                                                                // カードIDを取得
                                                                string cardId = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_USERSETTING, id, Resources.STR_XML_CARDINFO2);
                                                                // As in the first pass, an empty card ID is still
                                                                // written, and only null leaves the cloned value in
                                                                // place.
                                                                if (cardId != null)
                                                                {
                                                                    if (u.Attributes.ContainsKey(Resources.STR_XML_CARDID))
                                                                    {
                                                                        u.Attributes[Resources.STR_XML_CARDID] = cardId;
                                                                    }
                                                                    else
                                                                    {
                                                                        u.Attributes.Add(Resources.STR_XML_CARDID, cardId);
                                                                    }

                                                                }

                                                                Dictionary<string, string> propertysUser = null;
                                                                try
                                                                {
                                                                    // Here continue moves to the next member of the same
                                                                    // group rather than the next stored entry. The
                                                                    // member element for this user has already been
                                                                    // written.
                                                                    propertysUser = UserFactory.GetInstance().GetComponent().GetUser(int.Parse(id)).GetPropertys();
                                                                }
                                                                catch
                                                                {
                                                                    continue;
                                                                }

                                                                if (propertysUser != null && propertysUser.ContainsKey(Resources.STR_XML_DISPLAYNAME))
                                                                {
                                                                    if (u.Attributes.ContainsKey(Resources.STR_XML_DISPLAYNAME))
                                                                    {
                                                                        u.Attributes[Resources.STR_XML_DISPLAYNAME] = propertysUser[Resources.STR_XML_DISPLAYNAME];
                                                                    }
                                                                    else
                                                                    {
                                                                        u.Attributes.Add(Resources.STR_XML_DISPLAYNAME, propertysUser[Resources.STR_XML_DISPLAYNAME]);
                                                                    }
                                                                }
                                                                if (propertysUser != null && propertysUser.ContainsKey(Resources.STR_XML_EMAIL))
                                                                {
                                                                    if (u.Attributes.ContainsKey(Resources.STR_XML_EMAILADDRESS))
                                                                    {
                                                                        u.Attributes[Resources.STR_XML_EMAILADDRESS] = propertysUser[Resources.STR_XML_EMAIL];
                                                                    }
                                                                    else
                                                                    {
                                                                        u.Attributes.Add(Resources.STR_XML_EMAILADDRESS, propertysUser[Resources.STR_XML_EMAIL]);
                                                                    }
                                                                }
                                                                // 言語を取得
                                                                string language = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_USERSETTING, id, Resources.STR_XML_LANGUAGECODE);
                                                                if (language != null)
                                                                {
                                                                    if (u.Attributes.ContainsKey(Resources.STR_XML_LANGUAGE))
                                                                    {
                                                                        u.Attributes[Resources.STR_XML_LANGUAGE] = language;
                                                                    }
                                                                    else
                                                                    {
                                                                        u.Attributes.Add(Resources.STR_XML_LANGUAGE, language);
                                                                    }
                                                                }

                                                                // 属性を"belonged"に変更
                                                                if (u.Attributes.ContainsKey(Resources.STR_XML_KIND))
                                                                {
                                                                    // The belonged kind marks the entry as derived from
                                                                    // group membership. On the next sync the first pass
                                                                    // drops such entries, and this pass rebuilds them
                                                                    // from current membership.
                                                                    u.Attributes[Resources.STR_XML_KIND] = Resources.STR_XML_KIND_BELONGED;
                                                                }
                                                                else
                                                                {
                                                                    u.Attributes.Add(Resources.STR_XML_KIND, Resources.STR_XML_KIND_BELONGED);
                                                                }

                                                                // Example: user 9, reached only through group 3,
                                                                // with all three flags off and a PIN set, is added
                                                                // as a user entry with ID "9", kind belonged and
                                                                // group 3's other attributes.
                                                                replaceRestricts.Add(u);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            Dictionary<string, string> userpropertys = DatabaseAccessor.GetInstance().AcquireUserProperty(Resources.STR_XML_USERSETTING, userInUserGroup.GetUserID());
                                            // The same three-flag test guards the merge into an
                                            // entry that already exists. When any flag is on, the
                                            // existing entry keeps its own attributes.
                                            if ((!userpropertys.ContainsKey(Resources.STR_XML_PAPERENABLE) || userpropertys[Resources.STR_XML_PAPERENABLE] != Resources.STR_XML_ONE)
                                                && (!userpropertys.ContainsKey(Resources.STR_XML_STAPLEENABLE) || userpropertys[Resources.STR_XML_STAPLEENABLE] != Resources.STR_XML_ONE)
                                                && (!userpropertys.ContainsKey(Resources.STR_XML_COSTENABLE) || userpropertys[Resources.STR_XML_COSTENABLE] != Resources.STR_XML_ONE))
                                            {
                                                // Copies every group attribute except the
                                                // user-identity keys listed below onto the existing
                                                // user entry, in place. If a user belongs to several
                                                // groups, a later group's values overwrite an
                                                // earlier one's for the same key.
                                                foreach (string key in arcopy.Attributes.Keys)
                                                {
                                                    // The excluded keys are exactly those that this
                                                    // method sets per user. Any other key on the group
                                                    // clone, whatever it is, replaces the user's value.
                                                    if (key != Resources.STR_XML_CATEGORY && key != Resources.STR_XML_ID && key != Resources.STR_XML_PIN
                                                        && key != Resources.STR_XML_NAME && key != Resources.STR_XML_PASSWORD && key != Resources.STR_XML_CARDID
                                                        && key != Resources.STR_XML_DISPLAYNAME && key != Resources.STR_XML_EMAILADDRESS && key != Resources.STR_XML_LANGUAGE
                                                        && key != Resources.STR_XML_KIND)
                                                    {
                                                        if (u.Attributes.ContainsKey(key))
                                                        {
                                                            u.Attributes[key] = arcopy.Attributes[key];
                                                        }
                                                        else
                                                        {
                                                            u.Attributes.Add(key, arcopy.Attributes[key]);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // ユーザーメンバー文字列を保存
                            if (arcopy.Attributes.ContainsKey(Resources.STR_XML_USERMEMBERS))
                            {
                                // The members element is stored as its serialized outer XML string
                                // in an attribute, replacing any member list that was cloned from
                                // the stored entry.
                                arcopy.Attributes[Resources.STR_XML_USERMEMBERS] = members.OuterXml;
                            }
                            else
                            {
                                arcopy.Attributes.Add(Resources.STR_XML_USERMEMBERS, members.OuterXml);
                            }
                            // The group entry is added after its members are processed, so it
                            // follows their user entries in replaceRestricts.
                            replaceRestricts.Add(arcopy);
                        }
                    }
                }
            }
            // プリンタのアクセス制御の更新リストの作成
            foreach (AccessRestriction ar in xmlRestricts)
            {
                // Third pass: every entry with a category other than user or user group is cloned
                // and passed through untouched, so non-user restrictions survive the rebuild.
                if (ar.Attributes.ContainsKey(Resources.STR_XML_CATEGORY) && ar.Attributes.ContainsKey(Resources.STR_XML_ID)
                    && ar.Attributes[Resources.STR_XML_CATEGORY] != Resources.STR_XML_USERGROUP && ar.Attributes[Resources.STR_XML_CATEGORY] != Resources.STR_XML_USER)
                {
                    // リンク用にクローン
                    AccessRestriction arcopy = (AccessRestriction)ar.Clone();
                    replaceRestricts.Add(arcopy);
                }
            }

            // ユーザーの更新リストを作成
            XmlUtility.GetInstance().CheckUpdateUserRestriction(replaceRestricts, xmlRestricts, this.AccessRestrictionList, this.UpdatePrintPolicyFlag, this.OpenApiMode);

            // ユーザー操作デバイスのユーザー更新
            this.UpdateUserOnDevice();

            // ユーザーの保存
            SaveUser(Resources.STR_XML_USER, Resources.STR_XML_USERS, doc, this.Result, xmlRestricts, false);
            // ユーザーグループの保存
            if (this.OpenApiMode == Resources.STR_XML_STANDARD)
            {
                // By this point, the rebuilt list, the stored list and AccessRestrictionList have
                // been passed to CheckUpdateUserRestriction, device users have been updated and
                // users saved. Groups are saved with the generic SaveUser call in standard mode
                // and with SaveUserGroup otherwise.
                SaveUser(Resources.STR_XML_USERGROUP, Resources.STR_XML_USERGROUPS, doc, this.Result, xmlRestricts, false);
            }
            else
            {
                SaveUserGroup(doc, this.Result, xmlRestricts);
            }
            // Standard mode ends here. The card table is never sent in that mode, whatever
            // bUpdateCardId is.
            if (this.OpenApiMode == Resources.STR_XML_STANDARD)
            {
                return this.Result; 
            }
            // カード読み取り機の利用が無効であれば同期で返り値を返し終了する
            XmlElement transmitTable = DatabaseAccessor.GetInstance().GetXmlData(Resources.STR_XML_PRINTERSETTING, this.PrinterID.ToString(), Resources.STR_XML_TRANSMITCARDTABLE, null, null);
            // The card table goes out only when this printer's transmit setting exists and its
            // text equals the ON value. A missing setting ends the sync just as an off one does.
            if (transmitTable != null)
            {
                if (transmitTable.InnerText != Resources.STR_ON)
                {
                    return this.Result;
                }
            }
            else
            {
                return this.Result;
            }
            // ユーザー更新されたか
            bool updatedUser = false;
            {
                AccessRestriction result = null;
                try
                {
                    // Decides whether any user entry in AccessRestrictionList succeeded with a
                    // process other than no-op. This list is read after the earlier calls have run
                    // against it.
                    result =
                    this.AccessRestrictionList.Find(
                                        arParam =>
                                        {
                                            // An entry lacking the category, result or process
                                            // attribute can make this lambda throw. The catch then
                                            // abandons the whole search, so one malformed entry
                                            // makes updatedUser false even if a later entry would
                                            // match.
                                            return arParam.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USER
                                                && arParam.Attributes[Resources.STR_XML_RESULT] == Resources.STR_XML_SUCCEEDED
                                                && arParam.Attributes[Resources.STR_XML_PROCESS] != Resources.STR_XML_NOP;
                                        }
                                        );
                }
                catch
                {
                    result = null;
                }
                if (result != null)
                {
                    updatedUser = true;
                }
            }
            // カードテーブルの送信
            if (updatedUser || bUpdateCardId == true)
            {
                // TransmitCardTable returns a status string, which becomes the text of a send
                // result element.
                String result = TransmitCardTable(accomponent);
                XmlElement system_Info = doc.CreateElement(Resources.STR_XML_RESULT);
                system_Info.SetAttribute(Resources.STR_XML_PROCESS, Resources.STR_XML_SEND);
                system_Info.InnerText = result;
                // The search covers all descendants of the result element, so it finds a
                // card-table element that one of the save calls may have added. The send result is
                // attached to the first one found.
                XmlNodeList sendResultelements = this.Result.GetElementsByTagName(Resources.STR_XML_TRANSMITCARDTABLE);
                if (sendResultelements != null  && sendResultelements.Count != 0 )
                {
                    // If the first match cannot be used as an element, the method returns without
                    // recording the send result, although the send has already happened.
                    XmlElement sendResult = (XmlElement)sendResultelements.Item(0);
                    if (sendResult == null)
                    {
                        return this.Result;
                    }

                    sendResult.AppendChild(system_Info);
                }
                else
                {
                    // With no existing card-table element, one is created directly under the
                    // printer element to hold the send result.
                    XmlElement resultElement = doc.CreateElement(Resources.STR_XML_TRANSMITCARDTABLE);
                    resultElement.AppendChild(system_Info);
                    this.Result.AppendChild(resultElement);
                }
            }

            // Non-standard runs that send the card table end here, returning the same element that
            // was built up by the save calls.
            return this.Result;
        }
        #endregion
    }
}

/*
 * Refreshes the stored access-control data and printer settings for one printer from the device,
 * and returns one XML element that names the printer. On a normal finish or a reported failure,
 * that element also carries a result child. With bCheckLockCounter true, Syncronize merges freshly
 * read device records with the records stored for the printer, marks every kept entry in the
 * shared AccessRestrictionList with a PROCESS value, and hands that list to SaveUser one category
 * at a time. With it false, it runs a chain of sections, each gated by the Spec element, that read
 * one kind of data and write it either into the WriteDBData dictionary when Thread is set or
 * straight into storage through DatabaseAccessor. The sections share OpenApiMode, ErrorCode,
 * ConnectMode, supportedPin and AccessRestrictionList, so their order matters: roles are collected
 * before users, and users before groups. Every exit returns the same Result element.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

using Ralmevex.Valronia.Biz.AccessControl.Properties;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Biz.AccessControl
{
	/// <summary>
	/// TargetPrinterクラスソース
	/// </summary>
	public partial class TargetPrinter
	{
		/// <summary>
		/// プリンタ内部データを更新する。プリンタからアクセス制限情報等を取得し、保存データを更新する。
		/// </summary>
		/// <param name="bCheckLockCounter">ロックカウンタチェックの有無</param>
		/// <returns>結果XML</returns>
		public XmlElement Syncronize(bool bCheckLockCounter)
		{
            // Builds the result for one printer. Every early return hands back Result with only
            // the ID attribute, or with a single failed result child when the failure came as a
            // GaiaException. Only a run that reaches the end gets a succeeded result. A caller can
            // tell a silent abort from success by checking for the result child.
            XmlDocument doc = new XmlDocument();

            //結果XMLを決め打ちで作成する
            Result = doc.CreateElement(Resources.STR_XML_PRINTER);
            // The printer ID goes on the root element before any check, so even an empty early
            // return still names the printer.
            Result.SetAttribute(Resources.STR_XML_ID, PrinterID.ToString());

            //エージェントプリンタは処理終了
			if (IsAgent())
			{
				// Agent printers stop here with a succeeded result, and nothing is read from the
				// device or written to storage.
				XmlElement result = doc.CreateElement(Resources.STR_XML_RESULT);
				// The agent result records the process kind in the PROCESS attribute, not in an
				// exception attribute, so its shape differs from the final success result, which
				// carries an empty exception attribute.
				result.SetAttribute(Resources.STR_XML_PROCESS, Resources.STR_XML_AGENTPRINTER);
				result.InnerText = Resources.STR_XML_SUCCEEDED;
				Result.AppendChild(result);
				return Result;
			}

            // The true path compares against the records saved last time and finishes with its own
            // success result. The false path below refreshes each section that Spec asks for.
            if (bCheckLockCounter == true)
            {
                //前回のユーザ認証情報を取得する
                List<AccessRestriction> userList = GetUserRestrictionFromDB();
                // With no previous records there is nothing to compare against, so it returns with
                // no result child.
                if (userList == null)
                {
                    return Result;
                }

                // 正式版
                if (OpenApiMode == Resources.STR_XML_STANDARD)
                {
                    //PermissionDefinitionXml取得
                    XmlElement PermissionNode = GetRoleManager().GetPermissionDefinition(true);
                    // An empty permission definition is treated like a connection error, because
                    // the role list cannot be read without it.
                    if (PermissionNode == null || PermissionNode.ChildNodes.Count == 0)
                    {
                        // This failure result puts the fixed connection-error constant in the
                        // exception attribute, because no GaiaException is at hand to supply a
                        // message.
                        XmlElement result = doc.CreateElement(Resources.STR_XML_RESULT);
                        result.SetAttribute(Resources.STR_XML_EXCEPTION, Resources.STR_XML_JA_WSCONNECTERR);
                        result.InnerText = Resources.STR_XML_FAILED;
                        Result.AppendChild(result);
                        return Result;
                    }
                    // When Thread is set, the write goes into WriteDBData for a later save;
                    // otherwise it is written to storage at once. Every settings write in this
                    // method follows the same pattern. The Add/indexer branch is needed because
                    // Dictionary.Add throws on a duplicate key.
                    if (Thread != null)
                    {
                        if (!WriteDBData.ContainsKey(Resources.STR_XML_SUPPORTEDPERMISSIONS))
                        {
                            // The serialized OuterXml string is queued, not the element itself;
                            // the direct-write branch below passes the element instead.
                            WriteDBData.Add(Resources.STR_XML_SUPPORTEDPERMISSIONS, PermissionNode.OuterXml);
                        }
                        else
                        {
                            WriteDBData[Resources.STR_XML_SUPPORTEDPERMISSIONS] = PermissionNode.OuterXml;
                        }
                    }
                    else
                    {
                        // The invariant-culture printer ID is the storage key for every direct
                        // write in this method, so all of them go to the same printer-setting
                        // record whatever the current culture.
                        DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture),
                            Resources.STR_XML_SUPPORTEDPERMISSIONS, PermissionNode);
                    }

                    //ロール情報取得
                    List<AccessRestriction> accessRestrictionList = GetRoleManager().AcquireList(PermissionNode);
                    // An empty role list counts as a failure here. The non-comparing path later
                    // accepts an empty role list.
                    if (accessRestrictionList.Count == 0)
                    {
                        //アクセス制限情報取得に失敗した場合、Faultタグ有り更新を行う
                        XmlElement result = doc.CreateElement(Resources.STR_XML_RESULT);
                        // This check runs after the permission definition has already been written
                        // or queued above, so a failure here does not undo that write.
                        result.SetAttribute(Resources.STR_XML_EXCEPTION, Resources.STR_XML_JA_WSCONNECTERR);
                        result.InnerText = Resources.STR_XML_FAILED;
                        Result.AppendChild(result);
                        return Result;
                    }
                    foreach (AccessRestriction ar in accessRestrictionList)
                    {
                        // The device roles always replace the stored roles and are marked NOP.
                        // Attributes.Add throws if the device object already carries this key.
                        ar.Attributes.Add(Resources.STR_XML_PROCESS, Resources.STR_XML_NOP);
                        AccessRestrictionList.Add((AccessRestriction)ar.Clone());
                    }

                    //ユーザ情報取得
                    List<AccessRestriction> accessRestrictionList2;
                    try
                    {
                        // Any exception aborts the sync. Only a GaiaException adds a failed
                        // result; any other exception returns Result with no result child.
                        accessRestrictionList2 = GetUserManager().AcquireList(null);
                    }
                    catch (Exception ex)
                    {
                        // The message from GetErrorMsg goes into the exception attribute. The
                        // roles already placed in AccessRestrictionList are left unsaved, because
                        // the SaveUser calls come only at the end of this branch.
                        if (ex is GaiaException)
                        {
                            XmlElement result = doc.CreateElement(Resources.STR_XML_RESULT);
                            result.SetAttribute(Resources.STR_XML_EXCEPTION, ((GaiaException)ex).GetErrorMsg());
                            result.InnerText = Resources.STR_XML_FAILED;
                            Result.AppendChild(result);
                        }
                        return Result;
                    }
                    // If the device returns no users, this block adds no user entries, and the
                    // stored user records it would have matched are not carried into
                    // AccessRestrictionList; the group and LDAP steps still run.
                    if (accessRestrictionList2 != null && accessRestrictionList2.Count > 0)
                    {
                        // Each device user is checked against every stored record, so the work
                        // grows with the product of the two list sizes. A stored user record that
                        // no device local user matches is neither rebuilt here nor passed through
                        // later, because the pass-through loop excludes that category.
                        foreach (AccessRestriction ar2 in accessRestrictionList2)
                        {
                            // Only local users are matched against stored records of the user
                            // category, keyed as device ID equal to stored name.
                            if (ar2.Attributes[Resources.STR_XML_CATEGORY] != Resources.STR_XML_LOCALUSER)
                                continue;

                            // bFind records whether any stored user record matched this device
                            // user, so the carry-over block after the inner loop runs only for
                            // device users with no such match.
                            bool bFind = false;
                            foreach (AccessRestriction ar in userList)
                            {
                                // CATEGORY is read with the indexer, not through ContainsKey, so
                                // every stored record in userList is expected to carry that
                                // attribute.
                                if (ar.Attributes[Resources.STR_XML_CATEGORY] != Resources.STR_XML_USER)
                                    continue;

                                // The device ID is compared with the stored NAME, not the stored
                                // ID. A stored record whose NAME differs from the device ID does
                                // not match here, and that device user then falls to the
                                // carry-over block below.
                                if (ar2.Attributes[Resources.STR_XML_ID] != ar.Attributes[Resources.STR_XML_NAME])
                                    continue;

                                // For example, if the stored record lists assigned roles 1, 2 and
                                // 3 and only roles 1 and 3 were read from the device, the record
                                // keeps 1 and 3 before it is compared.
                                bFind = true;
                                //所属ロールを比較して、printerにのみ存在するロールは削除してからDBと比較
                                XmlElement roles = doc.CreateElement(Resources.STR_XML_ASSIGNEDROLES);
                                //更新するロールリストの文字列をxml要素に変換する
                                XmlElement roles2 = XmlUtility.GetInstance().ConvertStringToXmlElement(ar.Attributes[Resources.STR_XML_ASSIGNEDROLES]);
                                //ロール毎の繰り返し
                                foreach (XmlElement xeAssignedRole in roles2.ChildNodes)
                                {
                                    // Keeps only assigned roles whose ID exists among the roles
                                    // already collected above. For that reason the role loop must
                                    // run before this one.
                                    if (AccessRestrictionList.Exists(delegate(AccessRestriction ar3) { return ar3.Attributes.ContainsKey(Resources.STR_XML_CATEGORY) && ar3.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_ROLE && ar3.Attributes.ContainsKey(Resources.STR_XML_ID) && ar3.Attributes[Resources.STR_XML_ID] == xeAssignedRole.GetAttribute(Resources.STR_XML_ID); }))
                                    {
                                        // ImportNode is required because roles2 belongs to a
                                        // different XmlDocument, and appending it directly would
                                        // throw.
                                        roles.AppendChild((XmlElement)doc.ImportNode(xeAssignedRole, true));
                                    }
                                }
                                // The stored record is changed in place, so later SaveUser calls
                                // on userList see the filtered role list.
                                ar.Attributes[Resources.STR_XML_ASSIGNEDROLES] = roles.OuterXml;

                                //比較対象は共通項目とする
                                //  カードID
                                //  表示名
                                //  メールアドレス
                                //  言語
                                //  二次認証PINコード
                                bool updated = XmlUtility.GetInstance().IsUpdateMember(ar2, ar, Resources.STR_XML_ASSIGNEDROLES);

                                //カードID
                                bool bCardIdUpdate = false;
                                // Each field counts as changed only when both sides carry it. A
                                // field present on only one side never forces an update.
                                if (ar2.Attributes.ContainsKey(Resources.STR_XML_CARDID) == true &&
                                    ar.Attributes.ContainsKey(Resources.STR_XML_CARDID) == true)
                                {
                                    // The comparison is ordinal string inequality, so a difference
                                    // only in letter case still counts as a change.
                                    if (ar2.Attributes[Resources.STR_XML_CARDID] != ar.Attributes[Resources.STR_XML_CARDID])
                                    {
                                        bCardIdUpdate = true;
                                    }
                                }

                                //表示名
                                bool bDisplayNameUpdate = false;
                                // Display names follow the same rule as the card ID: a display
                                // name present only on the device or only in storage is ignored by
                                // this check.
                                if (ar2.Attributes.ContainsKey(Resources.STR_XML_DISPLAYNAME) == true &&
                                   ar.Attributes.ContainsKey(Resources.STR_XML_DISPLAYNAME) == true)
                                {
                                    if (ar2.Attributes[Resources.STR_XML_DISPLAYNAME] != ar.Attributes[Resources.STR_XML_DISPLAYNAME])
                                    {
                                        bDisplayNameUpdate = true;
                                    }
                                }

                                //メールアドレス
                                bool bEmailUpdate = false;
                                // The mail address follows the same rule: both sides must carry it
                                // before a difference can count.
                                if (ar2.Attributes.ContainsKey(Resources.STR_XML_EMAILADDRESS) == true &&
                                    ar.Attributes.ContainsKey(Resources.STR_XML_EMAILADDRESS) == true)
                                {
                                    if (ar2.Attributes[Resources.STR_XML_EMAILADDRESS] != ar.Attributes[Resources.STR_XML_EMAILADDRESS])
                                    {
                                        bEmailUpdate = true;
                                    }
                                }

                                //言語
                                bool bLanguageUpdate = false;
                                // The language setting uses the same both-sides rule; a language
                                // present only on the device does not by itself force the device
                                // copy to win.
                                if (ar2.Attributes.ContainsKey(Resources.STR_XML_LANGUAGE) == true &&
                                    ar.Attributes.ContainsKey(Resources.STR_XML_LANGUAGE) == true)
                                {
                                    if (ar2.Attributes[Resources.STR_XML_LANGUAGE] != ar.Attributes[Resources.STR_XML_LANGUAGE])
                                    {
                                        bLanguageUpdate = true;
                                    }
                                }

                                //二次認証PINコード
                                bool bPinUpdate = false;
                                if (ar2.Attributes.ContainsKey(Resources.STR_XML_PIN) == true &&
                                    ar.Attributes.ContainsKey(Resources.STR_XML_PIN) == true)
                                {
                                    // PINs are compared as text, so for example 0123 and 123 count
                                    // as different values.
                                    if (ar2.Attributes[Resources.STR_XML_PIN] != ar.Attributes[Resources.STR_XML_PIN])
                                    {
                                        bPinUpdate = true;
                                    }
                                }

                                // If anything differs, the device copy wins; otherwise the stored
                                // copy is kept. Either way exactly one entry is added for each
                                // stored match.
                                if (updated || bCardIdUpdate || bDisplayNameUpdate || bEmailUpdate || bLanguageUpdate || bPinUpdate)
                                {
                                    //ユーザ属性の更新を行う
                                    ar2.Attributes.Add(Resources.STR_XML_PROCESS, Resources.STR_XML_NOP);
                                    // Attributes.Add on ar2 throws if the same device user matches
                                    // a second stored record, because PROCESS would already be
                                    // set.
                                    AccessRestrictionList.Add((AccessRestriction)ar2.Clone());
                                }
                                else
                                {
                                    // The unchanged stored record is marked and cloned here, with
                                    // its assigned roles already narrowed by the filtering above
                                    // to roles present on the device.
                                    ar.Attributes.Add(Resources.STR_XML_PROCESS, Resources.STR_XML_NOP);
                                    AccessRestrictionList.Add((AccessRestriction)ar.Clone());
                                }
                            }

                            //ユーザ属性情報に存在しないローカルユーザがプリンタ情報から取得した場合は、それを引き継ぐ
                            if (!bFind)
                            {
                                // Both branches add the same device clone, so a user with no
                                // stored match is always carried over. A duplicate stored
                                // local-user ID adds it once per duplicate.
                                bool bGet = false;
                                // The carry-over scan looks at stored records of the local-user
                                // category keyed by ID. This is a different category and a
                                // different key from the user match above.
                                foreach (AccessRestriction ar in userList)
                                {
                                    if (ar.Attributes[Resources.STR_XML_CATEGORY] != Resources.STR_XML_LOCALUSER) continue;
                                    if (ar.Attributes[Resources.STR_XML_ID] != ar2.Attributes[Resources.STR_XML_ID]) continue;

                                    bGet = true;
                                    AccessRestriction ar3 = (AccessRestriction)ar2.Clone();
                                    ar3.Attributes.Add(Resources.STR_XML_PROCESS, Resources.STR_XML_NOP);
                                    AccessRestrictionList.Add(ar3);
                                }

                                if (!bGet)
                                {
                                    AccessRestriction ar3 = (AccessRestriction)ar2.Clone();
                                    ar3.Attributes.Add(Resources.STR_XML_PROCESS, Resources.STR_XML_NOP);
                                    AccessRestrictionList.Add(ar3);
                                }
                            }
                        }
                    }

                    //ユーザグループ情報取得
                    List<AccessRestriction> groupRestrictionList;
                    try
                    {
                        groupRestrictionList = GetGroupManager().AcquireList(null);
                    }
                    catch (Exception ex)
                    {
                        // A failed group read returns after role and user entries were added to
                        // AccessRestrictionList but before any SaveUser call, so none of them is
                        // stored.
                        if (ex is GaiaException)
                        {
                            XmlElement result = doc.CreateElement(Resources.STR_XML_RESULT);
                            result.SetAttribute(Resources.STR_XML_EXCEPTION, ((GaiaException)ex).GetErrorMsg());
                            result.InnerText = Resources.STR_XML_FAILED;
                            Result.AppendChild(result);
                        }
                        return Result;
                    }
                    if (groupRestrictionList != null && groupRestrictionList.Count > 0)
                    {
                        // Device groups of any other category are skipped. A stored user-group
                        // record that no device local group names is neither rebuilt nor passed
                        // through, because the pass-through loop below excludes that category.
                        foreach (AccessRestriction ar2 in groupRestrictionList)
                        {
                            //ローカルグループのメンバーの名前が変更された場合の不具合対策
                            if (ar2.Attributes[Resources.STR_XML_CATEGORY] != Resources.STR_XML_LOCALGROUP)
                                continue;

                            bool bFind = false;
                            foreach (AccessRestriction ar in userList)
                            {
                                if (ar.Attributes[Resources.STR_XML_CATEGORY] != Resources.STR_XML_USERGROUP) continue;
                                // A device local group is matched to a stored user-group record by
                                // device ID against stored NAME, the same cross-key pattern as the
                                // user match.
                                if (ar2.Attributes[Resources.STR_XML_ID] != ar.Attributes[Resources.STR_XML_NAME]) continue;

                                bFind = true;

                                //更新を行う前に、ユーザ表示名/認証アカウント 名を内部データ名に変更しておく
                                AccessRestriction ar3 = new AccessRestriction(this);
                                // localUserSubusers is created in doc, so stored members parsed
                                // from another document must be imported into doc before they can
                                // be appended to it.
                                XmlElement localUserSubusers = doc.CreateElement(Resources.STR_XML_LOCALUSERMEMBERS);
                                IUserGroup userGroup;
                                try
                                {
                                    // The stored group ID must parse as an integer. A parse
                                    // failure, a lookup failure or a missing group ends the whole
                                    // sync silently, with no result child.
                                    userGroup =  UserFactory.GetInstance().GetComponent().GetGroup(int.Parse(ar.Attributes[Resources.STR_XML_ID], CultureInfo.InvariantCulture));
                                }
                                catch (Exception)
                                {
                                    return Result;
                                }
                                if (userGroup == null)
                                {
                                    return Result;
                                }
                                List<IUser> users;
                                try
                                {
                                    users = userGroup.GetUserNoReserved();
                                }
                                catch (Exception)
                                {
                                    return Result;
                                }
                                // A null member list is treated like an empty one, so the element
                                // then holds only the stored members appended below.
                                if (users != null)
                                {
                                    // The admin-type account names are skipped so they never show
                                    // up as group members in the comparison.
                                    foreach (IUser user in users)
                                    {
                                        //ローカルアドミン、エバチュラ、認証アカウントは除く
                                        if (user.GetUserName() == Resources.STR_ADMIN) continue;
                                        if (user.GetUserName() == Resources.STR_EVATICADMIN) continue;
                                        if (user.GetUserName() == Resources.STR_MPSADMIN) continue;

                                        // Each kept user becomes a child element whose ID
                                        // attribute holds the user name, not a numeric ID.
                                        XmlElement localUserSubuser = doc.CreateElement(Resources.STR_XML_LOCALUSERMEMBER);
                                        localUserSubuser.SetAttribute(Resources.STR_XML_ID, user.GetUserName());
                                        localUserSubusers.AppendChild(localUserSubuser);
                                    }
                                }

                                XmlElement localUserSubusersFromRestriction = null;
                                // Stored members are parsed only when the stored record has that
                                // attribute; without it, only the live members go into the
                                // comparison.
                                if (ar.Attributes.ContainsKey(Resources.STR_XML_LOCALUSERMEMBERS) == true)
                                {
                                    localUserSubusersFromRestriction = XmlUtility.GetInstance().ConvertStringToXmlElement(ar.Attributes[Resources.STR_XML_LOCALUSERMEMBERS]);
                                }

                                // Members already stored on the record are appended after the
                                // live members, so an entry found in both places appears
                                // twice.
                                if (localUserSubusersFromRestriction != null)
                                {
                                    // Iterating an XmlElement walks its child nodes. The
                                    // XmlElement cast in this foreach throws on a child that is
                                    // not an element, such as text or a comment.
                                    foreach (XmlElement xe in localUserSubusersFromRestriction)
                                    {
                                        localUserSubusers.AppendChild(doc.ImportNode(xe, true));
                                    }
                                }

                                // ar3 is a fresh AccessRestriction that holds only the rebuilt
                                // member list, and it stands in for the stored side in the
                                // comparison below.
                                ar3.Attributes.Add(Resources.STR_XML_LOCALUSERMEMBERS, localUserSubusers.OuterXml);

                                //DBに格納されているアクセス制限情報と、取得したアクセス制限情報を比較して
                                //差分があれば更新を行う
                                if (XmlUtility.GetInstance().IsUpdateMember(ar2, ar3, Resources.STR_XML_LOCALUSERMEMBERS))
                                {
                                    // When the members differ, the device group is kept and ar3 is
                                    // discarded; ar3 exists only for the comparison.
                                    ar2.Attributes.Add(Resources.STR_XML_PROCESS, Resources.STR_XML_NOP);
                                    AccessRestrictionList.Add((AccessRestriction)ar2.Clone());
                                }
                                else
                                {
                                    //更新の必要なし
                                    ar.Attributes.Add(Resources.STR_XML_PROCESS, Resources.STR_XML_NOP);
                                    // With no difference the stored record is kept, so its stored
                                    // ID, NAME and other attributes are what reach the save.
                                    AccessRestrictionList.Add((AccessRestriction)ar.Clone());
                                }
                            }

                            //ユーザ属性情報に存在しないローカルグループがプリンタ情報から取得した場合は、それを引き継ぐ
                            if (!bFind)
                            {
                                // Unmatched device local groups are carried over through stored
                                // local-group records keyed by ID. Unlike the user carry-over, a
                                // match here also rewrites the member lists of the copy.
                                bool bGet = false;
                                foreach (AccessRestriction ar in userList)
                                {
                                    if (ar.Attributes[Resources.STR_XML_CATEGORY] != Resources.STR_XML_LOCALGROUP) continue;
                                    if (ar.Attributes[Resources.STR_XML_ID] != ar2.Attributes[Resources.STR_XML_ID]) continue;

                                    bGet = true;
                                    AccessRestriction ar3 = (AccessRestriction)ar2.Clone();
                                    // PROCESS is set on the clone before the member lists are
                                    // rebuilt; all the rewriting below goes to ar3.
                                    ar3.Attributes.Add(Resources.STR_XML_PROCESS, Resources.STR_XML_NOP);
                                    // For a carried-over local group, each device member name is
                                    // mapped to a known user ID when one is collected, and
                                    // otherwise to a local user ID. Names found in neither are
                                    // dropped.
                                    if (ar2.Attributes.ContainsKey(Resources.STR_XML_LOCALUSERMEMBERS) == true &&
                                        ar2.Attributes[Resources.STR_XML_LOCALUSERMEMBERS] != null &&
                                        ar2.Attributes[Resources.STR_XML_LOCALUSERMEMBERS] != string.Empty)
                                    {
                                        // A null parse result or an element with no children skips
                                        // the rewrite, and ar3 keeps the member attributes it had
                                        // after cloning.
                                        XmlElement localUsers = XmlUtility.GetInstance().ConvertStringToXmlElement(ar2.Attributes[Resources.STR_XML_LOCALUSERMEMBERS]);
                                        if (localUsers != null && localUsers.ChildNodes.Count > 0)
                                        {
                                            // Both member lists are removed before the rebuild, so
                                            // a member that resolves to neither kind cannot
                                            // survive from the device copy.
                                            if (ar3.Attributes.ContainsKey(Resources.STR_XML_USERMEMBERS) == true)
                                            {
                                                ar3.Attributes.Remove(Resources.STR_XML_USERMEMBERS);
                                            }
                                            if (ar3.Attributes.ContainsKey(Resources.STR_XML_LOCALUSERMEMBERS) == true)
                                            {
                                                ar3.Attributes.Remove(Resources.STR_XML_LOCALUSERMEMBERS);
                                            }
                                            XmlElement usersMemberTmp = doc.CreateElement(Resources.STR_XML_USERMEMBERS);
                                            XmlElement localUsersTmp = doc.CreateElement(Resources.STR_XML_LOCALUSERMEMBERS);
                                            // Each device member is resolved by its ID attribute.
                                            // For example, a member with ID m1 first looks for a
                                            // collected user entry whose NAME is m1, and failing
                                            // that for a collected local-user entry whose ID is
                                            // m1.
                                            foreach (XmlElement localUser in localUsers)
                                            {
                                                AccessRestriction user = null;
                                                try
                                                {
                                                    // The lookup only sees entries added so far, which
                                                    // is why the user loop must come before the group
                                                    // loop.
                                                    user = AccessRestrictionList.Find(delegate(AccessRestriction ar3_1)
                                                    {
                                                        return (ar3_1.Attributes.ContainsKey(Resources.STR_XML_CATEGORY) == true && ar3_1.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USER) &&
                                                            (ar3_1.Attributes.ContainsKey(Resources.STR_XML_NAME) == true && ar3_1.Attributes[Resources.STR_XML_NAME] == localUser.GetAttribute(Resources.STR_XML_ID));
                                                    });
                                                }
                                                catch { user = null; }
                                                // A user entry found without an ID attribute is
                                                // treated as not found, and the local-user lookup
                                                // runs instead.
                                                if (user != null && user.Attributes.ContainsKey(Resources.STR_XML_ID))
                                                {
                                                    XmlElement usersMember = doc.CreateElement(Resources.STR_XML_USERMEMBER);
                                                    usersMember.SetAttribute(Resources.STR_XML_ID, user.Attributes[Resources.STR_XML_ID]);
                                                    usersMemberTmp.AppendChild(usersMember);
                                                }
                                                else
                                                {
                                                    AccessRestriction user_ = null;
                                                    try
                                                    {
                                                        user_ = AccessRestrictionList.Find(delegate(AccessRestriction ar3_1)
                                                        {
                                                            return (ar3_1.Attributes.ContainsKey(Resources.STR_XML_CATEGORY) == true && ar3_1.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_LOCALUSER) &&
                                                                (ar3_1.Attributes.ContainsKey(Resources.STR_XML_ID) == true && ar3_1.Attributes[Resources.STR_XML_ID] == localUser.GetAttribute(Resources.STR_XML_ID));
                                                        });
                                                    }
                                                    catch { user_ = null; }
                                                    if (user_ != null)
                                                    {
                                                        XmlElement localUserMember = doc.CreateElement(Resources.STR_XML_LOCALUSERMEMBER);
                                                        // The local-user member records the ID found in
                                                        // AccessRestrictionList, which equals the device
                                                        // member ID by the match condition.
                                                        localUserMember.SetAttribute(Resources.STR_XML_ID, user_.Attributes[Resources.STR_XML_ID]);
                                                        localUsersTmp.AppendChild(localUserMember);
                                                    }
                                                }
                                            }
                                            // A member list is written only when it has at least
                                            // one entry. If every name fails to resolve, both
                                            // lists stay removed from ar3.
                                            if (usersMemberTmp.ChildNodes.Count > 0)
                                            {
                                                if (ar3.Attributes.ContainsKey(Resources.STR_XML_USERMEMBERS) == true)
                                                {
                                                    ar3.Attributes[Resources.STR_XML_USERMEMBERS] = usersMemberTmp.OuterXml;
                                                }
                                                else
                                                {
                                                    ar3.Attributes.Add(Resources.STR_XML_USERMEMBERS, usersMemberTmp.OuterXml);
                                                }
                                            }
                                            // The local-user list follows the same rule as the
                                            // user list: it is written only when at least one
                                            // member resolved to a local user.
                                            if (localUsersTmp.ChildNodes.Count > 0)
                                            {
                                                if (ar3.Attributes.ContainsKey(Resources.STR_XML_LOCALUSERMEMBERS) == true)
                                                {
                                                    ar3.Attributes[Resources.STR_XML_LOCALUSERMEMBERS] = localUsersTmp.OuterXml;
                                                }
                                                else
                                                {
                                                    ar3.Attributes.Add(Resources.STR_XML_LOCALUSERMEMBERS, localUsersTmp.OuterXml);
                                                }
                                            }
                                        }
                                    }
                                    // The mapped clone is added once for each stored local-group
                                    // record with the same ID, so duplicate stored IDs give
                                    // duplicate entries.
                                    AccessRestrictionList.Add(ar3);
                                }
                                if (!bGet)
                                {
                                    // With no stored local group of that ID, the device group is
                                    // carried over with its member lists as read, without the name
                                    // mapping above.
                                    AccessRestriction ar3 = (AccessRestriction)ar2.Clone();
                                    ar3.Attributes.Add(Resources.STR_XML_PROCESS, Resources.STR_XML_NOP);
                                    AccessRestrictionList.Add(ar3);
                                }
                            }
                        }
                    }
                    //ldapサーバーのコネクションURL、コネクションポートの値を常に同期を取るように変更（常にFAXプリンター側を優先する）
                    AccessRestriction accessRestrictionList3;
                    try
                    {
                        accessRestrictionList3 = GetRoleManager().AcquireLdapAuthSetup();
                    }
                    catch (Exception e)
                    {
                        // As with the user and group reads, only a GaiaException yields a failed
                        // result. The roles, users and groups collected so far are left unsaved.
                        if (e is GaiaException)
                        {
                            XmlElement result = doc.CreateElement(Resources.STR_XML_RESULT);
                            result.SetAttribute(Resources.STR_XML_EXCEPTION, ((GaiaException)e).GetErrorMsg());
                            result.InnerText = Resources.STR_XML_FAILED;
                            Result.AppendChild(result);
                        }
                        return Result;
                    }
                    // A null LDAP setup aborts silently after the roles, users and groups have
                    // been collected, and nothing is saved.
                    if (accessRestrictionList3 == null)
                    {
                        return Result;
                    }

                    // The LDAP setup is a single record, so one entry is added; its stored
                    // counterpart is excluded from the pass-through loop below so that no second
                    // copy appears.
                    accessRestrictionList3.Attributes.Add(Resources.STR_XML_PROCESS, Resources.STR_XML_NOP);
                    AccessRestrictionList.Add((AccessRestriction)accessRestrictionList3.Clone());
                    // Stored categories that this path did not rebuild are passed through
                    // unchanged, so SaveUser does not lose them.
                    foreach (AccessRestriction ar2 in userList)
                    {
                        if (ar2.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_ROLE ||
                            ar2.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USER ||
                            ar2.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_LOCALUSER ||
                            ar2.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USERGROUP ||
                            ar2.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_LOCALGROUP ||
                            ar2.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_LDAPAUTHSETUP)
                        {
                            continue;
                        }
                        ar2.Attributes.Add(Resources.STR_XML_PROCESS, Resources.STR_XML_NOP);
                        AccessRestrictionList.Add((AccessRestriction)ar2.Clone());
                    }

                    // The saves happen only after every read has succeeded, so a failure part way
                    // leaves storage untouched except for the permission definition.
                    SaveUser(Resources.STR_XML_ROLE, Resources.STR_XML_ROLES, null, null, userList, false);
                    // Each SaveUser call covers one category and its plural tag, and all of them
                    // get the same userList whose entries were edited in place above.
                    SaveUser(Resources.STR_XML_USER, Resources.STR_XML_USERS, null, null, userList, false);
                    SaveUser(Resources.STR_XML_LOCALUSER, Resources.STR_XML_LOCALUSERS, null, null, userList, false);
                    SaveUser(Resources.STR_XML_USERGROUP, Resources.STR_XML_USERGROUPS, null, null, userList, false);
                    SaveUser(Resources.STR_XML_LOCALGROUP, Resources.STR_XML_LOCALGROUPS, null, null, userList, false);
                    SaveUser(Resources.STR_XML_LDAPAUTHSETUP, Resources.STR_XML_LDAPAUTHSETUP, null, null, userList, false);
                }
                else if (OpenApiMode != string.Empty)
                {
                    //非正式版
                    bool bLimit = true;
                    // If neither the lock-counter feature nor the alternate support flag is on,
                    // bLimit stays true and the stored PIN and user records are kept as they are.
                    if (IsJaVersionbitEnable((int)eJaFeatures.EditLockCounter) == true || IsTtecAccessControlSupport() == true)
                    {
                        // bGetPinAcl decides whether PIN accounts are read from the device. With
                        // the lock-counter feature it depends on the counter comparison; without
                        // it, it is set unconditionally.
                        bool bGetPinAcl = false;
                        if (IsJaVersionbitEnable((int)eJaFeatures.EditLockCounter) == true)
                        {
                            // When CheckOpenApiMode is false, the counter is not read, bGetPinAcl
                            // stays false, and the stored PINs are carried over through bLimit.
                            if (CheckOpenApiMode() == true)
                            {
                                // The device connection is held only for the counter read and is
                                // closed on both the success path and the failure path.
                                string ret = Connect();
                                // counter holds a value only after a successful read; both failure
                                // paths return before it is used.
                                int counter;
                                if (ret == string.Empty)
                                {
                                    try
                                    {
                                        // The counter read is the only device call inside this
                                        // Connect and Disconnect pair.
                                        counter = PrinterEx.GetEditLockCounter(printer);
                                    }
                                    catch (Exception e)
                                    {
                                        Disconnect();
                                        if (e is GaiaException)
                                        {
                                            XmlElement result = doc.CreateElement(Resources.STR_XML_RESULT);
                                            result.SetAttribute(Resources.STR_XML_EXCEPTION, ((GaiaException)e).GetErrorMsg());
                                            result.InnerText = Resources.STR_XML_FAILED;
                                            Result.AppendChild(result);
                                        }
                                        return Result;
                                    }
                                    Disconnect();
                                }
                                else
                                {
                                    // A non-empty string from Connect is the error message, and it
                                    // is placed in the exception attribute as returned.
                                    XmlElement result = doc.CreateElement(Resources.STR_XML_RESULT);
                                    result.SetAttribute(Resources.STR_XML_EXCEPTION, ret);
                                    result.InnerText = Resources.STR_XML_FAILED;
                                    Result.AppendChild(result);
                                    return Result;
                                }
                                //保存されているロックカウンタが0、またはプリンタのロックカウンタと保存されているロックカウンタが異なる場合は、 PiN情報を取得する
                                string staticCounter = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_LOCKCOUNTER);

                                // PINs are re-read when no counter is stored or when the counters
                                // differ. int.Parse throws on a stored value that is not numeric.
                                // If CheckOpenApiMode is false, bGetPinAcl stays false and stored
                                // data is kept.
                                if (staticCounter == null || staticCounter == string.Empty || counter != int.Parse(staticCounter))
                                    bGetPinAcl = true;
                            }
                        }
                        else
                        {
                            // Without the lock-counter feature there is no counter to compare, so
                            // PINs are always re-read.
                            bGetPinAcl = true;
                        }
                        // For example, with the lock-counter feature on, a stored counter of 5 and
                        // a device counter of 6 reach here with bGetPinAcl true, while 5 and 5
                        // skip the PIN read and keep the stored PINs through bLimit.
                        if (bGetPinAcl == true)
                        {
                            //PiN情報を取得する
                            List<AccessRestriction> accessRestrictionList1;
                            try
                            {
                                accessRestrictionList1 = GetPinManager().AcquireList();
                            }
                            catch (Exception ex)
                            {
                                if (ex is GaiaException)
                                {
                                    XmlElement result = doc.CreateElement(Resources.STR_XML_RESULT);
                                    result.SetAttribute(Resources.STR_XML_EXCEPTION, ((GaiaException)ex).GetErrorMsg());
                                    result.InnerText = Resources.STR_XML_FAILED;
                                    Result.AppendChild(result);
                                    //アクセス制限無しプリンターで、NoP届かない問題対応
                                    if(IsJaVersionbitEnable((int)eJaFeatures.EditLockCounter) == false)
                                    {
                                        // On those two specific errors, a device without the
                                        // lock-counter feature has access control turned off
                                        // before returning.
                                        if (((GaiaException)ex).GetErrorMsg() == Resources.STR_XML_JA_SERVERAUTH || ((GaiaException)ex).GetErrorMsg() == Resources.STR_XML_JA_CUSTOMROLE)
                                        {
                                            DisableAccessControl();
                                        }
                                    }
                                }
                                // Whether or not access control was disabled, the sync ends here
                                // and nothing collected on this path is saved.
                                return Result;
                            }
                            // A null PIN list ends the sync silently, like the other null reads on
                            // this path.
                            if (accessRestrictionList1 == null)
                            {
                                return Result;
                            }

                            // Only device entries of the PIN category are processed; any other
                            // category returned by the PIN manager is ignored by this loop.
                            foreach (AccessRestriction ar1 in accessRestrictionList1)
                            {

                                //PINアカウント
                                if (ar1.Attributes[Resources.STR_XML_CATEGORY] != Resources.STR_XML_PIN) continue;

                                bool bFind = false;
                                // Each PIN account is checked against every stored user, and one
                                // entry is added per linked user, so two stored users that share a
                                // PIN give two entries.
                                foreach (AccessRestriction ar2 in userList)
                                {
                                    if (ar2.Attributes[Resources.STR_XML_CATEGORY] != Resources.STR_XML_USER) continue;
                                    // A PIN account is linked to a stored user when the PIN
                                    // account ID equals the user's PIN.
                                    if (ar1.Attributes[Resources.STR_XML_ID] != ar2.Attributes[Resources.STR_XML_PIN]) continue;

                                    bFind = true;
                                    //LOGINで印刷不可は保留する
                                    if (ar1.Attributes[Resources.STR_XML_ID] == Resources.STR_XML_ZERO && PrintPolicyStatus == Resources.STR_XML_POLICYLOGIN)
                                    {
                                        // With PIN ID zero under the login print policy, print
                                        // permissions that are off on the stored user are forced
                                        // off on the device entry before the comparison. For
                                        // example, stored PRINT on with PCPRINT off turns both
                                        // PRINT and PCPRINT off on the device entry, where it
                                        // carries them.
                                        if ((ar2.Attributes.ContainsKey(Resources.STR_PRINT) == true && ar2.Attributes[Resources.STR_PRINT] == Resources.STR_OFF) ||
                                            (ar2.Attributes.ContainsKey(Resources.STR_PCPRINT) == true && ar2.Attributes[Resources.STR_PCPRINT] == Resources.STR_OFF))
                                        {
                                            if (ar1.Attributes.ContainsKey(Resources.STR_PRINT) == true)
                                                ar1.Attributes[Resources.STR_PRINT] = Resources.STR_OFF;
                                            if (ar1.Attributes.ContainsKey(Resources.STR_PCPRINT) == true)
                                                ar1.Attributes[Resources.STR_PCPRINT] = Resources.STR_OFF;
                                        }
                                        // The color pair works the same way, independently of the
                                        // print pair, so color can be forced off while print is
                                        // not, and the reverse.
                                        if ((ar2.Attributes.ContainsKey(Resources.STR_COLOR) == true && ar2.Attributes[Resources.STR_COLOR] == Resources.STR_OFF) ||
                                            (ar2.Attributes.ContainsKey(Resources.STR_PCPRINTCOLOR) == true && ar2.Attributes[Resources.STR_PCPRINTCOLOR] == Resources.STR_OFF))
                                        {
                                            if (ar1.Attributes.ContainsKey(Resources.STR_COLOR) == true)
                                                ar1.Attributes[Resources.STR_COLOR] = Resources.STR_OFF;
                                            if (ar1.Attributes.ContainsKey(Resources.STR_PCPRINTCOLOR) == true)
                                                ar1.Attributes[Resources.STR_PCPRINTCOLOR] = Resources.STR_OFF;
                                        }
                                    }
                                    //Pinの比較
                                    bool bNotEqualPin = XmlUtility.GetInstance().IsUpdateAcl(ar1, ar2);
                                    // The UPDATE_ACL flag is set on the stored record in userList
                                    // as a side effect that later saves can read: 0 means equal, 1
                                    // means differs.
                                    if (bNotEqualPin == false)
                                        ar2.Attributes.Add(Resources.STR_XML_UPDATE_ACL, Resources.STR_XML_ZERO);
                                    else
                                        ar2.Attributes.Add(Resources.STR_XML_UPDATE_ACL, Resources.STR_XML_ONE);

                                    if (bNotEqualPin == true)
                                    {
                                        //ACLに差分あり
                                        AccessRestriction ar3 = (AccessRestriction)ar1.Clone();
                                        // The modify entry takes the device ACL and is given the
                                        // stored user's category, ID, PIN and name, so it updates
                                        // that user in place.
                                        ar3.Attributes[Resources.STR_XML_CATEGORY] = ar2.Attributes[Resources.STR_XML_CATEGORY];
                                        ar3.Attributes[Resources.STR_XML_ID] = ar2.Attributes[Resources.STR_XML_ID];
                                        // PROCESS, PIN, NAME and NAME_MODIFY are added with Add,
                                        // so the device entry must not already carry any of them.
                                        ar3.Attributes.Add(Resources.STR_XML_PROCESS, Resources.STR_XML_MODIFY);
                                        //元データの取得
                                        ar3.Attributes.Add(Resources.STR_XML_PIN, ar2.Attributes[Resources.STR_XML_PIN]);
                                        // NAME and NAME_MODIFY both take the stored name, so the
                                        // modify keeps the user's name unchanged while applying
                                        // the device ACL.
                                        ar3.Attributes.Add(Resources.STR_XML_NAME, ar2.Attributes[Resources.STR_XML_NAME]);
                                        //リネーム先
                                        ar3.Attributes.Add(Resources.STR_XML_NAME_MODIFY, ar2.Attributes[Resources.STR_XML_NAME]);
                                        //比較後の結果を返す
                                        AccessRestrictionList.Add(ar3);
                                    }
                                    else
                                    {
                                        //元データのまま返す、PIN、Login は無し
                                        ar2.Attributes.Add(Resources.STR_XML_PROCESS, Resources.STR_XML_NOP);
                                        AccessRestrictionList.Add((AccessRestriction)ar2.Clone());
                                    }
                                }

                                if (bFind == false)
                                {
                                    //更新
                                    bool bGet = false;
                                    foreach (AccessRestriction ar2 in userList)
                                    {
                                        // A PIN with no linked user is kept either way. The
                                        // stored-PIN check changes nothing about the result.
                                        if (ar2.Attributes[Resources.STR_XML_CATEGORY] != Resources.STR_XML_PIN) continue;
                                        if (ar1.Attributes[Resources.STR_XML_ID] != ar2.Attributes[Resources.STR_XML_ID]) continue;

                                        bGet = true;
                                        AccessRestriction ar = (AccessRestriction)ar1.Clone();
                                        ar.Attributes.Add(Resources.STR_XML_PROCESS, Resources.STR_XML_NOP);
                                        AccessRestrictionList.Add(ar);
                                    }

                                    if (!bGet)
                                    {
                                        //その他は新規登録分
                                        AccessRestriction ar = (AccessRestriction)ar1.Clone();
                                        ar.Attributes.Add(Resources.STR_XML_PROCESS, Resources.STR_XML_NOP);
                                        AccessRestrictionList.Add(ar);
                                    }
                                }
                            }

                            //削除対象となったかを見る
                            foreach (AccessRestriction ar in userList)
                            {
                                // A stored user whose PIN no longer exists on the device is queued
                                // for deletion. The name, PIN and password copies give each delete
                                // key the value it needs.
                                if (ar.Attributes[Resources.STR_XML_CATEGORY] != Resources.STR_XML_USER) continue;

                                // A stored user survives only if some device PIN account has an ID
                                // equal to its PIN. The scan does not stop at the first hit; only
                                // the final bFind value is used.
                                bool bFind = false;

                                foreach (AccessRestriction ar1 in accessRestrictionList1)
                                {
                                    //PINアカウント
                                    if (ar1.Attributes[Resources.STR_XML_CATEGORY] != Resources.STR_XML_PIN) continue;
                                    if (ar1.Attributes[Resources.STR_XML_ID] != ar.Attributes[Resources.STR_XML_PIN]) continue;

                                    bFind = true;
                                }

                                if (bFind == false)
                                {
                                    // The delete entry is built on the stored object in userList
                                    // itself, so the PROCESS and delete-key attributes added here
                                    // are also visible to the SaveUser calls that receive
                                    // userList.
                                    ar.Attributes.Add(Resources.STR_XML_PROCESS, Resources.STR_XML_DELETE);
                                    ar.Attributes.Add(Resources.STR_XML_NAME_DELETE, ar.Attributes[Resources.STR_XML_NAME]);
                                    ar.Attributes.Add(Resources.STR_XML_NAMEPIN_DELETE_NAME, ar.Attributes[Resources.STR_XML_NAME]);
                                    ar.Attributes.Add(Resources.STR_XML_NAMEPIN_DELETE_PIN, ar.Attributes[Resources.STR_XML_PIN]);
                                    ar.Attributes.Add(Resources.STR_XML_NAMEPASSWORD_DELETE_NAME, ar.Attributes[Resources.STR_XML_NAME]);
                                    ar.Attributes.Add(Resources.STR_XML_NAMEPASSWORD_DELETE_PASSWORD, ar.Attributes[Resources.STR_XML_PASSWORD]);

                                    //削除は疑似代入
                                    AccessRestrictionList.Add((AccessRestriction)ar.Clone());
                                }
                            }
                            // bLimit is cleared only after a full PIN refresh, so stored PINs are
                            // not added a second time below.
                            bLimit = false;
                        }
                    }

                    // bLimit is still true when neither feature applies, when CheckOpenApiMode
                    // failed, or when the counters matched. In each case the stored PIN and user
                    // records are carried over unchanged.
                    if (bLimit == true)
                    {
                        //PiNアカウントと認証アカウントの追加
                        foreach (AccessRestriction ar in userList)
                        {
                            if (ar.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_PIN || ar.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USER)
                            {
                                ar.Attributes.Add(Resources.STR_XML_PROCESS, Resources.STR_XML_NOP);
                                AccessRestrictionList.Add((AccessRestriction)ar.Clone());
                            }
                        }
                    }

                    //ネーム/PINコードの取得
                    if (IsJaVersionbitEnable((int)eJaFeatures.PanelUserAuth) == true || IsTtecAccessControlSupport() == true)
                    {
                        // The feature test above is repeated inside, because entering the outer
                        // block with panel user auth on does not by itself mean the OpenAPI mode
                        // check passes.
                        bool bGetNamePin = false;
                        // Name/PIN accounts are read when panel user auth is on and the OpenAPI
                        // mode checks out, or when the alternate support flag is set.
                        if (IsJaVersionbitEnable((int)eJaFeatures.PanelUserAuth) == true && CheckOpenApiMode() == true)
                        {
                            bGetNamePin = true;
                        }
                        else if (IsTtecAccessControlSupport() == true)
                        {
                            bGetNamePin = true;
                        }
                        if (bGetNamePin == true)
                        {
                            List<AccessRestriction> namePinList;
                            try
                            {
                                namePinList = AcquireNamePin();
                            }
                            catch (Exception ex)
                            {
                                if (ex is GaiaException)
                                {
                                    XmlElement result = doc.CreateElement(Resources.STR_XML_RESULT);
                                    result.SetAttribute(Resources.STR_XML_EXCEPTION, ((GaiaException)ex).GetErrorMsg());
                                    result.InnerText = Resources.STR_XML_FAILED;
                                    Result.AppendChild(result);
                                }
                                return Result;
                            }
                            if (namePinList == null)
                            {
                                // A null name/PIN list ends the sync silently, after the PIN and
                                // user entries above were collected but before any save.
                                return Result;
                            }
                            foreach (AccessRestriction namePin in namePinList)
                            {
                                if (namePin.Attributes[Resources.STR_XML_CATEGORY] != Resources.STR_XML_NAMEPIN) continue;

                                //認証アカウントとして登録済みのものは追加しない
                                bool bFind = false;
                                // Name/PIN entries whose ID matches a user name already collected
                                // are skipped, so one person is not listed as two accounts. This
                                // depends on the user entries being added first.
                                foreach (AccessRestriction ar in AccessRestrictionList)
                                {
                                    // NAME is read with the indexer after only CATEGORY is
                                    // checked, so every collected user entry is expected to carry
                                    // NAME.
                                    if (ar.Attributes.ContainsKey(Resources.STR_XML_CATEGORY) == true &&
                                        ar.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USER &&
                                        ar.Attributes[Resources.STR_XML_NAME] == namePin.Attributes[Resources.STR_XML_ID])
                                    {
                                        // The scan continues after a hit; only whether any user
                                        // entry matched is used.
                                        bFind = true;
                                    }
                                }
                                if (bFind == false)
                                {
                                    AccessRestriction namePinCopy = (AccessRestriction)namePin.Clone();
                                    namePinCopy.Attributes.Add(Resources.STR_XML_PROCESS, Resources.STR_XML_NOP);
                                    AccessRestrictionList.Add(namePinCopy);
                                }
                            }
                        }
                    }

                    //ネーム/パスワードの取得
                    if (IsJaVersionbitEnable((int)eJaFeatures.PanelUserAuth) == true && OpenApiMode == Resources.STR_XML_NONSUPPORT)
                    {
                        List<AccessRestriction> namePasswordList;
                        try
                        {
                            // Name/password accounts are screened only against collected user
                            // entries, not against the name/PIN entries added just above.
                            namePasswordList = AcquireNamePassword();
                        }
                        catch (Exception ex)
                        {
                            if (ex is GaiaException)
                            {
                                XmlElement result = doc.CreateElement(Resources.STR_XML_RESULT);
                                result.SetAttribute(Resources.STR_XML_EXCEPTION, ((GaiaException)ex).GetErrorMsg());
                                result.InnerText = Resources.STR_XML_FAILED;
                                Result.AppendChild(result);
                            }
                            return Result;
                        }
                        if (namePasswordList == null)
                        {
                            // A null name/password list ends the sync silently; nothing collected
                            // on this path is saved.
                            return Result;
                        }
                        foreach (AccessRestriction namePassword in namePasswordList)
                        {
                            if (namePassword.Attributes[Resources.STR_XML_CATEGORY] != Resources.STR_XML_NAMEPASSWORD) continue;

                            //認証アカウントとして登録済みのものは追加しない
                            bool bFind = false;
                            foreach (AccessRestriction ar in AccessRestrictionList)
                            {
                                if (ar.Attributes.ContainsKey(Resources.STR_XML_CATEGORY) == true &&
                                    ar.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USER &&
                                    ar.Attributes[Resources.STR_XML_NAME] == namePassword.Attributes[Resources.STR_XML_ID])
                                {
                                    bFind = true;
                                }
                            }
                            if (bFind == false)
                            {
                                AccessRestriction namePasswordCopy = (AccessRestriction)namePassword.Clone();
                                namePasswordCopy.Attributes.Add(Resources.STR_XML_PROCESS, Resources.STR_XML_NOP);
                                AccessRestrictionList.Add(namePasswordCopy);
                            }
                        }
                    }

                    foreach (AccessRestriction ar in userList)
                    {
                        // The remaining stored categories are carried over unchanged. The four
                        // categories rebuilt above are excluded to avoid duplicates.
                        if (ar.Attributes[Resources.STR_XML_CATEGORY] != Resources.STR_XML_PIN &&
                            ar.Attributes[Resources.STR_XML_CATEGORY] != Resources.STR_XML_USER &&
                            ar.Attributes[Resources.STR_XML_CATEGORY] != Resources.STR_XML_NAMEPIN &&
                            ar.Attributes[Resources.STR_XML_CATEGORY] != Resources.STR_XML_NAMEPASSWORD)
                        {
                            ar.Attributes.Add(Resources.STR_XML_PROCESS, Resources.STR_XML_NOP);
                            AccessRestrictionList.Add((AccessRestriction)ar.Clone());
                        }
                    }

                    // This runs before the saves so that any device-side user changes are applied
                    // against the list that is about to be stored.
                    UpdateUserOnDevice();

                    // SaveUserGroup is the only save here that also receives doc and Result; the
                    // SaveUser calls get just the category, the tag and userList.
                    SaveUser(Resources.STR_XML_USER, Resources.STR_XML_USERS, null, null, userList, false);
                    SaveUserGroup(doc, Result, userList);

                    // No return value from these saves is used, so the success result below is
                    // added once the calls finish without throwing.
                    SaveUser(Resources.STR_XML_PIN, Resources.STR_XML_PINS, null, null, userList, false);
                    SaveUser(Resources.STR_XML_LOGIN, Resources.STR_XML_LOGINS, null, null, userList, false);
                    SaveUser(Resources.STR_XML_NAMEPIN, Resources.STR_XML_NAMEPINS, null, null, userList, false);
                    SaveUser(Resources.STR_XML_NAMEPASSWORD, Resources.STR_XML_NAMEPASSWORDS, null, null, userList, false);
                }

                //結果XMLの編集
                //将来変更時に修正しやすくするためにこうしている
                XmlElement syncRslt = doc.CreateElement(Resources.STR_XML_RESULT);
                // An empty exception attribute marks a clean run. Callers compare against this
                // same shape on failure results.
                syncRslt.SetAttribute(Resources.STR_XML_EXCEPTION, string.Empty);
                syncRslt.InnerText = Resources.STR_XML_SUCCEEDED;
                Result.AppendChild(syncRslt);
                return Result;
            }

			#region プリンタ内部データを更新

			//XMLパーサに"Spec"要素が無い場合は全て更新するため、
			//プリンタ内部データを更新と同等の処理を実行します
			bool bACApi = false;
			// supportedPermissions carries the definition from the permissions section into the
			// role section. It stays null when that section is skipped by Spec or the mode is not
			// standard.
			XmlElement supportedPermissions = null;
			// With Spec null every section runs. Otherwise a section runs only if Spec contains
			// its tag.
			if (Spec == null || Spec.GetElementsByTagName(Resources.STR_XML_SUPPORTEDPERMISSIONS).Count > 0)
			{
				//OpenAPIモード取得
				if (bACApi == false)
				{
					// GetOpenApiMode is called at most once, by the first section that needs it,
					// and bACApi records that it has run. Later sections that check OpenApiMode
					// without this guard depend on an earlier section having set it.
					GetOpenApiMode();
					bACApi = true;
				}

				// 正式版
				if (OpenApiMode == Resources.STR_XML_STANDARD)
				{
					// Unlike the comparing path, this read sits inside the try, so an exception
					// from GetPermissionDefinition is reported through the same catch as the
					// write.
					try
					{
						supportedPermissions = GetRoleManager().GetPermissionDefinition(true);
						// An empty definition fails with the fixed connection-error message, the
						// same as in the comparing path.
						if (supportedPermissions == null || supportedPermissions.ChildNodes.Count == 0)
						{
							XmlElement result = doc.CreateElement(Resources.STR_XML_RESULT);
							result.SetAttribute(Resources.STR_XML_EXCEPTION, Resources.STR_XML_JA_WSCONNECTERR);
							result.InnerText = Resources.STR_XML_FAILED;
							Result.AppendChild(result);
							return Result;
						}
						if (Thread != null)
						{
							if (!WriteDBData.ContainsKey(Resources.STR_XML_SUPPORTEDPERMISSIONS))
							{
								WriteDBData.Add(Resources.STR_XML_SUPPORTEDPERMISSIONS, supportedPermissions.OuterXml);
							}
							else
							{
								WriteDBData[Resources.STR_XML_SUPPORTEDPERMISSIONS] = supportedPermissions.OuterXml;
							}
						}
						else
						{
							DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture),
								Resources.STR_XML_SUPPORTEDPERMISSIONS, supportedPermissions);
						}
					}
					catch (Exception ex)
					{
						if (ex is GaiaException)
						{
							XmlElement result = doc.CreateElement(Resources.STR_XML_RESULT);
							result.SetAttribute(Resources.STR_XML_EXCEPTION, ((GaiaException)ex).GetErrorMsg());
							result.InnerText = Resources.STR_XML_FAILED;
							Result.AppendChild(result);
						}
						return Result;
					}
				}
                else if (OpenApiMode == string.Empty)
				{
					// An empty OpenApiMode means the mode could not be determined, so the sync
					// stops silently.
					return Result;
				}
			}

			//ロール
			if (Spec == null || Spec.GetElementsByTagName(Resources.STR_XML_ROLES).Count > 0)
			{
				//OpenAPIモード取得
				if (bACApi == false)
				{
					// This runs only when the permissions section was skipped by Spec; otherwise
					// bACApi is already true here.
					GetOpenApiMode();
					bACApi = true;
				}

				// 正式版
				if (OpenApiMode == Resources.STR_XML_STANDARD)
				{
					// Roles are read only in standard mode. Any other non-empty mode skips this
					// section without writing, and the next section runs.
					List<AccessRestriction> accessRestrictionList;
					try
					{
						// supportedPermissions is null unless the permissions section ran first,
						// so the role list is fetched without a definition in that case.
						accessRestrictionList = GetRoleManager().AcquireList(supportedPermissions);
					}
					catch (Exception ex)
					{
						if (ex is GaiaException)
						{
							XmlElement result = doc.CreateElement(Resources.STR_XML_RESULT);
							result.SetAttribute(Resources.STR_XML_EXCEPTION, ((GaiaException)ex).GetErrorMsg());
							result.InnerText = Resources.STR_XML_FAILED;
							Result.AppendChild(result);
						}
						return Result;
					}
					// A null role list ends the sync without a result child, after the permission
					// definition may already have been written or queued.
					if (accessRestrictionList == null)
					{
						return Result;
					}
					// Every role read is marked NOP and cloned into AccessRestrictionList; this
					// path does no comparison with the stored roles.
					foreach (AccessRestriction ar in accessRestrictionList)
					{
						ar.Attributes.Add(Resources.STR_XML_PROCESS, Resources.STR_XML_NOP);
						AccessRestrictionList.Add((AccessRestriction)ar.Clone());
					}
					// SaveUser gets null for the stored list on this path, while the comparing
					// path passes userList.
					SaveUser(Resources.STR_XML_ROLE, Resources.STR_XML_ROLES, null, null, null, false);
				}
				else if (OpenApiMode == string.Empty)
				{
					return Result;
				}
			}

			//ユーザグループ
			if (Spec == null || Spec.GetElementsByTagName(Resources.STR_XML_USERGROUPS).Count > 0)
			{
				//ユーザグループ情報はローカルユーザ等の情報が必要なため、後ほど実行する
				//DBを空っぽにしておく
				if (Thread != null)
				{
					// The user group value is cleared here because the group data is rebuilt later
					// from the local user data.
					if (!WriteDBData.ContainsKey(Resources.STR_XML_USERGROUPS))
					{
						// When Thread is set, the clear is queued as an empty string; the direct
						// path instead passes null to SetXmlData.
						WriteDBData.Add(Resources.STR_XML_USERGROUPS, string.Empty);
					}
					else
					{
						WriteDBData[Resources.STR_XML_USERGROUPS] = string.Empty;
					}
				}
				else
				{
					DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture),
						Resources.STR_XML_USERGROUPS, null);
				}
			}

			//ローカルグループ
			if (Spec == null || Spec.GetElementsByTagName(Resources.STR_XML_LOCALGROUPS).Count > 0)
			{
				//OpenAPIモード取得
				if (bACApi == false)
				{
					GetOpenApiMode();
					bACApi = true;
				}

				// 正式版
				if (OpenApiMode == Resources.STR_XML_STANDARD)
				{
					List<AccessRestriction> accessRestrictionList;
					try
					{
						// Local groups are read with a null argument, the same call the comparing
						// path makes.
						accessRestrictionList = GetGroupManager().AcquireList(null);
					}
					catch (Exception ex)
					{
						if (ex is GaiaException)
						{
							XmlElement result = doc.CreateElement(Resources.STR_XML_RESULT);
							result.SetAttribute(Resources.STR_XML_EXCEPTION, ((GaiaException)ex).GetErrorMsg());
							result.InnerText = Resources.STR_XML_FAILED;
							Result.AppendChild(result);
						}
						return Result;
					}
					if (accessRestrictionList == null)
					{
						return Result;
					}
					foreach (AccessRestriction ar in accessRestrictionList)
					{
						ar.Attributes.Add(Resources.STR_XML_PROCESS, Resources.STR_XML_NOP);
						AccessRestrictionList.Add((AccessRestriction)ar.Clone());
					}
					// Only device local groups are saved here; the user-group value cleared in the
					// section above is not refilled in this method.
					SaveUser(Resources.STR_XML_LOCALGROUP, Resources.STR_XML_LOCALGROUPS, null, null, null, false);
				}
				else if (OpenApiMode == string.Empty)
				{
					return Result;
				}
			}

			//ユーザ、PINコード
            if (Spec == null || Spec.GetElementsByTagName(Resources.STR_XML_USERS).Count > 0 ||
                                Spec.GetElementsByTagName(Resources.STR_XML_PINS).Count > 0)
			{
                // Users and PINs are refreshed only when the CharsetJA bit is set. Even without
                // it, ErrorCode is still checked below.
                if (IsJaVersionbitEnable((int)eJaFeatures.CharsetJA) == true)
                {
                    //OpenAPIモード取得
                    if (bACApi == false)
                    {
                        GetOpenApiMode();
                        bACApi = true;
                    }

                    // 正式版
                    if (OpenApiMode == Resources.STR_XML_STANDARD)
                    {
                        // In standard mode the user list is cleared and not fetched, because
                        // standard devices use the local-user section instead.
                        if (Thread != null)
                        {
                            if (!WriteDBData.ContainsKey(Resources.STR_XML_USERS))
                            {
                                WriteDBData.Add(Resources.STR_XML_USERS, string.Empty);
                            }
                            else
                            {
                                WriteDBData[Resources.STR_XML_USERS] = string.Empty;
                            }
                        }
                        else
                        {
                            // Like the user-group section, the direct path clears the stored value
                            // by passing null.
                            DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture),
                                Resources.STR_XML_USERS, null);
                        }
                    }
                    else if (OpenApiMode != string.Empty)
                    {
                        //非正式版

                        //PiNアカウントと認証アカウントの取得
                        List<AccessRestriction> accessRestrictionList;
                        try
                        {
                            // PIN accounts and authentication accounts come from one PIN manager
                            // call; the loop below turns the entry with ID zero into the
                            // unregistered user.
                            accessRestrictionList = GetPinManager().AcquireList();
                        }
                        catch (Exception ex)
                        {
                            if (ex is GaiaException)
                            {
                                XmlElement result = doc.CreateElement(Resources.STR_XML_RESULT);
                                result.SetAttribute(Resources.STR_XML_EXCEPTION, ((GaiaException)ex).GetErrorMsg());
                                result.InnerText = Resources.STR_XML_FAILED;
                                Result.AppendChild(result);
                            }
                            return Result;
                        }
                        if (accessRestrictionList == null)
                        {
                            return Result;
                        }

                        foreach (AccessRestriction ar in accessRestrictionList)
                        {
                            //認証アカウントIDが0であった場合は、未登録ユーザとして扱う
                            if (ar.Attributes[Resources.STR_XML_ID] == Resources.STR_XML_ZERO)
                            {
                                // For example, an entry with ID 0 becomes category USER with KIND
                                // unregistered, PIN 0 and the other-login-names NAME, while every
                                // other entry keeps the category the PIN manager gave it.
                                ar.Attributes[Resources.STR_XML_CATEGORY] = Resources.STR_XML_USER;
                                ar.Attributes.Add(Resources.STR_XML_KIND, Resources.STR_XML_KIND_UNREGISTERED);
                                ar.Attributes.Add(Resources.STR_XML_PIN, Resources.STR_XML_ZERO);
                                ar.Attributes.Add(Resources.STR_XML_NAME, Resources.STR_XML_OTHERLOGINNAMES);
                            }

                            ar.Attributes.Add(Resources.STR_XML_PROCESS, Resources.STR_XML_NOP);
                            AccessRestrictionList.Add((AccessRestriction)ar.Clone());
                        }

                        // Both categories are saved from the same AccessRestrictionList, and each
                        // call names the category it covers.
                        SaveUser(Resources.STR_XML_USER, Resources.STR_XML_USERS, null, null, null, false);
                        SaveUser(Resources.STR_XML_PIN, Resources.STR_XML_PINS, null, null, null, false);
                    }
                    else
                    {
                        // With CharsetJA on and OpenApiMode empty, the sync stops silently here.
                        return Result;
                    }
                }

                // ErrorCode is only read in this method, never assigned, so its value comes from
                // the members called above or from state set before Syncronize ran.
                if (ErrorCode != string.Empty)
                {
                    return Result;
                }
			}

			//ローカルユーザ
			if (Spec == null || Spec.GetElementsByTagName(Resources.STR_XML_LOCALUSERS).Count > 0)
			{
				//OpenAPIモード取得
				if (bACApi == false)
				{
					GetOpenApiMode();
					bACApi = true;
				}

				// 正式版
				if (OpenApiMode == Resources.STR_XML_STANDARD)
				{
					List<AccessRestriction> accessRestrictionList;
					try
					{
						// Local users are read only in standard mode, and only for those devices
						// does the user section above clear the stored user list.
						accessRestrictionList = GetUserManager().AcquireList(null);
					}
					catch (Exception ex)
					{
						if (ex is GaiaException)
						{
							XmlElement result = doc.CreateElement(Resources.STR_XML_RESULT);
							result.SetAttribute(Resources.STR_XML_EXCEPTION, ((GaiaException)ex).GetErrorMsg());
							result.InnerText = Resources.STR_XML_FAILED;
							Result.AppendChild(result);
						}
						return Result;
					}
					if (accessRestrictionList == null)
					{
						return Result;
					}
					foreach (AccessRestriction ar in accessRestrictionList)
					{
						ar.Attributes.Add(Resources.STR_XML_PROCESS, Resources.STR_XML_NOP);
						AccessRestrictionList.Add((AccessRestriction)ar.Clone());
					}
					SaveUser(Resources.STR_XML_LOCALUSER, Resources.STR_XML_LOCALUSERS, null, null, null, false);
				}
				else if (OpenApiMode == string.Empty)
				{
					return Result;
				}
			}

			//LdapAuthSetup
			if (Spec == null || Spec.GetElementsByTagName(Resources.STR_XML_LDAPAUTHSETUP).Count > 0)
			{
				//OpenAPIモード取得
				if (bACApi == false)
				{
					GetOpenApiMode();
					bACApi = true;
				}

				// 正式版
				if (OpenApiMode == Resources.STR_XML_STANDARD)
				{
					//ldap情報の取得
					AccessRestriction accessRestrictionList;
					try
					{
						accessRestrictionList = GetRoleManager().AcquireLdapAuthSetup();
					}
					catch (Exception ex)
					{
						if (ex is GaiaException)
						{
							XmlElement result = doc.CreateElement(Resources.STR_XML_RESULT);
							result.SetAttribute(Resources.STR_XML_EXCEPTION, ((GaiaException)ex).GetErrorMsg());
							result.InnerText = Resources.STR_XML_FAILED;
							Result.AppendChild(result);
						}
						return Result;
					}
					if (accessRestrictionList == null)
					{
						return Result;
					}

					// The single LDAP record gets the NOP mark and is saved with the same tag for
					// category and plural, as in the comparing path.
					accessRestrictionList.Attributes.Add(Resources.STR_XML_PROCESS, Resources.STR_XML_NOP);
					AccessRestrictionList.Add((AccessRestriction)accessRestrictionList.Clone());
					SaveUser(Resources.STR_XML_LDAPAUTHSETUP, Resources.STR_XML_LDAPAUTHSETUP, null, null, null, false);
				}
				else if (OpenApiMode == string.Empty)
				{
					return Result;
				}
			}


			//ログイン
			if (Spec == null || Spec.GetElementsByTagName(Resources.STR_XML_LOGINS).Count > 0)
			{
				// リモート管理機能拡張バージョンのチェック
                if (IsJaVersionbitEnable((int)eJaFeatures.CapmExtension) == true && OpenApiMode != Resources.STR_XML_STANDARD && OpenApiMode != string.Empty)
				{
					//Loginアカウントの取得
					List<AccessRestriction> accessRestrictionList;
					// Login accounts are read only with the CapmExtension bit and a mode that is
					// neither standard nor empty.
					try
					{
						accessRestrictionList = GetCapmLoginManager().AcquireList();
					}
					catch (Exception ex)
					{
						if (ex is GaiaException)
						{
							XmlElement result = doc.CreateElement(Resources.STR_XML_RESULT);
							result.SetAttribute(Resources.STR_XML_EXCEPTION, ((GaiaException)ex).GetErrorMsg());
							result.InnerText = Resources.STR_XML_FAILED;
							Result.AppendChild(result);
						}
						// リモート管理機能拡張3.x版 Loginユーザが取得できない場合はアクセス制限情報を削除する
						DeleteRestrictionAllFromDB(null);
						// Unlike the earlier sections, a failed login read also deletes the stored
						// access-control data before returning.
						return Result;
					}
					if (accessRestrictionList == null)
					{
						// リモート管理機能拡張3.x版 Loginユーザが存在しない場合はアクセス制限情報を削除する
						DeleteRestrictionAllFromDB(null);
						return Result;
					}
					// The other-login-names account is skipped, so it is never saved as a login.
					foreach (AccessRestriction ar in accessRestrictionList)
					{
						//登録されていないユーザは追加しない
						if (ar.Attributes[Resources.STR_XML_ID] == Resources.STR_XML_OTHERLOGINNAMES) continue;

						ar.Attributes.Add(Resources.STR_XML_PROCESS, Resources.STR_XML_NOP);
						AccessRestrictionList.Add((AccessRestriction)ar.Clone());
					}
					SaveUser(Resources.STR_XML_LOGIN, Resources.STR_XML_LOGINS, null, null, null, false);
				}
				// ErrorCode is checked even when the feature check skipped the read.
				if (ErrorCode != string.Empty)
				{
					return Result;
				}
			}

			//アプリケーション
			if (Spec == null || Spec.GetElementsByTagName(Resources.STR_XML_APPLICATIONS).Count > 0)
			{
				// リモート管理機能拡張バージョンのチェック
                if (IsJaVersionbitEnable((int)eJaFeatures.CapmExtension) == true)
				{
					//Applicationアカウントの取得
					List<AccessRestriction> accessRestrictionList;
					try
					{
						// Applications, documents and hosts follow the same pattern as logins,
						// including the delete on failure or null, but they check only the
						// CapmExtension bit, not OpenApiMode.
						accessRestrictionList = GetCapmApplicationManager().AcquireList();
					}
					catch (Exception ex)
					{
						if (ex is GaiaException)
						{
							XmlElement result = doc.CreateElement(Resources.STR_XML_RESULT);
							result.SetAttribute(Resources.STR_XML_EXCEPTION, ((GaiaException)ex).GetErrorMsg());
							result.InnerText = Resources.STR_XML_FAILED;
							Result.AppendChild(result);
						}
						// 取得できない場合はアクセス制限情報を削除する
						DeleteRestrictionAllFromDB(null);
						return Result;
					}
					if (accessRestrictionList == null)
					{
						// 存在しない場合はアクセス制限情報を削除する
						DeleteRestrictionAllFromDB(null);
						return Result;
					}
					foreach (AccessRestriction ar in accessRestrictionList)
					{
						ar.Attributes.Add(Resources.STR_XML_PROCESS, Resources.STR_XML_NOP);
						AccessRestrictionList.Add((AccessRestriction)ar.Clone());
					}
					SaveUser(Resources.STR_XML_APPLICATION, Resources.STR_XML_APPLICATIONS, null, null, null, false);
				}
				if (ErrorCode != string.Empty)
				{
					return Result;
				}
			}

			//ドキュメント
			if (Spec == null || Spec.GetElementsByTagName(Resources.STR_XML_DOCUMENTS).Count > 0)
			{
				// リモート管理機能拡張バージョンのチェック
                if (IsJaVersionbitEnable((int)eJaFeatures.CapmExtension) == true)
				{
					//Documentの取得
					List<AccessRestriction> accessRestrictionList;
					try
					{
						accessRestrictionList = GetCapmDocumentManager().AcquireList();
					}
					catch (Exception ex)
					{
						if (ex is GaiaException)
						{
							XmlElement result = doc.CreateElement(Resources.STR_XML_RESULT);
							result.SetAttribute(Resources.STR_XML_EXCEPTION, ((GaiaException)ex).GetErrorMsg());
							result.InnerText = Resources.STR_XML_FAILED;
							Result.AppendChild(result);
						}
						// 取得できない場合はアクセス制限情報を削除する
						DeleteRestrictionAllFromDB(null);
						return Result;
					}
					if (accessRestrictionList == null)
					{
						// 存在しない場合はアクセス制限情報を削除する
						DeleteRestrictionAllFromDB(null);
						return Result;
					}
					foreach (AccessRestriction ar in accessRestrictionList)
					{
						ar.Attributes.Add(Resources.STR_XML_PROCESS, Resources.STR_XML_NOP);
						AccessRestrictionList.Add((AccessRestriction)ar.Clone());
					}
					SaveUser(Resources.STR_XML_DOCUMENT, Resources.STR_XML_DOCUMENTS, null, null, null, false);
				}
				if (ErrorCode != string.Empty)
				{
					return Result;
				}
			}

			//ドキュメントホスト
			if (Spec == null || Spec.GetElementsByTagName(Resources.STR_XML_HOSTS).Count > 0)
			{
				// リモート管理機能拡張バージョンのチェック
                if (IsJaVersionbitEnable((int)eJaFeatures.CapmExtension) == true)
				{
					//Hostの取得
					List<AccessRestriction> accessRestrictionList;
					try
					{
						accessRestrictionList = GetCapmHostManager().AcquireList();
					}
					catch (Exception ex)
					{
						if (ex is GaiaException)
						{
							XmlElement result = doc.CreateElement(Resources.STR_XML_RESULT);
							result.SetAttribute(Resources.STR_XML_EXCEPTION, ((GaiaException)ex).GetErrorMsg());
							result.InnerText = Resources.STR_XML_FAILED;
							Result.AppendChild(result);
						}
						// 取得できない場合はアクセス制限情報を削除する
						DeleteRestrictionAllFromDB(null);
						return Result;
					}
					if (accessRestrictionList == null)
					{
						// 存在しない場合はアクセス制限情報を削除する
						DeleteRestrictionAllFromDB(null);
						return Result;
					}
					foreach (AccessRestriction ar in accessRestrictionList)
					{
						ar.Attributes.Add(Resources.STR_XML_PROCESS, Resources.STR_XML_NOP);
						AccessRestrictionList.Add((AccessRestriction)ar.Clone());
					}
					SaveUser(Resources.STR_XML_HOST, Resources.STR_XML_HOSTS, null, null, null, false);
				}
				if (ErrorCode != string.Empty)
				{
					return Result;
				}
			}

			//ネーム/認証アカウントPINコード
			if (Spec == null || Spec.GetElementsByTagName(Resources.STR_XML_NAMEPINS).Count > 0)
			{
				// Name/PIN accounts need panel user auth and a mode that is neither standard nor
				// empty, which covers more modes than the name/password section below, which needs
				// the non-support mode.
				if (IsJaVersionbitEnable((int)eJaFeatures.PanelUserAuth) == true && OpenApiMode != Resources.STR_XML_STANDARD && OpenApiMode != string.Empty)
				{
					List<AccessRestriction> accessRestrictionList;
					try
					{
						accessRestrictionList = AcquireNamePin();
					}
					catch (Exception ex)
					{
						if (ex is GaiaException)
						{
							XmlElement result = doc.CreateElement(Resources.STR_XML_RESULT);
							result.SetAttribute(Resources.STR_XML_EXCEPTION, ((GaiaException)ex).GetErrorMsg());
							result.InnerText = Resources.STR_XML_FAILED;
							Result.AppendChild(result);
						}
						DeleteRestrictionAllFromDB(null);
						return Result;
					}
					// A null list is accepted here without wiping or saving. This differs from the
					// login section, which wipes on null.
					if (accessRestrictionList != null)
					{
						foreach (AccessRestriction ar in accessRestrictionList)
						{
							ar.Attributes.Add(Resources.STR_XML_PROCESS, Resources.STR_XML_NOP);
							AccessRestrictionList.Add((AccessRestriction)ar.Clone());
						}
						SaveUser(Resources.STR_XML_NAMEPIN, Resources.STR_XML_NAMEPINS, null, null, null, false);
					}
				}
				if (ErrorCode != string.Empty)
				{
					return Result;
				}
			}

			//ネーム/パスワード
			if (Spec == null || Spec.GetElementsByTagName(Resources.STR_XML_NAMEPASSWORDS).Count > 0)
			{
				if (IsJaVersionbitEnable((int)eJaFeatures.PanelUserAuth) == true && OpenApiMode == Resources.STR_XML_NONSUPPORT)
				{
					List<AccessRestriction> accessRestrictionList;
					try
					{
						accessRestrictionList =AcquireNamePassword();
					}
					catch (Exception ex)
					{
						if (ex is GaiaException)
						{
							XmlElement result = doc.CreateElement(Resources.STR_XML_RESULT);
							result.SetAttribute(Resources.STR_XML_EXCEPTION, ((GaiaException)ex).GetErrorMsg());
							result.InnerText = Resources.STR_XML_FAILED;
							Result.AppendChild(result);
						}
						DeleteRestrictionAllFromDB(null);
						return Result;
					}
					// As with name/PIN, a null list here neither deletes nor saves.
					if (accessRestrictionList != null)
					{
						foreach (AccessRestriction ar in accessRestrictionList)
						{
							ar.Attributes.Add(Resources.STR_XML_PROCESS, Resources.STR_XML_NOP);
							AccessRestrictionList.Add((AccessRestriction)ar.Clone());
						}
						SaveUser(Resources.STR_XML_NAMEPASSWORD, Resources.STR_XML_NAMEPASSWORDS, null, null, null, false);
					}
				}
				if (ErrorCode != string.Empty)
				{
					return Result;
				}
			}

			// api is switched to apiSecure here. Every error exit below switches it back and
			// disconnects, and so does the normal exit before the ACL attributes.
			if (ConnectMode == (int)eConnectMode.api)
			{
				ConnectMode = (int)eConnectMode.apiSecure;
			}

			//ユーザアカウント認証モード
			if (Spec == null || Spec.GetElementsByTagName(Resources.STR_XML_DEVICEPASSWORDMODE).Count > 0)
			{
				XmlElement pwdMode = doc.CreateElement(Resources.STR_XML_DEVICEPASSWORDMODE);
				// The device password mode is always stored as one, without asking the device.
				pwdMode.InnerText = Resources.STR_XML_ONE;
				// Every value queued in WriteDBData by this method is a string, so XML settings
				// are serialized with ConvertXmlDataToString before they are queued.
				if (Thread != null)
				{
					if (!WriteDBData.ContainsKey(Resources.STR_XML_DEVICEPASSWORDMODE))
					{
						WriteDBData.Add(Resources.STR_XML_DEVICEPASSWORDMODE, DatabaseAccessor.GetInstance().ConvertXmlDataToString(pwdMode));
					}
					else
					{
						WriteDBData[Resources.STR_XML_DEVICEPASSWORDMODE] = DatabaseAccessor.GetInstance().ConvertXmlDataToString(pwdMode);
					}
				}
				else
				{
					DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture),
						Resources.STR_XML_DEVICEPASSWORDMODE, pwdMode);
				}

				if (ErrorCode != string.Empty)
				{
					return Result;
				}
			}

			//印刷可不可（自動）
			if (Spec == null || Spec.GetElementsByTagName(Resources.STR_XML_PRINTCONTROL).Count > 0)
			{
				// リモート管理機能拡張バージョンのチェック
                if (IsJaVersionbitEnable((int)eJaFeatures.CapmExtension) == true)
				{
					// bgetBulid is set when the connect or the policy read fails, and it selects
					// the error exit below.
					bool bgetBulid = false;
                    // policy starts at zero and is used only when bgetBulid stays false, that is,
                    // after a successful read.
                    PrintPolicy policy = 0;
					// An empty return from Connect is taken as success here, as it is everywhere
					// in this method.
					string ret = Connect();
					if (ret == string.Empty)
					{
						try
						{
							// A failed policy read or connect ends the sync. The stored print
							// control is left unchanged.
							policy = PrinterEx.GetPrintPolicy(GetPrinter());
						}
						catch (Exception)
						{
							//あえて捨てる
							bgetBulid = true;
						}
						// Disconnect follows the read whether or not it threw, since the catch
						// does not return.
						Disconnect();
					}
					else
					{
						bgetBulid = true;
					}

					if (bgetBulid == false)
					{
						XmlElement printControl = doc.CreateElement(Resources.STR_XML_PRINTCONTROL);
                        if (policy == PrintPolicy.optionAvailable)
						{
							printControl.InnerText = Resources.STR_ON;
						}
                        else if (policy == PrintPolicy.optionUnavailable)
						{
							printControl.InnerText = Resources.STR_OFF;
						}
                        else if (policy == PrintPolicy.optionDynamic)
						{
							//バージョン情報の該当ビットを落として保存する
							char[] stat = Javersion.ToCharArray();
							// For the dynamic policy, the characters 14 and 15 places from the
							// right end of the version string are cleared, and only when the
							// string is long enough. For example, with a 16-character string,
							// indexes 2 and 1 become '0'.
							if (Javersion.Length >= 14)
								stat[Javersion.Length - 14] = '0';
							if (Javersion.Length >= 15)
								stat[Javersion.Length - 15] = '0';
							string strHikakinversion = new string(stat);

							// The cleared version string is written under its own key, separately
							// from the print-control element written next.
							if (Thread != null)
							{
								if (!WriteDBData.ContainsKey(Resources.STR_XML_KAKINVERSION))
								{
									WriteDBData.Add(Resources.STR_XML_KAKINVERSION, strHikakinversion);
								}
								else
								{
									WriteDBData[Resources.STR_XML_KAKINVERSION] = strHikakinversion;
								}
							}
							else
							{
								DatabaseAccessor.GetInstance().SetStringData(Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture),
									Resources.STR_XML_KAKINVERSION, strHikakinversion);
							}
						}
						// For a policy value outside the three handled ones, an element with empty
						// text is still stored.
						if (Thread != null)
						{
							if (!WriteDBData.ContainsKey(Resources.STR_XML_PRINTCONTROL))
							{
								WriteDBData.Add(Resources.STR_XML_PRINTCONTROL, DatabaseAccessor.GetInstance().ConvertXmlDataToString(printControl));
							}
							else
							{
								WriteDBData[Resources.STR_XML_PRINTCONTROL] = DatabaseAccessor.GetInstance().ConvertXmlDataToString(printControl);
							}
						}
						else
						{
							DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture),
								Resources.STR_XML_PRINTCONTROL, printControl);
						}
					}
					else
					{
						//error時は終了の前にDisconnect
						if (ConnectMode == (int)eConnectMode.apiSecure)
						{
							// The error exit leaves secure mode only if ConnectMode is still
							// secure; the normal path does the same later, after the last device
							// read.
							ConnectMode = (int)eConnectMode.api;
							Disconnect();
						}
						return Result;
					}
				}

				if (ErrorCode != string.Empty)
				{
					return Result;
				}
			}

			//印刷可不可（永久）
			if (Spec == null || Spec.GetElementsByTagName(Resources.STR_XML_PRINTPOLICY).Count > 0)
			{
				//JA文字コードバージョンのチェック
                if (IsJaVersionbitEnable((int)eJaFeatures.CharsetJA) == true)
				{
					// The permanent print policy is always written as one when CharsetJA is set,
					// without asking the device.
					XmlElement printControl = doc.CreateElement(Resources.STR_XML_PRINTPOLICY);
					printControl.InnerText = Resources.STR_XML_ONE;
					if (Thread != null)
					{
						if (!WriteDBData.ContainsKey(Resources.STR_XML_PRINTPOLICY))
						{
							WriteDBData.Add(Resources.STR_XML_PRINTPOLICY, DatabaseAccessor.GetInstance().ConvertXmlDataToString(printControl));
						}
						else
						{
							WriteDBData[Resources.STR_XML_PRINTPOLICY] = DatabaseAccessor.GetInstance().ConvertXmlDataToString(printControl);
						}
					}
					else
					{
						DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture),
							Resources.STR_XML_PRINTPOLICY, printControl);
					}
				}

				if (ErrorCode != string.Empty)
				{
					return Result;
				}
			}

			//パネルアクセス制御情報
			if (Spec == null || Spec.GetElementsByTagName(Resources.STR_XML_PANELACCESSCONTROL).Count > 0)
			{
                // Panel access control is read from the device only with panel user auth in
                // non-support mode.
                if (IsJaVersionbitEnable((int)eJaFeatures.PanelUserAuth) == true && OpenApiMode == Resources.STR_XML_NONSUPPORT)
				{
					bool bgetBulid = false;
                    AuthMode mode = 0;
					string ret = Connect();
					if (ret == string.Empty)
					{
						try
						{
							// mode stays zero on failure, but bgetBulid then takes the error exit,
							// so that zero is never stored.
							mode = PrinterEx.GetDefaultAuthMode(GetPrinter());
						}
						catch (Exception)
						{
							//あえて捨てる
							bgetBulid = true;
						}
						Disconnect();
					}
					else
					{
						bgetBulid = true;
					}

					if (bgetBulid == false)
					{
						XmlElement printControl = doc.CreateElement(Resources.STR_XML_PANELACCESSCONTROL);
                        // Auth modes other than the two handled ones store an empty value.
                        if (mode == AuthMode.requireAuth)
						{
							printControl.InnerText = Resources.STR_XML_ZERO;
						}
                        else if (mode == AuthMode.x03AuthMode)
						{
							printControl.InnerText = Resources.STR_XML_ONE;
						}
						if (Thread != null)
						{
							if (!WriteDBData.ContainsKey(Resources.STR_XML_PANELACCESSCONTROL))
							{
								WriteDBData.Add(Resources.STR_XML_PANELACCESSCONTROL, DatabaseAccessor.GetInstance().ConvertXmlDataToString(printControl));
							}
							else
							{
								WriteDBData[Resources.STR_XML_PANELACCESSCONTROL] = DatabaseAccessor.GetInstance().ConvertXmlDataToString(printControl);
							}
						}
						else
						{
							DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture),
								Resources.STR_XML_PANELACCESSCONTROL, printControl);
						}
					}
					else
					{
						//error時は終了の前にDisconnect
						if (ConnectMode == (int)eConnectMode.apiSecure)
						{
							ConnectMode = (int)eConnectMode.api;
							Disconnect();
						}
						return Result;
					}
				}

				if (ErrorCode != string.Empty)
				{
					return Result;
				}
			}

			//パネル認証方式
			if (Spec == null || Spec.GetElementsByTagName(Resources.STR_XML_PANELAUTHMETHOD).Count > 0)
			{
                if (IsJaVersionbitEnable((int)eJaFeatures.PanelUserAuth) == true && OpenApiMode == Resources.STR_XML_NONSUPPORT)
				{
					bool bgetBulid = false;
                    UserAuthMode mode = 0;
					string ret = Connect();
					if (ret == string.Empty)
					{
						try
						{
							// The three handled auth modes map to 0, 1 and 2; any other mode
							// stores an empty value, as in the panel access control section.
							mode = PrinterEx.GetUserAuthMode(GetPrinter());
						}
						catch (Exception)
						{
							//あえて捨てる
							bgetBulid = true;
						}
						Disconnect();
					}
					else
					{
						bgetBulid = true;
					}

					if (bgetBulid == false)
					{
						XmlElement printControl = doc.CreateElement(Resources.STR_XML_PANELAUTHMETHOD);
                        if (mode == UserAuthMode.useLocalAdminAuth)
						{
							printControl.InnerText = Resources.STR_XML_ZERO;
						}
                        else if (mode == UserAuthMode.usePCDmAuth)
						{
							printControl.InnerText = Resources.STR_XML_ONE;
						}
                        else if (mode == UserAuthMode.useAccountAuth)
						{
							printControl.InnerText = Resources.STR_XML_TWO;
						}
						if (Thread != null)
						{
							if (!WriteDBData.ContainsKey(Resources.STR_XML_PANELAUTHMETHOD))
							{
								WriteDBData.Add(Resources.STR_XML_PANELAUTHMETHOD, DatabaseAccessor.GetInstance().ConvertXmlDataToString(printControl));
							}
							else
							{
								WriteDBData[Resources.STR_XML_PANELAUTHMETHOD] = DatabaseAccessor.GetInstance().ConvertXmlDataToString(printControl);
							}
						}
						else
						{
							DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture),
								Resources.STR_XML_PANELAUTHMETHOD, printControl);
						}
					}
					else
					{
						//error時は終了の前にDisconnect
						if (ConnectMode == (int)eConnectMode.apiSecure)
						{
							ConnectMode = (int)eConnectMode.api;
							Disconnect();
						}
						return Result;
					}
				}

				if (ErrorCode != string.Empty)
				{
					return Result;
				}
			}

			//ジョブ会計モード
			if (Spec == null || Spec.GetElementsByTagName(Resources.STR_XML_JOBACCOUNTMODE).Count > 0)
			{
				//プリンタのモードを取得する
				XmlElement jobAccountMode = doc.CreateElement(Resources.STR_XML_JOBACCOUNTMODE);

                // JA文字コードバージョンのチェック
                if (IsJaVersionbitEnable((int)eJaFeatures.CharsetJA) == false && ErrorCode == string.Empty && Javersion != null && Javersion.Length != 0)
				{
					// Devices without the CharsetJA bit but with a known version always get mode
					// 4, and the device is not queried.
					jobAccountMode.InnerText = Resources.STR_XML_FOUR;
				}
				else if (ErrorCode == string.Empty)
				{
					// The device is asked for the job account mode only when ErrorCode is empty
					// and either CharsetJA is set or the version string is null or empty.
					string ret = Connect();
					if (ret == string.Empty)
					{
						try
						{
							// サーバＩＤを取得する
							string serverId = null;

							try
							{

							    // A failure to read the server ID is treated the same as having no
							    // server ID, which stores nothing.
							    serverId = SettingFactory.GetInstance().GetComponent().GetSystemSetting(Resources.STR_SERVERID);
							}
							catch (Exception)
							{
								serverId = null;
							}

							// サーバＩＤが登録されている場合は次へ
							if (serverId != null && serverId != string.Empty)
							{
								// プリンタのサーバＩＤを取得する
								string kakinServerId = PrinterEx.GetKakinServerId(GetPrinter());

								// A null or empty device server ID gives empty text, so the stored
								// mode is kept.
								if (kakinServerId != null && kakinServerId != string.Empty)
								{
									// Decision order: device ID zero gives 0, a mismatch gives 3,
									// then ExternalUserAuth, CloudJobAccount and CharsetJA are
									// checked in that order. Moving the feature checks ahead of
									// the ID checks would change the result for devices that
									// belong to another server.
									if (kakinServerId == Resources.STR_XML_ZERO)
									{
										jobAccountMode.InnerText = Resources.STR_XML_ZERO;
									}
									// サーバＩＤが登録されているものと違っていた場合は、非対象機器と判断する
									else if (kakinServerId != serverId)
									{
										// For example, with a stored server ID of 12 and a device
										// server ID of 34 the mode is 3, and no feature bit is
										// checked.
										jobAccountMode.InnerText = Resources.STR_XML_THREE;
									}
									else if (IsJaVersionbitEnable((int)eJaFeatures.ExternalUserAuth) == true)
									{
										jobAccountMode.InnerText = Resources.STR_XML_ONE;
									}
									else if (IsJaVersionbitEnable((int)eJaFeatures.CloudJobAccount) == true)
									{
										// For cloud job accounting, logs-only mode 0 gives 2. Mode
										// 1 defers to the logs mode, where 0 gives 1 and 1 gives
										// 0. Any other value leaves the text empty.
										int mode = (int)PrinterEx.GetAcquireLogsOnlyMode(GetPrinter());
										if (mode == 0)
										{
											jobAccountMode.InnerText = Resources.STR_XML_TWO;
										}
										else if (mode == 1)
										{
											int modeType = (int)PrinterEx.GetAcquireLogsMode(GetPrinter());
											if (modeType == 0)
											{
												jobAccountMode.InnerText = Resources.STR_XML_ONE;
											}
											else if (modeType == 1)
											{
											    jobAccountMode.InnerText = Resources.STR_XML_ZERO;
											}
											else
											{
												jobAccountMode.InnerText = string.Empty;
											}
										}
										else
										{
											jobAccountMode.InnerText = string.Empty;
										}
									}
									// ジョブ会計機能拡張が入ったモジュールだった場合
                                    else if (IsJaVersionbitEnable((int)eJaFeatures.CharsetJA) == true)
									{
										// For example, logs mode 1 gives 0 directly, while logs
										// mode 0 gives 1 or 2 depending on the stored access
										// control mode.
										int mode = (int)PrinterEx.GetAcquireLogsMode(GetPrinter());
										if (mode == 0)
										{
											// In CharsetJA mode 0, the stored access control mode
											// picks the value: one gives 2, and anything else,
											// including a missing value, gives 1.
											XmlElement accessControlMode = DatabaseAccessor.GetInstance().GetXmlData(Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture),
												Resources.STR_XML_ACCESSCONTROLMODE);
											if (accessControlMode == null || accessControlMode.InnerText != Resources.STR_XML_ONE)
											{
												jobAccountMode.InnerText = Resources.STR_XML_ONE;
											}
											else
											{
												jobAccountMode.InnerText = Resources.STR_XML_TWO;
											}
										}
										else if (mode == 1)
										{
											jobAccountMode.InnerText = Resources.STR_XML_ZERO;
										}
										else
										{
											jobAccountMode.InnerText = string.Empty;
										}
									}
									else
									{
										jobAccountMode.InnerText = string.Empty;
									}
								}
								else
								{
									// 取得に失敗した場合、他の機種で使用している値として空文字を登録
									jobAccountMode.InnerText = string.Empty;
								}
							}
							else
							{
								// 取得に失敗した場合、他の機種で使用している値として空文字を登録
								jobAccountMode.InnerText = string.Empty;
							}
						}
						catch (Exception)
						{
							// Any exception from the device reads in this block leaves the text
							// empty, so nothing is written and the stored mode is kept.
							jobAccountMode.InnerText = string.Empty;
						}
						// Disconnect runs after both the success path and the caught-failure path
						// of the try above.
						Disconnect();
					}
					else
					{
						// A failed connect also gives empty text and keeps the stored mode. Unlike
						// the print-control section, it does not end the sync or leave secure
						// mode.
						jobAccountMode.InnerText = string.Empty;
					}
				}
				else
				{
					// A non-empty ErrorCode ends the sync here before any connect is tried.
					return Result;
				}

				// An empty result means the value could not be determined, and the previously
				// stored mode is kept.
				if (jobAccountMode.InnerText != string.Empty)
				{
					if (Thread != null)
					{
						if (!WriteDBData.ContainsKey(Resources.STR_XML_JOBACCOUNTMODE))
						{
							WriteDBData.Add(Resources.STR_XML_JOBACCOUNTMODE, DatabaseAccessor.GetInstance().ConvertXmlDataToString(jobAccountMode));
						}
						else
						{
							WriteDBData[Resources.STR_XML_JOBACCOUNTMODE] = DatabaseAccessor.GetInstance().ConvertXmlDataToString(jobAccountMode);
						}
					}
					else
					{
						DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture),
							Resources.STR_XML_JOBACCOUNTMODE, jobAccountMode);
					}
				}
			}

			//アクセスコントロールモード
			if (Spec == null || Spec.GetElementsByTagName(Resources.STR_XML_ACCESSCONTROLMODE).Count > 0)
			{
				// JA文字コードバージョンのチェック
                if (IsJaVersionbitEnable((int)eJaFeatures.CharsetJA) == true)
				{
					//プリンタのモードを取得する
					XmlElement accessControlMode = doc.CreateElement(Resources.STR_XML_ACCESSCONTROLMODE);
					// The job account section above reads the stored access control mode before
					// this write, so the value written here affects that section only on a later
					// run.
					accessControlMode.InnerText = Resources.STR_XML_ONE;
					if (Thread != null)
					{
						if (!WriteDBData.ContainsKey(Resources.STR_XML_ACCESSCONTROLMODE))
						{
							WriteDBData.Add(Resources.STR_XML_ACCESSCONTROLMODE, DatabaseAccessor.GetInstance().ConvertXmlDataToString(accessControlMode));
						}
						else
						{
							WriteDBData[Resources.STR_XML_ACCESSCONTROLMODE] = DatabaseAccessor.GetInstance().ConvertXmlDataToString(accessControlMode);
						}
					}
					else
					{
						DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture),
							Resources.STR_XML_ACCESSCONTROLMODE, accessControlMode);
					}
				}

				if (ErrorCode != string.Empty)
				{
					return Result;
				}
			}

			//あふれたジョブの情報の保管モード
			if (Spec == null || Spec.GetElementsByTagName(Resources.STR_XML_LOGFULLMODE).Count > 0)
			{
				// JA文字コードバージョンのチェック
                if (IsJaVersionbitEnable((int)eJaFeatures.CharsetJA) == true
                    && IsJaVersionbitEnable((int)eJaFeatures.ExternalJobAccount) == false
                    && IsJaVersionbitEnable((int)eJaFeatures.VestaJobAccount) == false
                    && IsJaVersionbitEnable((int)eJaFeatures.JobAccountFunctionalExtensionNotApply) == false)
				{
					// The log-full mode is written as two only for CharsetJA devices that have
					// none of the three job-account variant bits.
					XmlElement accessControlMode = doc.CreateElement(Resources.STR_XML_LOGFULLMODE);
					accessControlMode.InnerText = Resources.STR_XML_TWO;
					if (Thread != null)
					{
						if (!WriteDBData.ContainsKey(Resources.STR_XML_LOGFULLMODE))
						{
							WriteDBData.Add(Resources.STR_XML_LOGFULLMODE, DatabaseAccessor.GetInstance().ConvertXmlDataToString(accessControlMode));
						}
						else
						{
							WriteDBData[Resources.STR_XML_LOGFULLMODE] = DatabaseAccessor.GetInstance().ConvertXmlDataToString(accessControlMode);
						}
					}
					else
					{
						DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture),
							Resources.STR_XML_LOGFULLMODE, accessControlMode);
					}
				}

				if (ErrorCode != string.Empty)
				{
					return Result;
				}
			}

			//透過印刷許可
			int supportedPin = 0;
			// supportedPin is shared by the transmit and second-auth sections. Zero means not yet
			// checked, and the second section reuses any non-zero value the first one set.
			if (Spec == null || Spec.GetElementsByTagName(Resources.STR_XML_TRANSMITCARDTABLE).Count > 0)
			{
				//OpenAPIモード取得
				if (bACApi == false)
				{
					GetOpenApiMode();
					bACApi = true;
				}

                if (OpenApiMode == Resources.STR_XML_NONSUPPORT)
				{
					XmlElement xeTransmit = doc.CreateElement(Resources.STR_XML_TRANSMITCARDTABLE);

					//新リモート認証のチェック
					if (supportedPin == 0)
					{
                        // NewRemoteAuth sets -1 without asking the device; otherwise
                        // IsSupportedCardTable decides. Values other than 1, -1 and -2 leave the
                        // stored setting unwritten.
                        if (IsJaVersionbitEnable((int)eJaFeatures.NewRemoteAuth) == true)
						{
							//新リモート認証（３系）
							supportedPin = -1;
						}
						else
						{
							supportedPin = IsSupportedCardTable();
						}
					}

					// 透過印刷
					if (supportedPin == 1 || supportedPin == -1 || supportedPin == -2)
					{
						if (supportedPin == 1)
						{
							XmlElement xeReturn = DatabaseAccessor.GetInstance().GetXmlData(Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture),
								Resources.STR_XML_TRANSMITCARDTABLE);
							// When supported, the stored ON value is kept. A missing or any other
							// stored value becomes OFF.
							if (xeReturn == null || xeReturn.InnerText != Resources.STR_ON)
							{
								xeTransmit.InnerText = Resources.STR_OFF;
							}
							else
							{
								xeTransmit.InnerText = Resources.STR_ON;
							}
						}
						else if (supportedPin == -1 || supportedPin == -2)
						{
							// -1 and -2 both store the disable value, without reading the stored
							// setting.
							xeTransmit.InnerText = Resources.STR_XML_DISABLE;
						}

						if (Thread != null)
						{
							if (!WriteDBData.ContainsKey(Resources.STR_XML_TRANSMITCARDTABLE))
							{
								WriteDBData.Add(Resources.STR_XML_TRANSMITCARDTABLE, DatabaseAccessor.GetInstance().ConvertXmlDataToString(xeTransmit));
							}
							else
							{
								WriteDBData[Resources.STR_XML_TRANSMITCARDTABLE] = DatabaseAccessor.GetInstance().ConvertXmlDataToString(xeTransmit);
							}
						}
						else
						{
							DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture),
								Resources.STR_XML_TRANSMITCARDTABLE, xeTransmit);
						}
					}
				}
                else if (OpenApiMode == string.Empty)
				{
					//error時は終了の前にDisconnect
					if (ConnectMode == (int)eConnectMode.apiSecure)
					{
						// An empty OpenApiMode leaves secure mode before returning; any other
						// non-empty mode that is not non-support skips the section without
						// writing.
						ConnectMode = (int)eConnectMode.api;
						Disconnect();
					}
					return Result;
				}
			}

			//二次認証水平展開許可
			if (Spec == null || Spec.GetElementsByTagName(Resources.STR_XML_CARDSECONDAUTHABLE).Count > 0)
			{
				//OpenAPIモード取得
				if (bACApi == false)
				{
					GetOpenApiMode();
					bACApi = true;
				}

				// 認証モジュール
                if (OpenApiMode == Resources.STR_XML_NONSUPPORT)
				{
					XmlElement xeCardSecondAuthable = doc.CreateElement(Resources.STR_XML_CARDSECONDAUTHABLE);

					//新リモート認証のチェック
					if (supportedPin == 0)
					{
						if (IsJaVersionbitEnable((int)eJaFeatures.NewRemoteAuth) == true)
						{
							//新リモート認証（３系）
							supportedPin = -1;
						}
						else
						{
							supportedPin = IsSupportedCardTable();
						}
					}

					// pin
					if (supportedPin == 1 || supportedPin == -1 || supportedPin == -2)
					{
						if (supportedPin == 1)
						{
							string ret = Connect();
							if (ret == string.Empty)
							{
								try
								{
									// A null or unexpected status stores disable. ON or OFF is
									// stored as returned, after the Java function map has been
									// saved.
									string status = PrinterEx.DinquireVelrotroICcardSecondAuthable(GetPrinter());
									if (status == null)
									{
										xeCardSecondAuthable.InnerText = Resources.STR_XML_DISABLE;
									}
                                    else if (status == Resources.STR_ON || status == Resources.STR_OFF)
									{
										//IC認証カード水平展開の取得に成功した場合はJava版番を取得のち、水平カード展開Statusを設定
										string instruction = PrinterEx.DinquireVelrotroJavaFunctionMap(GetPrinter());
										// A null or empty function map is not stored, but the
										// status is still set from the earlier read.
										if (instruction != null && instruction != string.Empty)
										{
											//Javaバージョン
											if (Thread != null)
											{
												if (!WriteDBData.ContainsKey(Resources.STR_XML_JVMVERSION))
												{
													WriteDBData.Add(Resources.STR_XML_JVMVERSION, instruction);
												}
												else
												{
													WriteDBData[Resources.STR_XML_JVMVERSION] = instruction;
												}
											}
											else
											{
												DatabaseAccessor.GetInstance().SetStringData(Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture),
													Resources.STR_XML_JVMVERSION, instruction);
											}
										}

										xeCardSecondAuthable.InnerText = status;
									}
									else
									{
										xeCardSecondAuthable.InnerText = Resources.STR_XML_DISABLE;
									}
								}
								catch
								{
									// On a read failure the connection is closed twice: once for
									// the read, and once more to leave secure mode.
									Disconnect();
									//error時は終了の前にDisconnect
									if (ConnectMode == (int)eConnectMode.apiSecure)
									{
										ConnectMode = (int)eConnectMode.api;
										Disconnect();
									}
									return Result;
								}
								// This Disconnect runs only after a successful read, because the
								// catch above returns after its own disconnects.
								Disconnect();
							}
							else
							{
								//error時は終了の前にDisconnect
								if (ConnectMode == (int)eConnectMode.apiSecure)
								{
									ConnectMode = (int)eConnectMode.api;
									Disconnect();
								}
								return Result;
							}
						}
						else if (supportedPin == -1 || supportedPin == -2)
						{
							xeCardSecondAuthable.InnerText = Resources.STR_XML_DISABLE;
						}

						if (Thread != null)
						{
							if (!WriteDBData.ContainsKey(Resources.STR_XML_CARDSECONDAUTHABLE))
							{
								WriteDBData.Add(Resources.STR_XML_CARDSECONDAUTHABLE, DatabaseAccessor.GetInstance().ConvertXmlDataToString(xeCardSecondAuthable));
							}
							else
							{
								WriteDBData[Resources.STR_XML_CARDSECONDAUTHABLE] = DatabaseAccessor.GetInstance().ConvertXmlDataToString(xeCardSecondAuthable);
							}
						}
						else
						{
							DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture),
								Resources.STR_XML_CARDSECONDAUTHABLE, xeCardSecondAuthable);
						}
					}


				}
                else if (OpenApiMode == string.Empty)
				{
					//error時は終了の前にDisconnect
					if (ConnectMode == (int)eConnectMode.apiSecure)
					{
						ConnectMode = (int)eConnectMode.api;
						Disconnect();
					}
					return Result;
				}
			}

			//ゲストユーザ
			if (Spec == null || Spec.GetElementsByTagName(Resources.STR_XML_GUESTENABLE).Count > 0)
			{
				//OpenAPIモード取得
				if (bACApi == false)
				{
					GetOpenApiMode();
					bACApi = true;
				}

                // Guest status is read for the standard and legacy modes, unlike the two card
                // sections, which need the non-support mode.
                if (OpenApiMode == Resources.STR_XML_STANDARD || OpenApiMode == Resources.STR_XML_LEGACY)
				{
					bool bgetBulid = false;
					string val = string.Empty;
					string ret = Connect();
					if (ret == string.Empty)
					{
						try
						{
							// An unrecognized or empty guest reply is treated as enabled.
							val = PrinterEx.PjlDinquire(GetPrinter(), "OKIGUESTUSERABLE");
						}
						catch (Exception)
						{
							//あえて捨てる
							bgetBulid = true;
						}
						Disconnect();
					}
					else
					{
						bgetBulid = true;
					}

					if (bgetBulid == false)
					{
						XmlElement guestEnable = doc.CreateElement(Resources.STR_XML_GUESTENABLE);
                        if (val == Resources.STR_XML_ENABLE)
						{
							guestEnable.InnerText = Resources.STR_ON;
						}
                        else if (val == Resources.STR_XML_DISABLE)
						{
							guestEnable.InnerText = Resources.STR_OFF;
						}
						else
						{
							guestEnable.InnerText = Resources.STR_ON;
						}
						if (Thread != null)
						{
							if (!WriteDBData.ContainsKey(Resources.STR_XML_GUESTENABLE))
							{
								WriteDBData.Add(Resources.STR_XML_GUESTENABLE, DatabaseAccessor.GetInstance().ConvertXmlDataToString(guestEnable));
							}
							else
							{
								WriteDBData[Resources.STR_XML_GUESTENABLE] = DatabaseAccessor.GetInstance().ConvertXmlDataToString(guestEnable);
							}
						}
						else
						{
							DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture),
								Resources.STR_XML_GUESTENABLE, guestEnable);
						}
					}
					else
					{
						//error時は終了の前にDisconnect
						if (ConnectMode == (int)eConnectMode.apiSecure)
						{
							ConnectMode = (int)eConnectMode.api;
							Disconnect();
						}
						return Result;
					}
				}
                else if (OpenApiMode == string.Empty)
				{
					//error時は終了の前にDisconnect
					if (ConnectMode == (int)eConnectMode.apiSecure)
					{
						ConnectMode = (int)eConnectMode.api;
						Disconnect();
					}
					return Result;
				}

				if (ErrorCode != string.Empty)
				{
					return Result;
				}

			}

			//プリンタデバイスパスワード
			if (Spec == null || Spec.GetElementsByTagName(Resources.STR_XML_DEVICEPASSWORD).Count > 0)
			{
				XmlElement devicePassword = doc.CreateElement(Resources.STR_XML_DEVICEPASSWORD);
				// The stored device password is always cleared.
				devicePassword.InnerText = string.Empty;
				if (Thread != null)
				{
					if (!WriteDBData.ContainsKey(Resources.STR_XML_DEVICEPASSWORD))
					{
						WriteDBData.Add(Resources.STR_XML_DEVICEPASSWORD, DatabaseAccessor.GetInstance().ConvertXmlDataToString(devicePassword));
					}
					else
					{
						WriteDBData[Resources.STR_XML_DEVICEPASSWORD] = DatabaseAccessor.GetInstance().ConvertXmlDataToString(devicePassword);
					}
				}
				else
				{
					DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture),
						Resources.STR_XML_DEVICEPASSWORD, devicePassword);
				}
			}

			//合理的な時間
			if (Spec == null || Spec.GetElementsByTagName(Resources.STR_XML_REASONABLEINTERVAL).Count > 0)
			{
				//プリンタデバイスパスワード推奨変更時間取得
				XmlElement reasonable = doc.CreateElement(Resources.STR_XML_REASONABLEINTERVAL);

				bool bgetBulid = false;
				int num = 0;

				if (IsJaVersionbitEnable((int)eJaFeatures.NewRemoteAuth) == true && ErrorCode == string.Empty)
				{
					// With the new remote auth feature the interval is fixed at 60 minutes and the
					// device is not asked.
					num = 60;
				}
				else if (ErrorCode == string.Empty)
				{
					string ret = Connect();
					if (ret == string.Empty)
					{
						try
						{
							num = PrinterEx.DinquireNum(GetPrinter());
						}
						catch (Exception)
						{
							//あえて捨てる
							bgetBulid = true;
						}
						Disconnect();
					}
					else
					{
						bgetBulid = true;
					}
				}
				else
				{
					// A non-empty ErrorCode ends the sync before this section touches the device,
					// and secure mode is not left on this exit.
					return Result;
				}

				if (bgetBulid == false)
				{
					// The interval is stored as hours and minutes. For example, 135 minutes is
					// stored as hour 2 and minute 15.
					int time = num / 60;
					int minute = num % 60;

					XmlElement hour = doc.CreateElement(Resources.STR_XML_HOUR);
					// int.ToString here uses the current culture, unlike the printer ID keys,
					// which use the invariant culture.
					hour.InnerText = time.ToString();
					reasonable.AppendChild(hour);
					XmlElement min = doc.CreateElement(Resources.STR_XML_MINUTE);
					min.InnerText = minute.ToString();
					reasonable.AppendChild(min);

					if (Thread != null)
					{
						if (!WriteDBData.ContainsKey(Resources.STR_XML_REASONABLEINTERVAL))
						{
							WriteDBData.Add(Resources.STR_XML_REASONABLEINTERVAL, DatabaseAccessor.GetInstance().ConvertXmlDataToString(reasonable));
						}
						else
						{
							WriteDBData[Resources.STR_XML_REASONABLEINTERVAL] = DatabaseAccessor.GetInstance().ConvertXmlDataToString(reasonable);
						}
					}
					else
					{
						DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture),
							Resources.STR_XML_REASONABLEINTERVAL, reasonable);
					}
				}
				else
				{
					//error時は終了の前にDisconnect
					if (ConnectMode == (int)eConnectMode.apiSecure)
					{
						ConnectMode = (int)eConnectMode.api;
						Disconnect();
					}
					return Result;
				}
			}

			//終了の前にDisconnect
			if (ConnectMode == (int)eConnectMode.apiSecure)
			{
				// Secure mode is left before the ACL reads, which open their own connections
				// through the managers.
				ConnectMode = (int)eConnectMode.api;
				Disconnect();
			}

			//ACL属性
			if (Spec == null || Spec.GetElementsByTagName(Resources.STR_XML_ACLATTRIBUTE).Count > 0)
			{
				// JA文字コードバージョンのチェック
                if (IsJaVersionbitEnable((int)eJaFeatures.CharsetJA) == true && OpenApiMode != Resources.STR_XML_STANDARD && OpenApiMode != string.Empty)
				{
					List<AclRegistration> accessRestrictionList;
					try
					{
						// Every ACL read in this section passes true to GetAclRestriction, and
						// each kind is stored under its own attribute key.
						accessRestrictionList = GetPinManager().GetAclRestriction(true);
					}
					catch (Exception ex)
					{
						if (ex is GaiaException)
						{
							XmlElement result = doc.CreateElement(Resources.STR_XML_RESULT);
							result.SetAttribute(Resources.STR_XML_EXCEPTION, ((GaiaException)ex).GetErrorMsg());
							result.InnerText = Resources.STR_XML_FAILED;
							Result.AppendChild(result);
						}
						return Result;
					}
					// An empty or null ACL list leaves the stored attribute unchanged.
					if (accessRestrictionList != null && accessRestrictionList.Count != 0)
					{
						XmlElement pinElement = doc.CreateElement(Resources.STR_XML_PINATTRIBUTE);
						// ConvertAclRegistrationToAclAttributeXml fills pinElement in place using
						// doc, and the filled element is then queued or stored.
						XmlUtility.GetInstance().ConvertAclRegistrationToAclAttributeXml(accessRestrictionList, pinElement, doc);
						//DBに保存する
						if (Thread != null)
						{
							if (!WriteDBData.ContainsKey(Resources.STR_XML_PINATTRIBUTE))
							{
								WriteDBData.Add(Resources.STR_XML_PINATTRIBUTE, DatabaseAccessor.GetInstance().ConvertXmlDataToString(pinElement));
							}
							else
							{
								WriteDBData[Resources.STR_XML_PINATTRIBUTE] = DatabaseAccessor.GetInstance().ConvertXmlDataToString(pinElement);
							}
						}
						else
						{
							DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture),
								Resources.STR_XML_PINATTRIBUTE, pinElement);
						}
					}
				}

				// ErrorCode is checked only after the PIN ACL; the four CapmExtension ACL reads
				// below run without such a check between them.
				if (ErrorCode != string.Empty)
				{
					return Result;
				}

                // Login ACLs use the same mode gate as the login section, while the application,
                // document and host ACLs below check only the CapmExtension bit.
                if (IsJaVersionbitEnable((int)eJaFeatures.CapmExtension) == true && OpenApiMode != Resources.STR_XML_STANDARD && OpenApiMode != string.Empty)
				{
					List<AclRegistration> accessRestrictionList;
					try
					{
						accessRestrictionList = GetCapmLoginManager().GetAclRestriction(true);
					}
					catch (Exception ex)
					{
						if (ex is GaiaException)
						{
							XmlElement result = doc.CreateElement(Resources.STR_XML_RESULT);
							result.SetAttribute(Resources.STR_XML_EXCEPTION, ((GaiaException)ex).GetErrorMsg());
							result.InnerText = Resources.STR_XML_FAILED;
							Result.AppendChild(result);
						}
						return Result;
					}
					if (accessRestrictionList != null && accessRestrictionList.Count != 0)
					{
						XmlElement loginElement = doc.CreateElement(Resources.STR_XML_LOGINATTRIBUTE);
						XmlUtility.GetInstance().ConvertAclRegistrationToAclAttributeXml(accessRestrictionList, loginElement, doc);
						//DBに保存する
						if (Thread != null)
						{
							if (!WriteDBData.ContainsKey(Resources.STR_XML_LOGINATTRIBUTE))
							{
								WriteDBData.Add(Resources.STR_XML_LOGINATTRIBUTE, DatabaseAccessor.GetInstance().ConvertXmlDataToString(loginElement));
							}
							else
							{
								WriteDBData[Resources.STR_XML_LOGINATTRIBUTE] = DatabaseAccessor.GetInstance().ConvertXmlDataToString(loginElement);
							}
						}
						else
						{
							DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture),
								Resources.STR_XML_LOGINATTRIBUTE, loginElement);
						}
					}
				}

				// リモート管理機能拡張バージョンのチェック
                if (IsJaVersionbitEnable((int)eJaFeatures.CapmExtension) == true)
				{
					List<AclRegistration> accessRestrictionList;
					try
					{
						// A failure in any later ACL read returns after the earlier ACL attributes
						// were already written or queued; those writes are not undone.
						accessRestrictionList = GetCapmApplicationManager().GetAclRestriction(true);
					}
					catch (Exception ex)
					{
						if (ex is GaiaException)
						{
							XmlElement result = doc.CreateElement(Resources.STR_XML_RESULT);
							result.SetAttribute(Resources.STR_XML_EXCEPTION, ((GaiaException)ex).GetErrorMsg());
							result.InnerText = Resources.STR_XML_FAILED;
							Result.AppendChild(result);
						}
						return Result;
					}
					if (accessRestrictionList != null && accessRestrictionList.Count != 0)
					{
						XmlElement loginElement = doc.CreateElement(Resources.STR_XML_APPLICATIONATTRIBUTE);
						XmlUtility.GetInstance().ConvertAclRegistrationToAclAttributeXml(accessRestrictionList, loginElement, doc);
						//DBに保存する
						if (Thread != null)
						{
							if (!WriteDBData.ContainsKey(Resources.STR_XML_APPLICATIONATTRIBUTE))
							{
								WriteDBData.Add(Resources.STR_XML_APPLICATIONATTRIBUTE, DatabaseAccessor.GetInstance().ConvertXmlDataToString(loginElement));
							}
							else
							{
								WriteDBData[Resources.STR_XML_APPLICATIONATTRIBUTE] = DatabaseAccessor.GetInstance().ConvertXmlDataToString(loginElement);
							}
						}
						else
						{
							DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture),
								Resources.STR_XML_APPLICATIONATTRIBUTE, loginElement);
						}
					}
				}

                if (IsJaVersionbitEnable((int)eJaFeatures.CapmExtension) == true)
				{
					List<AclRegistration> accessRestrictionList;
					try
					{
						accessRestrictionList = GetCapmDocumentManager().GetAclRestriction(true);
					}
					catch (Exception ex)
					{
						if (ex is GaiaException)
						{
							XmlElement result = doc.CreateElement(Resources.STR_XML_RESULT);
							result.SetAttribute(Resources.STR_XML_EXCEPTION, ((GaiaException)ex).GetErrorMsg());
							result.InnerText = Resources.STR_XML_FAILED;
							Result.AppendChild(result);
						}
						return Result;
					}
					if (accessRestrictionList != null && accessRestrictionList.Count != 0)
					{
						XmlElement loginElement = doc.CreateElement(Resources.STR_XML_DOCUMENTATTRIBUTE);
						XmlUtility.GetInstance().ConvertAclRegistrationToAclAttributeXml(accessRestrictionList, loginElement, doc);
						//DBに保存する
						if (Thread != null)
						{
							if (!WriteDBData.ContainsKey(Resources.STR_XML_DOCUMENTATTRIBUTE))
							{
								WriteDBData.Add(Resources.STR_XML_DOCUMENTATTRIBUTE, DatabaseAccessor.GetInstance().ConvertXmlDataToString(loginElement));
							}
							else
							{
								WriteDBData[Resources.STR_XML_DOCUMENTATTRIBUTE] = DatabaseAccessor.GetInstance().ConvertXmlDataToString(loginElement);
							}
						}
						else
						{
							DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture),
								Resources.STR_XML_DOCUMENTATTRIBUTE, loginElement);
						}
					}
				}

                if (IsJaVersionbitEnable((int)eJaFeatures.CapmExtension) == true)
				{
					List<AclRegistration> accessRestrictionList;
					try
					{
						accessRestrictionList = GetCapmHostManager().GetAclRestriction(true);
					}
					catch (Exception ex)
					{
						if (ex is GaiaException)
						{
							XmlElement result = doc.CreateElement(Resources.STR_XML_RESULT);
							result.SetAttribute(Resources.STR_XML_EXCEPTION, ((GaiaException)ex).GetErrorMsg());
							result.InnerText = Resources.STR_XML_FAILED;
							Result.AppendChild(result);
						}
						return Result;
					}
					if (accessRestrictionList != null && accessRestrictionList.Count != 0)
					{
						XmlElement loginElement = doc.CreateElement(Resources.STR_XML_HOSTATTRIBUTE);
						XmlUtility.GetInstance().ConvertAclRegistrationToAclAttributeXml(accessRestrictionList, loginElement, doc);
						//DBに保存する
						if (Thread != null)
						{
							if (!WriteDBData.ContainsKey(Resources.STR_XML_HOSTATTRIBUTE))
							{
								WriteDBData.Add(Resources.STR_XML_HOSTATTRIBUTE, DatabaseAccessor.GetInstance().ConvertXmlDataToString(loginElement));
							}
							else
							{
								WriteDBData[Resources.STR_XML_HOSTATTRIBUTE] = DatabaseAccessor.GetInstance().ConvertXmlDataToString(loginElement);
							}
						}
						else
						{
							DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture),
								Resources.STR_XML_HOSTATTRIBUTE, loginElement);
						}
					}
				}
			}

			//結果XMLの編集
			//将来変更時に修正しやすくするためにこうしている
			XmlElement syncResult = doc.CreateElement(Resources.STR_XML_RESULT);
			syncResult.SetAttribute(Resources.STR_XML_EXCEPTION, string.Empty);
			syncResult.InnerText = Resources.STR_XML_SUCCEEDED;
			// A clean finish of the Spec-driven path gets the same succeeded shape as the
			// comparing path.
			Result.AppendChild(syncResult);
			return Result;
			#endregion
		}
	}
}

/*
 * Pushes a server-side list of access restrictions to a printer and can switch the printer's
 * access-control mode to log-only. UpdateUserOnDevice walks AccessRestrictionList once per
 * category and operation. Each pass lets every AccessRestriction's Apply fill a fresh list, which
 * then goes to the manager for that category. OpenApiMode decides which category passes run, and
 * most manager calls swallow their exceptions so later passes still run. When the printer supports
 * access control and a restriction carries one of two exception values, DisableAccessControl
 * rewrites the stored modes, staging them in WriteDBData when Thread is set or writing them to the
 * database otherwise. GetCapmRestrictionFromSpecAndAdd builds restrictions from a spec element,
 * and CreatePermissionDisabledPrintRole builds a role that denies three print permissions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Xml;
using Ralmevex.Valronia.Biz.AccessControl.Properties;
using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.SystemMonitor;
using Ralmevex.Valronia.Biz.User;

namespace Ralmevex.Valronia.Biz.AccessControl
{
    /// <summary>
    /// ACL配布対象プリンタを管理します。
    /// </summary>
    public partial class TargetPrinter
    {
        #region ACL制御変更メソッド
        /// <summary>
        ///     アクセス制御機能への変更処理を行います。
        /// </summary>
        /// <returns>変更フラグ (true : 成功 , false : 失敗)</returns>
        public bool DisableAccessControl()
        {
            // Starts as true, so the method reports success without touching the printer when
            // access control is unsupported or the job-account mode is not the acquire value; only
            // the password registration below can turn it false.
            bool result = true;
            //アクセス制御機能が適用されているか
            if (IsTtecAccessControlSupport())
            {
                // Reads the job-account mode element stored for this printer; a null result skips
                // the whole job-account branch and goes straight to the access-control mode
                // change.
                XmlElement xeJobAccountMode = GetXmlData(Properties.Resources.STR_XML_JOBACCOUNTMODE);
                //ジョブアカウント機能がデフォルト値以外で登録されている場合 ⇒ 出力モードによる変更を行う
                if (xeJobAccountMode != null &&
                    xeJobAccountMode.InnerText == Properties.Resources.STR_XML_JOBACCOUNTMODEACQUIRE)
                {
                    //ジョブアカウント機能のオフ
                    xeJobAccountMode.InnerText = Properties.Resources.STR_XML_JOBACCOUNTMODEONLYLOG;
                    //バッチ処理の場合は、ハッシュテーブルを参照する。通常処理の場合は、直接DBを参照する。
                    if (this.Thread != null)
                    {
                        //ジョブアカウント機能
                        if (!this.WriteDBData.ContainsKey(Properties.Resources.STR_XML_JOBACCOUNTMODE))
                        {
                            // When a Thread is set, the value is only staged in WriteDBData under
                            // the element name instead of being written; the add-or-overwrite
                            // keeps one entry per key, so a second call replaces the staged value
                            // instead of failing on a duplicate Add.
                            this.WriteDBData.Add(Properties.Resources.STR_XML_JOBACCOUNTMODE,
                                                 DatabaseAccessor.GetInstance().ConvertXmlDataToString(xeJobAccountMode));
                        }
                        else
                        {
                            this.WriteDBData[Properties.Resources.STR_XML_JOBACCOUNTMODE] =
                                DatabaseAccessor.GetInstance().ConvertXmlDataToString(xeJobAccountMode);
                        }
                    }
                    else
                    {
                        // Without a Thread the element is written at once, keyed by the printer ID
                        // formatted with the invariant culture so the key text does not depend on
                        // the machine's locale.
                        DatabaseAccessor.GetInstance().SetXmlData(
                            Properties.Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture),
                            Properties.Resources.STR_XML_JOBACCOUNTMODE, xeJobAccountMode);
                    }
                    // 共通メソッドにジョブアカウントモードを返すのに利用している
                    this.JobAccountMode = xeJobAccountMode.InnerText;
                    // The password is registered as an empty string only after the mode has been
                    // changed and stored or staged; an exception here yields false but leaves
                    // those earlier changes in place, so a false result does not mean nothing was
                    // changed.
                    try
                    {
                        result = PrinterEx.RegistPassword(GetPrinter(), string.Empty);
                    }
                    catch
                    {
                        result = false;
                    }
                }

                //アクセス制御機能のオフ
                XmlDocument xdXmlDocument = new XmlDocument();
                // A new element is built instead of editing the stored one, so the access-control
                // mode becomes the log-only value whatever it was before, and this runs whether or
                // not the job-account branch ran.
                XmlElement xeNewXmlElement = xdXmlDocument.CreateElement(Properties.Resources.STR_XML_ACCESSCONTROLMODE);
                xeNewXmlElement.InnerText = Properties.Resources.STR_XML_MODEONLYLOG;

                //バッチ処理の場合は、ハッシュテーブルを参照する。通常処理の場合は、直接DBを参照する。
                if (this.Thread != null)
                {
                    //ACL変更
                    if (!this.WriteDBData.ContainsKey(Properties.Resources.STR_XML_ACCESSCONTROLMODE))
                    {
                        // Same staging rule as the job-account mode: with a Thread set, nothing
                        // reaches the database here, and whatever later flushes WriteDBData must
                        // run for this change to persist.
                        this.WriteDBData.Add(Properties.Resources.STR_XML_ACCESSCONTROLMODE,
                                             DatabaseAccessor.GetInstance().ConvertXmlDataToString(xeNewXmlElement));
                    }
                    else
                    {
                        this.WriteDBData[Properties.Resources.STR_XML_ACCESSCONTROLMODE] =
                            DatabaseAccessor.GetInstance().ConvertXmlDataToString(xeNewXmlElement);
                    }
                }
                else
                {
                    //保持情報#SXP_CMN_001へ保存する
                    DatabaseAccessor.GetInstance().SetXmlData(
                        Properties.Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture),
                        Properties.Resources.STR_XML_ACCESSCONTROLMODE, xeNewXmlElement);
                }
                //ACL変更
                this.AccessControlMode = xeNewXmlElement.InnerText;
            }
            // Reflects only the outcome of the password registration; the access-control mode
            // change itself never makes the result false.
            return result;
        }

        /// <summary>
        ///     SSO-H,OpenAPI用
        ///     サーバの情報をデバイスに反映する処理です。
        /// </summary>
        public void UpdateUserOnDevice()
        {
            //これから更新する可能性のある対象。
            //OpenApiModeを取得する。
            this.AcquiredOpenApiModeFlag = false;

            //標準SPの場合
            if (this.OpenApiMode == Properties.Resources.STR_XML_STANDARD)
            {
                //機能拡張アクセス制御(3次開発)
                List<AccessRestriction> deleteRoleList = new List<AccessRestriction>();
                // Every pass follows this shape: each restriction's Apply receives a category
                // name, an operation name and the empty list, and whatever ends up in the list is
                // handed to one manager call. The pass runs even when the list stays empty.
                foreach (AccessRestriction ar in AccessRestrictionList)
                {
                    ar.Apply(Resources.STR_XML_ROLE, Resources.STR_XML_DELETE, deleteRoleList);
                }
                // Exceptions from the manager are discarded so one failing pass does not stop the
                // rest; a new pass should keep this wrapper, or a single device error would skip
                // every later category.
                try
                {
                    GetRoleManager().DeleteList(deleteRoleList);
                }
                catch (Exception)
                {
                    //エラーの場合は、スキップ
                }

                // Role passes run delete, then add, then modify, and all three finish before any
                // user pass starts; moving passes around changes what the device already holds
                // when each later call runs.
                List<AccessRestriction> addRoleList = new List<AccessRestriction>();
                foreach (AccessRestriction ar in AccessRestrictionList)
                {
                    ar.Apply(Resources.STR_XML_ROLE, Resources.STR_XML_ADD, addRoleList);
                }
                try
                {

                    // The role manager's add and modify get null as their second argument, unlike
                    // the user manager, which is also given the full restriction list.
                    GetRoleManager().AddList(addRoleList, null);
                }
                catch (Exception)
                {
                    //エラーの場合は、スキップ
                }

                List<AccessRestriction> modifyRoleList = new List<AccessRestriction>();
                foreach (AccessRestriction ar in AccessRestrictionList)
                {
                    ar.Apply(Resources.STR_XML_ROLE, Resources.STR_XML_MODIFY, modifyRoleList);
                }
                try
                {

                    GetRoleManager().ModifyList(modifyRoleList, null);
                }
                catch (Exception)
                {
                    //エラーの場合は、スキップ
                }

                // User passes start only after every role pass has run, and they use the user
                // manager with the same delete, add, modify order.
                List<AccessRestriction> deleteUserList = new List<AccessRestriction>();
                foreach (AccessRestriction ar in AccessRestrictionList)
                {
                    ar.Apply(Resources.STR_XML_USER, Resources.STR_XML_DELETE, deleteUserList);
                }
                try
                {

                    GetUserManager().DeleteList(deleteUserList);
                }
                catch (Exception)
                {
                    //エラーの場合は、スキップ
                }

                List<AccessRestriction> addUserList = new List<AccessRestriction>();
                foreach (AccessRestriction ar in AccessRestrictionList)
                {
                    ar.Apply(Resources.STR_XML_USER, Resources.STR_XML_ADD, addUserList);
                }
                try
                {
                    // Besides the filtered adds, the user manager receives the whole
                    // AccessRestrictionList, so it can see restrictions from every category and
                    // not only the user ones.
                    GetUserManager().AddList(addUserList, AccessRestrictionList);
                }
                catch (Exception)
                {
                    //エラーの場合は、スキップ
                }

                List<AccessRestriction> modifyUserList = new List<AccessRestriction>();
                foreach (AccessRestriction ar in AccessRestrictionList)
                {
                    ar.Apply(Resources.STR_XML_USER, Resources.STR_XML_MODIFY, modifyUserList);
                }
                try
                {

                    // Modify, like add, is given the full list as well, so both calls see the same
                    // complete set of restrictions.
                    GetUserManager().ModifyList(modifyUserList, AccessRestrictionList);
                }
                catch (Exception)
                {
                    //エラーの場合は、スキップ
                }

                // Group passes follow the user passes; like the role manager, the group manager
                // gets null as the second argument to add and modify.
                List<AccessRestriction> deleteGroupList = new List<AccessRestriction>();
                foreach (AccessRestriction ar in AccessRestrictionList)
                {
                    ar.Apply(Resources.STR_XML_USERGROUP, Resources.STR_XML_DELETE, deleteGroupList);
                }
                try
                {

                    GetGroupManager().DeleteList(deleteGroupList);
                }
                catch (Exception)
                {
                    //エラーの場合は、スキップ
                }

                List<AccessRestriction> addGroupList = new List<AccessRestriction>();
                foreach (AccessRestriction ar in AccessRestrictionList)
                {
                    ar.Apply(Resources.STR_XML_USERGROUP, Resources.STR_XML_ADD, addGroupList);
                }
                try
                {
                    GetGroupManager().AddList(addGroupList, null);
                }
                catch (Exception)
                {
                    //エラーの場合は、スキップ
                }

                List<AccessRestriction> modifyGroupList = new List<AccessRestriction>();
                foreach (AccessRestriction ar in AccessRestrictionList)
                {
                    ar.Apply(Resources.STR_XML_USERGROUP, Resources.STR_XML_MODIFY, modifyGroupList);
                }
                try
                {
                    GetGroupManager().ModifyList(modifyGroupList, null);
                }
                catch (Exception)
                {
                    //エラーの場合は、スキップ
                }

                // LDAP authentication setup has only a modify pass, and it goes through the role
                // manager, not a separate manager.
                List<AccessRestriction> ldapAuthList = new List<AccessRestriction>();
                foreach (AccessRestriction ar in AccessRestrictionList)
                {
                    ar.Apply(Resources.STR_XML_LDAPAUTHSETUP, Resources.STR_XML_MODIFY, ldapAuthList);
                }
                try
                {
                    GetRoleManager().ModifyLdapAuthSetupList(ldapAuthList);
                }
                catch (Exception)
                {
                    //エラーの場合は、スキップ
                }
            }

            //OpenAPIモード非対応またはレガシーモードの場合
            if (this.OpenApiMode == Properties.Resources.STR_XML_NONSUPPORT || 
                this.OpenApiMode == Properties.Resources.STR_XML_LEGACY)
            {
                //CAPMログイン
                List<AccessRestriction> deleteCapmLoginList = new List<AccessRestriction>();
                // For the unsupported and legacy modes, deletes run for login, name-PIN,
                // name-password and PIN first, then adds in the order login, PIN, name-PIN,
                // name-password, then modifies for login and PIN only. If OpenApiMode matches none
                // of the three compared values, neither mode block runs and only the common passes
                // below are applied.
                foreach (AccessRestriction ar in AccessRestrictionList)
                {
                    ar.Apply(Resources.STR_XML_LOGIN, Resources.STR_XML_DELETE, deleteCapmLoginList);
                }
                try
                {
                    GetCapmLoginManager().DeleteList(deleteCapmLoginList);
                }
                catch (Exception)
                {
                    //エラーの場合は、スキップ
                }

                //お名前PIN
                List<AccessRestriction> deleteNamePinList = new List<AccessRestriction>();
                foreach (AccessRestriction ar in AccessRestrictionList)
                {
                    ar.Apply(Resources.STR_XML_NAMEPIN, Resources.STR_XML_DELETE, deleteNamePinList);
                }
                // Unlike the manager calls, this call is not wrapped in a try block here, so
                // anything it throws leaves UpdateUserOnDevice and skips every later pass,
                // including the exception check at the end.
                DeleteNamePinList(deleteNamePinList);

                //お名前パスワード
                List<AccessRestriction> deleteNamePasswordList = new List<AccessRestriction>();
                foreach (AccessRestriction ar in AccessRestrictionList)
                {
                    ar.Apply(Resources.STR_XML_NAMEPASSWORD, Resources.STR_XML_DELETE, deleteNamePasswordList);
                }
                // Same as the name-PIN delete: any exception escaping this call ends the method
                // before the PIN, application, document and host passes.
                DeleteNamePasswordList(deleteNamePasswordList);

                //PIN
                List<AccessRestriction> deletePinList = new List<AccessRestriction>();
                foreach (AccessRestriction ar in AccessRestrictionList)
                {
                    ar.Apply(Resources.STR_XML_PIN, Resources.STR_XML_DELETE, deletePinList);
                }
                try
                {
                    // PIN deletion runs only after the name-PIN and name-password deletions, and
                    // before any add in this block.
                    GetPinManager().DeleteList(deletePinList);
                }
                catch (Exception)
                {
                    //エラーの場合は、スキップ
                }

                //CAPMログイン
                List<AccessRestriction> addCapmLoginList = new List<AccessRestriction>();
                foreach (AccessRestriction ar in AccessRestrictionList)
                {
                    ar.Apply(Resources.STR_XML_LOGIN, Resources.STR_XML_ADD, addCapmLoginList);
                }
                try
                {
                    // The login adds start only after every delete in this block has run, so
                    // additions never precede removals of the same category here.
                    GetCapmLoginManager().AddList(addCapmLoginList);
                }
                catch (Exception)
                {
                    //エラーの場合は、スキップ
                }

                //PIN
                List<AccessRestriction> addPinList = new List<AccessRestriction>();
                foreach (AccessRestriction ar in AccessRestrictionList)
                {
                    ar.Apply(Resources.STR_XML_PIN, Resources.STR_XML_ADD, addPinList);
                }
                try
                {
                    GetPinManager().AddList(addPinList);
                }
                catch (Exception)
                {
                    //エラーの場合は、スキップ
                }

                //お名前PIN
                List<AccessRestriction> addNamePinList = new List<AccessRestriction>();
                foreach (AccessRestriction ar in AccessRestrictionList)
                {
                    ar.Apply(Resources.STR_XML_NAMEPIN, Resources.STR_XML_ADD, addNamePinList);
                }
                // Like the deletions, the name-PIN and name-password adds are not wrapped in a try
                // block and can end the method early.
                AddNamePinList(addNamePinList);

                //お名前パスワード
                List<AccessRestriction> addNamePasswordList = new List<AccessRestriction>();
                foreach (AccessRestriction ar in AccessRestrictionList)
                {
                    ar.Apply(Resources.STR_XML_NAMEPASSWORD, Resources.STR_XML_ADD, addNamePasswordList);
                }
                AddNamePasswordList(addNamePasswordList);

                //CAPMログイン
                List<AccessRestriction> modifyCapmLoginList = new List<AccessRestriction>();
                foreach (AccessRestriction ar in AccessRestrictionList)
                {
                    ar.Apply(Resources.STR_XML_LOGIN, Resources.STR_XML_MODIFY, modifyCapmLoginList);
                }
                try
                {
                    // Only login and PIN have modify passes in this block; name-PIN and
                    // name-password entries are only ever deleted or added.
                    GetCapmLoginManager().ModifyList(modifyCapmLoginList);
                }
                catch (Exception)
                {
                    //エラーの場合は、スキップ
                }

                //PIN
                List<AccessRestriction> modifyPinList = new List<AccessRestriction>();
                foreach (AccessRestriction ar in AccessRestrictionList)
                {
                    ar.Apply(Resources.STR_XML_PIN, Resources.STR_XML_MODIFY, modifyPinList);
                }
                try
                {
                    GetPinManager().ModifyList(modifyPinList);
                }
                catch (Exception)
                {
                    //エラーの場合は、スキップ
                }


            }

            //Open Api共通処理 ここから
            //アプリケーション
            List<AccessRestriction> deleteApplicationList = new List<AccessRestriction>();
            // The application, document and host passes run in every mode, after whichever mode
            // block applied, each again in delete, add, modify order.
            foreach (AccessRestriction ar in AccessRestrictionList)
            {
                ar.Apply(Resources.STR_XML_APPLICATION, Resources.STR_XML_DELETE, deleteApplicationList);
            }
            try
            {
                GetCapmApplicationManager().DeleteList(deleteApplicationList);
            }
            catch (Exception)
            {
                //エラーの場合は、スキップ
            }

            //アプリケーション
            List<AccessRestriction> addApplicationList = new List<AccessRestriction>();
            foreach (AccessRestriction ar in AccessRestrictionList)
            {
                ar.Apply(Resources.STR_XML_APPLICATION, Resources.STR_XML_ADD, addApplicationList);
            }
            try
            {
                GetCapmApplicationManager().AddList(addApplicationList);
            }
            catch (Exception)
            {
                //エラーの場合は、スキップ
            }

            //アプリケーション
            List<AccessRestriction> modifyApplicationList = new List<AccessRestriction>();
            foreach (AccessRestriction ar in AccessRestrictionList)
            {
                ar.Apply(Resources.STR_XML_APPLICATION, Resources.STR_XML_MODIFY, modifyApplicationList);
            }
            try
            {
                GetCapmApplicationManager().ModifyList(modifyApplicationList);
            }
            catch (Exception)
            {
                //エラーの場合は、スキップ
            }

            //ドキュメント
            List<AccessRestriction> deleteDocumentList = new List<AccessRestriction>();
            foreach (AccessRestriction ar in AccessRestrictionList)
            {
                ar.Apply(Resources.STR_XML_DOCUMENT, Resources.STR_XML_DELETE, deleteDocumentList);
            }
            try
            {
                // A failing document delete is skipped like the others, so the document add below
                // still runs even if stale entries remain.
                GetCapmDocumentManager().DeleteList(deleteDocumentList);
            }
            catch (Exception)
            {
                //エラーの場合は、スキップ
            }

            //ドキュメント
            List<AccessRestriction> addDocumentList = new List<AccessRestriction>();
            foreach (AccessRestriction ar in AccessRestrictionList)
            {
                ar.Apply(Resources.STR_XML_DOCUMENT, Resources.STR_XML_ADD, addDocumentList);
            }
            try
            {
                GetCapmDocumentManager().AddList(addDocumentList);
            }
            catch (Exception)
            {
                //エラーの場合は、スキップ
            }

            //ドキュメント
            List<AccessRestriction> modifyDocumentList = new List<AccessRestriction>();
            foreach (AccessRestriction ar in AccessRestrictionList)
            {
                ar.Apply(Resources.STR_XML_DOCUMENT, Resources.STR_XML_MODIFY, modifyDocumentList);
            }
            try
            {
                GetCapmDocumentManager().ModifyList(modifyDocumentList);
            }
            catch (Exception)
            {
                //エラーの場合は、スキップ
            }

            //ホスト
            List<AccessRestriction> deleteHostList = new List<AccessRestriction>();
            foreach (AccessRestriction ar in AccessRestrictionList)
            {
                ar.Apply(Resources.STR_XML_HOST, Resources.STR_XML_DELETE, deleteHostList);
            }
            try
            {
                // Host passes are the last device updates; only the exception check below follows
                // them.
                GetCapmHostManager().DeleteList(deleteHostList);
            }
            catch (Exception)
            {
                //エラーの場合は、スキップ
            }

            //ホスト
            List<AccessRestriction> addHostList = new List<AccessRestriction>();
            foreach (AccessRestriction ar in AccessRestrictionList)
            {
                ar.Apply(Resources.STR_XML_HOST, Resources.STR_XML_ADD, addHostList);
            }
            try
            {
                GetCapmHostManager().AddList(addHostList);
            }
            catch (Exception)
            {
                //エラーの場合は、スキップ
            }

            //ホスト
            List<AccessRestriction> modifyHostList = new List<AccessRestriction>();
            foreach (AccessRestriction ar in AccessRestrictionList)
            {
                ar.Apply(Resources.STR_XML_HOST, Resources.STR_XML_MODIFY, modifyHostList);
            }
            try
            {
                GetCapmHostManager().ModifyList(modifyHostList);
            }
            catch (Exception)
            {
                //エラーの場合は、スキップ
            }

            //例外情報(セカンダリ認証の利用不可)
            if (IsTtecAccessControlSupport())
            {
                //ACLの中に、すべて操作不可ユーザが存在するかどうか確認する。
                //存在する場合は、ＡＣＬ機能を使用しない。
                foreach (AccessRestriction ar in AccessRestrictionList)
                {
                    // The attribute keys are copied into a list, and a restriction with no
                    // attributes is passed over without any check.
                    List<string> lstKeys = new List<string>(ar.Attributes.Keys);
                    if (lstKeys != null && lstKeys.Count != 0)
                    {
                        bool isThisAll = false;
                        //認証可否
                        if (lstKeys.Contains(Properties.Resources.STR_XML_EXCEPTION))
                        {
                            if (ar.Attributes[Properties.Resources.STR_XML_EXCEPTION] == Properties.Resources.STR_XML_JA_SERVERAUTH ||
                                ar.Attributes[Properties.Resources.STR_XML_EXCEPTION] == Properties.Resources.STR_XML_JA_CUSTOMROLE)
                            {
                                isThisAll = true;
                            }
                        }
                        //認証可否
                        if (!isThisAll && lstKeys.Contains(Properties.Resources.STR_XML_EXCEPTION_NAMEPIN_ADD))
                        {
                            if (ar.Attributes[Properties.Resources.STR_XML_EXCEPTION_NAMEPIN_ADD] == Properties.Resources.STR_XML_JA_SERVERAUTH ||
                                ar.Attributes[Properties.Resources.STR_XML_EXCEPTION_NAMEPIN_ADD] == Properties.Resources.STR_XML_JA_CUSTOMROLE)
                            {
                                isThisAll = true;
                            }
                        }
                        //認証可否
                        if (!isThisAll && lstKeys.Contains(Properties.Resources.STR_XML_EXCEPTION_PIN_ADD))
                        {
                            if (ar.Attributes[Properties.Resources.STR_XML_EXCEPTION_PIN_ADD] == Properties.Resources.STR_XML_JA_SERVERAUTH ||
                                ar.Attributes[Properties.Resources.STR_XML_EXCEPTION_PIN_ADD] == Properties.Resources.STR_XML_JA_CUSTOMROLE)
                            {
                                isThisAll = true;
                            }
                        }
                        //認証可否
                        if (!isThisAll && lstKeys.Contains(Properties.Resources.STR_XML_EXCEPTION_PIN_DELETE))
                        {
                            if (ar.Attributes[Properties.Resources.STR_XML_EXCEPTION_PIN_DELETE] == Properties.Resources.STR_XML_JA_SERVERAUTH ||
                                ar.Attributes[Properties.Resources.STR_XML_EXCEPTION_PIN_DELETE] == Properties.Resources.STR_XML_JA_CUSTOMROLE)
                            {
                                isThisAll = true;
                            }
                        }

                        //認証可否
                        if (!isThisAll && lstKeys.Contains(Properties.Resources.STR_XML_EXCEPTION_PIN_MODIFY))
                        {
                            if (ar.Attributes[Properties.Resources.STR_XML_EXCEPTION_PIN_MODIFY] == Properties.Resources.STR_XML_JA_SERVERAUTH ||
                                ar.Attributes[Properties.Resources.STR_XML_EXCEPTION_PIN_MODIFY] == Properties.Resources.STR_XML_JA_CUSTOMROLE)
                            {
                                isThisAll = true;
                            }
                        }

                        //全権限拒否
                        if (isThisAll)
                        {
                            // The return value is ignored, and the break stops the loop at the
                            // first match, so DisableAccessControl runs at most once per call; it
                            // checks IsTtecAccessControlSupport again before changing anything.
                            DisableAccessControl();
                            break;
                        }
                    }
                }
            }

        }
        #endregion

        #region 認可役割情報なし制御変更メソッド

        /// <summary>
        /// Open API以外の共通ACLをXmlElement要素リストに追加する
        /// </summary>
        /// <param name="category">ACLカテゴリ</param>
        /// <param name="xeSpec">仕様可否情報XML</param>
        /// <param name="arSpecList">Open API以外の共通ACLを格納するリスト</param>
        public void GetCapmRestrictionFromSpecAndAdd(string category, XmlElement xeSpec,
                                                     List<AccessRestriction> arSpecList)
        {
            // GetElementsByTagName matches descendants at any depth whose name equals the
            // category, so nested elements with that name are picked up too.
            XmlNodeList xmlCategorys = xeSpec.GetElementsByTagName(category);
            if (xmlCategorys != null)
            {
                for (int i = 0; i < xmlCategorys.Count; i++)
                {
                    // A restriction is created for every matching element but is added to
                    // arSpecList only when the element has a non-empty id and at least one child
                    // node; otherwise it is dropped.
                    AccessRestriction ar = new AccessRestriction(this);
                    XmlElement xeRestriction = (XmlElement)xmlCategorys.Item(i);
                    ar.Attributes.Add(Properties.Resources.STR_XML_CATEGORY, category);
                    string strId = xeRestriction.GetAttribute(Properties.Resources.STR_XML_ID);
                    // GetAttribute yields an empty string for a missing attribute, which this
                    // check treats the same as an absent id.
                    if (strId != null && strId != string.Empty)
                    {
                        ar.Attributes.Add(Properties.Resources.STR_XML_ID, strId);
                        if (xeRestriction.ChildNodes != null && xeRestriction.ChildNodes.Count != 0)
                        {
                            List<AclRegistration> lstAr;
                            try
                            {
                                // The category picks the manager whose ACL definitions are read;
                                // any category other than login, application, document or host,
                                // whatever it is, falls through to the PIN manager.
                                if (category == Properties.Resources.STR_XML_LOGIN)
                                {
                                    lstAr = GetCapmLoginManager().GetAclRestriction(true);
                                }
                                else if (category == Properties.Resources.STR_XML_APPLICATION)
                                {
                                    lstAr = GetCapmApplicationManager().GetAclRestriction(true);
                                }
                                else if (category == Properties.Resources.STR_XML_DOCUMENT)
                                {
                                    lstAr = GetCapmDocumentManager().GetAclRestriction(true);
                                }
                                else if (category == Properties.Resources.STR_XML_HOST)
                                {
                                    lstAr = GetCapmHostManager().GetAclRestriction(true);
                                }
                                else
                                {
                                    lstAr = GetPinManager().GetAclRestriction(true);
                                }
                            }
                            catch(Exception)
                            {
                                // If reading the definitions throws, this element is skipped and
                                // no restriction is added for it; the loop still goes on to the
                                // next element.
                                continue;
                            }

                            // The element's children are converted against the definitions just
                            // read, and each resulting registration becomes one name and value
                            // pair on the restriction, next to the category and id.
                            List<AclRegistration> lstArSpec = XmlUtility.GetInstance().
                                ConvertXmlElementToAclRegistration(xeRestriction, lstAr);
                            foreach (AclRegistration recordSpec in lstArSpec)
                            {
                                ar.Attributes.Add(recordSpec.GetName(), recordSpec.GetValue());
                            }

                            // Only restrictions that got this far are appended, so a caller's list
                            // grows by at most one entry per matching element.
                            arSpecList.Add(ar);
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     全操作不可認証を除外した認可役割XMLエレメントを作成します。
        /// </summary>
        /// <param name="disabledPrintRoleName">認可役割XMLエレメント名</param>
        /// <returns>認可役割XMLエレメント</returns>
        public XmlElement CreatePermissionDisabledPrintRole(string disabledPrintRoleName)
        {
            // 認可役割定義Element生成
            XmlDocument xmlDoc = new XmlDocument();
            // Reads the printer's permission definition; when none comes back, the method returns
            // null before building anything, so callers must handle a null element.
            XmlElement xeoPermission = GetRoleManager().GetPermissionDefinition(false);
            if (xeoPermission == null)
            {
                return null;
            }
            // 認可役割roleElement生成
            XmlElement xeoRole = xmlDoc.CreateElement(Properties.Resources.STR_XML_ROLE);
            // The role id is the caller's name, used without a check, so an empty or duplicate
            // name is passed through unchanged.
            xeoRole.SetAttribute(Properties.Resources.STR_XML_ID, disabledPrintRoleName);

            // 認可役割PCPrint
            // <Permission id=".PCPrint">DenyFixed</Permission>
            XmlElement xeoRolePcPrint = xmlDoc.CreateElement(Properties.Resources.STR_XML_PERMISSION);
            // Each of the three permissions is a Permission child with the deny-fixed value, one
            // each for PC printing, scan-to-print and USB-memory printing.
            xeoRolePcPrint.SetAttribute(Properties.Resources.STR_XML_ID, ".PCPrint");
            xeoRolePcPrint.InnerText = Properties.Resources.STR_XML_DENYFIXED;
            xeoRole.AppendChild(xeoRolePcPrint);

            // 認可役割ScanToPrint
            // <Permission id=".ScanToPrint">DenyFixed</Permission>
            XmlElement xeoRoleScanToPrint = xmlDoc.CreateElement(Properties.Resources.STR_XML_PERMISSION);
            xeoRoleScanToPrint.SetAttribute(Properties.Resources.STR_XML_ID, ".ScanToPrint");
            xeoRoleScanToPrint.InnerText = Properties.Resources.STR_XML_DENYFIXED;
            xeoRole.AppendChild(xeoRoleScanToPrint);

            // 認可役割USBMemoryToPrint
            // <Permission id=".USBMemoryToPrint">DenyFixed</Permission>
            XmlElement xeoRoleUSBMemoryToPrint = xmlDoc.CreateElement(Properties.Resources.STR_XML_PERMISSION);
            xeoRoleUSBMemoryToPrint.SetAttribute(Properties.Resources.STR_XML_ID, ".USBMemoryToPrint");
            xeoRoleUSBMemoryToPrint.InnerText = Properties.Resources.STR_XML_DENYFIXED;
            xeoRole.AppendChild(xeoRoleUSBMemoryToPrint);

            // 定義されている認可役割と、プリンタがサポートしている認可役割の共通箇所のみ抜き取ったElementを生成
            XmlElement xeoExceptedNotSupportPermission = FilterSupportedPermission(xeoRole, xeoPermission);

            // Returns whatever FilterSupportedPermission produces from the built role and the
            // printer's definition, not the unfiltered role, so the three denials can come back
            // trimmed.
            return xeoExceptedNotSupportPermission;
        }
        #endregion
    }
}

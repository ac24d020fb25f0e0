/*
 * Applies, compares, reads and synchronises printer access restriction settings, and switches
 * print permissions when a user or user group reaches a usage limit. The work is spread over
 * TargetPrinter and TargetPrinterGroup objects held in two lists that outlive each call, so
 * AddPrinter and AddPrinterGroup return objects that carry state from earlier calls. The caller
 * sets Spec first for the methods that read it. Threaded methods start background workers in a
 * polling loop, wait for all of them, then build Result and write each printer's WriteDBData in
 * one batch. Limit checks compare stored limits with job account usage and pass ON or OFF to
 * ChangeUserAttribute or ChangeUserGroupAttribute.
 */
using System;
using System.Xml;
using System.Globalization;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using Ralmevex.Valronia.Biz.AccessControl.Properties;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.JobAccount;

namespace Ralmevex.Valronia.Biz.AccessControl
{
    /// <summary>
    /// アクセスレストリクションユニットクラス
    /// </summary>
    public class AccessRestrictionUnit
    {
        #region メンバ変数
        /// <summary>
        /// JAバージョンビット：標準モード
        /// </summary>
        private const int MIB_VERSION_JA_STANDARD_MODE = 25;
        /// <summary>
        /// JAバージョンビット：デバイスパスワード
        /// </summary>
        private const int MIB_VERSION_JA_DEVICEPASSWORD = 6;
        /// <summary>
        /// JAバージョンビット：制限プリントロール名
        /// </summary>
        private const int MIB_VERSION_JA_DISABLEDPRINTROLENAME = 25;
        /// <summary>
        /// 自社ベンダーID
        /// </summary>
        private const int ID_RALMEVEX_VENDERID = 4;
        /// <summary>
        /// 引数に渡された設定内容
        /// </summary>
        private XmlElement spec;
        /// <summary>
        /// 処理結果を格納するリスト
        /// </summary>
        private XmlElement result;
        /// <summary>
        /// INIファイル操作用ライブラリ
        /// </summary>
        public static uint
        WritePrivateProfileString(string lpAppName,
            string lpKeyName, string lpString,
            string lpFileName)
        {
            // kernel32 cannot be loaded on Linux: the managed stand-in does the same work.
            return Kernel32Ini.PrivateProfile.WritePrivateProfileString(lpAppName, lpKeyName, lpString, lpFileName);
        }
        /// <summary>
        /// アクセスレストリクションの設定を反映するプリンターのリスト
        /// </summary>
        private List<TargetPrinter> targetPrinters = new List<TargetPrinter>();
        /// <summary>
        /// アクセスレストリクションの設定を反映するプリンターグループのリスト
        /// </summary>
        private List<TargetPrinterGroup> targetPrinterGroups = new List<TargetPrinterGroup>();
        #endregion // メンバ変数

        #region コンストラクタ・デストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AccessRestrictionUnit()
        {
        }
        /// <summary>
        /// デストラクタ
        /// </summary>
        ~AccessRestrictionUnit()
        {
        }
        /// <summary>
        /// Dispose
        /// </summary>
        public virtual void Dispose()
        { }
        #endregion // コンストラクタ・デストラクタ

        #region Property
        /// <summary>
        /// 引数に渡された設定内容 getter setter
        /// </summary>
        public XmlElement Spec
        {
            // Most methods read Spec without a null check; only Syncronize treats null as meaning
            // all printers.
            get { return spec; }
            // The setter keeps the caller's element by reference. Later edits to that element are
            // seen by any method that reads Spec afterwards, and the group or printer elements
            // taken from it are handed to targets as they are.
            set { spec = value; }
        }
        /// <summary>
        /// 処理結果を格納するリスト getter setter
        /// </summary>
        public XmlElement Result
        {
            // Each public method that builds a response replaces Result with a new element.
            get { return result; }
            // The getter returns the same element until one of the building methods replaces it,
            // so a caller holding an older Result keeps that older tree.
            set { result = value; }
        }
        #endregion // Property

        #region SetRestriction 機能

        /// <summary>
        /// プリンター群のデフォルト値(ユーザー認証設定、ユーザーグループ認証設定）をデータべースに保持する
        /// </summary>
        /// <param name="printerGroup">プリンター群</param>
        /// <param name="printerGroupID">プリンター群ID</param>
        /// <param name="parentName">親ノード名称</param>
        /// <param name="childName">子ノード名称</param>
        public void SavePrinterGroupPinCapmUser(XmlElement printerGroup, int printerGroupID, string parentName, string childName)
        {
            // Collects every childName element at any depth under the group into one parentName
            // element and stores it under the group ID. With no matching element, nothing is
            // written and the stored value stays as it was.
            XmlNodeList nodes = printerGroup.GetElementsByTagName(childName);
            // GetElementsByTagName matches by name at any depth, so childName elements nested
            // inside other children of the group are collected too.
            if (nodes != null && nodes.Count != 0)
            {
                // A fresh XmlDocument owns the collected copies, so the stored element does not
                // depend on the document printerGroup belongs to.
                XmlDocument document = new XmlDocument();
                // Example: parentName USERS and childName USER gather every USER element of the
                // group, in document order, under one new USERS element.
                XmlElement ele = document.CreateElement(parentName);
                // Nodes are read by index from the live list, and the loop only reads
                // printerGroup, so the list does not change while it runs.
                for (int i = 0; i < nodes.Count; i++)
                {
                    XmlElement node = (XmlElement)nodes.Item(i);
                    // ImportNode copies the node into the new document, so printerGroup itself is
                    // not changed.
                    ele.AppendChild(document.ImportNode(node, true));
                }
                // The database key is the group ID written in invariant culture, so group 12 is
                // stored under "12", with parentName as the item name.
                DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERGROUPSETTING
                                            , printerGroupID.ToString(CultureInfo.InvariantCulture), parentName, ele);
            }
        }

        /// <summary>
        /// プリンター群のデフォルト値(デバイスパスワード)をデータべースに保持する
        /// </summary>
        /// <param name="printerGroup">プリンター群</param>
        /// <param name="printerGroupID">プリンター群ID</param>
        /// <param name="parentName">親ノード名称</param>
        public void SavePrinterGroupProperty(XmlElement printerGroup, int printerGroupID, string parentName)
        {
            // Here parentName names the element to store itself, not a wrapper to build as in
            // SavePrinterGroupPinCapmUser.
            XmlNodeList list = printerGroup.GetElementsByTagName(parentName);
            if (list != null && list.Count != 0)
            {
                // Only the first parentName element is stored.
                XmlElement passwordElement = (XmlElement)list.Item(0);
                // Only the device password is encrypted. Any other parentName is stored with its
                // text exactly as given.
                if (parentName == Resources.STR_XML_DEVICEPASSWORD)
                {
                    // The caller's element is changed in place: its text is replaced by the
                    // encrypted form, so passing the same element again would encrypt it twice.
                    passwordElement.InnerText = XmlUtility.GetInstance().EncryptedData(passwordElement.InnerText);
                }
                // The stored element is the caller's own node, still attached to the caller's
                // document, not an imported copy.
                DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERGROUPSETTING
                                        , printerGroupID.ToString(CultureInfo.InvariantCulture), parentName, passwordElement);
            }
        }

        /// <summary>
        /// プリンターのアクセスレストリクション設定を行う
        /// 引数のデータを元にProxySetを呼び出す。
        /// </summary>
        /// <param name="accomponent"></param>
        /// <returns>結果</returns>
        public XmlElement SetRestriction(AccessControlComponent accomponent)
        {
            // Each printer is handled once per call. Groups are read before standalone PRINTER
            // elements, so a printer that appears in a group runs with the group's spec, and a
            // later PRINTER element for the same ID is ignored.
            List<int> containPrinterIDlist = new List<int>();
            // This list keeps a group that is named twice in Spec from applying its own group
            // settings twice.
            List<int> containPrinterGroupList = new List<int>();
            //PrinterGroup
            XmlNodeList printerGroupList = Spec.GetElementsByTagName(Resources.STR_XML_PRINTERGROUP);
            if (printerGroupList != null && printerGroupList.Count != 0)
            {
                // The foreach casts each matched node to XmlElement, which holds because
                // GetElementsByTagName yields only elements.
                foreach (XmlElement printerGroup in printerGroupList)
                {
                    // The ID attribute must be a decimal integer. int.Parse is outside the try, so
                    // a missing or malformed ID ends the whole call with an exception, whereas a
                    // group that cannot be loaded is only skipped.
                    int printergroupid = int.Parse(printerGroup.GetAttribute(Resources.STR_XML_ID));
                    IPrinterGroup pg = null;
                    try
                    {
                        // The printer component is fetched from the factory again for each group.
                        Ralmevex.Valronia.Biz.Common.Printer.PrinterFactory fac = Ralmevex.Valronia.Biz.Common.Printer.PrinterFactory.GetInstance();
                        pg = fac.GetComponent().GetPrinterGroup(printergroupid);
                    }
                    catch (Exception)
                    {
                        // An unreadable group adds nothing to the result, and no entry reports the
                        // failure.
                        continue;
                    }
                    // A null group is passed over in the same way as a failed lookup, with no
                    // result entry for it.
                    if (pg != null)
                    {
                        List<Ralmevex.Valronia.Biz.Common.Printer.IPrinter> printerlist;
                        try
                        {
                            // GetPrinters is guarded separately, so a group that loads but cannot
                            // list its printers is also skipped without a result.
                            printerlist = pg.GetPrinters();
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                        // A null printer list skips both the printer threads and the group's own
                        // settings for this group.
                        if (printerlist != null)
                        {
                            #region OpenApiモード取得
                            // These four flags summarise only the printers added for the first
                            // time from this group. readyAddCalculation stays true only while
                            // every one of them is NONSUPPORT. changeStandardFlag turns false as
                            // soon as one of them is NONSUPPORT. standard turns false when a
                            // STANDARD printer lacks bit MIB_VERSION_JA_STANDARD_MODE, and
                            // nonsupport turns false when a STANDARD printer has it.
                            bool readyAddCalculation = true;
                            bool changeStandardFlag = true;
                            bool standard = true;
                            bool nonsupport = true;
                            foreach (Ralmevex.Valronia.Biz.Common.Printer.IPrinter printer in printerlist)
                            {
                                // A printer already taken by an earlier group keeps that group's
                                // spec and thread, and it does not count toward this group's four
                                // flags.
                                if (!containPrinterIDlist.Contains(printer.GetPrinterID()))
                                {
                                    // For an ID collected by an earlier call on this instance,
                                    // AddPrinter returns that earlier object, which is then given
                                    // a new spec, component and thread here.
                                    TargetPrinter targetPrinter = AddPrinter(printer.GetPrinterID());
                                    // OpenApiMode is compared as an ordinal string against the
                                    // resource values, so any other spelling counts as neither
                                    // NONSUPPORT nor STANDARD.
                                    if (targetPrinter.OpenApiMode == Resources.STR_XML_NONSUPPORT)
                                    {
                                        changeStandardFlag = false;
                                    }
                                    else 
                                    {
                                        // A mode other than NONSUPPORT and STANDARD, such as
                                        // LEGACY, changes neither standard nor nonsupport but
                                        // still clears readyAddCalculation.
                                        if (targetPrinter.OpenApiMode == Resources.STR_XML_STANDARD)
                                        {
                                            if (targetPrinter.IsJaVersionbitEnable(MIB_VERSION_JA_STANDARD_MODE))
                                            {
                                                nonsupport = false;
                                            }
                                            else
                                            {
                                                standard = false;
                                            }
                                        }
                                        readyAddCalculation = false;
                                    }
                                    #region Jobアカウントパスワードモードが0の場合、変更フラグをONにする
                                    // ApplyExistPassword is only ever set to true here, when the
                                    // device password mode equals the ZERO resource. Any other
                                    // mode leaves the flag as the target already had it.
                                    if (targetPrinter.DevicePasswordMode == Resources.STR_XML_ZERO)
                                    {
                                        targetPrinter.ApplyExistPassword = true;
                                    }
                                    #endregion // Jobアカウントパスワードモードが0の場合、変更フラグをONにする
                                    // Every printer of the group shares this same element as its
                                    // spec.
                                    targetPrinter.Spec = printerGroup;
                                    // Every printer of the group gets the same component the
                                    // method received, which SetRestrictionEx can use on its own
                                    // thread.
                                    targetPrinter.Component = accomponent;
                                    // The thread is only created here. All threads are started by
                                    // the throttled loop below, after every group and printer has
                                    // been collected.
                                    Thread thr = new Thread(new ThreadStart(targetPrinter.SetRestrictionEx));
                                    // The thread is stored on the target so that the start and
                                    // stop loops below can read its ThreadState.
                                    targetPrinter.Thread = thr;
                                    // Background threads do not keep the process alive, so a
                                    // shutdown during the wait loop does not wait for unfinished
                                    // workers.
                                    targetPrinter.Thread.IsBackground = true;
                                    // Recording the ID here stops later groups, and the PRINTER
                                    // pass below, from creating a second thread for this printer.
                                    containPrinterIDlist.Add(printer.GetPrinterID());
                                }
                            }
                            // This loop runs over every printer collected so far, including those
                            // from groups handled earlier, not just this group's. Example: a group
                            // holding A (NONSUPPORT) and B (STANDARD) leaves readyAddCalculation
                            // and changeStandardFlag both false. B, and every other collected
                            // printer not in NONSUPPORT, then loses
                            // PermittedChangeOpenApiModeFlag, while A keeps it.
                            foreach (TargetPrinter targetPrinter in TargetPrinters)
                            {
                                if (!readyAddCalculation && !changeStandardFlag && targetPrinter.OpenApiMode != Resources.STR_XML_NONSUPPORT)
                                {
                                    targetPrinter.PermittedChangeOpenApiModeFlag = false;
                                }
                                // Both flags false means the STANDARD printers of this group
                                // disagree on the version bit. Every collected printer without the
                                // bit then loses permission to change its OpenApi mode, whatever
                                // its own mode is.
                                if (!standard && !nonsupport && !targetPrinter.IsJaVersionbitEnable(MIB_VERSION_JA_STANDARD_MODE))
                                {
                                    targetPrinter.PermittedChangeOpenApiModeFlag = false;
                                }

                            }
                            #endregion // OpenApiモード取得
                            // The group's own settings are applied synchronously here, before any
                            // printer thread of this call has been started.
                            if (!containPrinterGroupList.Contains(printergroupid))
                            {
                                // AddPrinterGroup returns the group entry already held by this
                                // instance when there is one, so a group named in an earlier call
                                // reuses that object.
                                TargetPrinterGroup targetPrinterGroup = AddPrinterGroup(printergroupid);
                                targetPrinterGroup.Spec = printerGroup;
                                // The group's settings are applied on the calling thread, with the
                                // same component the printer threads receive.
                                targetPrinterGroup.SetRestriction(accomponent);
                                containPrinterGroupList.Add(printergroupid);
                            }
                        }
                    }
                }
            }

            //Printer
            XmlNodeList PrinterList = Spec.GetElementsByTagName(Resources.STR_XML_PRINTER);
            // An empty list here means Spec named only groups, and the wait loop then handles only
            // the group printers.
            if (PrinterList != null && PrinterList.Count != 0)
            {
                foreach (XmlElement Printer in PrinterList)
                {
                    // GetElementsByTagName matches PRINTER elements at any depth of Spec, not only
                    // its direct children.
                    int printerID = int.Parse(Printer.GetAttribute(Resources.STR_XML_ID));
                    // A PRINTER element whose ID was already taken from a group is skipped
                    // entirely, together with everything in its own spec.
                    if (!containPrinterIDlist.Contains(printerID))
                    {
                        // Unlike the group branch, a null from AddPrinter is handled here by
                        // skipping the element, so an unknown printer ID gets no thread and no
                        // result.
                        TargetPrinter targetPrinter = AddPrinter(printerID);
                        if (targetPrinter == null)
                        {
                            continue;
                        }
                        // The PRINTER element itself becomes the spec, so only the settings
                        // written inside it are applied to this printer.
                        targetPrinter.Spec = Printer;
                        targetPrinter.Component = accomponent;
                        // Standalone printers use the same worker entry point, SetRestrictionEx,
                        // as the group printers.
                        Thread thr = new Thread(new ThreadStart(targetPrinter.SetRestrictionEx));
                        targetPrinter.Thread = thr;
                        targetPrinter.Thread.IsBackground = true;
                        containPrinterIDlist.Add(printerID);
                    }
                }
            }
        
                // threadCount gates the Start calls. It rises by one on each Start and falls in
                // the stop check below.
                int threadCount = 0;
                bool stopped;
                do
                {
                    foreach (TargetPrinter printer in TargetPrinters)
                    {
                        #region 実行検査
                        // Unstarted is tested as a bit because ThreadState is a flags value, and a
                        // background thread reports Background together with Unstarted.
                        if ((printer.Thread.ThreadState & System.Threading.ThreadState.Unstarted) > 0)
                        {
                            // Threads start only while threadCount is below 100. Any that are
                            // still unstarted are tried again on the next pass, a second later.
                            if (threadCount < 100)
                            {
                                // Each thread is started at most once, since after Start its state
                                // no longer carries the Unstarted bit.
                                printer.Thread.Start();
                                ++threadCount;
                            }
                        }
                        #endregion // 実行検査
                    }
                    // The wait comes before the stop check, so the call always takes at least one
                    // second, even with no printers or when every thread finishes at once.
                    Thread.Sleep(1000);
                    #region 終了検査
                    // The loop ends only when every collected printer's thread reports Stopped.
                    // There is no timeout, so a thread that never ends keeps the caller waiting.
                    stopped = true;
                    // Every collected printer is checked, including those from earlier calls,
                    // whose threads are already stopped.
                    foreach (TargetPrinter printer in TargetPrinters)
                    {
                        // Stopped is tested as a bit for the same reason as Unstarted, because a
                        // finished background thread reports Background together with Stopped.
                        if ((printer.Thread.ThreadState & System.Threading.ThreadState.Stopped) == 0)
                        {
                            stopped = false;
                        }
                        else
                        {
                            --threadCount;
                        }
                    }
                    #endregion // 終了検査
                } while (!stopped);

                #region 解放
                // A new document owns the response, and each worker's result is imported into it,
                // so the workers' own documents are left untouched.
                XmlDocument document = new XmlDocument();
                Result = document.CreateElement(Resources.STR_XML_PRINTERS);
                // The settings the workers produced are written to the database in one batch from
                // this thread, only after all workers have stopped. The batch is keyed by the
                // invariant-culture printer ID.
                Dictionary<string, Dictionary<string, string>> writeDBDataSet = new Dictionary<string, Dictionary<string, string>>();

                foreach (TargetPrinter targetPrinter in TargetPrinters)
                {
                    // Printer results appear in the order in which the printers were first
                    // collected on this instance.
                    Result.AppendChild(document.ImportNode(targetPrinter.Result, true));
                    // Example: printer 7 gives the key "7", mapped to the WriteDBData dictionary
                    // of that printer.
                    if (!writeDBDataSet.ContainsKey(targetPrinter.PrinterID.ToString(CultureInfo.InvariantCulture)))
                    {
                        writeDBDataSet.Add(targetPrinter.PrinterID.ToString(CultureInfo.InvariantCulture), targetPrinter.WriteDBData);
                    }
                    else
                    {
                        writeDBDataSet[targetPrinter.PrinterID.ToString(CultureInfo.InvariantCulture)] = targetPrinter.WriteDBData;
                    }
                }
                // TargetPrinters is never cleared in this class, so the batch also includes
                // printers collected by earlier calls on this instance.
                DatabaseAccessor.GetInstance().SetStringDataSet(Resources.STR_XML_PRINTERSETTING, writeDBDataSet);

                // Group results follow all printer results in the returned element.
                foreach (TargetPrinterGroup targetPrinterGroup in TargetPrinterGroups)
                {
                    Result.AppendChild(document.ImportNode(targetPrinterGroup.Result, true));
                }
                #endregion // 解放

                // The same element is left in Result, so callers can read it through the property
                // as well.
                return Result;
        }

        /// <summary>
        /// 端末同期チェック用の擬似パラメータを作成する
        /// </summary>
        /// <param name="pid">プリンターID</param>
        /// <returns>擬似パラメータ</returns>
        public XmlElement CreateSyncronizeDefaultArgument(int pid, bool bOnlyRestriction)
        {
            #region レスポンス結果XMLを生成
            // Builds a PRINTER element whose children are empty placeholders, one per setting
            // category to synchronise. With bOnlyRestriction, only the user, group, name, ACL
            // attribute, local account, role, LDAP and permission categories are included. Logins,
            // applications, documents, hosts, print and panel settings, modes, card options, the
            // device password and the guest setting are left out.
            XmlDocument document = new XmlDocument();

            // The returned element belongs to a new document and is not attached as that
            // document's root.
            XmlElement printerElem = document.CreateElement(Resources.STR_XML_PRINTER);
            // The ID attribute is written with pid.ToString() in the current culture, while the
            // database keys elsewhere use the invariant culture.
            printerElem.SetAttribute(Resources.STR_XML_ID, pid.ToString());

            // Users and user groups are always requested, whatever bOnlyRestriction is.
            XmlElement usersElem = document.CreateElement(Resources.STR_XML_USERS);
            printerElem.AppendChild(usersElem);
            XmlElement usergroupsElem = document.CreateElement(Resources.STR_XML_USERGROUPS);
            printerElem.AppendChild(usergroupsElem);
            // Example: with bOnlyRestriction false, logins, applications, documents and hosts
            // follow the user groups, in that order.
            if (!bOnlyRestriction)
            {
                XmlElement loginsElem = document.CreateElement(Resources.STR_XML_LOGINS);
                printerElem.AppendChild(loginsElem);
                XmlElement applicationsElem = document.CreateElement(Resources.STR_XML_APPLICATIONS);
                printerElem.AppendChild(applicationsElem);
                XmlElement documentsElem = document.CreateElement(Resources.STR_XML_DOCUMENTS);
                printerElem.AppendChild(documentsElem);
                XmlElement hostsElem = document.CreateElement(Resources.STR_XML_HOSTS);
                printerElem.AppendChild(hostsElem);
            }
            // Name PINs and name passwords are part of both variants.
            XmlElement nameportsElem = document.CreateElement(Resources.STR_XML_NAMEPINS);
            printerElem.AppendChild(nameportsElem);

            XmlElement namepasswordsElem = document.CreateElement(Resources.STR_XML_NAMEPASSWORDS);
            printerElem.AppendChild(namepasswordsElem);
            XmlElement aclattributeElem = document.CreateElement(Resources.STR_XML_ACLATTRIBUTE);
            printerElem.AppendChild(aclattributeElem);
            // This block adds the print, panel, mode, card and device password categories, in that
            // order, only for the full variant.
            if (!bOnlyRestriction)
            {
                XmlElement printPolicyElem = document.CreateElement(Resources.STR_XML_PRINTPOLICY);
                printerElem.AppendChild(printPolicyElem);
                XmlElement printControlElem = document.CreateElement(Resources.STR_XML_PRINTCONTROL);
                printerElem.AppendChild(printControlElem);
                XmlElement PanelAccessControlElem = document.CreateElement(Resources.STR_XML_PANELACCESSCONTROL);
                printerElem.AppendChild(PanelAccessControlElem);
                XmlElement PanelAuthMethodElem = document.CreateElement(Resources.STR_XML_PANELAUTHMETHOD);
                printerElem.AppendChild(PanelAuthMethodElem);
                XmlElement accesscontrolmodeElem = document.CreateElement(Resources.STR_XML_ACCESSCONTROLMODE);
                printerElem.AppendChild(accesscontrolmodeElem);
                XmlElement jobaccountmodeElem = document.CreateElement(Resources.STR_XML_JOBACCOUNTMODE);
                printerElem.AppendChild(jobaccountmodeElem);
                XmlElement logfullmodeElem = document.CreateElement(Resources.STR_XML_LOGFULLMODE);
                printerElem.AppendChild(logfullmodeElem);
                XmlElement transmitcardtableElem = document.CreateElement(Resources.STR_XML_TRANSMITCARDTABLE);
                printerElem.AppendChild(transmitcardtableElem);
                XmlElement cardsecondauthableElem = document.CreateElement(Resources.STR_XML_CARDSECONDAUTHABLE);
                printerElem.AppendChild(cardsecondauthableElem);
                XmlElement deviceElem = document.CreateElement(Resources.STR_XML_DEVICEPASSWORD);
                printerElem.AppendChild(deviceElem);
                XmlElement deviceModeElem = document.CreateElement(Resources.STR_XML_DEVICEPASSWORDMODE);
                printerElem.AppendChild(deviceModeElem);
            }

            // Local users and local groups are requested in both variants.
            XmlElement localusersElem = document.CreateElement(Resources.STR_XML_LOCALUSERS);
            printerElem.AppendChild(localusersElem);
            XmlElement localgroupsElem = document.CreateElement(Resources.STR_XML_LOCALGROUPS);
            printerElem.AppendChild(localgroupsElem);

            if (!bOnlyRestriction)
            {
                XmlElement guestenableElem = document.CreateElement(Resources.STR_XML_GUESTENABLE);
                printerElem.AppendChild(guestenableElem);
            }
            // Roles, the LDAP authentication setup and the supported permissions close the element
            // in both variants.
            XmlElement rolesElem = document.CreateElement(Resources.STR_XML_ROLES);
            printerElem.AppendChild(rolesElem);
            XmlElement ldapauthsetupElem = document.CreateElement(Resources.STR_XML_LDAPAUTHSETUP);
            printerElem.AppendChild(ldapauthsetupElem);
            XmlElement supportedpermissionsElem = document.CreateElement(Resources.STR_XML_SUPPORTEDPERMISSIONS);
            printerElem.AppendChild(supportedpermissionsElem);
            #endregion // レスポンス結果XMLを生成
            // Example: with bOnlyRestriction true, the children are users, user groups, name PINs,
            // name passwords, ACL attribute, local users, local groups, roles, LDAP setup and
            // supported permissions.
            return printerElem;
        }
        #endregion // Set 機能

        #region CheckRestriction 機能
        /// <summary>
        /// プリンターのデバイスアクセスレストリクション設定を同期する
        /// (変更無し時に護送処理を行うための特殊処理)
        /// </summary>
        /// <returns>結果</returns>
        public XmlElement DevicePasswordCheck(bool bForce)
        {
            #region 各プリンターのJOBアカウントパスワードをキャッシュする
            // Pushes only the device password, and only to printers with no stored user or role
            // settings unless bForce is set. Printers skipped by the checks below still end up in
            // TargetPrinters, with no thread and no result.
            List<int> containPrinterIDlist = new List<int>();
            //PrinterGroup
            XmlNodeList printerGroupList = Spec.GetElementsByTagName(Resources.STR_XML_PRINTERGROUP);
            // A device password request can name groups, printers or both, and groups are handled
            // first.
            if (printerGroupList != null && printerGroupList.Count != 0)
            {
                foreach (XmlElement printerGroup in printerGroupList)
                {
                    // The group ID must parse as an integer, so a malformed ID ends the whole
                    // check with an exception.
                    int printergroupid = int.Parse(printerGroup.GetAttribute(Resources.STR_XML_ID));
                    IPrinterGroup pg = null;
                    try
                    {
                        Ralmevex.Valronia.Biz.Common.Printer.PrinterFactory fac = Ralmevex.Valronia.Biz.Common.Printer.PrinterFactory.GetInstance();
                        pg = fac.GetComponent().GetPrinterGroup(printergroupid);
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    if (pg != null)
                    {
                        List<Ralmevex.Valronia.Biz.Common.Printer.IPrinter> printerlist;
                        try
                        {
                            printerlist = pg.GetPrinters();
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                        if (printerlist != null)
                        {
                            #region OpenApiモード取得
                            foreach (Ralmevex.Valronia.Biz.Common.Printer.IPrinter printer in printerlist)
                            {
                                if (!containPrinterIDlist.Contains(printer.GetPrinterID()))
                                {
                                    // Two database reads are made per printer, keyed by the
                                    // printer ID in invariant culture.
                                    XmlElement userele = DatabaseAccessor.GetInstance().GetXmlData(Resources.STR_XML_PRINTERSETTING, printer.GetPrinterID().ToString(CultureInfo.InvariantCulture), Resources.STR_XML_USERS, null, null);
                                    XmlElement roleele = DatabaseAccessor.GetInstance().GetXmlData(Resources.STR_XML_PRINTERSETTING, printer.GetPrinterID().ToString(CultureInfo.InvariantCulture), Resources.STR_XML_ROLES, null, null);
                                    // Selected when forced, when neither USERS nor ROLES is
                                    // stored, or when both are stored and empty. One stored and
                                    // the other missing does not qualify: USERS empty with ROLES
                                    // absent is skipped.
                                    if (bForce || ((userele == null && roleele == null)
                                                || (userele != null && userele.ChildNodes.Count == 0 && roleele != null && roleele.ChildNodes.Count == 0)))
                                    {
                                        TargetPrinter targetPrinter = AddPrinter(printer.GetPrinterID());
                                        #region TargetPrinter.Spec作成
                                        // Skipped when the printer both has bit
                                        // MIB_VERSION_JA_DEVICEPASSWORD set and reports the vendor
                                        // ID held in the constant above.
                                        if (!targetPrinter.IsJaVersionbitEnable(MIB_VERSION_JA_DEVICEPASSWORD) || targetPrinter.GetVenderId() != ID_RALMEVEX_VENDERID)
                                        {
                                            if (Spec != null)
                                            {
                                                #region デバイスパスワード取得
                                                string devicePassword = null;
                                                // The first DEVICEPASSWORD element anywhere in Spec
                                                // is used for every printer, and it is used as
                                                // given. Only the value read back from the database
                                                // passes through DecryptedData.
                                                XmlNodeList deviceList = Spec.GetElementsByTagName(Resources.STR_XML_DEVICEPASSWORD);
                                                if (deviceList != null && deviceList.Count != 0)
                                                {
                                                    // InnerText joins all text under the element, so
                                                    // markup nested inside the password element is
                                                    // flattened into one string.
                                                    devicePassword = deviceList.Item(0).InnerText;
                                                }
                                                // An empty password in the request falls back to the
                                                // one stored for this printer.
                                                if (devicePassword == null || devicePassword == string.Empty)
                                                {
                                                    XmlElement deviceElement = DatabaseAccessor.GetInstance().GetXmlData(Resources.STR_XML_PRINTERSETTING, printer.GetPrinterID().ToString(CultureInfo.InvariantCulture), Resources.STR_XML_DEVICEPASSWORD, null, null);
                                                    if (deviceElement != null && deviceElement.InnerText != string.Empty)
                                                    {
                                                        devicePassword = XmlUtility.GetInstance().DecryptedData(deviceElement.InnerText);
                                                    }
                                                }
                                                // Without any password the printer gets no thread
                                                // and is not marked as handled, so a PRINTER element
                                                // for it is checked again below.
                                                if (devicePassword != null && devicePassword != string.Empty)
                                                {
                                                    #region デバイスアクセスレストリクション設定Spec作成
                                                    // The spec built here carries nothing but the
                                                    // printer ID and the device password.
                                                    XmlDocument document = new XmlDocument();
                                                    // A new element is built so that no other setting
                                                    // from the request reaches this printer's worker.
                                                    XmlElement printerElement = document.CreateElement(Resources.STR_XML_PRINTER);
                                                    printerElement.SetAttribute(Resources.STR_XML_ID, printer.GetPrinterID().ToString(CultureInfo.InvariantCulture));
                                                    XmlElement devicePasswordElement = document.CreateElement(Resources.STR_XML_DEVICEPASSWORD);
                                                    devicePasswordElement.InnerText = devicePassword;
                                                    printerElement.AppendChild(devicePasswordElement);
                                                    #endregion // デバイスアクセスレストリクション設定Spec作成
                                                    targetPrinter.Spec = printerElement;
                                                    // The worker runs SetRestrictionEx, the same entry
                                                    // point SetRestriction uses.
                                                    Thread thr = new Thread(new ThreadStart(targetPrinter.SetRestrictionEx));
                                                    targetPrinter.Thread = thr;
                                                    targetPrinter.Thread.IsBackground = true;
                                                    // Only printers that actually got a thread are
                                                    // recorded, so the PRINTER pass below can still pick
                                                    // up the others.
                                                    containPrinterIDlist.Add(printer.GetPrinterID());
                                                }
                                                #endregion // デバイスパスワード取得
                                            }
                                        }
                                        #endregion // TargetPrinter.Spec作成
                                    }
                                }
                            }
                            #endregion // OpenApiモード取得
                        }
                    }
                }
            }

            //Printer
            XmlNodeList PrinterList = Spec.GetElementsByTagName(Resources.STR_XML_PRINTER);
            // PRINTER elements are matched at any depth of Spec, including those nested inside
            // group elements.
            if (PrinterList != null && PrinterList.Count != 0)
            {
                foreach (XmlElement Printer in PrinterList)
                {
                    // As in the group pass, a malformed printer ID throws out of the whole check.
                    int printerID = int.Parse(Printer.GetAttribute(Resources.STR_XML_ID));
                    // An ID handled in the group pass is not checked again. One left without a
                    // password there is checked again here.
                    if (!containPrinterIDlist.Contains(printerID))
                    {
                        XmlElement userele = DatabaseAccessor.GetInstance().GetXmlData(Resources.STR_XML_PRINTERSETTING, printerID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_USERS, null, null);
                        XmlElement roleele = DatabaseAccessor.GetInstance().GetXmlData(Resources.STR_XML_PRINTERSETTING, printerID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_ROLES, null, null);
                        // The selection rule is the same as in the group pass: bForce, or no USERS
                        // and no ROLES stored, or both stored and empty.
                        if (bForce || ((userele == null && roleele == null)
                                    || (userele != null && userele.ChildNodes.Count == 0 && roleele != null && roleele.ChildNodes.Count == 0)))
                        {
                            // Here an unknown ID is skipped before any version or vendor check.
                            TargetPrinter targetPrinter = AddPrinter(printerID);
                            if (targetPrinter == null)
                            {
                                continue;
                            }
                            #region TargetPrinter.Spec作成
                            if (!targetPrinter.IsJaVersionbitEnable(MIB_VERSION_JA_DEVICEPASSWORD) || targetPrinter.GetVenderId() != ID_RALMEVEX_VENDERID)
                            {
                                if (Spec != null)
                                {
                                    #region デバイスパスワード取得
                                    string devicePassword = null;
                                    XmlNodeList deviceList = Spec.GetElementsByTagName(Resources.STR_XML_DEVICEPASSWORD);
                                    if (deviceList != null && deviceList.Count != 0)
                                    {
                                        devicePassword = deviceList.Item(0).InnerText;
                                    }
                                    if (devicePassword == null || devicePassword == string.Empty)
                                    {
                                        XmlElement deviceElement = DatabaseAccessor.GetInstance().GetXmlData(Resources.STR_XML_PRINTERSETTING, printerID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_DEVICEPASSWORD, null, null);
                                        if (deviceElement != null && deviceElement.InnerText != string.Empty)
                                        {
                                            devicePassword = XmlUtility.GetInstance().DecryptedData(deviceElement.InnerText);
                                        }
                                    }
                                    if (devicePassword != null && devicePassword != string.Empty)
                                    {
                                        #region デバイスアクセスレストリクション設定Spec作成
                                        XmlDocument document = new XmlDocument();
                                        XmlElement printerElement = document.CreateElement(Resources.STR_XML_PRINTER);
                                        printerElement.SetAttribute(Resources.STR_XML_ID, printerID.ToString(CultureInfo.InvariantCulture));
                                        XmlElement devicePasswordElement = document.CreateElement(Resources.STR_XML_DEVICEPASSWORD);
                                        devicePasswordElement.InnerText = devicePassword;
                                        printerElement.AppendChild(devicePasswordElement);
                                        #endregion // デバイスアクセスレストリクション設定Spec作成
                                        targetPrinter.Spec = printerElement;
                                        Thread thr = new Thread(new ThreadStart(targetPrinter.SetRestrictionEx));
                                        targetPrinter.Thread = thr;
                                        targetPrinter.Thread.IsBackground = true;
                                        containPrinterIDlist.Add(printerID);
                                    }
                                    #endregion // デバイスパスワード取得
                                }
                            }
                            #endregion // TargetPrinter.Spec作成
                        }
                    }
                }
            }
            #endregion // 各プリンターのJOBアカウントパスワードをキャッシュする

            #region 各プリンターのJOBアカウントパスワードをキャッシュする 変更がある場合
            #region スレッド作成
            // The same throttled start-and-wait scheme as in SetRestriction, with 100 as the start
            // limit.
            int threadCount = 0;
            bool stopped;
            do
            {
                foreach (TargetPrinter printer in TargetPrinters)
                {
                    #region 実行検査
                    // Printers added without a password have no thread and are left out of both
                    // the start and the stop checks.
                    if (printer.Thread != null)
                    {
                        if ((printer.Thread.ThreadState & System.Threading.ThreadState.Unstarted) > 0)
                        {
                            if (threadCount < 100)
                            {
                                printer.Thread.Start();
                                ++threadCount;
                            }
                        }
                    }
                    #endregion // 実行検査
                }
                // The one-second wait applies here too, so the call takes at least one second even
                // when nothing was selected.
                Thread.Sleep(1000);
                #region 終了検査
                stopped = true;
                foreach (TargetPrinter printer in TargetPrinters)
                {
                    if (printer.Thread != null)
                    {
                        if ((printer.Thread.ThreadState & System.Threading.ThreadState.Stopped) == 0)
                        {
                            stopped = false;
                        }
                        else
                        {
                            --threadCount;
                        }
                    }
                }
                #endregion // 終了検査
            } while (!stopped);
            #endregion // スレッド作成

            #region 解放
            // The response is built from every collected target that has a Result, which can
            // include targets from earlier calls on this instance.
            XmlDocument resultDocument = new XmlDocument();
            Result = resultDocument.CreateElement(Resources.STR_XML_PRINTERS);
            Dictionary<string, Dictionary<string, string>> writeDBDataSet = new Dictionary<string, Dictionary<string, string>>();

            foreach (TargetPrinter targetPrinter in TargetPrinters)
            {
                // Entries with no Result are the ones that never ran. They are left out of the
                // response and of the database batch.
                if (targetPrinter.Result != null)
                {
                    Result.AppendChild(resultDocument.ImportNode(targetPrinter.Result, true));
                    if (!writeDBDataSet.ContainsKey(targetPrinter.PrinterID.ToString(CultureInfo.InvariantCulture)))
                    {
                        writeDBDataSet.Add(targetPrinter.PrinterID.ToString(CultureInfo.InvariantCulture), targetPrinter.WriteDBData);
                    }
                    else
                    {
                        writeDBDataSet[targetPrinter.PrinterID.ToString(CultureInfo.InvariantCulture)] = targetPrinter.WriteDBData;
                    }
                }
            }
            // SetStringDataSet is called even when no printer ran and the batch is empty.
            DatabaseAccessor.GetInstance().SetStringDataSet(Resources.STR_XML_PRINTERSETTING, writeDBDataSet);
            #endregion // 解放

            // The returned element is the same one left in Result.
            return Result;
            #endregion // 各プリンターのJOBアカウントパスワードをキャッシュする 変更がある場合
        }

        /// <summary>
        /// プリンターの同期チェックを行う
        /// </summary>
        /// <returns>結果</returns>
        public XmlElement SyncronizeCheck(bool bOnlyRestriction)
        {
            #region 初回同期
            // Two kinds of printer are synchronised here. Printers with no stored users and roles
            // get a placeholder spec from CreateSyncronizeDefaultArgument and run without
            // lock-counter checking. STANDARD printers that already have stored roles run with a
            // null spec and with lock-counter checking, unless bOnlyRestriction is set.
            List<int> containPrinterIDlist = new List<int>();
            //PrinterGroup
            XmlNodeList printerGroupList = Spec.GetElementsByTagName(Resources.STR_XML_PRINTERGROUP);
            // Only the group and printer elements of Spec decide which printers are synchronised.
            if (printerGroupList != null && printerGroupList.Count != 0)
            {
                foreach (XmlElement printerGroup in printerGroupList)
                {
                    // A malformed group ID throws out of the whole check, as in the other Spec
                    // readers.
                    int printergroupid = int.Parse(printerGroup.GetAttribute(Resources.STR_XML_ID));
                    IPrinterGroup pg = null;
                    try
                    {
                        Ralmevex.Valronia.Biz.Common.Printer.PrinterFactory fac = Ralmevex.Valronia.Biz.Common.Printer.PrinterFactory.GetInstance();
                        pg = fac.GetComponent().GetPrinterGroup(printergroupid);
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    if (pg != null)
                    {
                        List<Ralmevex.Valronia.Biz.Common.Printer.IPrinter> printerlist ;
                        try
                        {
                            printerlist = pg.GetPrinters();
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                        if (printerlist != null)
                        {
                            foreach (Ralmevex.Valronia.Biz.Common.Printer.IPrinter printer in printerlist)
                            {
                                if (!containPrinterIDlist.Contains(printer.GetPrinterID()))
                                {
                                    XmlElement userele = DatabaseAccessor.GetInstance().GetXmlData(Resources.STR_XML_PRINTERSETTING, printer.GetPrinterID().ToString(CultureInfo.InvariantCulture), Resources.STR_XML_USERS, null, null);
                                    XmlElement roleele = DatabaseAccessor.GetInstance().GetXmlData(Resources.STR_XML_PRINTERSETTING, printer.GetPrinterID().ToString(CultureInfo.InvariantCulture), Resources.STR_XML_ROLES, null, null);
                                    // The selection rule matches DevicePasswordCheck, but without
                                    // a force flag.
                                    if (((userele == null && roleele == null)
                                        || (userele != null && userele.ChildNodes.Count == 0 && roleele != null && roleele.ChildNodes.Count == 0)))
                                    {
                                        // The target is added before the version and vendor check,
                                        // so a printer that fails it stays in TargetPrinters
                                        // without a thread.
                                        TargetPrinter targetPrinter = AddPrinter(printer.GetPrinterID());
                                        #region TargetPrinter.Spec作成
                                        // Printers that have bit MIB_VERSION_JA_DEVICEPASSWORD and
                                        // report the vendor ID constant are left without a thread.
                                        if (!targetPrinter.IsJaVersionbitEnable(MIB_VERSION_JA_DEVICEPASSWORD) || targetPrinter.GetVenderId() != ID_RALMEVEX_VENDERID)
                                        {
                                            // The placeholder spec names the categories to read.
                                            // With bOnlyRestriction it covers only the user and
                                            // role related ones.
                                            targetPrinter.Spec = CreateSyncronizeDefaultArgument(targetPrinter.PrinterID, bOnlyRestriction);
                                            // Lock-counter checking is turned off for first-time
                                            // synchronisation.
                                            targetPrinter.CheckLockCounter = false;
                                            // Workers here run SyncronizeEx, not SetRestrictionEx.
                                            Thread thr = new Thread(new ThreadStart(targetPrinter.SyncronizeEx));
                                            targetPrinter.Thread = thr;
                                            targetPrinter.Thread.IsBackground = true;
                                            containPrinterIDlist.Add(printer.GetPrinterID());
                                        }
                                        #endregion // TargetPrinter.Spec作成
                                    }
                                    else if (roleele != null && roleele.ChildNodes.Count != 0 && !bOnlyRestriction)
                                    {
                                        TargetPrinter targetPrinter = AddPrinter(printer.GetPrinterID());
                                        // A non-STANDARD printer that reaches this branch is added
                                        // but gets no thread and is not marked as handled.
                                        if (targetPrinter.OpenApiMode == Resources.STR_XML_STANDARD)
                                        {
                                            // The null spec is passed to SyncronizeEx as it is.
                                            targetPrinter.Spec = null;
                                            targetPrinter.CheckLockCounter = true;
                                            Thread thr = new Thread(new ThreadStart(targetPrinter.SyncronizeEx));
                                            targetPrinter.Thread = thr;
                                            targetPrinter.Thread.IsBackground = true;
                                            containPrinterIDlist.Add(printer.GetPrinterID());
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            //Printer
            XmlNodeList PrinterList = Spec.GetElementsByTagName(Resources.STR_XML_PRINTER);
            if (PrinterList != null && PrinterList.Count != 0)
            {
                foreach (XmlElement Printer in PrinterList)
                {
                    // A malformed printer ID throws out of the whole check.
                    int printerID = int.Parse(Printer.GetAttribute(Resources.STR_XML_ID));
                    if (!containPrinterIDlist.Contains(printerID))
                    {
                        XmlElement userele = DatabaseAccessor.GetInstance().GetXmlData(Resources.STR_XML_PRINTERSETTING, printerID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_USERS, null, null);
                        XmlElement roleele = DatabaseAccessor.GetInstance().GetXmlData(Resources.STR_XML_PRINTERSETTING, printerID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_ROLES, null, null);
                        if (((userele == null && roleele == null)
                            || (userele != null && userele.ChildNodes.Count == 0 && roleele != null && roleele.ChildNodes.Count == 0)))
                        {
                            // Same first-time path as the group pass. Here a null from AddPrinter
                            // skips the element.
                            TargetPrinter targetPrinter = AddPrinter(printerID);
                            if (targetPrinter == null)
                            {
                                continue;
                            }
                            #region TargetPrinter.Spec作成
                            if (!targetPrinter.IsJaVersionbitEnable(MIB_VERSION_JA_DEVICEPASSWORD) || targetPrinter.GetVenderId() != ID_RALMEVEX_VENDERID)
                            {
                                targetPrinter.Spec = CreateSyncronizeDefaultArgument(targetPrinter.PrinterID, bOnlyRestriction);
                                targetPrinter.CheckLockCounter = false;
                                Thread thr = new Thread(new ThreadStart(targetPrinter.SyncronizeEx));
                                targetPrinter.Thread = thr;
                                targetPrinter.Thread.IsBackground = true;
                                containPrinterIDlist.Add(printerID);
                            }
                            #endregion // TargetPrinter.Spec作成
                        }
                        else if (roleele != null && roleele.ChildNodes.Count != 0 && !bOnlyRestriction)
                        {
                            // Same role-based path as the group pass, with a null check on
                            // AddPrinter.
                            TargetPrinter targetPrinter = AddPrinter(printerID);
                            if (targetPrinter == null)
                            {
                                continue;
                            }
                            if (targetPrinter.OpenApiMode == Resources.STR_XML_STANDARD)
                            {
                                targetPrinter.Spec = null;
                                targetPrinter.CheckLockCounter = true;
                                Thread thr = new Thread(new ThreadStart(targetPrinter.SyncronizeEx));
                                targetPrinter.Thread = thr;
                                targetPrinter.Thread.IsBackground = true;
                                containPrinterIDlist.Add(printerID);
                            }
                        }
                    }
                }
            }
            #endregion // 初回同期

            #region スレッド生成
            // Same throttled loop as DevicePasswordCheck, skipping targets that have no thread.
            int threadCount = 0;
            bool stopped;
            do
            {
                foreach (TargetPrinter printer in TargetPrinters)
                {
                    #region 実行検査
                    // Printers skipped by the version or mode checks have no thread and are
                    // ignored here.
                    if (printer.Thread != null)
                    {
                        if ((printer.Thread.ThreadState & System.Threading.ThreadState.Unstarted) > 0)
                        {
                            if (threadCount < 100)
                            {
                                printer.Thread.Start();
                                ++threadCount;
                            }
                        }
                    }
                    #endregion // 実行検査
                }
                Thread.Sleep(1000);
                #region 終了検査
                stopped = true;
                foreach (TargetPrinter printer in TargetPrinters)
                {
                    if (printer.Thread != null)
                    {
                        if ((printer.Thread.ThreadState & System.Threading.ThreadState.Stopped) == 0)
                        {
                            stopped = false;
                        }
                        else
                        {
                            --threadCount;
                        }
                    }
                }
                #endregion // 終了検査
            } while (!stopped);
            #endregion // スレッド生成

            #region 解放
            // Only targets with a Result are included, whether they ran in this call or in an
            // earlier one on this instance.
            XmlDocument document = new XmlDocument();
            Result = document.CreateElement(Resources.STR_XML_PRINTERS);
            Dictionary<string, Dictionary<string, string>> writeDBDataSet = new Dictionary<string, Dictionary<string, string>>();

            foreach (TargetPrinter targetPrinter in TargetPrinters)
            {
                if (targetPrinter.Result != null)
                {
                    Result.AppendChild(document.ImportNode(targetPrinter.Result, true));
                    if (!writeDBDataSet.ContainsKey(targetPrinter.PrinterID.ToString(CultureInfo.InvariantCulture)))
                    {
                        writeDBDataSet.Add(targetPrinter.PrinterID.ToString(CultureInfo.InvariantCulture), targetPrinter.WriteDBData);
                    }
                    else
                    {
                        writeDBDataSet[targetPrinter.PrinterID.ToString(CultureInfo.InvariantCulture)] = targetPrinter.WriteDBData;
                    }
                }
            }

            // The batch is written even when it is empty.
            DatabaseAccessor.GetInstance().SetStringDataSet(Resources.STR_XML_PRINTERSETTING, writeDBDataSet);
            #endregion // 解放

            return Result;
        }
        /// <summary>
        /// プリンターのレストリクション設定をリセットする
        /// </summary>
        /// <returns>結果</returns>
        public XmlElement ResetRestriction(int pid)
        {
            #region 入力チェック
            // AddPrinter returns null for an ID the printer component does not know. Any exception
            // it meets is thrown on to the caller.
            TargetPrinter targetPrinter = AddPrinter(pid);
            // Null here tells the caller that the printer ID is unknown, before any database read.
            if (targetPrinter == null)
            {
                return null;
            }
            #endregion // 入力チェック

            #region 独自XMLを生成
            // This element only lists which categories to read back from the database, and which
            // ones depends on the printer's OpenApi mode. STANDARD adds local groups and users.
            // NONSUPPORT and LEGACY add PINs, logins, name PINs, name passwords, panel
            // authentication, card table transmission and card second authentication. Any other
            // mode gets only the common categories.
            XmlDocument document = new XmlDocument();
            XmlElement printerElem = document.CreateElement(Resources.STR_XML_PRINTER);
            printerElem.SetAttribute(Resources.STR_XML_ID, pid.ToString());
            // Categories are appended in a fixed order, with user groups first and then users.
            XmlElement usersElem = document.CreateElement(Resources.STR_XML_USERGROUPS);
            printerElem.AppendChild(usersElem);
            XmlElement userElem = document.CreateElement(Resources.STR_XML_USERS);
            printerElem.AppendChild(userElem);

            // Example: a STANDARD printer gets USERGROUPS, USERS, LOCALGROUPS, LOCALUSERS,
            // APPLICATIONS, DOCUMENTS, HOSTS, then ACCESSCONTROLMODE, JOBACCOUNTMODE, LOGFULLMODE,
            // PRINTCONTROL and PANELACCESSCONTROL.
            if (targetPrinter.OpenApiMode == Resources.STR_XML_STANDARD)
            {
                XmlElement localgroupsElem = document.CreateElement(Resources.STR_XML_LOCALGROUPS);
                printerElem.AppendChild(localgroupsElem);
                XmlElement localusersElem = document.CreateElement(Resources.STR_XML_LOCALUSERS);
                printerElem.AppendChild(localusersElem);
            }

            // NONSUPPORT and LEGACY are treated the same way in all three mode checks of this
            // method.
            if (targetPrinter.OpenApiMode == Resources.STR_XML_NONSUPPORT || targetPrinter.OpenApiMode == Resources.STR_XML_LEGACY)
            {
                XmlElement pinsElem = document.CreateElement(Resources.STR_XML_PINS);
                printerElem.AppendChild(pinsElem);
                XmlElement loginsElem = document.CreateElement(Resources.STR_XML_LOGINS);
                printerElem.AppendChild(loginsElem);
            }

            // Applications, documents and hosts are requested for every mode.
            XmlElement applicationsElem = document.CreateElement(Resources.STR_XML_APPLICATIONS);
            printerElem.AppendChild(applicationsElem);
            XmlElement documentsElem = document.CreateElement(Resources.STR_XML_DOCUMENTS);
            printerElem.AppendChild(documentsElem);
            XmlElement hostsElem = document.CreateElement(Resources.STR_XML_HOSTS);
            printerElem.AppendChild(hostsElem);

            if (targetPrinter.OpenApiMode == Resources.STR_XML_NONSUPPORT || targetPrinter.OpenApiMode == Resources.STR_XML_LEGACY)
            {
                XmlElement namepinsElem = document.CreateElement(Resources.STR_XML_NAMEPINS);
                printerElem.AppendChild(namepinsElem);
                XmlElement namepasswordsElem = document.CreateElement(Resources.STR_XML_NAMEPASSWORDS);
                printerElem.AppendChild(namepasswordsElem);
            }

            // The five mode and panel categories are requested for every mode.
            XmlElement accesscontrolmodeElem = document.CreateElement(Resources.STR_XML_ACCESSCONTROLMODE);
            printerElem.AppendChild(accesscontrolmodeElem);
            XmlElement jobaccountmodeElem = document.CreateElement(Resources.STR_XML_JOBACCOUNTMODE);
            printerElem.AppendChild(jobaccountmodeElem);
            XmlElement logfullmodeElem = document.CreateElement(Resources.STR_XML_LOGFULLMODE);
            printerElem.AppendChild(logfullmodeElem);
            XmlElement printControlElem = document.CreateElement(Resources.STR_XML_PRINTCONTROL);
            printerElem.AppendChild(printControlElem);
            XmlElement PanelAccessControlElem = document.CreateElement(Resources.STR_XML_PANELACCESSCONTROL);
            printerElem.AppendChild(PanelAccessControlElem);
            if (targetPrinter.OpenApiMode == Resources.STR_XML_NONSUPPORT || targetPrinter.OpenApiMode == Resources.STR_XML_LEGACY)
            {
                XmlElement PanelAuthMethodElem = document.CreateElement(Resources.STR_XML_PANELAUTHMETHOD);
                printerElem.AppendChild(PanelAuthMethodElem);
                XmlElement transmitcardtableElem = document.CreateElement(Resources.STR_XML_TRANSMITCARDTABLE);
                printerElem.AppendChild(transmitcardtableElem);
                XmlElement cardsecondauthableElem = document.CreateElement(Resources.STR_XML_CARDSECONDAUTHABLE);
                printerElem.AppendChild(cardsecondauthableElem);
            }
            #endregion // 独自XMLを生成

            #region DBより設定値を取得
            // Nothing is pushed when no stored settings are found for the printer.
            XmlElement spec = DatabaseAccessor.GetInstance().GetRestriction(printerElem, Resources.STR_XML_PRINTERSETTING, pid.ToString());
            // The stored settings are read by the printer ID as text, using pid.ToString() in the
            // current culture.
            if (spec == null)
            {
                return null;
            }

            #endregion // DBより設定値を取得

            #region プリンターに反映
            // Applied on the calling thread, with no worker thread, and with Reregist set before
            // the spec is handed over.
            targetPrinter.Reregist = true;
            // The spec now holds the stored settings read back, not the request.
            targetPrinter.Spec = spec;
            // SetRestriction is called with a null component, and the method waits for it to
            // finish.
            targetPrinter.SetRestriction(null);

            XmlDocument document2 = new XmlDocument();
            // Result holds only this printer's outcome and replaces whatever an earlier call left.
            Result = document2.CreateElement(Resources.STR_XML_PRINTERS);
            // The printer's result is imported into the new document, so the response holds a copy
            // of it.
            Result.AppendChild(document2.ImportNode(targetPrinter.Result, true));
            #endregion // プリンターに反映

            return Result;
        }

        /// <summary>
        /// アクセスレストリクション設定を比較する
        /// </summary>
        /// <returns>結果</returns>
        public bool CompareRestriction()
        {
            // Only printer groups are compared; standalone PRINTER elements are passed over. Every
            // child of Spec must be an element, since this foreach casts each node to XmlElement.
            foreach (XmlElement element in Spec.ChildNodes)
            {
                #region PRINTER
                // Printer elements add nothing to the comparison.
                if (element.Name == Resources.STR_XML_PRINTER)
                {
                    continue;
                }
                #endregion
                #region PRINTERGROUP
                if (element.Name == Resources.STR_XML_PRINTERGROUP)
                {
                    // A malformed group ID throws out of the comparison.
                    int printergroupid = int.Parse(element.GetAttribute(Resources.STR_XML_ID));
                    IPrinterGroup pg = null;

                    #region プリンターグループが存在するかチェック
                    try
                    {
                        Ralmevex.Valronia.Biz.Common.Printer.PrinterFactory fac = Ralmevex.Valronia.Biz.Common.Printer.PrinterFactory.GetInstance();
                        // A group that cannot be loaded is skipped, and the loop goes on to the
                        // next child.
                        pg = fac.GetComponent().GetPrinterGroup(printergroupid);
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    #endregion
                    #region プリンターグループに内包されるプリンターを処理
                    if (pg != null)
                    {
                        // Exceptions from GetPrinters are not caught here, unlike the group lookup
                        // above.
                        List<Ralmevex.Valronia.Biz.Common.Printer.IPrinter> printerlist = pg.GetPrinters();
                        if (printerlist != null)
                        {
                            foreach (Ralmevex.Valronia.Biz.Common.Printer.IPrinter printer in printerlist)
                            {
                                #region 既実行プリンター
                                // Every printer in a group is compared against the whole group
                                // element, so they all share one spec.
                                TargetPrinter targetPrinter = AddPrinter(printer.GetPrinterID());
                                targetPrinter.Spec = element;
                                // Stops at the first printer that reports a difference; later
                                // groups and printers are not visited.
                                if (targetPrinter.CompareRestriction() == true)
                                {
                                    // true means at least one printer in one group differs from
                                    // the requested settings.
                                    return true;
                                }
                                #endregion
                            }
                        }
                    }
                    #endregion
                }
                #endregion
            }
            // Also false when Spec holds no groups, or when none of its groups can be loaded.
            return false;
        }

        /// <summary>
        /// アクセスレストリクション設定を取得する
        /// </summary>
        /// <returns>結果</returns>
        public XmlElement GetRestriction()
        {
            // Printers are read one after another on the calling thread. Groups are answered from
            // the stored group settings only, with no device access. Every child of Spec must be
            // an element for the cast in the loop.
            XmlDocument document = new XmlDocument();
            // Result is replaced before the loop, so an exception part way through leaves a
            // partial response in Result.
            Result = document.CreateElement(Resources.STR_XML_PRINTERS);
            foreach (XmlElement element in Spec.ChildNodes)
            {
                #region PRINTER
                if (element.Name == Resources.STR_XML_PRINTER)
                {
                    // A malformed printer ID throws out of the whole read.
                    int pid = int.Parse(element.GetAttribute(Resources.STR_XML_ID));
                    {
                        // An unknown printer ID is skipped without an entry in the response.
                        TargetPrinter targetPrinter = AddPrinter(pid);
                        if (targetPrinter == null)
                        {
                            continue;
                        }
                        // The request element becomes the spec, so the categories it names decide
                        // what is read.
                        targetPrinter.Spec = element;
                        // Each read runs on the calling thread and finishes before the next child
                        // of Spec is looked at.
                        targetPrinter.GetRestriction();
                        // A printer whose read produced no result is left out of the response
                        // without notice.
                        if (targetPrinter.Result != null)
                        {
                            Result.AppendChild(document.ImportNode(targetPrinter.Result, true));
                        }
                    }
                    // Children that are neither PRINTER nor PRINTERGROUP fall through both checks
                    // and are ignored.
                    continue;
                }
                #endregion
                #region PRINTERGROUP
                if (element.Name == Resources.STR_XML_PRINTERGROUP)
                {
                    XmlElement printergrou = null;
                    // AddPrinterGroup creates an entry even for a group ID that is not known
                    // elsewhere, and only its OpenApiMode is used here.
                    TargetPrinterGroup targetPrinterGroup = AddPrinterGroup(int.Parse(element.GetAttribute(Resources.STR_XML_ID)));
                    // The group's OpenApi mode picks the database reader; STANDARD groups use the
                    // standard-mode variant.
                    if (targetPrinterGroup.OpenApiMode == Resources.STR_XML_STANDARD)
                    {
                        // The group ID is passed as the attribute text exactly as written in the
                        // request, not re-formatted.
                        printergrou = DatabaseAccessor.GetInstance().GetRestrictionForStandardMode(element, Resources.STR_XML_PRINTERGROUPSETTING, element.GetAttribute(Resources.STR_XML_ID));
                    }
                    else
                    {
                        printergrou = DatabaseAccessor.GetInstance().GetRestriction(element, Resources.STR_XML_PRINTERGROUPSETTING, element.GetAttribute(Resources.STR_XML_ID));
                    }

                    if (printergrou != null)
                    {
                        // A group with no stored settings is left out of the response without
                        // notice.
                        Result.AppendChild(document.ImportNode(printergrou, true));
                    }
                    continue;
                }
                #endregion
            }
            return Result;
        }
        #endregion // CheckRestriction 機能

        #region LimitCheck 機能
        /// <summary>
        /// ユーザーに関連するプリンターIDを取得する
        /// </summary>
        /// <param name="uid">ユーザーID</param>
        /// <returns>結果</returns>
        public List<int> GetPrinterIDRelatesToUser(int uid)
        {
            // Returns null when the printer list cannot be read, and an empty list when the user
            // is on no printer; callers treat both as nothing to do.
            List<int> target = new List<int>();
            IPrinterGroup allprinter;
            try
            {
                // The as cast gives null when GetAllPrinters returns something that is not an
                // IPrinterGroup, which also ends the search with null.
                allprinter = Ralmevex.Valronia.Biz.Common.Printer.PrinterFactory.GetInstance().GetComponent().GetAllPrinters() as IPrinterGroup;
            }
            catch (Exception)
            {
                return null;
            }
            if (allprinter == null)
            {
                return null;
            }
            List<Ralmevex.Valronia.Biz.Common.Printer.IPrinter> printerlist;
            try
            {
                printerlist = allprinter.GetPrinters();
            }
            catch (Exception)
            {
                return null;
            }
            if (printerlist == null)
            {
                return null;
            }
            // One database read is made per printer, so the cost grows with the number of
            // printers.
            foreach (Ralmevex.Valronia.Biz.Common.Printer.IPrinter printer in printerlist)
            {
                XmlElement userele = DatabaseAccessor.GetInstance().GetXmlData(Resources.STR_XML_PRINTERSETTING
                    , printer.GetPrinterID().ToString(CultureInfo.InvariantCulture), Resources.STR_XML_USERS, null, null);
                if (userele != null)
                {
                    // Every child of the stored USERS element must be an element for this cast to
                    // succeed.
                    foreach (XmlElement user in userele.ChildNodes)
                    {
                        // The stored ID is compared as text, so it must be written exactly as
                        // uid.ToString() would write it.
                        if (user.GetAttribute(Resources.STR_XML_ID) == uid.ToString())
                        {
                            target.Add(printer.GetPrinterID());
                            // Each printer is listed once, even if the user appears on it several
                            // times.
                            break;
                        }
                    }
                }
            }
            // IDs are listed in the order the printer group returned the printers.
            return target;
        }

        /// <summary>
        /// ユーザーグループに関連するプリンターIDを取得する
        /// </summary>
        /// <param name="ugid">ユーザーグループID</param>
        /// <returns>結果</returns>
        public List<int> GetPrinterIDRelatesToUserGroup(int ugid)
        {
            // Same search as GetPrinterIDRelatesToUser over the stored USERGROUPS instead of
            // USERS. Null means the printers could not be listed, and an empty list means no
            // printer lists the group.
            List<int> target = new List<int>();
            IPrinterGroup allprinter;
            try
            {
                allprinter = Ralmevex.Valronia.Biz.Common.Printer.PrinterFactory.GetInstance().GetComponent().GetAllPrinters() as IPrinterGroup;
            }
            catch (Exception)
            {
                return null;
            }
            if (allprinter == null)
            {
                return null;
            }
            List<Ralmevex.Valronia.Biz.Common.Printer.IPrinter> printerlist;
            try
            {
                printerlist = allprinter.GetPrinters();
            }
            catch (Exception)
            {
                return null;
            }
            if (printerlist == null)
            {
                return null;
            }
            foreach (Ralmevex.Valronia.Biz.Common.Printer.IPrinter printer in printerlist)
            {
                // The stored user groups are read per printer, keyed by the invariant-culture
                // printer ID.
                XmlElement usergroupele = DatabaseAccessor.GetInstance().GetXmlData(Resources.STR_XML_PRINTERSETTING
                    , printer.GetPrinterID().ToString(CultureInfo.InvariantCulture), Resources.STR_XML_USERGROUPS, null, null);
                if (usergroupele != null)
                {
                    // Every child of the stored USERGROUPS element must be an element for this
                    // cast to succeed.
                    foreach (XmlElement usergroup in usergroupele.ChildNodes)
                    {
                        // The stored group ID must match ugid.ToString() exactly as text.
                        if (usergroup.GetAttribute(Resources.STR_XML_ID) == ugid.ToString())
                        {
                            // The break stops at the first match, so each printer is listed once.
                            target.Add(printer.GetPrinterID());
                            break;
                        }
                    }
                }
            }
            return target;
        }

        /// <summary>
        /// プリンター要素を作成する
        /// </summary>
        /// <param name="name">種類</param>
        /// <param name="u">ユーザーID</param>
        /// <param name="ps">関連するプリンターIDのリスト</param>
        /// <returns>処理結果</returns>
        public XmlElement CreateUserPrinterElement(string name, int u, List<int> ps)
        {
            // Builds the query element for usage lookups. Example: name USERS, u = 5 and ps = {3,
            // 8} give a root named by the USERS resource, holding one user element with ID 5,
            // which in turn holds printer elements with IDs 3 and 8. Only name equal to USERGROUPS
            // yields a user group child; any other name yields a user child.
            XmlDocument document = new XmlDocument();
            // The root is named by name as given, so the caller chooses it directly.
            XmlElement element = document.CreateElement(name);
            XmlElement userele;
            if (name == Resources.STR_XML_USERGROUPS)
            {
                userele = document.CreateElement(Resources.STR_XML_USERGROUP);
            }
            else
            {
                userele = document.CreateElement(Resources.STR_XML_USER);
            }
            // The ID is written with u.ToString() in the current culture.
            userele.SetAttribute(Resources.STR_XML_ID, u.ToString());
            // An empty ps gives a user element with no printer children, and the order of ps is
            // kept.
            foreach (int pid in ps)
            {
                XmlElement printerele = document.CreateElement(Resources.STR_XML_PRINTER);
                printerele.SetAttribute(Resources.STR_XML_ID, pid.ToString());
                userele.AppendChild(printerele);
            }
            element.AppendChild(userele);
            return element;
        }

        /// <summary>
        /// ユーザー属性を一括更新する
        /// </summary>
        /// <param name="userprinterIDList">関連するプリンターIDのリスト</param>
        /// <param name="userID">ユーザーID</param>
        /// <param name="onoff">更新する属性値。ON、OFF</param>
        /// <returns>一括更新したAccessRestrictionのリスト</returns>
        public List<Dictionary<string, object>> ChangeUserAttribute(List<int> userprinterIDList, int userID, string onoff)
        {
            // Each printer is updated in turn on the calling thread. The returned list merges
            // successful changes across printers: one entry per category and ID, with the
            // attribute values from the first printer that reported it and the IDs of every
            // printer where it succeeded. Null, not an empty list, means nothing changed.
            List<Dictionary<string, object>> target = new List<Dictionary<string, object>>();
            // Printers are processed in the order of the list, each fully before the next.
            foreach (int pid in userprinterIDList)
            {
                #region アクセスコントロールモードが0のプリンターのみ対象とする
                // The access control mode is read as an XML element and compared by its text.
                XmlElement accesscontrolmodeele = DatabaseAccessor.GetInstance().GetXmlData(Resources.STR_XML_PRINTERSETTING, pid.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_ACCESSCONTROLMODE, null, null);
                // A printer with no stored access control mode is skipped as well.
                if (accesscontrolmodeele == null || accesscontrolmodeele.InnerText != Resources.STR_XML_ZERO)
                {
                    continue;
                }
                #endregion

                // An ID unknown to the printer component is skipped after the mode check.
                TargetPrinter targetPrinter = AddPrinter(pid);
                if (targetPrinter == null)
                {
                    continue;
                }
                // arlist is the stored state read from the database, and newarlist is built below
                // as the wanted state. Both go to CheckUpdateUserRestriction.
                List<AccessRestriction> arlist = targetPrinter.GetUserRestrictionFromDB();
                List<AccessRestriction> newarlist = new List<AccessRestriction>();

                string disabledprintrolename = null;
                #region DisabledPrintRole作成
                // STANDARD printers with bit MIB_VERSION_JA_DISABLEDPRINTROLENAME switch printing
                // through the disabled print role, not through the print, copy and USB print
                // attributes.
                if (targetPrinter.IsJaVersionbitEnable(MIB_VERSION_JA_DISABLEDPRINTROLENAME) && targetPrinter.OpenApiMode == Resources.STR_XML_STANDARD)
                {
                    // The disabled print role name comes from the stored printer settings, not
                    // from the request.
                    disabledprintrolename = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_PRINTERSETTING, pid.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_DISABLEDPRINTROLENAME);
                    if (disabledprintrolename != null && disabledprintrolename != string.Empty)
                    {
                        bool hit = false;
                        // Every stored role is carried over. The disabled print role also gets the
                        // fixed description and, when the printer supplies any, a fresh permission
                        // set.
                        foreach (AccessRestriction ar in arlist)
                        {
                            // Entries without a category or an ID are ignored both here and in the
                            // user pass below, so they do not reach newarlist.
                            if (ar.Attributes.ContainsKey(Resources.STR_XML_CATEGORY) && ar.Attributes.ContainsKey(Resources.STR_XML_ID)
                                && ar.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_ROLE)
                            {
                                AccessRestriction narrole = (AccessRestriction)ar.Clone();
                                // Role IDs are compared as exact text with the stored role name.
                                if (narrole.Attributes[Resources.STR_XML_ID] == disabledprintrolename)
                                {
                                    hit = true;
                                    #region 存在していた場合DisabledPrintRoleにあたる
                                    if (narrole.Attributes.ContainsKey(Resources.STR_XML_DESCRIPTION))
                                    {
                                        // The description is set to the fixed SPSVUSAGECONTROL
                                        // resource whether or not the role had one.
                                        narrole.Attributes[Resources.STR_XML_DESCRIPTION] = Resources.STR_XML_SPSVUSAGECONTROL;
                                    }
                                    else
                                    {
                                        narrole.Attributes.Add(Resources.STR_XML_DESCRIPTION, Resources.STR_XML_SPSVUSAGECONTROL);
                                    }
                                    // When the printer supplies no permission set, the role keeps
                                    // the permissions it had.
                                    XmlElement permissionselement = targetPrinter.CreatePermissionDisabledPrintRole(disabledprintrolename);
                                    if (permissionselement != null && permissionselement.ChildNodes.Count > 0)
                                    {
                                        if (narrole.Attributes.ContainsKey(Resources.STR_XML_PERMISSIONS))
                                        {
                                            // OuterXml keeps the whole permissions element, tag
                                            // included, as one string attribute.
                                            narrole.Attributes[Resources.STR_XML_PERMISSIONS] = permissionselement.OuterXml;
                                        }
                                        else
                                        {
                                            narrole.Attributes.Add(Resources.STR_XML_PERMISSIONS, permissionselement.OuterXml);
                                        }
                                    }
                                    #endregion
                                }
                                // All roles are added, changed or not, so newarlist keeps every
                                // stored role.
                                newarlist.Add(narrole);
                            }
                        }

                        // A missing disabled print role is created, so newarlist always contains
                        // the role that the user assignments below name.
                        if (!hit)
                        {
                            #region 存在していない場合生成する
                            // The new role carries only category, ID, description and, when the
                            // printer supplies one, a permission set.
                            AccessRestriction arrole = new AccessRestriction(targetPrinter);
                            arrole.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_ROLE);
                            arrole.Attributes.Add(Resources.STR_XML_ID, disabledprintrolename);
                            XmlElement permissionselement = targetPrinter.CreatePermissionDisabledPrintRole(disabledprintrolename);
                            if (permissionselement != null && permissionselement.ChildNodes.Count > 0)
                            {
                                arrole.Attributes.Add(Resources.STR_XML_PERMISSIONS, permissionselement.OuterXml);
                            }
                            arrole.Attributes.Add(Resources.STR_XML_DESCRIPTION, Resources.STR_XML_SPSVUSAGECONTROL);
                            newarlist.Add(arrole);
                            #endregion // 存在していない場合
                        }
                    }
                }
                #endregion // DisabledPrintRole作成

                // This second pass handles every category other than roles in the role-based mode.
                foreach (AccessRestriction ar in arlist)
                {
                    if (ar.Attributes.ContainsKey(Resources.STR_XML_CATEGORY) && ar.Attributes.ContainsKey(Resources.STR_XML_ID))
                    {
                        #region DisabledPrintRole以外のRoleは何もしない
                        // Roles were already copied into newarlist above; copying them again here
                        // would list them twice.
                        if (targetPrinter.IsJaVersionbitEnable(MIB_VERSION_JA_DISABLEDPRINTROLENAME) && targetPrinter.OpenApiMode == Resources.STR_XML_STANDARD && disabledprintrolename != null && disabledprintrolename != string.Empty && ar.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_ROLE)
                        {
                            continue; // DisabledPrintRole以外のRoleは何もしない
                        }
                        #endregion

                        // The clone is what goes into newarlist, and the entry in arlist is not
                        // edited in this loop.
                        AccessRestriction nar = (AccessRestriction)ar.Clone();
                        // Only the given user's entry changes. Every other entry is copied
                        // unchanged, so newarlist mirrors arlist apart from this user.
                        if (nar.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USER
                            && nar.Attributes[Resources.STR_XML_ID] == userID.ToString())
                        {
                            #region 属性更新
                            // This test matches the role-based condition above, with the version
                            // bit and STANDARD mode.
                            if (targetPrinter.IsJaVersionbitEnable(MIB_VERSION_JA_DISABLEDPRINTROLENAME) && targetPrinter.OpenApiMode == Resources.STR_XML_STANDARD)
                            {
                                #region AssignedRoles
                                // With an empty role name in this mode, the user's entry is copied
                                // without any change.
                                if (disabledprintrolename != null && disabledprintrolename != string.Empty)
                                {
                                    #region 制限プリントロールを含めて作成する
                                    bool hit = false;
                                    XmlDocument rolesdoc = new XmlDocument();
                                    XmlElement rolesele = rolesdoc.CreateElement(Resources.STR_XML_ASSIGNEDROLES);

                                    // The user's assigned roles are kept as XML text in one
                                    // attribute and parsed back here. An empty or missing
                                    // attribute starts from no roles.
                                    if (nar.Attributes.ContainsKey(Resources.STR_XML_ASSIGNEDROLES) && nar.Attributes[Resources.STR_XML_ASSIGNEDROLES] != null && nar.Attributes[Resources.STR_XML_ASSIGNEDROLES] != string.Empty)
                                    {
                                        // A string that parses to null or to an element with no
                                        // children is treated as no roles.
                                        XmlElement ass = XmlUtility.GetInstance().ConvertStringToXmlElement(nar.Attributes[Resources.STR_XML_ASSIGNEDROLES]);
                                        if (ass != null && ass.ChildNodes.Count > 0)
                                        {
                                            // ON drops the disabled print role from the user's
                                            // assigned roles and keeps the rest. OFF keeps them
                                            // all and adds the role if it was missing. Example:
                                            // with D as the disabled print role, assigned {R1, D}
                                            // gives {R1} for ON and {R1, D} for OFF, and {} with
                                            // OFF gives {D}.
                                            foreach (XmlElement permission in ass.ChildNodes)
                                            {
                                                // Role IDs are matched as exact text.
                                                if (permission.GetAttribute(Resources.STR_XML_ID) == disabledprintrolename)
                                                {
                                                    hit = true;
                                                    if (onoff == Resources.STR_ON)
                                                    {
                                                        continue;
                                                    }
                                                }
                                                // Each kept role is imported into rolesdoc, because
                                                // ass belongs to another document.
                                                rolesele.AppendChild(rolesdoc.ImportNode(permission, true));
                                            }
                                        }
                                    }
                                    // A value other than the ON and OFF resources neither drops
                                    // nor adds the role, so the roles are rewritten unchanged
                                    // apart from the default fallback.
                                    if (onoff == Resources.STR_OFF && !hit)
                                    {
                                        XmlElement eles = rolesdoc.CreateElement(Resources.STR_XML_ASSIGNEDROLE);
                                        eles.SetAttribute(Resources.STR_XML_ID, disabledprintrolename);
                                        rolesele.AppendChild(eles);
                                    }

                                    // A user is never left with no assigned role. ON for a user
                                    // whose only role was D gives the default role instead.
                                    if (rolesele.ChildNodes.Count == 0)
                                    {
                                        // The default role ID comes from the DEFAULTROLE resource.
                                        XmlElement defaultrole = rolesdoc.CreateElement(Resources.STR_XML_ASSIGNEDROLE);
                                        defaultrole.SetAttribute(Resources.STR_XML_ID, Resources.STR_XML_DEFAULTROLE);
                                        rolesele.AppendChild(defaultrole);
                                    }

                                    if (rolesele.ChildNodes.Count != 0)
                                    {
                                        if (nar.Attributes.ContainsKey(Resources.STR_XML_ASSIGNEDROLES))
                                        {
                                            // The new list is stored as XML text, replacing the
                                            // attribute text or adding it.
                                            nar.Attributes[Resources.STR_XML_ASSIGNEDROLES] = rolesele.OuterXml;
                                        }
                                        else
                                        {
                                            nar.Attributes.Add(Resources.STR_XML_ASSIGNEDROLES, rolesele.OuterXml);
                                        }
                                    }

                                    #endregion
                                }
                                #endregion // AssignedRoles
                            }
                            else
                            {
                                #region DisabledPrintRole以外プリント
                                // The PC print attribute takes precedence; the plain print
                                // attribute is changed only when PC print is absent. Attributes
                                // missing from the entry are not added.
                                if (nar.Attributes.ContainsKey(Resources.STR_PCPRINT))
                                {
                                    // The same onoff value is written to every print attribute
                                    // that the entry has.
                                    nar.Attributes[Resources.STR_PCPRINT] = onoff;
                                }
                                else if (nar.Attributes.ContainsKey(Resources.STR_PRINT))
                                {
                                    nar.Attributes[Resources.STR_PRINT] = onoff;
                                }
                                #endregion // DisabledPrintRole以外プリント
                                #region DisabledPrintRole以外コピー
                                // Copy is switched independently of print.
                                if (nar.Attributes.ContainsKey(Resources.STR_COPY))
                                {
                                    nar.Attributes[Resources.STR_COPY] = onoff;
                                }
                                #endregion // DisabledPrintRole以外コピー
                                #region DisabledPrintRole以外USBプリント
                                // USB print is switched independently of print and copy.
                                if (nar.Attributes.ContainsKey(Resources.STR_USBPRINT))
                                {
                                    nar.Attributes[Resources.STR_USBPRINT] = onoff;
                                }
                                #endregion // DisabledPrintRole以外USBプリント
                            }
                            #endregion // 属性更新
                        }
                        // Every entry with a category and an ID reaches newarlist here, changed or
                        // not, except roles in the role-based mode.
                        newarlist.Add(nar);
                    }
                }

                #region プリンター更新
                // The new and stored lists go to CheckUpdateUserRestriction together with the
                // printer's AccessRestrictionList. The loop below reads that list for PROCESS and
                // RESULT after the device update.
                XmlUtility.GetInstance().CheckUpdateUserRestriction(newarlist, arlist, targetPrinter.AccessRestrictionList, targetPrinter.UpdatePrintPolicyFlag, targetPrinter.OpenApiMode);
                // The order is: compare, update the device, then save roles and users.
                targetPrinter.UpdateUserOnDevice();

                if (targetPrinter.IsJaVersionbitEnable(MIB_VERSION_JA_DISABLEDPRINTROLENAME) && targetPrinter.OpenApiMode == Resources.STR_XML_STANDARD)
                {
                    // Roles are saved before users, and only in the role-based mode.
                    targetPrinter.SaveUser(Resources.STR_XML_ROLE, Resources.STR_XML_ROLES, null, null, arlist, false);
                }

                // Users are saved for every printer mode.
                targetPrinter.SaveUser(Resources.STR_XML_USER, Resources.STR_XML_USERS, null, null, arlist, false);
                #endregion // プリンター更新

                // AccessRestrictionList is read after the device update and the saves have run.
                foreach (AccessRestriction target_ar in targetPrinter.AccessRestrictionList)
                {
                    // Only entries marked both MODIFY and SUCCEEDED are reported; failed or
                    // unchanged ones are left out.
                    if (target_ar.Attributes.ContainsKey(Resources.STR_XML_PROCESS) && target_ar.Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_MODIFY
                        && target_ar.Attributes.ContainsKey(Resources.STR_XML_RESULT) && target_ar.Attributes[Resources.STR_XML_RESULT] == Resources.STR_XML_SUCCEEDED)
                    {
                        #region 更新した属性をリストに反映させる
                        // dir stays null when no earlier printer reported the same category and
                        // ID.
                        Dictionary<string, object> dir = null;
                        try
                        {
                            // Any exception during the search counts as no match, which starts a
                            // new entry.
                            dir = target.Find(delegate(Dictionary<string, object> d)
                            {
                                return d.ContainsKey(Resources.STR_XML_CATEGORY)
                                && (string)d[Resources.STR_XML_CATEGORY] == target_ar.Attributes[Resources.STR_XML_CATEGORY] && d.ContainsKey(Resources.STR_XML_ID)
                                && (string)d[Resources.STR_XML_ID] == target_ar.Attributes[Resources.STR_XML_ID];
                            });
                        }
                        catch
                        {
                            dir = null;
                        }

                        if (dir != null)
                        {
                            // The merge key is category plus ID, and a match only appends this
                            // printer's ID. Example: user 5 changed on printers 3 and 8 gives one
                            // entry whose printer list is {3, 8}.
                            List<int> pl = (List<int>)dir[Resources.STR_XML_PRINTERS];
                            pl.Add(pid);
                        }
                        else
                        {
                            // A new entry holds category, ID, the reported values and a printer
                            // list that starts with this printer.
                            Dictionary<string, object> d = new Dictionary<string, object>();
                            d.Add(Resources.STR_XML_CATEGORY, target_ar.Attributes[Resources.STR_XML_CATEGORY]);
                            d.Add(Resources.STR_XML_ID, target_ar.Attributes[Resources.STR_XML_ID]);

                            // In the role-based mode only the assigned roles are reported, and
                            // print, copy and USB print are not.
                            if (targetPrinter.IsJaVersionbitEnable(MIB_VERSION_JA_DISABLEDPRINTROLENAME) && targetPrinter.OpenApiMode == Resources.STR_XML_STANDARD)
                            {
                                if (target_ar.Attributes.ContainsKey(Resources.STR_XML_ASSIGNEDROLES))
                                {
                                    d.Add(Resources.STR_XML_ASSIGNEDROLES, target_ar.Attributes[Resources.STR_XML_ASSIGNEDROLES]);
                                }
                            }
                            else
                            {
                                if (target_ar.Attributes.ContainsKey(Resources.STR_PCPRINT))
                                {
                                    // The printer's PC print value is reported under the print
                                    // key. The plain print value is used only when PC print is
                                    // absent.
                                    d.Add(Resources.STR_XML_PRINT, target_ar.Attributes[Resources.STR_PCPRINT]);
                                }
                                else if (target_ar.Attributes.ContainsKey(Resources.STR_PRINT))
                                {
                                    d.Add(Resources.STR_XML_PRINT, target_ar.Attributes[Resources.STR_PRINT]);
                                }

                                // Copy and USB print are reported only when the entry has them.
                                if (target_ar.Attributes.ContainsKey(Resources.STR_COPY))
                                {
                                    d.Add(Resources.STR_XML_COPY, target_ar.Attributes[Resources.STR_COPY]);
                                }

                                if (target_ar.Attributes.ContainsKey(Resources.STR_USBPRINT))
                                {
                                    d.Add(Resources.STR_XML_USBPRINT, target_ar.Attributes[Resources.STR_USBPRINT]);
                                }
                            }

                            List<int> pl = new List<int>();
                            pl.Add(pid);
                            d.Add(Resources.STR_XML_PRINTERS, pl);
                            target.Add(d);
                        }
                        #endregion 
                    }
                }
            }
            // An empty list is turned into null for the caller.
            if (target.Count != 0)
            {
                return target;
            }
            return null;
        }

        /// <summary>
        /// ユーザーグループ属性を一括更新する
        /// </summary>
        /// <param name="usergroupprinterIDList">プリンターIDのリスト</param>
        /// <param name="userGroupID">ユーザーグループID</param>
        /// <param name="onoff">更新する属性値</param>
        /// <returns>一括更新したAccessRestrictionのリスト</returns>
        public List<Dictionary<string, object>> ChangeUserGroupAttribute(List<int> usergroupprinterIDList, int userGroupID, string onoff)
        {
            // Works in two stages. First it collects, per printer ID, the entries to switch: the
            // group itself plus those of its users whose own limits follow the group. Then it
            // updates each printer on the calling thread and merges the successful changes, as
            // ChangeUserAttribute does.
            List<Dictionary<string, object>> target = new List<Dictionary<string, object>>();

            #region 以下のディクショナリを作成する
            //    プリンターID
            //        カテゴリ： ユーザー or ユーザーグループ
            //        ID       ： ユーザーID or ユーザーグループID
            //        属性     ： 更新する属性値

            Dictionary<int, List<Dictionary<string, string>>> preferenceDictionary = new Dictionary<int, List<Dictionary<string, string>>>();
            // preferenceList is reused as a temporary holder, and the lists themselves live in
            // preferenceDictionary.
            List<Dictionary<string, string>> preferenceList;

            #region ユーザーグループ属性更新ディクショナリを作成する
            // One group entry is queued per distinct printer ID, in list order.
            foreach (int pid in usergroupprinterIDList)
            {
                // A printer ID listed twice gets only one group entry.
                if (preferenceDictionary.ContainsKey(pid))
                {
                    // This check finds the entry queued by an earlier occurrence of the same ID in
                    // the list.
                    bool containsUserGroup = false;
                    foreach (Dictionary<string, string> val in preferenceDictionary[pid])
                    {
                        if (val.ContainsKey(Resources.STR_XML_CATEGORY) && val[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USERGROUP
                            && val.ContainsKey(Resources.STR_XML_ID) && val[Resources.STR_XML_ID] == userGroupID.ToString())
                        {
                            containsUserGroup = true;
                            break;
                        }
                    }
                    if (containsUserGroup)
                    {
                        continue;
                    }
                }
                else
                {
                    #region 一つもないPIDからユーザーグループ属性更新ディクショナリを作成する
                    // The first occurrence of an ID creates its queue.
                    preferenceList = new List<Dictionary<string, string>>();
                    preferenceDictionary.Add(pid, preferenceList);
                    #endregion // 一つもないPIDからユーザーグループ属性更新ディクショナリを作成する
                }

                // The group entry is queued as text: category, ID from userGroupID.ToString(), and
                // the three attribute values.
                Dictionary<string, string> usergroup = new Dictionary<string, string>();
                usergroup.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_USERGROUP);
                usergroup.Add(Resources.STR_XML_ID, userGroupID.ToString());
                // The group entry switches print, copy and USB print together to the same value.
                usergroup.Add(Resources.STR_XML_PRINT, onoff);
                usergroup.Add(Resources.STR_XML_COPY, onoff);
                usergroup.Add(Resources.STR_XML_USBPRINT, onoff);
                preferenceDictionary[pid].Add(usergroup);

            }
            #endregion
            #region 更新するユーザー属性ディクショナリを作成する
            // admitpolicy holds each user's stored group-process value in turn.
            string admitpolicy;
            List<Ralmevex.Valronia.Biz.Common.User.IUser> userlist;
            try
            {
                // If the group or its users cannot be read, no printer is touched at all.
                userlist = Ralmevex.Valronia.Biz.Common.User.UserFactory.GetInstance().GetComponent().GetGroup(userGroupID).GetUserNoReserved();
            }
            catch
            {
                // Returning null drops the queue built above, so no printer is updated.
                return null;
            }
            if (userlist == null)
            {
                return null;
            }
            // Users are read from the group without reserved ones.
            foreach (Ralmevex.Valronia.Biz.Common.User.IUser user in userlist)
            {
                #region スーパーユーザーは除外する
                // The three administrator names in the resources are never switched with their
                // group.
                if (user.GetUserName() == Resources.STR_ADMIN
                    || user.GetUserName() == Resources.STR_EVATICADMIN
                    || user.GetUserName() == Resources.STR_MPSADMIN)
                {
                    continue; //スーパーユーザーは除外する
                }
                #endregion // スーパーユーザーは除外する
                // The group-process value is read by the invariant-culture user ID.
                admitpolicy = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_USERSETTING
                    , user.GetUserID().ToString(CultureInfo.InvariantCulture), Resources.STR_XML_GROUPPROCESS);
                #region 全て属性が加算される場合
                // Users with no stored group-process value are skipped. Only the value ONE or an
                // empty string lets the group's limit switch the user.
                if (admitpolicy != null)
                {
                    if (admitpolicy == Resources.STR_XML_ONE || 
                        admitpolicy == string.Empty)
                    {
                        #region プリンタY無しならば
                        // Each of the group's printers is checked for this user.
                        foreach(int pid in usergroupprinterIDList){
                        // The user is switched only on printers where both the user and the group
                        // are listed.
                        if (IsUserRelatesToPrinter(user.GetUserID(), pid))
                        {
                            #region ユーザーを持っているユーザーグループ
                            List<Ralmevex.Valronia.Biz.Common.User.IUserGroup> dougroup;
                            try
                            {
                                // The user's groups are read again for each printer.
                                dougroup = user.GetUserGroup();
                            }
                            catch (Exception)
                            {
                                // Skips this printer only; the next printer is tried for the same
                                // user.
                                continue;
                            }
                            #endregion // ユーザーを持っているユーザーグループ
                            if (dougroup != null && dougroup.Count != 0)
                            {
                                List<int> containGroup = new List<int>();
                                foreach (Ralmevex.Valronia.Biz.Common.User.IUserGroup grp in dougroup)
                                {
                                    // Only those of the user's groups that are listed on this
                                    // printer compete for priority, and membership elsewhere does
                                    // not matter.
                                    if (IsUserGroupRelatesToPrinter(grp.GetGroupID(), pid))
                                    {
                                        containGroup.Add(grp.GetGroupID());
                                    }
                                }
                                // An empty containGroup means none of the user's groups is listed
                                // on this printer, so the user is not queued for it.
                                if (containGroup != null && containGroup.Count != 0)
                                {
                                    int priorityusergroupID;
                                    // The lowest index in the priority list wins; on equal
                                    // priority, the earlier group in containGroup stays. Example:
                                    // priority {7, 3, 9} and containGroup {9, 3} give group 3.
                                    // With no priority list, the changed group always wins. The
                                    // list is reloaded for every user and printer, and each load
                                    // reads every group and its stored settings.
                                    List<int> priorityList = GetUserGroupLimitPriority();
                                    // No priority list means the changed group wins without any
                                    // comparison.
                                    if (priorityList == null || priorityList.Count == 0)
                                    {
                                        priorityusergroupID = userGroupID;
                                    }
                                    else
                                    {
                                        priorityusergroupID = containGroup[0];
                                        int priopri = GetPriority(containGroup[0], priorityList);
                                        for (int i = 1; i < containGroup.Count; i++)
                                        {
                                            int pri = GetPriority(containGroup[i], priorityList);
                                            if (pri < priopri)
                                            {
                                                priopri = pri;
                                                priorityusergroupID = containGroup[i];
                                            }
                                        }
                                    }

                                    // When another group of the user ranks higher on this printer,
                                    // that group's limit governs and the user entry is left alone.
                                    if (priorityusergroupID == userGroupID)
                                    {
                                        #region 属性値を変更するユーザーであり、最優先ならば属性を追加する
                                        // A queue for pid exists when the group was queued for it
                                        // above, and the else branch covers any other case.
                                        if (preferenceDictionary.ContainsKey(pid))
                                        {
                                            bool containsUserGroup = false;
                                            foreach (Dictionary<string, string> val in preferenceDictionary[pid])
                                            {
                                                if (val.ContainsKey(Resources.STR_XML_CATEGORY) && val[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USER
                                                    && val.ContainsKey(Resources.STR_XML_ID))
                                                {
                                                    // User IDs are compared as current-culture text.
                                                    if (val[Resources.STR_XML_ID] == user.GetUserID().ToString())
                                                    {
                                                        containsUserGroup = true;
                                                        break;
                                                    }
                                                }
                                            }
                                            // A user already queued for this printer is not queued
                                            // twice.
                                            if (containsUserGroup)
                                            {
                                                // The continue moves on to the next printer for this
                                                // user.
                                                continue;
                                            }
                                        }
                                        else
                                        {
                                            #region 一つもないPIDからユーザー属性更新ディクショナリを作成する
                                            preferenceList = new List<Dictionary<string, string>>();
                                            preferenceDictionary.Add(pid, preferenceList);
                                            #endregion // 一つもないPIDからユーザー属性更新ディクショナリを作成する
                                        }

                                        // The user entry carries the same onoff for print, copy
                                        // and USB print as the group entry.
                                        Dictionary<string, string> usersetting = new Dictionary<string, string>();
                                        usersetting.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_USER);
                                        usersetting.Add(Resources.STR_XML_ID, user.GetUserID().ToString());
                                        usersetting.Add(Resources.STR_XML_PRINT, onoff);
                                        usersetting.Add(Resources.STR_XML_COPY, onoff);
                                        usersetting.Add(Resources.STR_XML_USBPRINT, onoff);
                                        preferenceDictionary[pid].Add(usersetting);
                                        #endregion // 属性値を変更するユーザーであり、最優先ならば属性を追加する
                                    }
                                }
                            }
                        }
                        }
                        #endregion // プリンタY無しならば
                    }
                }

                #endregion // 全て属性が加算される場合
            }
            #endregion // 更新するユーザー属性ディクショナリを作成する

            // The dictionary is only read inside this loop, so enumerating its keys is not
            // disturbed.
            Dictionary<int, List<Dictionary<string, string>>>.KeyCollection printerIDKeys = preferenceDictionary.Keys;
            foreach (int pid in printerIDKeys)
            {
                #region アクセスコントロールモードが0のプリンターのみ対象とする
                // A printer whose stored access control mode is not ZERO is skipped, even though
                // entries were queued for it.
                XmlElement accesscontrolmodeele = DatabaseAccessor.GetInstance().GetXmlData(Resources.STR_XML_PRINTERSETTING, pid.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_ACCESSCONTROLMODE, null, null);
                if (accesscontrolmodeele == null || accesscontrolmodeele.InnerText != Resources.STR_XML_ZERO)
                {
                    continue;
                }
                #endregion
                TargetPrinter targetPrinter = AddPrinter(pid);
                if (targetPrinter == null)
                {
                    continue;
                }
                // As in ChangeUserAttribute, arlist is the stored state and newarlist the wanted
                // one.
                List<AccessRestriction> arlist = targetPrinter.GetUserRestrictionFromDB();
                List<AccessRestriction> newarlist = new List<AccessRestriction>();

                string disabledprintrolename = null;
                #region DisabledPrintRole作成
                // The disabled print role is prepared exactly as in ChangeUserAttribute.
                if (targetPrinter.IsJaVersionbitEnable(MIB_VERSION_JA_DISABLEDPRINTROLENAME) && targetPrinter.OpenApiMode == Resources.STR_XML_STANDARD)
                {
                    disabledprintrolename = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_PRINTERSETTING, pid.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_DISABLEDPRINTROLENAME);
                    if (disabledprintrolename != null && disabledprintrolename != string.Empty)
                    {
                        bool hit = false;
                        foreach (AccessRestriction ar in arlist)
                        {
                            if (ar.Attributes.ContainsKey(Resources.STR_XML_CATEGORY) && ar.Attributes.ContainsKey(Resources.STR_XML_ID)
                                && ar.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_ROLE)
                            {
                                AccessRestriction narrole = (AccessRestriction)ar.Clone();
                                if (narrole.Attributes[Resources.STR_XML_ID] == disabledprintrolename)
                                {
                                    hit = true;
                                    #region 存在していた場合DisabledPrintRoleにあたる
                                    if (narrole.Attributes.ContainsKey(Resources.STR_XML_DESCRIPTION))
                                    {
                                        narrole.Attributes[Resources.STR_XML_DESCRIPTION] = Resources.STR_XML_SPSVUSAGECONTROL;
                                    }
                                    else
                                    {
                                        narrole.Attributes.Add(Resources.STR_XML_DESCRIPTION, Resources.STR_XML_SPSVUSAGECONTROL);
                                    }
                                    XmlElement permissionselement = targetPrinter.CreatePermissionDisabledPrintRole(disabledprintrolename);
                                    if (permissionselement != null && permissionselement.ChildNodes.Count > 0)
                                    {
                                        if (narrole.Attributes.ContainsKey(Resources.STR_XML_PERMISSIONS))
                                        {
                                            narrole.Attributes[Resources.STR_XML_PERMISSIONS] = permissionselement.OuterXml;
                                        }
                                        else
                                        {
                                            narrole.Attributes.Add(Resources.STR_XML_PERMISSIONS, permissionselement.OuterXml);
                                        }
                                    }
                                    #endregion
                                }
                                newarlist.Add(narrole);
                            }
                        }

                        if (!hit)
                        {
                            #region 存在していない場合生成する
                            AccessRestriction arrole = new AccessRestriction(targetPrinter);
                            arrole.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_ROLE);
                            arrole.Attributes.Add(Resources.STR_XML_ID, disabledprintrolename);
                            XmlElement permissionselement = targetPrinter.CreatePermissionDisabledPrintRole(disabledprintrolename);
                            if (permissionselement != null && permissionselement.ChildNodes.Count > 0)
                            {
                                arrole.Attributes.Add(Resources.STR_XML_PERMISSIONS, permissionselement.OuterXml);
                            }
                            arrole.Attributes.Add(Resources.STR_XML_DESCRIPTION, Resources.STR_XML_SPSVUSAGECONTROL);
                            newarlist.Add(arrole);
                            #endregion // 存在していない場合
                        }
                    }
                }
                #endregion // DisabledPrintRole作成

                // Entries without a category or an ID are left out of newarlist.
                foreach (AccessRestriction ar in arlist)
                {
                    if (ar.Attributes.ContainsKey(Resources.STR_XML_CATEGORY) && ar.Attributes.ContainsKey(Resources.STR_XML_ID))
                    {
                        #region DisabledPrintRole以外のRoleは何もしない
                        if (targetPrinter.IsJaVersionbitEnable(MIB_VERSION_JA_DISABLEDPRINTROLENAME) && targetPrinter.OpenApiMode == Resources.STR_XML_STANDARD && disabledprintrolename != null && disabledprintrolename != string.Empty && ar.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_ROLE)
                        {
                            continue; // DisabledPrintRole以外のRoleは何もしない
                        }
                        #endregion

                        AccessRestriction nar = (AccessRestriction)ar.Clone();
                        // preferenceDictionary[pid] always exists here, because pid comes from its
                        // own keys.
                        foreach (Dictionary<string, string> pre in preferenceDictionary[pid])
                        {
                            // Both category and ID must match, so a user entry never matches the
                            // group entry, whose category differs.
                            if (nar.Attributes[Resources.STR_XML_CATEGORY] == pre[Resources.STR_XML_CATEGORY]
                                && nar.Attributes[Resources.STR_XML_ID] == pre[Resources.STR_XML_ID])
                            {
                                #region 属性変更
                                // In the role-based mode only user entries change, through the
                                // disabled print role, and the group's own entry is copied
                                // unchanged. In the other modes every matched entry gets the
                                // queued print, copy and USB print values.
                                if (targetPrinter.IsJaVersionbitEnable(MIB_VERSION_JA_DISABLEDPRINTROLENAME) && targetPrinter.OpenApiMode == Resources.STR_XML_STANDARD)
                                {
                                    // In this mode the group's own entry, and users when no role
                                    // name is stored, pass through unchanged.
                                    if (nar.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USER && disabledprintrolename != null && disabledprintrolename != string.Empty)
                                    {
                                        #region AssignedRoles
                                        if (disabledprintrolename != null && disabledprintrolename != string.Empty)
                                        {
                                            #region 制限プリントロールを含めて作成する
                                            bool hit = false;
                                            XmlDocument rolesdoc = new XmlDocument();
                                            XmlElement rolesele = rolesdoc.CreateElement(Resources.STR_XML_ASSIGNEDROLES);

                                            // Same role rewrite as in ChangeUserAttribute: ON
                                            // drops the disabled print role and OFF adds it when
                                            // missing.
                                            if (nar.Attributes.ContainsKey(Resources.STR_XML_ASSIGNEDROLES) && nar.Attributes[Resources.STR_XML_ASSIGNEDROLES] != null && nar.Attributes[Resources.STR_XML_ASSIGNEDROLES] != string.Empty)
                                            {
                                                XmlElement ass = XmlUtility.GetInstance().ConvertStringToXmlElement(nar.Attributes[Resources.STR_XML_ASSIGNEDROLES]);
                                                if (ass != null && ass.ChildNodes.Count > 0)
                                                {
                                                    foreach (XmlElement permission in ass.ChildNodes)
                                                    {
                                                        if (permission.GetAttribute(Resources.STR_XML_ID) == disabledprintrolename)
                                                        {
                                                            hit = true;
                                                            if (onoff == Resources.STR_ON)
                                                            {
                                                                continue;
                                                            }
                                                        }
                                                        rolesele.AppendChild(rolesdoc.ImportNode(permission, true));
                                                    }
                                                }
                                            }
                                            if (onoff == Resources.STR_OFF && !hit)
                                            {
                                                XmlElement eles = rolesdoc.CreateElement(Resources.STR_XML_ASSIGNEDROLE);
                                                eles.SetAttribute(Resources.STR_XML_ID, disabledprintrolename);
                                                rolesele.AppendChild(eles);
                                            }

                                            if (rolesele.ChildNodes.Count == 0)
                                            {
                                                XmlElement defaultrole = rolesdoc.CreateElement(Resources.STR_XML_ASSIGNEDROLE);
                                                defaultrole.SetAttribute(Resources.STR_XML_ID, Resources.STR_XML_DEFAULTROLE);
                                                rolesele.AppendChild(defaultrole);
                                            }

                                            if (rolesele.ChildNodes.Count != 0)
                                            {
                                                if (nar.Attributes.ContainsKey(Resources.STR_XML_ASSIGNEDROLES))
                                                {
                                                    nar.Attributes[Resources.STR_XML_ASSIGNEDROLES] = rolesele.OuterXml;
                                                }
                                                else
                                                {
                                                    nar.Attributes.Add(Resources.STR_XML_ASSIGNEDROLES, rolesele.OuterXml);
                                                }
                                            }

                                            #endregion
                                        }
                                        #endregion // AssignedRoles
                                    }
                                }
                                else
                                {
                                    #region DisabledPrintRole以外プリント
                                    if (nar.Attributes.ContainsKey(Resources.STR_PCPRINT))
                                    {
                                        // The values come from the queued entry, which were all
                                        // set from the same onoff.
                                        nar.Attributes[Resources.STR_PCPRINT] = pre[Resources.STR_XML_PRINT];
                                    }
                                    else if (nar.Attributes.ContainsKey(Resources.STR_PRINT))
                                    {
                                        nar.Attributes[Resources.STR_PRINT] = pre[Resources.STR_XML_PRINT];
                                    }
                                    #endregion // DisabledPrintRole以外プリント
                                    #region DisabledPrintRole以外コピー
                                    if (nar.Attributes.ContainsKey(Resources.STR_COPY))
                                    {
                                        nar.Attributes[Resources.STR_COPY] = pre[Resources.STR_XML_COPY];
                                    }
                                    #endregion // DisabledPrintRole以外コピー
                                    #region DisabledPrintRole以外USBプリント
                                    if (nar.Attributes.ContainsKey(Resources.STR_USBPRINT))
                                    {
                                        nar.Attributes[Resources.STR_USBPRINT] = pre[Resources.STR_XML_USBPRINT];
                                    }
                                    #endregion // DisabledPrintRole以外USBプリント
                                }
                                #endregion // 属性変更
                                // Only the first queued entry that matches both category and ID is
                                // applied.
                                break;
                            }
                        }
                        // Every entry with a category and an ID is added, whether or not it
                        // matched a queued entry.
                        newarlist.Add(nar);
                    }
                }


                #region プリンター更新
                // The changed entries go through the same comparison and device update as in
                // ChangeUserAttribute.
                XmlUtility.GetInstance().CheckUpdateUserRestriction(newarlist, arlist, targetPrinter.AccessRestrictionList, targetPrinter.UpdatePrintPolicyFlag, targetPrinter.OpenApiMode);
                targetPrinter.UpdateUserOnDevice();

                if (targetPrinter.IsJaVersionbitEnable(MIB_VERSION_JA_DISABLEDPRINTROLENAME) && targetPrinter.OpenApiMode == Resources.STR_XML_STANDARD)
                {
                    targetPrinter.SaveUser(Resources.STR_XML_ROLE, Resources.STR_XML_ROLES, null, null, arlist, false);
                }

                targetPrinter.SaveUser(Resources.STR_XML_USER, Resources.STR_XML_USERS, null, null, arlist, false);
                // Outside STANDARD mode, group entries are stored through SaveUserGroup; in
                // STANDARD mode they are not saved here.
                if (targetPrinter.OpenApiMode != Resources.STR_XML_STANDARD)
                {
                    // The group entries are saved with arlist, as in the SaveUser calls above.
                    targetPrinter.SaveUserGroup(null, null, arlist);
                }
                #endregion //プリンター更新

                foreach (AccessRestriction target_ar in targetPrinter.AccessRestrictionList)
                {
                    if (target_ar.Attributes.ContainsKey(Resources.STR_XML_PROCESS) && target_ar.Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_MODIFY
                        && target_ar.Attributes.ContainsKey(Resources.STR_XML_RESULT) && target_ar.Attributes[Resources.STR_XML_RESULT] == Resources.STR_XML_SUCCEEDED)
                    {
                        #region 更新した属性をリストに反映させる
                        Dictionary<string, object> dir = null;
                        try
                        {
                            dir = target.Find(delegate(Dictionary<string, object> d)
                            {
                                return d.ContainsKey(Resources.STR_XML_CATEGORY)
                                && (string)d[Resources.STR_XML_CATEGORY] == target_ar.Attributes[Resources.STR_XML_CATEGORY] && d.ContainsKey(Resources.STR_XML_ID)
                                && (string)d[Resources.STR_XML_ID] == target_ar.Attributes[Resources.STR_XML_ID];
                            });
                        }
                        catch
                        {
                            dir = null;
                        }

                        if (dir != null)
                        {
                            List<int> pl = (List<int>)dir[Resources.STR_XML_PRINTERS];
                            pl.Add(pid);
                        }
                        else
                        {
                            Dictionary<string, object> d = new Dictionary<string, object>();
                            d.Add(Resources.STR_XML_CATEGORY, target_ar.Attributes[Resources.STR_XML_CATEGORY]);
                            d.Add(Resources.STR_XML_ID, target_ar.Attributes[Resources.STR_XML_ID]);

                            // Here only user entries report assigned roles. A group entry in this
                            // mode reports only category, ID and printers.
                            if (targetPrinter.IsJaVersionbitEnable(MIB_VERSION_JA_DISABLEDPRINTROLENAME) && targetPrinter.OpenApiMode == Resources.STR_XML_STANDARD)
                            {
                                if (target_ar.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USER && target_ar.Attributes.ContainsKey(Resources.STR_XML_ASSIGNEDROLES))
                                {
                                    d.Add(Resources.STR_XML_ASSIGNEDROLES, target_ar.Attributes[Resources.STR_XML_ASSIGNEDROLES]);
                                }
                            }
                            else
                            {
                                if (target_ar.Attributes.ContainsKey(Resources.STR_PCPRINT))
                                {
                                    d.Add(Resources.STR_XML_PRINT, target_ar.Attributes[Resources.STR_PCPRINT]);
                                }
                                else if (target_ar.Attributes.ContainsKey(Resources.STR_PRINT))
                                {
                                    d.Add(Resources.STR_XML_PRINT, target_ar.Attributes[Resources.STR_PRINT]);
                                }

                                if (target_ar.Attributes.ContainsKey(Resources.STR_COPY))
                                {
                                    d.Add(Resources.STR_XML_COPY, target_ar.Attributes[Resources.STR_COPY]);
                                }

                                if (target_ar.Attributes.ContainsKey(Resources.STR_USBPRINT))
                                {
                                    d.Add(Resources.STR_XML_USBPRINT, target_ar.Attributes[Resources.STR_USBPRINT]);
                                }
                            }

                            List<int> pl = new List<int>();
                            pl.Add(pid);
                            d.Add(Resources.STR_XML_PRINTERS, pl);
                            target.Add(d);
                        }
                        #endregion 
                    }
                }
            }
            // Null, not an empty list, means nothing changed.
            if (target.Count != 0)
            {
                return target;
            }
            return null;
            #endregion // 以下のディクショナリを作成する
        }

        /// <summary>
        /// ユーザー属性の優先保持数を確認する
        /// </summary>
        /// <param name="userID">対象のユーザーID</param>
        /// <returns>処理結果</returns>
        public List<Dictionary<string, object>> LimitCheckUser(int userID)
        {
            #region 強制ON、OFFを行うユーザーが関連するプリンターIDを独自XMLにして取得する
            // Nothing is checked for a user who is listed on no printer.
            List<int> relatedlist = GetPrinterIDRelatesToUser(userID);
            // A null from the printer search, when the printers cannot be listed, also ends the
            // check.
            if (relatedlist == null || relatedlist.Count == 0)
            {
                return null;
            }
            // The query element names the user and every printer that lists the user.
            XmlElement userele = CreateUserPrinterElement(Resources.STR_XML_USERS, userID, relatedlist);
            #endregion // 強制ON、OFFを行うユーザーが関連するプリンターIDを独自XMLにして取得する

            #region UsageSummary取得条件作成
            Nullable<DateTime> startdate = null;
            // The user's stored settings are read once, and every check below reads this
            // dictionary.
            Dictionary<string, string> settings = GetUserProperty(userID);
            if (settings == null)
            {
                return null;
            }
            // The settings must contain the reset-date key, or the indexer throws. An empty value
            // means usage is counted with no start date.
            string elapse = settings[Resources.STR_XML_LATESTRESETUSAGEDATE];
            if (elapse == null || elapse == string.Empty)
            {
                startdate = null;
            }
            else
            {
                // The stored value is an elapsed-time integer, turned back into a DateTime that
                // marks the start of the counting period.
                startdate = Ralmevex.Valronia.Biz.AccessControl.XmlUtility.GetInstance().ParseElapseTimeToDateTime(int.Parse(elapse));
            }
            #endregion // UsageSummary取得条件作成

            // Empty means no verdict yet. Any limit that is reached sets OFF for good, because
            // later checks set ON only while onoff is still empty. Example: paper 40 of 100 gives
            // ON, then staples 10 of 10 gives OFF, so the result is OFF.
            string onoff = string.Empty;
            // usage is fetched lazily, so no summary is read unless the paper or staple check is
            // enabled.
            XmlElement usage = null;

            #region 用紙枚数(1面)
            // Both the enable flag at ONE and a non-empty limit are needed. Otherwise the paper
            // check is skipped and onoff is not touched.
            if (settings.ContainsKey(Resources.STR_XML_PAPERENABLE) && settings[Resources.STR_XML_PAPERENABLE] == Resources.STR_XML_ONE
                && settings.ContainsKey(Resources.STR_XML_PAPER2) && settings[Resources.STR_XML_PAPER2] != string.Empty)
            {
                #region UsageSummaryを取得する
                // Usage is fetched once and shared by the paper and staple checks; the cost check
                // reads the job account result separately.
                if (usage == null)
                {
                    // The counting period ends at the current time, read on each fetch.
                    usage = Ralmevex.Valronia.Biz.Common.JobAccount.JobAccountFactory.GetInstance().GetComponent().GetUsage(userele, startdate, DateTime.Now);
                }
                XmlElement restriction = usage;
                #endregion // UsageSummaryを取得する
                // A missing usage summary abandons the whole check.
                if (restriction == null)
                {
                    return null;
                }
                #region 比較
                // The allowance is the limit plus the carried-over amount when carry-over is on.
                // Example: limit 500 and carry-over 120 give 620, and 620 pages used switches
                // printing off. Non-numeric values throw from int.Parse.
                int rest = int.Parse(settings[Resources.STR_XML_PAPER2]);
                // Carry-over is read from the user settings on each check, not from the dictionary
                // fetched above.
                string carryover = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_USERSETTING, userID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_CARRYOVER);
                if (carryover != null && carryover == Resources.STR_XML_CARRYOVERON)
                {
                    string carryoverpaper = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_USERSETTING, userID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_CARRYOVERPAPER);
                    if (carryoverpaper != null && carryoverpaper != string.Empty)
                    {
                        rest += int.Parse(carryoverpaper);
                    }
                }
                // Only the first user element and its first summation child are read. A summation
                // without a paper count counts as 0 used.
                XmlNodeList idnodes = restriction.GetElementsByTagName(Resources.STR_XML_USER);
                // With no user element in the summary, this check leaves onoff as it was.
                if (idnodes.Count != 0)
                {
                    XmlElement ee = (XmlElement)idnodes.Item(0);
                    // The foreach cast needs every child of the user element to be an element.
                    foreach (XmlElement ee2 in ee.ChildNodes)
                    {
                        if (ee2.Name == Resources.STR_XML_SUMMATION)
                        {
                            int rate = 0;
                            XmlNodeList list = ee2.GetElementsByTagName(Resources.STR_XML_PAPER);
                            if (list != null && list.Count != 0)
                            {
                                XmlElement ratio = (XmlElement)list.Item(0);
                                // The used count must be a plain integer, and int.Parse throws on
                                // a decimal or empty value.
                                rate = int.Parse(ratio.InnerText);
                            }
                            // Reaching the allowance exactly already switches printing off, so a
                            // limit of 0 with no carry-over gives OFF even before anything is
                            // used.
                            if (rest <= rate)
                            {
                                onoff = Resources.STR_OFF;
                                break;
                            }
                            else if (onoff == string.Empty)
                            {
                                onoff = Resources.STR_ON;
                            }
                            // Only the first summation child is read, and the loop ends after it
                            // whether or not the limit was reached.
                            break;
                        }
                    }
                }

                #endregion // 比較
            }
            #endregion // 用紙枚数(1面)

            #region 用紙枚数(ステープル)
            // Example: paper already OFF stays OFF even when staples are well under their limit.
            if (settings.ContainsKey(Resources.STR_XML_STAPLEENABLE) && settings[Resources.STR_XML_STAPLEENABLE] == Resources.STR_XML_ONE
                && settings.ContainsKey(Resources.STR_XML_STAPLE2) && settings[Resources.STR_XML_STAPLE2] != string.Empty)
            {
                #region UsageSummaryを取得する
                if (usage == null)
                {
                    usage = Ralmevex.Valronia.Biz.Common.JobAccount.JobAccountFactory.GetInstance().GetComponent().GetUsage(userele, startdate, DateTime.Now);
                }
                XmlElement restriction = usage;
                #endregion // UsageSummaryを取得する
                if (restriction == null)
                {
                    return null;
                }
                #region 比較
                // The staple limit is parsed as an integer, like the paper limit.
                int rest = int.Parse(settings[Resources.STR_XML_STAPLE2]);
                string carryover = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_USERSETTING, userID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_CARRYOVER);
                if (carryover != null && carryover == Resources.STR_XML_CARRYOVERON)
                {
                    string carryoverstaple = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_USERSETTING, userID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_CARRYOVERSTAPLE);
                    if (carryoverstaple != null && carryoverstaple != string.Empty)
                    {
                        rest += int.Parse(carryoverstaple);
                    }
                }
                // The staple count is read from the same summary element as the paper count.
                XmlNodeList idnodes = restriction.GetElementsByTagName(Resources.STR_XML_USER);
                if (idnodes.Count != 0)
                {
                    XmlElement ee = (XmlElement)idnodes.Item(0);
                    foreach (XmlElement ee2 in ee.ChildNodes)
                    {
                        if (ee2.Name == Resources.STR_XML_SUMMATION)
                        {
                            int rate = 0;
                            XmlNodeList list = ee2.GetElementsByTagName(Resources.STR_XML_STAPLE);
                            if (list != null && list.Count != 0)
                            {
                                XmlElement ratio = (XmlElement)list.Item(0);
                                rate = int.Parse(ratio.InnerText);
                            }
                            if (rest <= rate)
                            {
                                onoff = Resources.STR_OFF;
                                break;
                            }
                            else if (onoff == string.Empty)
                            {
                                onoff = Resources.STR_ON;
                            }
                            break;
                        }
                    }
                }

                #endregion // 比較
            }
            #endregion // 用紙枚数(ステープル)

            #region 予算
            // The cost check is enabled the same way, with the enable flag at ONE and a non-empty
            // limit.
            if (settings.ContainsKey(Resources.STR_XML_COSTENABLE) && settings[Resources.STR_XML_COSTENABLE] == Resources.STR_XML_ONE
                && settings.ContainsKey(Resources.STR_XML_COST2) && settings[Resources.STR_XML_COST2] != string.Empty)
            {
                #region JobAccountを取得する
                // The cost check uses GetJobAccountResult rather than the shared usage summary,
                // with the same query and period.
                XmlElement restriction = Ralmevex.Valronia.Biz.Common.JobAccount.JobAccountFactory.GetInstance().GetComponent().GetJobAccountResult(userele, startdate, DateTime.Now);
                #endregion // JobAccountを取得する
                // A missing job account result abandons the whole check, even after the paper or
                // staple checks have already given a verdict.
                if (restriction == null)
                {
                    return null;
                }
                #region 比較
                // The cost limit is parsed as a double through ParseStringToDouble, so fractional
                // amounts can be compared.
                double rest = XmlUtility.GetInstance().ParseStringToDouble(settings[Resources.STR_XML_COST2]);
                string carryover = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_USERSETTING, userID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_CARRYOVER);
                if (carryover != null && carryover == Resources.STR_XML_CARRYOVERON)
                {
                    string carryovercost = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_USERSETTING, userID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_CARRYOVERCOST);
                    if (carryovercost != null && carryovercost != string.Empty)
                    {
                        rest += XmlUtility.GetInstance().ParseStringToDouble(carryovercost);
                    }
                }
                // Only the first user element of the job account result is read.
                XmlNodeList idnodes = restriction.GetElementsByTagName(Resources.STR_XML_USER);
                if (idnodes.Count != 0)
                {
                    XmlElement ee = (XmlElement)idnodes.Item(0);
                    foreach (XmlElement ee2 in ee.ChildNodes)
                    {
                        if (ee2.Name == Resources.STR_XML_SUMMATION)
                        {
                            // The whole text of the summation element is read as the amount spent.
                            if (rest <= XmlUtility.GetInstance().ParseStringToDouble(ee2.InnerText))
                            {
                                // Example: a cost limit of 100.5 with 100.5 spent gives OFF.
                                onoff = Resources.STR_OFF;
                                break;
                            }
                            else if (onoff == string.Empty)
                            {
                                onoff = Resources.STR_ON;
                            }
                            break;
                        }
                    }
                }
                #endregion // 比較
            }
            #endregion // 予算

            // With no enabled limit, or no summation found, onoff stays empty and no printer is
            // changed.
            if (onoff != string.Empty)
            {
                #region 属性を更新する
                // The verdict is applied to every printer that lists the user.
                return ChangeUserAttribute(relatedlist, userID, onoff);
                #endregion // 属性を更新する
            }
            // Null, whether from no verdict or from any earlier exit, means no printer was
            // changed.
            return null;
        }

        /// <summary>
        /// プライオリティを取得する
        /// </summary>
        /// <param name="ugid">ユーザーグループID</param>
        /// <param name="priorityList">プライオリティリスト</param>
        /// <returns>プライオリティ(0、1、2・・・)</returns>
        public int GetPriority(int ugid,List<int> priorityList)
        {
            // Returns the index of ugid in priorityList, so 0 is the highest priority. An ID not
            // in the list also gets 0 and therefore ranks level with the first group. Example: {7,
            // 3, 9} gives 1 for group 3 and 0 for group 5.
            for (int i = 0; i < priorityList.Count; i++)
            {
                // IDs are compared by value, and the first occurrence in the list wins.
                if(ugid == priorityList[i]){
                    return i;
                }
            }
            // An empty list also gives 0.
            return 0;
        }

        /// <summary>
        /// ユーザーグループ属性の優先保持数を確認する
        /// </summary>
        /// <param name="userGroupID">対象のユーザーグループID</param>
        /// <returns>処理結果</returns>
        public List<Dictionary<string, object>> LimitCheckUserGroup(int userGroupID)
        {
            #region 強制ON、OFFを行うユーザーグループが関連するプリンターIDを独自XMLにして取得する
            // Nothing is checked for a group that is listed on no printer.
            List<int> relatedlist = GetPrinterIDRelatesToUserGroup(userGroupID);
            // A null from the printer search also ends the check.
            if (relatedlist == null || relatedlist.Count == 0)
            {
                return null;
            }
            // USERGROUPS as the name gives a user group child in the query element.
            XmlElement userele = CreateUserPrinterElement(Resources.STR_XML_USERGROUPS, userGroupID, relatedlist);
            #endregion // 強制ON、OFFを行うユーザーグループが関連するプリンターIDを独自XMLにして取得する

            #region UsageSummary取得条件作成
            Nullable<DateTime> startdate = null;
            // The group's stored settings are read once for all three checks.
            Dictionary<string, string> settings = GetUserGroupProperty(userGroupID);
            if (settings == null)
            {
                return null;
            }
            // The reset-date key must be present in the group settings, as in the user check.
            string elapse = settings[Resources.STR_XML_LATESTRESETUSAGEDATE];
            if (elapse == null || elapse == string.Empty)
            {
                startdate = null;
            }
            else
            {
                startdate = Ralmevex.Valronia.Biz.AccessControl.XmlUtility.GetInstance().ParseElapseTimeToDateTime(int.Parse(elapse));
            }
            #endregion // UsageSummary取得条件作成

            // onoff follows the same rules as in LimitCheckUser: any limit reached gives OFF for
            // good.
            string onoff = string.Empty;
            XmlElement usage = null;

            #region 用紙枚数(1面)
            if (settings.ContainsKey(Resources.STR_XML_PAPERENABLE) && settings[Resources.STR_XML_PAPERENABLE] == Resources.STR_XML_ONE
                && settings.ContainsKey(Resources.STR_XML_PAPER2) && settings[Resources.STR_XML_PAPER2] != string.Empty)
            {
                #region UsageSummaryを取得する
                if (usage == null)
                {
                    usage = Ralmevex.Valronia.Biz.Common.JobAccount.JobAccountFactory.GetInstance().GetComponent().GetUsage(userele, startdate, DateTime.Now);
                }
                XmlElement restriction = usage;
                #endregion // UsageSummaryを取得する
                if (restriction == null)
                {
                    return null;
                }
                #region 比較
                // The paper limit must be a plain integer.
                int rest = int.Parse(settings[Resources.STR_XML_PAPER2]);
                // Carry-over settings are read from the group settings here, not from the user
                // settings.
                string carryover = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_USERGROUPSETTING, userGroupID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_CARRYOVER);
                if (carryover != null && carryover == Resources.STR_XML_CARRYOVERON)
                {
                    string carryoverpaper = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_USERGROUPSETTING, userGroupID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_CARRYOVERPAPER);
                    if (carryoverpaper != null && carryoverpaper != string.Empty)
                    {
                        rest += int.Parse(carryoverpaper);
                    }
                }

                // Unlike the user check, the group's summation is looked for among the top-level
                // children of the usage result, not under a user element.
                foreach (XmlElement ee in restriction.ChildNodes)
                {
                    if (ee.Name == Resources.STR_XML_SUMMATION)
                    {
                        int rate = 0;
                        XmlNodeList list = ee.GetElementsByTagName(Resources.STR_XML_PAPER);
                        // An empty paper list counts as 0 used, as in the user check.
                        if (list.Count == 0)
                        {
                            rate = 0;
                        }
                        else
                        {
                            XmlElement ratio = (XmlElement)list.Item(0);
                            rate = int.Parse(ratio.InnerText);
                        }
                        // Example: limit 300 with carry-over 50 gives 350, so 349 used leaves ON
                        // and 350 used gives OFF.
                        if (rest <= rate)
                        {
                            onoff = Resources.STR_OFF;
                            break;
                        }
                        else if (onoff == string.Empty)
                        {
                            onoff = Resources.STR_ON;
                        }
                        break;
                    }
                }

                #endregion // 比較
            }
            #endregion // 用紙枚数(1面)

            #region 用紙枚数(ステープル)
            if (settings.ContainsKey(Resources.STR_XML_STAPLEENABLE) && settings[Resources.STR_XML_STAPLEENABLE] == Resources.STR_XML_ONE
                && settings.ContainsKey(Resources.STR_XML_STAPLE2) && settings[Resources.STR_XML_STAPLE2] != string.Empty)
            {
                #region UsageSummaryを取得する
                if (usage == null)
                {
                    usage = Ralmevex.Valronia.Biz.Common.JobAccount.JobAccountFactory.GetInstance().GetComponent().GetUsage(userele, startdate, DateTime.Now);
                }
                XmlElement restriction = usage;
                #endregion // UsageSummaryを取得する
                if (restriction == null)
                {
                    return null;
                }
                #region 比較
                // The staple limit and carry-over come from the group settings.
                int rest = int.Parse(settings[Resources.STR_XML_STAPLE2]);
                string carryover = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_USERGROUPSETTING, userGroupID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_CARRYOVER);
                if (carryover != null && carryover == Resources.STR_XML_CARRYOVERON)
                {
                    string carryoverstaple = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_USERGROUPSETTING, userGroupID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_CARRYOVERSTAPLE);
                    if (carryoverstaple != null && carryoverstaple != string.Empty)
                    {
                        rest += int.Parse(carryoverstaple);
                    }
                }

                // The foreach cast needs every top-level child of the usage result to be an
                // element.
                foreach (XmlElement ee in restriction.ChildNodes)
                {
                    if (ee.Name == Resources.STR_XML_SUMMATION)
                    {
                        int rate = 0;
                        XmlNodeList list = ee.GetElementsByTagName(Resources.STR_XML_STAPLE);
                        if (list.Count == 0)
                        {
                            rate = 0;
                        }
                        else
                        {
                            XmlElement ratio = (XmlElement)list.Item(0);
                            rate = int.Parse(ratio.InnerText);
                        }
                        if (rest <= rate)
                        {
                            onoff = Resources.STR_OFF;
                            break;
                        }
                        else if (onoff == string.Empty)
                        {
                            onoff = Resources.STR_ON;
                        }
                        break;
                    }
                }

                #endregion // 比較
            }
            #endregion // 用紙枚数(ステープル)

            #region 予算
            if (settings.ContainsKey(Resources.STR_XML_COSTENABLE) && settings[Resources.STR_XML_COSTENABLE] == Resources.STR_XML_ONE
                && settings.ContainsKey(Resources.STR_XML_COST2) && settings[Resources.STR_XML_COST2] != string.Empty)
            {
                #region JobAccountを取得する
                // The cost result is fetched with the same group query and period.
                XmlElement restriction = Ralmevex.Valronia.Biz.Common.JobAccount.JobAccountFactory.GetInstance().GetComponent().GetJobAccountResult(userele, startdate, DateTime.Now);
                #endregion // JobAccountを取得する
                if (restriction == null)
                {
                    return null;
                }
                #region 比較
                double rest = XmlUtility.GetInstance().ParseStringToDouble(settings[Resources.STR_XML_COST2]);
                string carryover = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_USERGROUPSETTING, userGroupID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_CARRYOVER);
                if (carryover != null && carryover == Resources.STR_XML_CARRYOVERON)
                {
                    string carryovercost = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_USERGROUPSETTING, userGroupID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_CARRYOVERCOST);
                    if (carryovercost != null && carryovercost != string.Empty)
                    {
                        rest += XmlUtility.GetInstance().ParseStringToDouble(carryovercost);
                    }
                }

                // Only the first top-level summation element is read.
                foreach (XmlElement ee in restriction.ChildNodes)
                {
                    if (ee.Name == Resources.STR_XML_SUMMATION)
                    {
                        if (rest <= XmlUtility.GetInstance().ParseStringToDouble(ee.InnerText))
                        {
                            onoff = Resources.STR_OFF;
                            break;
                        }
                        else if (onoff == string.Empty)
                        {
                            onoff = Resources.STR_ON;
                        }
                        break;
                    }
                }
                #endregion // 比較
            }
            #endregion // 予算

            if (onoff != string.Empty)
            {
                #region 属性を更新する
                // The verdict is applied to all printers that list the group, and to those of its
                // users that follow it.
                return ChangeUserGroupAttribute(relatedlist, userGroupID, onoff);
                #endregion // 属性を更新する
            }
            return null;
        }

        /// <summary>
        /// ユーザーグループがプリンターに属しているかどうかを取得する
        /// </summary>
        /// <param name="ugid">ユーザーグループID</param>
        /// <param name="pid">プリンターID</param>
        /// <returns>属している場合はTrue、属していない場合はFalse</returns>
        public bool IsUserGroupRelatesToPrinter(int ugid, int pid)
        {
            // Reads the printer's stored user groups on every call; no stored element means not
            // related.
            XmlElement pelement = DatabaseAccessor.GetInstance().GetXmlData(Resources.STR_XML_PRINTERSETTING, pid.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_USERGROUPS, null, null);
            if (pelement == null)
            {
                return false;
            }
            // The match is made on the ID text ugid.ToString(), written in the current culture.
            XmlElement element = XmlUtility.GetInstance().GetAttributeElement(pelement, Resources.STR_XML_USERGROUP, Resources.STR_XML_ID, ugid.ToString());
            if (element == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// ユーザーがプリンターに属しているかどうかを取得する
        /// </summary>
        /// <param name="uid">ユーザーID</param>
        /// <param name="pid">プリンターID</param>
        /// <returns>属している場合はTrue、属していない場合はFalse</returns>
        public bool IsUserRelatesToPrinter(int uid, int pid)
        {
            // Reads the printer's stored users on every call; no stored element means not related.
            XmlElement pelement = DatabaseAccessor.GetInstance().GetXmlData(Resources.STR_XML_PRINTERSETTING, pid.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_USERS, null, null);
            if (pelement == null)
            {
                return false;
            }
            // The match is made on the ID text uid.ToString(), written in the current culture.
            XmlElement element = XmlUtility.GetInstance().GetAttributeElement(pelement, Resources.STR_XML_USER, Resources.STR_XML_ID, uid.ToString());
            if (element == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// アクセスコントロールを行う
        /// ユーザIDとユーザグループIDのうちどちらかのみを指定するが
        /// 両方指定された場合、ユーザIDだけチェックする。
        /// </summary>
        /// <param name="target">アクセスコントロールを行う対象IDの辞書</param>
        /// <returns>アクセスコントロールを行った結果</returns>
        public List<Dictionary<string, object>> AccessControl(Dictionary<string, string> target)
        {
            // Both keys are required. The category then decides between the user check and the
            // group check, and any other category returns null.
            if (!target.ContainsKey(Resources.STR_XML_CATEGORY) || !target.ContainsKey(Resources.STR_XML_ID))
            {
                // Missing keys return null before any settings are read.
                return null;
            }

            if (target[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USER)
            {
                // The ID must be a decimal integer; int.Parse throws otherwise.
                int uid = int.Parse(target[Resources.STR_XML_ID]);

                #region どのスイッチもオフの場合は何もしない
                // The user's stored settings decide whether any check is needed at all.
                Dictionary<string, string> settings = GetUserProperty(uid);
                if (settings == null)
                {
                    return null;
                }
                // All three enable keys must be present. With all three at ZERO, no usage is even
                // read.
                if (settings[Resources.STR_XML_PAPERENABLE] == Resources.STR_XML_ZERO
                    && settings[Resources.STR_XML_COSTENABLE] == Resources.STR_XML_ZERO
                    && settings[Resources.STR_XML_STAPLEENABLE] == Resources.STR_XML_ZERO)
                {
                    return null;
                }
                #endregion // どのスイッチもオフの場合は何もしない


                #region 合算OFFでユーザーグループに属するならば何もしない
                // Only groups that are listed on at least one printer count here; membership in
                // unlisted groups does not stop the user check. Users with this value are among
                // those that ChangeUserGroupAttribute switches together with their group.
                if (settings[Resources.STR_XML_GROUPPROCESS] == Resources.STR_XML_ONE)
                {
                    try
                    {
                        // A missing user also ends the check with null.
                        IUser user = Ralmevex.Valronia.Biz.Common.User.UserFactory.GetInstance().GetComponent().GetUser(uid);
                        if (user == null)
                        {
                            return null;
                        }
                        // A null group list lets the user check go ahead.
                        List<Ralmevex.Valronia.Biz.Common.User.IUserGroup> dougroup = user.GetUserGroup();
                        if (dougroup != null)
                        {
                            for (int i = 0; i < dougroup.Count; i++)
                            {
                                // Each of the user's groups costs a scan over every printer's
                                // stored user groups.
                                List<int> relatedlist = GetPrinterIDRelatesToUserGroup(dougroup[i].GetGroupID());
                                if (relatedlist != null && relatedlist.Count != 0)
                                {
                                    return null;
                                }
                            }
                        }
                    }
                    catch
                    {
                        // Any failure while looking up the user or their groups also skips the
                        // check.
                        return null;
                    }
                }
                #endregion // 合算OFFでユーザーグループに属するならば何もしない
                // The user check runs only when group-process is not ONE, or when none of the
                // user's groups is listed on any printer.
                return LimitCheckUser(uid);
            }
            if (target[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USERGROUP)
            {
                // The group ID must be a decimal integer as well.
                int ugid = int.Parse(target[Resources.STR_XML_ID]);

                #region どのスイッチもオフの場合は何もしない
                Dictionary<string, string> settings = GetUserGroupProperty(ugid);
                if (settings == null)
                {
                    return null;
                }
                // The group's three enable keys must be present too.
                if (settings[Resources.STR_XML_PAPERENABLE] == Resources.STR_XML_ZERO
                    && settings[Resources.STR_XML_COSTENABLE] == Resources.STR_XML_ZERO
                    && settings[Resources.STR_XML_STAPLEENABLE] == Resources.STR_XML_ZERO)
                {
                    return null;
                }
                #endregion // どのスイッチもオフの場合は何もしない
                // Group checks have no group-process test, so they always go on to
                // LimitCheckUserGroup once a limit is enabled.
                return LimitCheckUserGroup(ugid);
            }
            // A category other than USER and USERGROUP gives null.
            return null;
        }

        /// <summary>
        /// プリンターを同期する
        /// </summary>
        /// <returns>処理結果</returns>
        public XmlElement Syncronize(bool bCheckLockCounter)
        {
            XmlDocument document = new XmlDocument();
            // Result is set first, so an early return after a failed printer lookup hands back an
            // empty PRINTERS element.
            Result = document.CreateElement(Resources.STR_XML_PRINTERS);

            #region SPECがNULLの場合はすべてのプリンターが対象になる
            // With no spec, every printer the component knows is synchronised, each with a null
            // spec.
            if (Spec == null)
            {
                IPrinterGroup noprintergroup;
                try
                {
                    // The as cast gives null when the component returns something other than an
                    // IPrinterGroup, which also ends the call.
                    noprintergroup = Ralmevex.Valronia.Biz.Common.Printer.PrinterFactory.GetInstance().GetComponent().GetAllPrinters() as IPrinterGroup;
                }
                catch (Exception)
                {
                    return Result;
                }
                if (noprintergroup == null)
                {
                    return Result;
                }
                List<Ralmevex.Valronia.Biz.Common.Printer.IPrinter> noprinterlist;
                try
                {
                    noprinterlist = noprintergroup.GetPrinters();
                }
                catch (Exception)
                {
                    return Result;
                }
                if (noprinterlist == null)
                {
                    return Result;
                }
                foreach (Ralmevex.Valronia.Biz.Common.Printer.IPrinter noprinter in noprinterlist)
                {
                    // Every printer the component lists is added, each with no spec.
                    TargetPrinter noTargetPrinter = AddPrinter(noprinter.GetPrinterID());
                    noTargetPrinter.Spec = null;
                    // The caller's lock-counter choice is passed to every worker.
                    noTargetPrinter.CheckLockCounter = bCheckLockCounter;
                    Thread thr = new Thread(new ThreadStart(noTargetPrinter.SyncronizeEx));
                    noTargetPrinter.Thread = thr;
                    noTargetPrinter.Thread.IsBackground = true;
                }
            }
            #endregion // SPECがNULLの場合はすべてのプリンターが対象になる
            else
            {
                // Only direct children of Spec are read here, and each must be an element for the
                // foreach cast.
                foreach (XmlElement element in Spec.ChildNodes)
                {
                    #region PRINTER
                    if (element.Name == Resources.STR_XML_PRINTER)
                    {
                        int pid = int.Parse(element.GetAttribute(Resources.STR_XML_ID));
                        // An unknown printer ID is skipped without a thread or a result.
                        TargetPrinter targetPrinter = AddPrinter(pid);
                        if (targetPrinter == null)
                        {
                            continue;
                        }
                        // The request element itself becomes the spec of this printer.
                        targetPrinter.Spec = element;
                        targetPrinter.CheckLockCounter = bCheckLockCounter;
                        Thread thr = new Thread(new ThreadStart(targetPrinter.SyncronizeEx));
                        targetPrinter.Thread = thr;
                        targetPrinter.Thread.IsBackground = true;
                    }
                    #endregion
                    #region PRINTERGROUP
                    // Group elements cause no device access. The group's stored defaults are reset
                    // in the database: a single user entry with ID ZERO, empty user groups and
                    // logins, the PIN entries LOCALPRINTID and EMAILTOPRINTID, and the
                    // OTHERAPPLICATIONS, OTHERURLS and OTHERHOSTNAMES entries.
                    if (element.Name == Resources.STR_XML_PRINTERGROUP)
                    {
                        XmlDocument printergroupdocument = new XmlDocument();
                        XmlElement aclele = printergroupdocument.CreateElement(Resources.STR_XML_ACL);
                        aclele.InnerText = Resources.STR_XML_ZERO;
                        XmlElement usersele = printergroupdocument.CreateElement(Resources.STR_XML_USERS);
                        XmlElement userele = printergroupdocument.CreateElement(Resources.STR_XML_USER);
                        userele.SetAttribute(Resources.STR_XML_ID, Resources.STR_XML_ZERO);
                        userele.AppendChild(aclele);
                        usersele.AppendChild(userele);
                        // The group's stored settings are keyed by the ID attribute text exactly
                        // as written in the request.
                        DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERGROUPSETTING, element.GetAttribute(Resources.STR_XML_ID), Resources.STR_XML_USERS, usersele);
                        // User groups are cleared by storing an empty string rather than an
                        // element.
                        DatabaseAccessor.GetInstance().SetStringData(Resources.STR_XML_PRINTERGROUPSETTING, element.GetAttribute(Resources.STR_XML_ID), Resources.STR_XML_USERGROUPS, string.Empty);

                        XmlElement pinsele = printergroupdocument.CreateElement(Resources.STR_XML_PINS);
                        XmlElement localPrintPinEle = printergroupdocument.CreateElement(Resources.STR_XML_PIN);
                        localPrintPinEle.SetAttribute(Resources.STR_XML_ID, Resources.STR_XML_LOCALPRINTID);
                        localPrintPinEle.AppendChild(aclele);
                        pinsele.AppendChild(localPrintPinEle);
                        XmlElement emailToPrintPinEle = printergroupdocument.CreateElement(Resources.STR_XML_PIN);
                        emailToPrintPinEle.SetAttribute(Resources.STR_XML_ID, Resources.STR_XML_EMAILTOPRINTID);
                        emailToPrintPinEle.AppendChild(aclele);
                        pinsele.AppendChild(emailToPrintPinEle);
                        DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERGROUPSETTING, element.GetAttribute(Resources.STR_XML_ID), Resources.STR_XML_PINS, pinsele);
                        // Logins are cleared with an empty string as well.
                        DatabaseAccessor.GetInstance().SetStringData(Resources.STR_XML_PRINTERGROUPSETTING, element.GetAttribute(Resources.STR_XML_ID), Resources.STR_XML_LOGINS, string.Empty);

                        XmlElement applicationsele = printergroupdocument.CreateElement(Resources.STR_XML_APPLICATIONS);
                        XmlElement applicationel = printergroupdocument.CreateElement(Resources.STR_XML_APPLICATION);
                        applicationel.SetAttribute(Resources.STR_XML_ID, Resources.STR_XML_OTHERAPPLICATIONS);
                        applicationel.AppendChild(aclele);
                        applicationsele.AppendChild(applicationel);
                        DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERGROUPSETTING, element.GetAttribute(Resources.STR_XML_ID), Resources.STR_XML_APPLICATIONS, applicationsele);

                        XmlElement documentsele = printergroupdocument.CreateElement(Resources.STR_XML_DOCUMENTS);
                        XmlElement documentel = printergroupdocument.CreateElement(Resources.STR_XML_DOCUMENT);
                        documentel.SetAttribute(Resources.STR_XML_ID, Resources.STR_XML_OTHERURLS);
                        documentel.AppendChild(aclele);
                        documentsele.AppendChild(documentel);
                        DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERGROUPSETTING, element.GetAttribute(Resources.STR_XML_ID), Resources.STR_XML_DOCUMENTS, documentsele);

                        XmlElement hostsele = printergroupdocument.CreateElement(Resources.STR_XML_HOSTS);
                        XmlElement hostel = printergroupdocument.CreateElement(Resources.STR_XML_HOST);
                        hostel.SetAttribute(Resources.STR_XML_ID, Resources.STR_XML_OTHERHOSTNAMES);
                        hostel.AppendChild(aclele);
                        hostsele.AppendChild(hostel);
                        DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERGROUPSETTING, element.GetAttribute(Resources.STR_XML_ID), Resources.STR_XML_HOSTS, hostsele);

                        // The remaining group defaults are reset only for elements that the
                        // request names somewhere in Spec.
                        if (this.Spec == null || this.Spec.GetElementsByTagName(Resources.STR_XML_PRINTCONTROL).Count != 0)
                        {
                            // Example: any PRINTCONTROL element anywhere in Spec resets the
                            // group's print control to ON.
                            XmlElement printControlEle = printergroupdocument.CreateElement(Resources.STR_XML_PRINTCONTROL);
                            printControlEle.InnerText = Resources.STR_ON;
                            DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERGROUPSETTING, element.GetAttribute(Resources.STR_XML_ID), Resources.STR_XML_PRINTCONTROL, printControlEle);
                        }
                        if (this.Spec == null || this.Spec.GetElementsByTagName(Resources.STR_XML_PRINTPOLICY).Count != 0)
                        {
                            XmlElement printPolicyElem = printergroupdocument.CreateElement(Resources.STR_XML_PRINTPOLICY);
                            // Print policy is reset to ONE.
                            printPolicyElem.InnerText = Resources.STR_XML_ONE;
                            DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERGROUPSETTING, element.GetAttribute(Resources.STR_XML_ID), Resources.STR_XML_PRINTPOLICY, printPolicyElem);
                        }

                        if (this.Spec == null || this.Spec.GetElementsByTagName(Resources.STR_XML_PANELACCESSCONTROL).Count != 0)
                        {
                            XmlElement printerPanelElem = printergroupdocument.CreateElement(Resources.STR_XML_PANELACCESSCONTROL);
                            printerPanelElem.InnerText = Resources.STR_XML_ZERO;
                            DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERGROUPSETTING, element.GetAttribute(Resources.STR_XML_ID), Resources.STR_XML_PANELACCESSCONTROL, printerPanelElem);
                        }
                        if (this.Spec == null || this.Spec.GetElementsByTagName(Resources.STR_XML_PANELAUTHMETHOD).Count != 0)
                        {
                            XmlElement panelAuthElem = printergroupdocument.CreateElement(Resources.STR_XML_PANELAUTHMETHOD);
                            panelAuthElem.InnerText = Resources.STR_XML_ZERO;
                            DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERGROUPSETTING, element.GetAttribute(Resources.STR_XML_ID), Resources.STR_XML_PANELAUTHMETHOD, panelAuthElem);
                        }
                        if (this.Spec == null || this.Spec.GetElementsByTagName(Resources.STR_XML_JOBACCOUNTMODE).Count != 0)
                        {
                            XmlElement jobaccounttElem = printergroupdocument.CreateElement(Resources.STR_XML_JOBACCOUNTMODE);
                            jobaccounttElem.InnerText = Resources.STR_XML_ZERO;
                            DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERGROUPSETTING, element.GetAttribute(Resources.STR_XML_ID), Resources.STR_XML_JOBACCOUNTMODE, jobaccounttElem);

                        }
                        if (this.Spec == null || this.Spec.GetElementsByTagName(Resources.STR_XML_ACCESSCONTROLMODE).Count != 0)
                        {
                            XmlElement accesscontrolmodeElem = printergroupdocument.CreateElement(Resources.STR_XML_ACCESSCONTROLMODE);
                            // Access control mode is reset to ONE, while the job account, log-full
                            // and panel settings are reset to ZERO.
                            accesscontrolmodeElem.InnerText = Resources.STR_XML_ONE;
                            DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERGROUPSETTING, element.GetAttribute(Resources.STR_XML_ID), Resources.STR_XML_ACCESSCONTROLMODE, accesscontrolmodeElem);

                        }
                        if (this.Spec == null || this.Spec.GetElementsByTagName(Resources.STR_XML_LOGFULLMODE).Count != 0)
                        {
                            XmlElement logfullmodeElem = printergroupdocument.CreateElement(Resources.STR_XML_LOGFULLMODE);
                            logfullmodeElem.InnerText = Resources.STR_XML_ZERO;
                            DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERGROUPSETTING, element.GetAttribute(Resources.STR_XML_ID), Resources.STR_XML_LOGFULLMODE, logfullmodeElem);

                        }
                        if (this.Spec == null || this.Spec.GetElementsByTagName(Resources.STR_XML_TRANSMITCARDTABLE).Count != 0)
                        {
                            XmlElement transmitcardtableElem = printergroupdocument.CreateElement(Resources.STR_XML_TRANSMITCARDTABLE);
                            // Card table transmission and card second authentication are reset to
                            // OFF.
                            transmitcardtableElem.InnerText = Resources.STR_OFF;
                            DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERGROUPSETTING, element.GetAttribute(Resources.STR_XML_ID), Resources.STR_XML_TRANSMITCARDTABLE, transmitcardtableElem);
                        }
                        if (this.Spec == null || this.Spec.GetElementsByTagName(Resources.STR_XML_CARDSECONDAUTHABLE).Count != 0)
                        {
                            XmlElement cardsecondauthableElem = printergroupdocument.CreateElement(Resources.STR_XML_CARDSECONDAUTHABLE);
                            cardsecondauthableElem.InnerText = Resources.STR_OFF;
                            DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERGROUPSETTING, element.GetAttribute(Resources.STR_XML_ID), Resources.STR_XML_CARDSECONDAUTHABLE, cardsecondauthableElem);
                        }
                        if (this.Spec == null || this.Spec.GetElementsByTagName(Resources.STR_XML_DEVICEPASSWORD).Count != 0)
                        {
                            // The device password and the reasonable interval are cleared with
                            // empty strings.
                            DatabaseAccessor.GetInstance().SetStringData(Resources.STR_XML_PRINTERGROUPSETTING, element.GetAttribute(Resources.STR_XML_ID), Resources.STR_XML_DEVICEPASSWORD, string.Empty);
                        }
                        if (this.Spec == null || this.Spec.GetElementsByTagName(Resources.STR_XML_REASONABLEINTERVAL).Count != 0)
                        {
                            DatabaseAccessor.GetInstance().SetStringData(Resources.STR_XML_PRINTERGROUPSETTING, element.GetAttribute(Resources.STR_XML_ID), Resources.STR_XML_REASONABLEINTERVAL, string.Empty);

                        }
                    }
                    #endregion
                }

            }

            int threadCount = 0;
            bool stopped;
            do
            {
                foreach (TargetPrinter printer in TargetPrinters)
                {
                    #region 実行検査
                    // Only printers get threads, since group elements are handled inline above.
                    if ((printer.Thread.ThreadState & System.Threading.ThreadState.Unstarted) > 0)
                    {
                        // With 200 printers or fewer, all threads start on the first pass; the
                        // limit of 100 counted threads applies only above that. Example: 150
                        // printers start at once, while with 250 printers the first 100 start.
                        if (TargetPrinters.Count <= 200 || threadCount < 100)
                        {
                            printer.Thread.Start();
                            ++threadCount;
                        }
                    }
                    #endregion // 実行検査
                }
                // The wait comes before the stop check, so the call takes at least one second.
                Thread.Sleep(1000);
                #region 終了検査
                stopped = true;
                foreach (TargetPrinter printer in TargetPrinters)
                {
                    if ((printer.Thread.ThreadState & System.Threading.ThreadState.Stopped) == 0)
                    {
                        stopped = false;
                    }
                    else
                    {
                        --threadCount;
                    }
                }
                #endregion // 終了検査
            } while (!stopped);

            #region 解放
            // Database writes happen in one batch here, after every worker has stopped.
            Dictionary<string, Dictionary<string, string>> writeDBDataSet = new Dictionary<string, Dictionary<string, string>>();

            foreach (TargetPrinter targetPrinter in TargetPrinters)
            {
                // The order of results follows the order in which printers were first collected.
                Result.AppendChild(document.ImportNode(targetPrinter.Result, true));
                if (!writeDBDataSet.ContainsKey(targetPrinter.PrinterID.ToString(CultureInfo.InvariantCulture)))
                {
                    writeDBDataSet.Add(targetPrinter.PrinterID.ToString(CultureInfo.InvariantCulture), targetPrinter.WriteDBData);
                }
                else
                {
                    writeDBDataSet[targetPrinter.PrinterID.ToString(CultureInfo.InvariantCulture)] = targetPrinter.WriteDBData;
                }
            }

            // The batch includes printers collected by earlier calls on this instance.
            DatabaseAccessor.GetInstance().SetStringDataSet(Resources.STR_XML_PRINTERSETTING, writeDBDataSet);
            #endregion // 解放

            return Result;
        }

        /// <summary>
        /// ユーザーを同期する
        /// </summary>
        /// <returns>処理結果</returns>
        public XmlElement SyncronizeUser(AccessControlComponent accomponent)
        {
            // Runs on the calling thread: every printer, and then every printer group, whose
            // stored access control mode is ZERO receives the same user and group lists. No users
            // at all returns null without touching any device.
            List<Ralmevex.Valronia.Biz.Common.User.IUser> userlist;
            try
            {
                // A failure to read users returns null before any device is touched.
                userlist = Ralmevex.Valronia.Biz.Common.User.UserFactory.GetInstance().GetComponent().GetUserNoReserved();
            }
            catch (Exception)
            {
                return null;
            }
            if (userlist == null || userlist.Count == 0)
            {
                return null;
            }
            List<Ralmevex.Valronia.Biz.Common.User.IUserGroup> grouplist;
            try
            {
                // A null group list is not checked here and is passed on to every printer and
                // group as it is.
                grouplist = Ralmevex.Valronia.Biz.Common.User.UserFactory.GetInstance().GetComponent().GetGroup();
            }
            catch (Exception)
            {
                return null;
            }
            // Stays false when the system path or the card table cannot be read. Otherwise it
            // follows the card table's UpdateCardIdFlag and is passed to every printer below.
            bool mustUpdateCardIDFlag = false;
            string gaiaabspath;
            try{
				gaiaabspath = SettingFactory.GetInstance().GetComponent().GetSystemSetting(Resources.STR_GAIAABSPATH);
			}catch(Exception){
				gaiaabspath = null;
			}
            if (gaiaabspath != null)
            {
                string CardTablepath = System.IO.Path.Combine(gaiaabspath, Resources.STR_CARDTABLEPATH);
                if (CardTablepath != null && CardTablepath != string.Empty)
                {
                    CardTable cardtable = new CardTable();
                    if (cardtable != null)
                    {
                        // The card table is loaded only to read UpdateCardIdFlag and is not saved
                        // here.
                        cardtable.Load(CardTablepath);
                        if (cardtable.UpdateCardIdFlag)
                        {
                            mustUpdateCardIDFlag = true;
                        }
                    }
                }
            }
            // The printers come from the database, filtered by their stored access control mode,
            // not from the printer component.
            List<int> plist = DatabaseAccessor.GetInstance().GetDeviceIDList(Resources.STR_XML_PRINTERSETTING, Resources.STR_XML_ACCESSCONTROLMODE, Resources.STR_XML_ZERO);
            if (plist != null)
            {
                foreach (int pid in plist)
                {
                    TargetPrinter targetPrinter = AddPrinter(pid);
                    // Each printer receives the full user and group lists plus the card flag, and
                    // the calls run one after another.
                    targetPrinter.SyncronizeUser(userlist, grouplist, mustUpdateCardIDFlag, accomponent);
                }
            }

            List<int> pglist = DatabaseAccessor.GetInstance().GetDeviceIDList(Resources.STR_XML_PRINTERGROUPSETTING, Resources.STR_XML_ACCESSCONTROLMODE, Resources.STR_XML_ZERO);
            if (pglist != null)
            {
                foreach (int pgid in pglist)
                {
                    TargetPrinterGroup targetPrinterGroup = AddPrinterGroup(pgid);
                    // Groups get the same lists but no card flag.
                    targetPrinterGroup.SyncronizeUser(userlist, grouplist, accomponent);
                }
            }

            #region 解放
            // The response covers every printer and group this instance has collected that has a
            // result, including ones added by earlier calls.
            XmlDocument document = new XmlDocument();
            // The response is rebuilt after all printers and groups have been handled.
            Result = document.CreateElement(Resources.STR_XML_PRINTERS);
            foreach (TargetPrinter targetPrinter in TargetPrinters)
            {
                if (targetPrinter.Result != null)
                {
                    Result.AppendChild(document.ImportNode(targetPrinter.Result, true));
                }
            }
            foreach (TargetPrinterGroup targetPrinterGroup in TargetPrinterGroups)
            {
                if (targetPrinterGroup.Result != null)
                {
                    Result.AppendChild(document.ImportNode(targetPrinterGroup.Result, true));
                }
            }
            #endregion // 解放
            return Result;
        }

        /// <summary>
        /// ユーザーグループの制限値の優先順位を設定する
        /// </summary>
        /// <param name="priority">ユーザーグループID</param>
        public void SetUserGroupLimitPriority(List<int> priority)
        {
            // Numbers start at 1 and follow the given order. IDs that match no group are skipped
            // without using a number. Groups not named in the list are numbered after the named
            // ones, in the order GetGroup returns them. Example: groups 1, 2 and 3 with priority
            // {3, 9, 1} store 1 for group 3, 2 for group 1 and 3 for group 2. Nothing is stored
            // when the group list is null.
            List<Ralmevex.Valronia.Biz.Common.User.IUserGroup> nolimitgrouplist = Ralmevex.Valronia.Biz.Common.User.UserFactory.GetInstance().GetComponent().GetGroup();
            // A null group list leaves every stored priority as it was.
            if (nolimitgrouplist != null)
            {
                int prioritynum = 1;
                for (int i = 0; i < priority.Count; i++)
                {
                    // A duplicate ID in priority is found again and gets a later number. With {3,
                    // 3}, group 3 ends with number 2, which is written last.
                    Ralmevex.Valronia.Biz.Common.User.IUserGroup grp = nolimitgrouplist.Find(delegate(Ralmevex.Valronia.Biz.Common.User.IUserGroup g) { return g.GetGroupID() == priority[i]; });
                    if (grp != null)
                    {
                        Dictionary<string, string> settings = new Dictionary<string, string> {
                        { Resources.STR_XML_LIMITVALUEPRIORITY, prioritynum.ToString() }
                        };
                        // This goes through SaveUserProperty, which also stamps the reset base
                        // date on any group that has none yet.
                        SetUserGroupProperty(grp.GetGroupID(), settings);
                        // The number only advances for an ID that matched a group.
                        prioritynum++;
                    }
                }
                for (int i = 0; i < nolimitgrouplist.Count; i++)
                {
                    // Groups absent from priority keep the order that GetGroup returns.
                    if (!priority.Contains(nolimitgrouplist[i].GetGroupID()))
                    {
                        Dictionary<string, string> settings = new Dictionary<string, string> { 
                        { Resources.STR_XML_LIMITVALUEPRIORITY, prioritynum.ToString() }
                        };
                        SetUserGroupProperty(nolimitgrouplist[i].GetGroupID(), settings);
                        prioritynum++;
                    }
                }
            }
        }

        /// <summary>
        /// ユーザーグループの制限値の優先順位を取得する
        /// </summary>
        /// <returns>ユーザーグループIDのリスト</returns>
        public List<int> GetUserGroupLimitPriority()
        {
            // Rebuilds the order from the stored numbers 1 to the group count, and a number that
            // no group holds is skipped. When two groups hold the same number, Find takes the
            // first in list order. The other one joins the groups without a usable number, which
            // are appended in GetGroup order. Example: group 3 holds 1, group 1 holds 2 and group
            // 2 holds none, giving {3, 1, 2}.
            List<Ralmevex.Valronia.Biz.Common.User.IUserGroup> nolimitgrouplist = Ralmevex.Valronia.Biz.Common.User.UserFactory.GetInstance().GetComponent().GetGroup();
            if (nolimitgrouplist != null)
            {
                List<int> priority = new List<int>();
                // Candidate numbers run from 1 to the group count, so a group whose stored number
                // is higher than that is never matched and goes to the tail.
                for (int i = 1; i <= nolimitgrouplist.Count; i++)
                {
                    // Each group's settings are read once per candidate number, so a call costs
                    // about n² reads for n groups. The priority key must exist, and any non-empty
                    // value must be numeric.
                    Ralmevex.Valronia.Biz.Common.User.IUserGroup grp = nolimitgrouplist.Find(delegate(Ralmevex.Valronia.Biz.Common.User.IUserGroup g) { Dictionary<string, string> settings = GetUserGroupProperty(g.GetGroupID()); return (settings != null && (settings[Resources.STR_XML_LIMITVALUEPRIORITY] != null && settings[Resources.STR_XML_LIMITVALUEPRIORITY] != string.Empty && int.Parse(settings[Resources.STR_XML_LIMITVALUEPRIORITY]) == i)); });
                    if (grp != null)
                    {
                        // Each matched group is listed once for each number it holds.
                        priority.Add(grp.GetGroupID());
                    }
                }
                for (int i = 0; i < nolimitgrouplist.Count; i++)
                {
                    if (!priority.Contains(nolimitgrouplist[i].GetGroupID()))
                    {
                        priority.Add(nolimitgrouplist[i].GetGroupID());
                    }
                }
                // The list names every group, so GetPriority finds each of them.
                return priority;
            }
            // Null means the groups could not be listed.
            return null;
        }

        /// <summary>
        /// プロパティを保存する
        /// </summary>
        /// <param name="settingname">保存先</param>
        /// <param name="uid">ユーザーID</param>
        /// <param name="property">プロパティ</param>
        public void SaveUserProperty(string settingname, int uid, Dictionary<string, string> property)
        {
            // 規定リセット日基準日（初回の属性設定時にセットされる）
            string start = DatabaseAccessor.GetInstance().GetStringData(settingname, uid.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_LATESTRESETUSAGEDATE);
            // Any later save, whatever keys it carries, leaves the stored date untouched.
            if (start == null || start == string.Empty)
            {
                // The reset base date is stored as elapsed-time text, the form that the limit
                // checks parse back.
                DatabaseAccessor.GetInstance().SetStringData(settingname, uid.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_LATESTRESETUSAGEDATE, Ralmevex.Valronia.Biz.AccessControl.XmlUtility.GetInstance().ParseDateTimeToElapseTime(DateTime.Now).ToString());
            }

            // Only keys present in property are written, and absent keys keep their stored value.
            // A key that is present with an empty value overwrites the stored one.
            if (property.ContainsKey(Resources.STR_XML_GROUPPROCESS))
            {
                // Group-process decides whether a user follows the group's limits.
                DatabaseAccessor.GetInstance().SetStringData(settingname, uid.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_GROUPPROCESS, property[Resources.STR_XML_GROUPPROCESS]);
            }

            if (property.ContainsKey(Resources.STR_XML_PAPERENABLE))
            {
                DatabaseAccessor.GetInstance().SetStringData(settingname, uid.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_PAPERENABLE, property[Resources.STR_XML_PAPERENABLE]);
            }

            if (property.ContainsKey(Resources.STR_XML_PAPER2))
            {
                DatabaseAccessor.GetInstance().SetStringData(settingname, uid.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_PAPER2, property[Resources.STR_XML_PAPER2]);
            }

            if (property.ContainsKey(Resources.STR_XML_COSTENABLE))
            {
                DatabaseAccessor.GetInstance().SetStringData(settingname, uid.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_COSTENABLE, property[Resources.STR_XML_COSTENABLE]);
            }

            if (property.ContainsKey(Resources.STR_XML_COST2))
            {
                DatabaseAccessor.GetInstance().SetStringData(settingname, uid.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_COST2, property[Resources.STR_XML_COST2]);
            }

            if (property.ContainsKey(Resources.STR_XML_STAPLEENABLE))
            {
                DatabaseAccessor.GetInstance().SetStringData(settingname, uid.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_STAPLEENABLE, property[Resources.STR_XML_STAPLEENABLE]);
            }

            if (property.ContainsKey(Resources.STR_XML_STAPLE2))
            {
                DatabaseAccessor.GetInstance().SetStringData(settingname, uid.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_STAPLE2, property[Resources.STR_XML_STAPLE2]);
            }

            if (property.ContainsKey(Resources.STR_XML_EXCEEDLIMITMAIL))
            {
                DatabaseAccessor.GetInstance().SetStringData(settingname, uid.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_EXCEEDLIMITMAIL, property[Resources.STR_XML_EXCEEDLIMITMAIL]);
            }

            if (property.ContainsKey(Resources.STR_XML_RESETMAIL))
            {
                DatabaseAccessor.GetInstance().SetStringData(settingname, uid.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_RESETMAIL, property[Resources.STR_XML_RESETMAIL]);
            }

            if (property.ContainsKey(Resources.STR_XML_TERMUNIT))
            {
                DatabaseAccessor.GetInstance().SetStringData(settingname, uid.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_TERMUNIT, property[Resources.STR_XML_TERMUNIT]);
            }

            if (property.ContainsKey(Resources.STR_XML_TERM))
            {
                DatabaseAccessor.GetInstance().SetStringData(settingname, uid.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_TERM, property[Resources.STR_XML_TERM]);
            }

            if (property.ContainsKey(Resources.STR_XML_EXPIREDAY))
            {
                DatabaseAccessor.GetInstance().SetStringData(settingname, uid.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_EXPIREDAY, property[Resources.STR_XML_EXPIREDAY]);
            }

            if (property.ContainsKey(Resources.STR_XML_CARRYOVER))
            {
                DatabaseAccessor.GetInstance().SetStringData(settingname, uid.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_CARRYOVER, property[Resources.STR_XML_CARRYOVER]);
            }

            // The limit priority is stored only for user groups; for users the key is ignored.
            if (settingname == Resources.STR_XML_USERGROUPSETTING)
            {
                if (property.ContainsKey(Resources.STR_XML_LIMITVALUEPRIORITY))
                {
                    DatabaseAccessor.GetInstance().SetStringData(settingname, uid.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_LIMITVALUEPRIORITY, property[Resources.STR_XML_LIMITVALUEPRIORITY]);
                }
            }

            if (property.ContainsKey(Resources.STR_XML_USAGEMAILBEFOREEXPIREENABLE))
            {
                DatabaseAccessor.GetInstance().SetStringData(settingname, uid.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_USAGEMAILBEFOREEXPIREENABLE, property[Resources.STR_XML_USAGEMAILBEFOREEXPIREENABLE]);
            }

            if (property.ContainsKey(Resources.STR_XML_USAGEMAILBEFOREEXPIRETERM))
            {
                string usageMailBeforeExpireTermStr;

                // Values below 1 are stored as 1: "0" or "-3" becomes "1", while "5" is kept as
                // written. A non-numeric value throws here, after the keys above have already been
                // written.
                if (int.Parse(property[Resources.STR_XML_USAGEMAILBEFOREEXPIRETERM]) < 1)
                {
                    // The clamp only changes the stored text for values below 1.
                    usageMailBeforeExpireTermStr = "1";
                }
                else
                {
                    usageMailBeforeExpireTermStr = property[Resources.STR_XML_USAGEMAILBEFOREEXPIRETERM];
                }

                DatabaseAccessor.GetInstance().SetStringData(settingname, uid.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_USAGEMAILBEFOREEXPIRETERM, usageMailBeforeExpireTermStr);
            }
        }

        /// <summary>
        /// ユーザープロパティを設定
        /// </summary>
        /// <param name="uid">ユーザーID</param>
        /// <param name="property">プロパティ</param>
        public void SetUserProperty(int uid, Dictionary<string, string> property)
        {
            // Writes under the user settings, keyed by the invariant-culture user ID.
            SaveUserProperty(Resources.STR_XML_USERSETTING, uid, property);
        }

        /// <summary>
        /// ユーザーグループプロパティを設定
        /// </summary>
        /// <param name="ugid">ユーザーグループID</param>
        /// <param name="property">プロパティ</param>
        public void SetUserGroupProperty(int ugid, Dictionary<string, string> property)
        {
            // Writes under the user group settings, which also accept the limit priority key.
            SaveUserProperty(Resources.STR_XML_USERGROUPSETTING, ugid, property);
        }
        /// <summary>
        /// ユーザープロパティ
        /// </summary>
        /// <param name="uid">ユーザーID</param>
        /// <returns>プロパティ</returns>
        public Dictionary<string, string> GetUserProperty(int uid)
        {
            // The limit checks index this dictionary directly, so the keys they read must be
            // present in what it returns.
            return DatabaseAccessor.GetInstance().AcquireUserProperty(Resources.STR_XML_USERSETTING, uid);
        }

        /// <summary>
        /// ユーザーグループプロパティ
        /// </summary>
        /// <param name="ugid">ユーザーグループID</param>
        /// <returns>プロパティ</returns>
        public Dictionary<string, string> GetUserGroupProperty(int ugid)
        {
            // The same reader is used for groups, under the user group settings.
            return DatabaseAccessor.GetInstance().AcquireUserProperty(Resources.STR_XML_USERGROUPSETTING, ugid);
        }

        /// <summary>
        /// カードテーブルを作成する
        /// </summary>
        /// <param name="attributeid">属性ID</param>
        public void CreateCardTable(string attributeid)
        {
            // Any failure while reading users, creating the table or finding the system path ends
            // the call without writing a file.
            List<Ralmevex.Valronia.Biz.Common.User.IUser> userlist = null;
            try
            {
                // A read failure leaves userlist null, which ends the call below.
                userlist = Ralmevex.Valronia.Biz.Common.User.UserFactory.GetInstance().GetComponent().GetUserNoReserved();
            }
            catch (Exception)
            {
            }
            if (userlist == null)
            {
                return;
            }
            CardTable cardtable;
            try
            {
                cardtable = new CardTable();
            }
            catch (Exception)
            {
                return;
            }
            foreach (Ralmevex.Valronia.Biz.Common.User.IUser user in userlist)
            {
                UserRecord record;
                try
                {
                    // A record that cannot be created skips that user.
                    record = new UserRecord();
                }
                catch (Exception)
                {
                    continue;
                }
                // The record carries the user name, the card ID and the PIN.
                record.Name = user.GetUserName();
                // A user without the card attribute gets an empty card ID; a user whose attribute
                // cannot be read is left out.
                if (user.GetPropertys().ContainsKey(attributeid))
                {
                    try
                    {
                        // Example: with attributeid X and a user whose X property is ABC, the card
                        // ID is ABC.
                        record.Cardid = user.GetPropertys()[attributeid];
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                }
                else
                {
                    record.Cardid = string.Empty;
                }
                // ユーザーごとのパスワード
                string userpin2 = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_USERSETTING, user.GetUserID().ToString(CultureInfo.InvariantCulture), Resources.STR_XML_PIN2);
                // パスワード空の場合、カードテーブルに埋め込まない
                if (userpin2 != null && userpin2 != string.Empty)
                {
                    // The stored PIN2 text goes into the record exactly as read from the user
                    // settings.
                    record.Pin = userpin2;
                    cardtable.UserRecordList.Add(record);
                }
            }
			string gaiaabspath;
            try{
				// A failure to read the system path ends the call without saving.
				gaiaabspath = SettingFactory.GetInstance().GetComponent().GetSystemSetting(Resources.STR_GAIAABSPATH);
			}catch(Exception){
				return;
			}
			if (gaiaabspath == null)
            {
                return;
    		}
            // The table file path is the system path combined with the card table path resource.
            string CardTablepath = System.IO.Path.Combine(gaiaabspath, Resources.STR_CARDTABLEPATH);
            if (CardTablepath == null || CardTablepath == string.Empty)
            {
                return;
            }

            // The file is written only after all records have been collected.
            cardtable.Save(CardTablepath);
        }

        /// <summary>
        /// ユーザー属性の整合性を取る
        /// </summary>
        /// <returns>処理結果</returns>
        public XmlElement CheckUserAttribute(AccessControlComponent accomponent)
        {
            IPrinterGroup allprinterlist;
            try
            {
                // Any failure to list the printers returns null before any printer is checked.
                allprinterlist = Ralmevex.Valronia.Biz.Common.Printer.PrinterFactory.GetInstance().GetComponent().GetAllPrinters() as IPrinterGroup;
            }
            catch (Exception)
            {
                return null;
            }
            if (allprinterlist == null)
            {
                return null;
            }
            List<Ralmevex.Valronia.Biz.Common.Printer.IPrinter> printerlist;
            try
            {
                printerlist = allprinterlist.GetPrinters();
            }
            catch (Exception)
            {
                return null;
            }
            if (printerlist == null)
            {
                return null;
            }
            foreach (Ralmevex.Valronia.Biz.Common.Printer.IPrinter printer in printerlist)
            {
                // Printers are checked one after another on the calling thread, and unknown IDs
                // are skipped.
                TargetPrinter targetPrinter = AddPrinter(printer.GetPrinterID());
                if (targetPrinter != null)
                {
                    // Each printer checks its users with the caller's component.
                    targetPrinter.CheckUserAttribute(accomponent);
                }
            }
            XmlDocument document = new XmlDocument();
            Result = document.CreateElement(Resources.STR_XML_PRINTERS);
            // Every collected printer's result is included, including printers added by earlier
            // calls on this instance.
            foreach (TargetPrinter targetPrinter in TargetPrinters)
            {
                if (targetPrinter.Result != null)
                {
                    Result.AppendChild(document.ImportNode(targetPrinter.Result, true));
                }
            }
            return Result;
        }

        /// <summary>
        /// カードテーブルを転送する
        /// </summary>
        /// <param name="pidList">転送するプリンターIDのリスト</param>
        /// <returns>処理結果</returns>
        public Dictionary<int, string> TransmitCardTable(List<int> pidList, AccessControlComponent accomponent)
        {
            // Only printers whose stored card table transmission setting is ON receive the table.
            // The result maps each of them to the text that TransmitCardTable returned. With a
            // null list, every known printer is considered.
            Dictionary<int, string> result = new Dictionary<int, string>();
            // A null list means every printer the component lists, and a non-null list is used as
            // given.
            if (pidList == null)
            {
                // プリンターを一覧
                IPrinterGroup allprinterlist;
                try
                {
                    allprinterlist = Ralmevex.Valronia.Biz.Common.Printer.PrinterFactory.GetInstance().GetComponent().GetAllPrinters() as IPrinterGroup;
                }
                catch (Exception)
                {
                    return null;
                }
                if (allprinterlist == null)
                {
                    return null;
                }
                List<Ralmevex.Valronia.Biz.Common.Printer.IPrinter> printerlist;
                try
                {
                    printerlist = allprinterlist.GetPrinters();
                }
                catch (Exception)
                {
                    return null;
                }
                if (printerlist == null)
                {
                    return null;
                }
                foreach (Ralmevex.Valronia.Biz.Common.Printer.IPrinter printer in printerlist)
                {
                    // The printer ID here is written with the current culture, not the invariant
                    // culture used elsewhere.
                    XmlElement par = DatabaseAccessor.GetInstance().GetXmlData(Resources.STR_XML_PRINTERSETTING, printer.GetPrinterID().ToString(), Resources.STR_XML_TRANSMITCARDTABLE, null, null);
                    if (par != null && par.InnerText == Resources.STR_ON)
                    {

                        // Transmissions run one after another on the calling thread.
                        result.Add(printer.GetPrinterID(), AddPrinter(printer.GetPrinterID()).TransmitCardTable(accomponent));
                    }
                }
            }
            else
            {
                // The IDs are used as given, without checking them against the printer component
                // first.
                foreach (int pid in pidList)
                {
                    // プリンターのカードテーブル自動送信機能を参照する
                    XmlElement par = DatabaseAccessor.GetInstance().GetXmlData(Resources.STR_XML_PRINTERSETTING, pid.ToString(), Resources.STR_XML_TRANSMITCARDTABLE, null, null);
                    if (par != null && par.InnerText == Resources.STR_ON)
                    {
                        // Each ID in pidList must be distinct, because Dictionary.Add throws on a
                        // repeated key.
                        result.Add(pid, AddPrinter(pid).TransmitCardTable(accomponent));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// プリンターのログ取得リアリータイムインターバルを取得する
        /// </summary>
        /// <param name="pid">プリンターID</param>
        /// <returns>ログ取得インターバル</returns>
        public Dictionary<string, int> GetLogReasonableInterval(int pid)
        {
            // Null when the printer ID is unknown.
            TargetPrinter targetPrinter = AddPrinter(pid);
            if (targetPrinter == null)
            {
                return null;
            }
            // The intervals come from the printer's own reader.
            return targetPrinter.GetLogReasonableInterval();
        }

        /// <summary>
        /// プリンターのジョブアカウントを強制的にOFFにする
        /// </summary>
        /// <param name="pid">プリンターID</param>
        public void SetJobAccountOffByForce(int pid)
        {
            // An unknown printer ID is ignored.
            TargetPrinter targetPrinter = AddPrinter(pid);
            if (targetPrinter == null)
            {
                return;
            }
            // The change goes through the printer's own method.
            targetPrinter.SetJobAccountOffByForce();
        }

        /// <summary>
        /// USBメモリ認証用のパスワードファイルを一時ディレクトリに作成する
        /// </summary>
        /// <param name="path">サーバーパス</param>
        public void CreateUserExportFileForClient(string path)
        {
            // A null or empty path writes nothing and leaves the system setting unchanged.
            if (path == null || path == string.Empty)
            {
                return;
            }
            // The file name comes from the export file name resource.
            string filepath = System.IO.Path.Combine(path, Resources.STR_USEREXPORT_FILE_NAME);
            // This entry is written before the user list is read, so the file exists with it even
            // when the list cannot be read. WritePrivateProfileString creates the file if it does
            // not exist.
            WritePrivateProfileString(Resources.STR_XML_JOBACCOUNT, Resources.STR_XML_MODE, "4", filepath);
            List<Ralmevex.Valronia.Biz.Common.User.IUser> userlist;
            try
            {
                userlist = Ralmevex.Valronia.Biz.Common.User.UserFactory.GetInstance().GetComponent().GetUserNoReserved();
            }
            catch (Exception)
            {
                return;
            }
            if (userlist == null)
            {
                return;
            }
            foreach (Ralmevex.Valronia.Biz.Common.User.IUser user in userlist)
            {
                // Users with no name are left out of the file.
                string username = user.GetUserName();
                if (username != null && username != string.Empty)
                {
                    // The PIN2 text is written exactly as stored.
                    string userpin = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_USERSETTING, user.GetUserID().ToString(CultureInfo.InvariantCulture), Resources.STR_XML_PIN2);
                    if (userpin != null && userpin != string.Empty)
                    {
                        // One key per user name, whose value is the PIN and the name separated by
                        // a comma: user1 with PIN 1234 gives 1234,user1. A repeated user name
                        // overwrites the earlier value.
                        WritePrivateProfileString(Resources.STR_XML_JOBACCOUNTID, username, userpin + "," + username, filepath);
                    }
                }
            }

			// A failure to publish the path is swallowed, and the file stays written.
			try{
				// The path is published to the system settings only after all users have been
				// written.
				SettingFactory.GetInstance().GetComponent().SetSystemSetting(Resources.STR_GAIAUSEREXPORTFILEPATH, filepath);
			}catch(Exception){
				return;
			}
        }

        /// <summary>
        /// プリンターの制約設定のデータベースをマージする
        /// </summary>
        /// <param name="printerId">反映するプリンター</param>
        /// <param name="printerIdList">データベースを参照するプリンターリスト</param>
        public void MergePrinterRestrictionDatabase(int printerId,List<int> printerIdList)
        {
            // Merges the stored settings of the listed printers, in list order, into the stored
            // settings of printerId only. No device is contacted.
            TargetPrinter targetPrinter = AddPrinter(printerId);
            if (targetPrinter == null)
            {
                return;
            }

            // A null list from the database starts the merge from an empty list.
            List<AccessRestriction> arlist = targetPrinter.GetUserRestrictionFromDB();
            if (arlist == null)
            {
                arlist = new List<AccessRestriction>();
            }

            // The listed printers are read in list order, and unknown IDs are skipped.
            foreach (int pid in printerIdList)
            {
                TargetPrinter otherTargetPrinter = AddPrinter(pid);
                if (otherTargetPrinter != null)
                {
                    #region その他プリンターのデータベースから取得
                    List<AccessRestriction> otherArlist = otherTargetPrinter.GetUserRestrictionFromDB();
                    // Roles are merged only between two STANDARD printers, and users and user
                    // groups only between printers in the same OpenApi mode. Applications,
                    // documents and hosts are always merged.
                    if (targetPrinter.OpenApiMode == Resources.STR_XML_STANDARD && otherTargetPrinter.OpenApiMode == Resources.STR_XML_STANDARD)
                    {
                        #region ロールをマージする
                        // Roles are merged only when both printers are in STANDARD mode.
                        XmlUtility.GetInstance().MergeAccessRestriction(Resources.STR_XML_ROLE, arlist, otherArlist);
                        #endregion
                    }
                    // Example: a LEGACY target merges users from a LEGACY source but not from a
                    // STANDARD one.
                    if (targetPrinter.OpenApiMode == otherTargetPrinter.OpenApiMode)
                    {
                        #region ユーザー、ユーザーグループをマージする
                        XmlUtility.GetInstance().MergeAccessRestriction(Resources.STR_XML_USER, arlist, otherArlist);
                        XmlUtility.GetInstance().MergeAccessRestriction(Resources.STR_XML_USERGROUP, arlist, otherArlist);
                        #endregion
                    }
                    #region ログイン名をマージする
                    // Only login entries are copied by this loop.
                    foreach (AccessRestriction otherAr in otherArlist)
                    {
                        // Each entry must carry a category, and user entries a name; the indexers
                        // throw otherwise.
                        if (otherAr.Attributes[Resources.STR_XML_CATEGORY] != Resources.STR_XML_LOGIN)
                        {
                            continue;
                        }
                        bool hitUser = false;
                        // A login whose ID equals the name of a user already present is not
                        // copied.
                        foreach (AccessRestriction ar in arlist)
                        {
                            // Users are matched to logins by their NAME attribute against the
                            // login's ID.
                            if (ar.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USER && ar.Attributes[Resources.STR_XML_NAME] == otherAr.Attributes[Resources.STR_XML_ID])
                            {
                                hitUser = true;
                                break;
                            }
                        }
                        if (hitUser)
                        {
                            // ユーザーが定義されているため、ログイン名はコピーしない
                            continue;
                        }
                        bool hitLogin = false;
                        foreach (AccessRestriction ar in arlist)
                        {
                            // A login whose ID is already present is not copied twice.
                            if (ar.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_LOGIN && ar.Attributes[Resources.STR_XML_ID] == otherAr.Attributes[Resources.STR_XML_ID])
                            {
                                hitLogin = true;
                                break;
                            }
                        }
                        if (!hitLogin)
                        {
                            // The login is added as a clone of the other printer's entry.
                            arlist.Add((AccessRestriction)otherAr.Clone());
                        }
                    }
                    #endregion
                    
                    // Logins shadowed by a user of the same name are removed again. This also
                    // covers users brought in by the merge above.
                    List<AccessRestriction> removeArlist = new List<AccessRestriction>();
                    // This pass checks every login in the merged list against every user in it.
                    foreach (AccessRestriction ar in arlist)
                    {
                        if (ar.Attributes[Resources.STR_XML_CATEGORY] != Resources.STR_XML_LOGIN)
                        {
                            continue;
                        }
                        foreach (AccessRestriction user in arlist)
                        {
                            if (user.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USER && user.Attributes[Resources.STR_XML_NAME] == ar.Attributes[Resources.STR_XML_ID])
                            {
                                removeArlist.Add(ar);
                                break;
                            }
                        }
                        
                    }
                    foreach (AccessRestriction removeAr in removeArlist)
                    {
                        // Removal happens after the scan, so the list is not changed while it is
                        // being read.
                        arlist.Remove(removeAr);
                    }

                    #region アプリケーション、ドキュメントURL、ホスト名をマージする
                    // Applications, documents and hosts are merged for every pair of modes.
                    XmlUtility.GetInstance().MergeAccessRestriction(Resources.STR_XML_APPLICATION, arlist, otherArlist);
                    XmlUtility.GetInstance().MergeAccessRestriction(Resources.STR_XML_DOCUMENT, arlist, otherArlist);
                    XmlUtility.GetInstance().MergeAccessRestriction(Resources.STR_XML_HOST, arlist, otherArlist);
                    #endregion
                    #endregion
                }
            }

            // 処理区分をNOPにしてターゲットプリンターに設定する
            foreach (AccessRestriction ar in arlist)
            {
                // Every entry is marked NOP before its copy goes into AccessRestrictionList.
                // arlist itself, now marked, is what gets saved below.
                ar.Attributes.Add(Resources.STR_XML_PROCESS, Resources.STR_XML_NOP);
                targetPrinter.AccessRestrictionList.Add((AccessRestriction)ar.Clone());
            }

            // Roles are saved only when the target is in STANDARD mode.
            if (targetPrinter.OpenApiMode == Resources.STR_XML_STANDARD)
            {
                targetPrinter.SaveUser(Resources.STR_XML_ROLE, Resources.STR_XML_ROLES, null, null, arlist, false);
            }
            targetPrinter.SaveUser(Resources.STR_XML_USER, Resources.STR_XML_USERS, null, null, arlist, false);
            if (targetPrinter.OpenApiMode == Resources.STR_XML_STANDARD)
            {
                // In STANDARD mode user groups go through SaveUser like the other categories, and
                // elsewhere SaveUserGroup stores them.
                targetPrinter.SaveUser(Resources.STR_XML_USERGROUP, Resources.STR_XML_USERGROUPS, null, null, arlist, false);
            }
            else
            {
                targetPrinter.SaveUserGroup(null, null, arlist);
            }
            // Logins, applications, documents and hosts are saved for every mode.
            targetPrinter.SaveUser(Resources.STR_XML_LOGIN, Resources.STR_XML_LOGINS, null, null, arlist, false);
            targetPrinter.SaveUser(Resources.STR_XML_APPLICATION, Resources.STR_XML_APPLICATIONS, null, null, arlist, false);
            targetPrinter.SaveUser(Resources.STR_XML_DOCUMENT, Resources.STR_XML_DOCUMENTS, null, null, arlist, false);
            targetPrinter.SaveUser(Resources.STR_XML_HOST, Resources.STR_XML_HOSTS, null, null, arlist, false);

            // PINs, name PINs, name passwords, and local users and groups are not merged; the
            // target's stored values for them are cleared instead.
            DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERSETTING, printerId.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_PINS, null);
            DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERSETTING, printerId.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_NAMEPINS, null);
            DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERSETTING, printerId.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_NAMEPASSWORDS, null);
            DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERSETTING, printerId.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_LOCALUSERS, null);
            DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERSETTING, printerId.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_LOCALGROUPS, null);
            
        }

        /// <summary>
        /// ターゲットプリンターを追加する
        /// </summary>
        /// <param name="pid">プリンターID</param>
        /// <returns>追加したターゲットプリンター</returns>
        public TargetPrinter AddPrinter(int pid)
        {
            // Returns the TargetPrinter already collected for pid, so state set by an earlier call
            // on this instance, such as Spec, Thread and Result, is reused. A new one is added
            // only when the printer component returns a printer; otherwise the result is null.
            foreach (TargetPrinter printer in TargetPrinters)
            {
                // The search is linear, so its cost grows with the number of targets collected on
                // this instance.
                if (printer.PrinterID == pid)
                {
                    return printer;
                }
            }
            IPrinterComponent printercomponent = null;
            Ralmevex.Valronia.Biz.Common.Printer.IPrinter _printer = null;
            TargetPrinter targetPrinter = null;
            try
            {
                // The printer component is fetched on each miss.
                printercomponent = Ralmevex.Valronia.Biz.Common.Printer.PrinterFactory.GetInstance().GetComponent();
                _printer = printercomponent.GetPrinter(pid);
                if (_printer != null)
                {
                    targetPrinter = new TargetPrinter(pid, _printer);
                    // The new target goes into the backing list, the same one that TargetPrinters
                    // returns.
                    targetPrinters.Add(targetPrinter);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // Null here means the component had no printer for pid.
            return targetPrinter;
        }

        /// <summary>
        /// ターゲットプリンターグループを追加する
        /// </summary>
        /// <param name="pgid">プリンターグループID</param>
        /// <returns>追加したターゲットプリンターグループ</returns>
        public TargetPrinterGroup AddPrinterGroup(int pgid)
        {
            // Never returns null: a group ID unknown elsewhere still gets a new
            // TargetPrinterGroup.
            foreach (TargetPrinterGroup pg in TargetPrinterGroups)
            {
                // Groups are looked up linearly by ID, as printers are.
                if (pg.PrinterGroupID == pgid)
                {
                    return pg;
                }
            }
            TargetPrinterGroup tprintergroup = null;
            // The new group is built from its ID alone.
            tprintergroup = new TargetPrinterGroup(pgid);
            targetPrinterGroups.Add(tprintergroup);
            return tprintergroup;
        }

        /// <summary>
        /// アクセスレストリクションの設定を反映するプリンターのリスト getter
        /// </summary>
        public List<TargetPrinter> TargetPrinters
        {
            // Returns the live list, not a copy, so a caller that adds or removes items changes
            // this instance's targets.
            get { return targetPrinters; }
        }

        /// <summary>
        /// アクセスレストリクションの設定を反映するプリンターグループのリスト getter
        /// </summary>
        public List<TargetPrinterGroup> TargetPrinterGroups
        {
            // Returns the live group list, so changes through it affect this instance.
            get { return targetPrinterGroups; }
        }

        #endregion // LimitCheck 機能
    }
}

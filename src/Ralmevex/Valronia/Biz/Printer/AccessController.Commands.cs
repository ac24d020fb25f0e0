/*
 * Holds the command strings this part of AccessController sends to printers, splits entry lists
 * into fixed-size chunks, and wraps PJL queries and PJL default settings behind one shared error
 * rule. The ListSeparate overloads cut a list into chunks whose size comes from a pack-size string
 * that is parsed on every call, so a long list becomes several smaller ones. The PJL helpers fill
 * a command template with a key, and for defaults a value, send it to the printer's "IP" property
 * through PJLInfoGetter, and turn a null or empty reply into a GaiaException carrying
 * WS_CONNECT_ERR. Two loggers record diagnostics: LoggerByte appends byte arrays to a local text
 * file under a static lock, and Logger writes text through the system monitor, with a static log
 * as fallback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Printer
{
    /// <summary>
    /// 認証局勤怠管理クラス
    /// </summary>
    public partial class AccessController : IAccessController
    {
        /// <summary>
        /// Elapsed time from DateTime.MinValue to the start of 2000-01-01, built from that date's
        /// tick count. Convert.ToDateTime parses the text with the current culture, and the value
        /// is computed once, when the type is initialized.
        /// </summary>
        private static readonly TimeSpan startTs = new TimeSpan(Convert.ToDateTime("2000-1-1").Ticks);

        /// <summary>
        /// 认证局属性允许列表 获取允许操作命令
        /// </summary>
        private static readonly string getAllPinPossibleAttributeCommand = string.Empty;

        /// <summary>
        /// 认证局属性允许列表 获取允许操作命令
        /// </summary>
        private static readonly string getAllCapmLoginNamePossibleAttributeCommand = string.Empty;

        /// <summary>
        /// 认证局属性允许列表 获取允许操作命令
        /// </summary>
        private static readonly string getAllCapmApplicationPossibleAttributeCommand = string.Empty;

        /// <summary>
        /// 认证局属性允许列表 获取允许操作命令
        /// </summary>
        private static readonly string getAllCapmDocumentPossibleAttributeCommand = string.Empty;

        /// <summary>
        /// 认证局属性允许列表 获取允许操作命令
        /// </summary>
        private static readonly string getAllCapmHostNamePossibleAttributeCommand = string.Empty;

        /// <summary>
        /// PIN认证局 追加命令
        /// </summary>
        private static readonly string addPinCommand = string.Empty;

        /// <summary>
        /// CapmLoginName认证局 追加命令
        /// </summary>
        private static readonly string addCapmLoginameCommand = string.Empty;

        /// <summary>
        /// CapmApplication认证局 追加命令
        /// </summary>
        private static readonly string addCapmApplicationCommand = string.Empty;

        /// <summary>
        /// CapmDocument认证局 追加命令
        /// </summary>
        private static readonly string addCapmDocumentCommand = string.Empty;

        /// <summary>
        /// CapmHostName认证局 追加命令
        /// </summary>
        private static readonly string addCapmHostNameCommand = string.Empty;

        /// <summary>
        /// PIN认证局 获取 查询指令
        /// </summary>
        private static readonly string getPinAttributeCommand = string.Empty;

        /// <summary>
        /// CapmLoginName认证局 获取 查询指令
        /// </summary>
        private static readonly string getCapmLoginNameAttributeCommand = string.Empty;

        /// <summary>
        /// CapmApplication认证局 获取 查询指令
        /// </summary>
        private static readonly string getCapmApplicationAttributeCommand = string.Empty;

        /// <summary>
        /// CapmDocument认证局 获取 查询指令
        /// </summary>
        private static readonly string getCapmDocumentAttributeCommand = string.Empty;

        /// <summary>
        /// CapmHostName认证局 获取 查询指令
        /// </summary>
        private static readonly string getCapmHostNameAttributeCommand = string.Empty;

        /// <summary>
        /// PIN认证局 获取 查询指令
        /// </summary>
        private static readonly string getAllPinCommand = string.Empty;

        /// <summary>
        /// CapmLoginName认证局 获取 查询指令
        /// </summary>
        private static readonly string getAllCapmLoginNameCommand = string.Empty;

        /// <summary>
        /// CapmApplication认证局 获取 查询指令
        /// </summary>
        private static readonly string getAllCapmApplicationCommand = string.Empty;

        /// <summary>
        /// CapmDocument认证局 获取 查询指令
        /// </summary>
        private static readonly string getAllCapmDocumentCommand = string.Empty;

        /// <summary>
        /// getAllCapmHostNameCommand
        /// </summary>
        private static readonly string getAllCapmHostNameCommand = string.Empty;

        /// <summary>
        /// PIN认证局 设定指令
        /// </summary>
        private static readonly string setAllPinAttributeCommand = string.Empty;

        /// <summary>
        /// CapmLoginName认证局 设定指令
        /// </summary>
        private static readonly string setAllCapmLoginNameAttributeCommand = string.Empty;

        /// <summary>
        /// CapmApplication認証局属性 制御
        /// </summary>
        private static readonly string setAllCapmApplicationAttributeCommand = string.Empty;

        /// <summary>
        /// CapmDocument認証局属性 制御
        /// </summary>
        private static readonly string setAllCapmDocumentAttributeCommand = string.Empty;

        /// <summary>
        /// setAllCapmHostNameAttributeCommand
        /// </summary>
        private static readonly string setAllCapmHostNameAttributeCommand = string.Empty;

        /// <summary>
        /// PIN認証局属性 削除
        /// </summary>
        private static readonly string deletePinCommand = string.Empty;

        /// <summary>
        /// CapmLoginName認証局属性 削除
        /// </summary>
        private static readonly string deleteCapmLoginNameCommand = string.Empty;

        /// <summary>
        /// CapmApplication認証局属性 削除
        /// </summary>
        private static readonly string deleteCapmApplicationCommand = string.Empty;

        /// <summary>
        /// CapmDocument認証局属性 削除
        /// </summary>
        private static readonly string deleteCapmDocumentCommand = string.Empty;

        /// <summary>
        /// CapmHostName認証局属性 削除
        /// </summary>
        private static readonly string deleteCapmHostNameCommand = string.Empty;

        /// <summary>
        /// PIN-Name PWリスト 取得
        /// </summary>
        private static readonly string getNamPinListCommand = string.Empty;

        /// <summary>
        /// PIN-Name PWリスト 設定
        /// </summary>
        private static readonly string setNamPinListCommand = string.Empty;

        /// <summary>
        /// PIN-Name PWリスト 初期化
        /// </summary>
        private static readonly string resetNamPinListCommand = string.Empty;

        /// <summary>
        /// PIN-Name PWリスト 削除
        /// </summary>
        private static readonly string deleteNamPinListCommand = string.Empty;

        /// <summary>
        /// getPinMaxCountName
        /// </summary>
        private static readonly string getPinMaxCountCommand = string.Empty;

        /// <summary>
        /// getCapmLoginNameMaxCountName
        /// </summary>
        private static readonly string getCapmLoginNameMaxCountCommand = string.Empty;

        /// <summary>
        /// getCapmApplicationMaxCountName
        /// </summary>
        private static readonly string getCapmApplicationMaxCountCommand = string.Empty;

        /// <summary>
        /// getCapmDocumentMaxCountName
        /// </summary>
        private static readonly string getCapmDocumentMaxCountCommand = string.Empty;

        /// <summary>
        /// getCapmHostNameMaxCountName
        /// </summary>
        private static readonly string getCapmHostNameMaxCountCommand = string.Empty;

        /// <summary>
        /// 勤怠情報 プリンタGUI情報確認 情報取得
        /// </summary>
        private static readonly string getKakinVersionCommand = string.Empty;

        /// <summary>
        /// 勤怠情報 情報贯彻 情報取得
        /// </summary>
        private static readonly string getKakinServerIdCommand = string.Empty;

        /// <summary>
        /// 勤怠情報 情報贯彻 情報設定
        /// </summary>
        private static readonly string setKakinServerIdCommand = string.Empty;

        /// <summary>
        /// ログ取得専用モード取得
        /// </summary>
        private static readonly string getAcquireLogsOnlyModeCommand = string.Empty;

        // ログ取得モード取得
        private static readonly string getAcquireLogsModeCommand = string.Empty;

        /// <summary>
        /// ログ取得専用モード設定
        /// </summary>
        private static readonly string setAcquireLogsOnlyModeCommand = string.Empty;

        /// <summary>
        /// ログ取得モード設定
        /// </summary>
        private static readonly string setAcquireLogsModeCommand = string.Empty;

        /// <summary>
        /// 課金ログ 全件取得
        /// </summary>
        private static readonly string getKakinLogAllCommand = string.Empty;

        /// <summary>
        /// 課金エンティティログ 設定
        /// </summary>
        private static readonly string setKakinEntityLogCommand = string.Empty;

        /// <summary>
        /// 課金エンティティログ 全件取得
        /// </summary>
        private static readonly string getKakinEntityLogAllCommand = string.Empty;

        /// <summary>
        /// 印刷ポリシー設定値を 获取
        /// </summary>
        private static readonly string getPrintPolicyCommand = string.Empty;

        /// <summary>
        /// 印刷ポリシー設定値を ON
        /// </summary>
        private static readonly string setPrintPolicyOnCommand = string.Empty;

        /// <summary>
        /// 印刷ポリシー設定値を OFF
        /// </summary>
        private static readonly string setPrintPolicyOffCommand = string.Empty;

        /// <summary>
        /// 登录校验设置 初始化 获取
        /// </summary>
        private static readonly string getDefaultAuthModeCommand = string.Empty;

        /// <summary>
        /// 登录校验设置 有效无效
        /// </summary>
        private static readonly string setDefaultAccessControlCommand = string.Empty;

        /// <summary>
        /// 登录校验设置 无效
        /// </summary>
        private static readonly string deleteDefaultAccessControlCommand = string.Empty;

        /// <summary>
        /// 登录校验设置 允许Pin认证局设定
        /// </summary>
        private static readonly string setDefaultAuthModePinIdCommand = string.Empty;

        /// <summary>
        /// 登录校验设置 认证局属性允许列表 设定
        /// </summary>
        private static readonly string setDefaultAuthModeUserAuthCommand = string.Empty;

        /// <summary>
        /// 用户认证模式 获取
        /// </summary>
        private static readonly string getUserAuthModeCommand = string.Empty;

        /// <summary>
        /// 用户认证模式 Local认证 设定
        /// </summary>
        private static readonly string setUserAuthModeLocalCommand = string.Empty;

        /// <summary>
        /// 用户认证模式 LDAP认证 设定
        /// </summary>
        private static readonly string setUserAuthModeLdapCommand = string.Empty;

        /// <summary>
        /// 用户认证模式 安全协议 设定
        /// </summary>
        private static readonly string setUserAuthModeSecureProtocolCommand = string.Empty;

        /// <summary>
        /// 记录满时处理方式 获取
        /// </summary>
        private static readonly string getKakinLogFullModeCommand = string.Empty;

        /// <summary>
        /// 记录处理方式变更 处理中的操作取消
        /// </summary>
        private static readonly string setKakinLogFullModeJobCancelCommand = string.Empty;

        /// <summary>
        /// 记录处理方式变更 处理中的操作取消 无记录
        /// </summary>
        private static readonly string setKakinLogFullModeNoLogCommand = string.Empty;

        /// <summary>
        /// 记录处理方式变更 处理中的操作取消 上书保存
        /// </summary>
        private static readonly string setKakinLogFullModeLogOverwriteCommand = string.Empty;

        /// <summary>
        /// 记录 登民人数
        /// </summary>
        private static readonly string getKakinNumMaxNameCommand = string.Empty;

        /// <summary>
        /// 本身装置策略变更
        /// </summary>
        private static readonly string getEditLockCounterCommand = string.Empty;

        /// <summary>
        /// 本身装置策略 通知
        /// </summary>
        private static readonly string setEditLockCounterCommand = string.Empty;

        /// <summary>
        /// getVelrotroSystem
        /// </summary>
        private static readonly string getVelrotroSystemCommand = string.Empty;

        /// <summary>
        /// Fileシステム一覧を获取する
        /// </summary>
        private static readonly string getFsdirlist = string.Empty;

        /// <summary>
        /// ICcardメディア
        /// </summary>
        private static readonly string getICCardMode = string.Empty;

        /// <summary>
        /// JavaVMバ→ジョン
        /// </summary>
        private static readonly string getJavaVMVersion = string.Empty;

        /// <summary>
        /// Fileをアップロ→ドする
        /// </summary>
        private static readonly string getFsUpload = string.Empty;

        /// <summary>
        /// Fileをダウンロ→ドする
        /// </summary>
        private static readonly string getFsDownload = string.Empty;

        /// <summary>
        /// ICcardメディア 設定
        /// </summary>
        private static readonly string setICCardMode = string.Empty;

        /// <summary>
        /// 再起動
        /// </summary>
        private static readonly string restart = string.Empty;

        /// <summary>
        /// Fileを削除する
        /// </summary>
        private static readonly string deleteFile = string.Empty;

        /// <summary>
        /// Black残量SNMP取得制限値を 获取
        /// </summary>
        private static readonly string getEngineBlackDrumLimit = string.Empty;

        /// <summary>
        /// Yellow残量SNMP取得制限値を 获取
        /// </summary>
        private static readonly string getEngineYellowDrumLimit = string.Empty;

        /// <summary>
        /// Magenta残量SNMP取得制限値を 获取
        /// </summary>
        private static readonly string getEngineMagentaDrumLimit = string.Empty;

        /// <summary>
        /// Cyan残量SNMP取得制限値を 获取
        /// </summary>
        private static readonly string getEngineCyanDrumLimit = string.Empty;

        /// <summary>
        /// 透明残量SNMP取得制限値を 获取
        /// </summary>
        private static readonly string getClearDrumLimit = string.Empty;

        /// <summary>
        /// 白残量SNMP取得制限値を 获取
        /// </summary>
        private static readonly string getWhiteDrumLimit = string.Empty;

        /// <summary>
        /// 透明トナ-ドット数SNMP取得制限値を 获取
        /// </summary>
        private static readonly string getClearTonerDotCountLimit = string.Empty;

        /// <summary>
        /// 白トナ-ドット数SNMP取得制限値を 获取
        /// </summary>
        private static readonly string getWhiteTonerDotCountLimit = string.Empty;

        /// <summary>
        /// setRelativeTime
        /// </summary>
        private static readonly string setRelativeTime = string.Empty;

        /// <summary>
        /// Name PW リスト 取得
        /// </summary>
        private static readonly string getNamePwList = string.Empty;

        /// <summary>
        /// Name PW リスト 設定
        /// </summary>
        private static readonly string setNamePwList = string.Empty;

        /// <summary>
        /// Name PW リスト 初期化
        /// </summary>
        private static readonly string resetNamePwList = string.Empty;

        /// <summary>
        /// Name PW リスト 削除
        /// </summary>
        private static readonly string deleteNamePwList = string.Empty;

        /// <summary>
        /// 检查用户校验PassWord是否生效
        /// </summary>
        private static readonly string checkPassWord = string.Empty;

        /// <summary>
        /// getLogInterval
        /// </summary>
        private static readonly string getLogInterval = string.Empty;

        /// <summary>
        /// ユーザー属性 取得命令
        /// </summary>
        private static readonly string getVELROTROUserCommand = string.Empty;

        /// <summary>
        /// Open API モード設定
        /// </summary>
        private static readonly string setOpenApiModeCommand = string.Empty;

        /// <summary>
        /// 印刷ダイアログの各項目のデフォルト設定を行なう
        /// </summary>
        private static readonly string pjlDefaultCommand = string.Empty;

        /// <summary>
        /// 印刷ダイアログの各項目そのデフォルト设定情報
        /// </summary>
        private static readonly string pjlDinquireCommand = string.Empty;

        /// <summary>
        /// Query template sent by getOKILOGGINGABLE, which passes it to string.Format with no
        /// arguments.
        /// </summary>
        private static readonly string getVelrotroLoggingAble = string.Empty;

        /// <summary>
        /// A single static lock object shared by every AccessController instance, so LoggerByte
        /// calls from different instances in this process never write the log file at the same
        /// time.
        /// </summary>
        private static volatile object fileLock = new object();

        /// <summary>
        /// Splits Pin entries into chunks of at most the pack size. For example, with a pack size
        /// of 50, a list of 120 entries gives chunks of 50, 50 and 20, and a list of 30 gives one
        /// chunk. Order is kept, and every entry lands in exactly one chunk.
        /// </summary>
        private List<List<Pin>> ListSeparate(List<Pin> list)
        {
            List<List<Pin>> listArray = new List<List<Pin>>();
            // The pack size is a string field parsed here on each call, so a non-numeric value
            // throws FormatException before any chunking happens.
            int accessControlMaxCount = int.Parse(RESTRICTION_SET_PACK_NUM);
            // A list shorter than the pack size, including an empty one, skips the loop. A list
            // whose count equals the pack size goes through the loop and still produces a single
            // chunk.
            if (list.Count < int.Parse(RESTRICTION_SET_PACK_NUM))
            {
                // The caller's own list instance is returned inside the outer list, not a copy, so
                // later changes to it show in the result.
                listArray.Add(list);
                return listArray;
            }

            // Steps by the pack size, so i takes the values 0, N, 2N and so on while it stays
            // below the count, and the last chunk holds the remainder.
            for (int i = 0; i < list.Count; i += accessControlMaxCount)
            {
                // Skip and Take copy each chunk into a new list. Take stops at the end of the
                // source, so the final chunk can be shorter than the pack size.
                List<Pin> temp = list.Skip(i).Take(accessControlMaxCount).ToList();
                listArray.Add(temp);
            }

            return listArray;
        }

        /// <summary>
        /// Same chunking as the Pin overload, applied to CapmLoginName entries and using the same
        /// pack size.
        /// </summary>
        private List<List<CapmLoginName>> ListSeparate(List<CapmLoginName> list)
        {
            List<List<CapmLoginName>> listArray = new List<List<CapmLoginName>>();
            // Parsed again on every call, as in the Pin overload.
            int accessControlMaxCount = int.Parse(RESTRICTION_SET_PACK_NUM);
            if (list.Count < int.Parse(RESTRICTION_SET_PACK_NUM))
            {
                listArray.Add(list);
                return listArray;
            }

            for (int i = 0; i < list.Count; i += accessControlMaxCount)
            {
                List<CapmLoginName> temp = list.Skip(i).Take(accessControlMaxCount).ToList();
                listArray.Add(temp);
            }

            return listArray;
        }

        /// <summary>
        /// Same chunking as the Pin overload, applied to CapmApplication entries.
        /// </summary>
        private List<List<CapmApplication>> ListSeparate(List<CapmApplication> list)
        {
            List<List<CapmApplication>> listArray = new List<List<CapmApplication>>();
            int accessControlMaxCount = int.Parse(RESTRICTION_SET_PACK_NUM);
            if (list.Count < int.Parse(RESTRICTION_SET_PACK_NUM))
            {
                listArray.Add(list);
                return listArray;
            }

            for (int i = 0; i < list.Count; i += accessControlMaxCount)
            {
                List<CapmApplication> temp = list.Skip(i).Take(accessControlMaxCount).ToList();
                listArray.Add(temp);
            }

            return listArray;
        }

        /// <summary>
        /// Same chunking as the Pin overload, applied to CapmDocument entries.
        /// </summary>
        private List<List<CapmDocument>> ListSeparate(List<CapmDocument> list)
        {
            List<List<CapmDocument>> listArray = new List<List<CapmDocument>>();
            int accessControlMaxCount = int.Parse(RESTRICTION_SET_PACK_NUM);
            if (list.Count < int.Parse(RESTRICTION_SET_PACK_NUM))
            {
                listArray.Add(list);
                return listArray;
            }

            for (int i = 0; i < list.Count; i += accessControlMaxCount)
            {
                List<CapmDocument> temp = list.Skip(i).Take(accessControlMaxCount).ToList();
                listArray.Add(temp);
            }

            return listArray;
        }

        /// <summary>
        /// Same chunking as the Pin overload, applied to CapmHostName entries.
        /// </summary>
        private List<List<CapmHostName>> ListSeparate(List<CapmHostName> list)
        {
            List<List<CapmHostName>> listArray = new List<List<CapmHostName>>();
            int accessControlMaxCount = int.Parse(RESTRICTION_SET_PACK_NUM);
            if (list.Count < int.Parse(RESTRICTION_SET_PACK_NUM))
            {
                listArray.Add(list);
                return listArray;
            }

            for (int i = 0; i < list.Count; i += accessControlMaxCount)
            {
                List<CapmHostName> temp = list.Skip(i).Take(accessControlMaxCount).ToList();
                listArray.Add(temp);
            }

            return listArray;
        }

        /// <summary>
        /// Chunks name and password pairs the same way, but its size comes from
        /// RESTRICTION_SET_PACK_NUM_NAME_PW rather than the pack size the access-control entry
        /// lists use.
        /// </summary>
        private List<List<KeyValuePair<string, string>>> ListSeparate(List<KeyValuePair<string, string>> listKeyValue)
        {
            List<List<KeyValuePair<string, string>>> listArray = new List<List<KeyValuePair<string, string>>>();
            int accessControlMaxCount = int.Parse(RESTRICTION_SET_PACK_NUM_NAME_PW);
            // As in the other overloads, a shorter list is returned as the caller's own instance
            // inside a single chunk.
            if (listKeyValue.Count < int.Parse(RESTRICTION_SET_PACK_NUM_NAME_PW))
            {
                listArray.Add(listKeyValue);
                return listArray;
            }

            for (int i = 0; i < listKeyValue.Count; i += accessControlMaxCount)
            {
                List<KeyValuePair<string, string>> temp = listKeyValue.Skip(i).Take(accessControlMaxCount).ToList();
                listArray.Add(temp);
            }

            return listArray;
        }

        /// <summary>
        /// Reads the printer's current default for one PJL key through a caller-supplied sender, so
        /// several calls can share one connection. The reply is reduced by
        /// TryParseMaxCountResultToStr before it is returned.
        /// </summary>
        public string PjlDinquire(IComPjlSender sender, IPrinter printer, string key)
        {
            // Clears the sender's response state before this query is sent through it.
            sender.ResetResponse();
            // The key fills the {0} placeholder of the inquiry template. The query variants in
            // this document pass true as the last argument, and the default-setting variants pass
            // false.
            string result = PJLInfoGetter.GetPJLInfo(
                sender,
                printer.GetBasicProperty("IP"),
                string.Format(pjlDinquireCommand, key),
                true);

            // A null or empty reply is reported as a connection error, so the caller receives an
            // exception rather than an empty value.
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.WS_CONNECT_ERR, GaiaLevel.ERROR);
            }

            // The same post-processing used for the max-count replies is applied to the inquiry
            // reply before it is returned.
            result = TryParseMaxCountResultToStr(result);
            return result;
        }

        /// <summary>
        /// Same inquiry as the overload above, but without a caller-supplied sender or a response
        /// reset. The connection is left to the PJLInfoGetter overload that takes only the IP.
        /// </summary>
        public string PjlDinquire(IPrinter printer, string key)
        {
            string result = PJLInfoGetter.GetPJLInfo(
                printer.GetBasicProperty("IP"),
                string.Format(pjlDinquireCommand, key),
                true);

            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.WS_CONNECT_ERR, GaiaLevel.ERROR);
            }

            result = TryParseMaxCountResultToStr(result);
            return result;
        }

        /// <summary>
        /// Queries the printer with the getVelrotroLoggingAble template and applies the same
        /// empty-reply rule and reply parsing as PjlDinquire.
        /// </summary>
        public string getOKILOGGINGABLE(IPrinter printer)
        {
            string result = PJLInfoGetter.GetPJLInfo(
                printer.GetBasicProperty("IP"),
                string.Format(getVelrotroLoggingAble),
                true);

            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.WS_CONNECT_ERR, GaiaLevel.ERROR);
            }

            result = TryParseMaxCountResultToStr(result);
            return result;
        }

        /// <summary>
        /// Sets the PJL default for a key through a caller-supplied sender, with the key and value
        /// filling {0} and {1} of the template. Nothing is returned, and a non-empty reply counts
        /// as success.
        /// </summary>
        public void PjlDefault(
            IComPjlSender sender,
            IPrinter printer,
            string key,
            string value)
        {
            sender.ResetResponse();
            string result = PJLInfoGetter.GetPJLInfo(
                sender,
                printer.GetBasicProperty("IP"),
                string.Format(pjlDefaultCommand, key, value),
                false);

            // The reply content is not examined. Only a null or empty reply raises the connection
            // error.
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.WS_CONNECT_ERR, GaiaLevel.ERROR);
            }
        }

        /// <summary>
        /// Same setting as the overload above, sent without a caller-supplied sender and without
        /// resetting any response state.
        /// </summary>
        public void PjlDefault(
            IPrinter printer,
            string key,
            string value)
        {
            string result = PJLInfoGetter.GetPJLInfo(
                printer.GetBasicProperty("IP"),
                string.Format(pjlDefaultCommand, key, value),
                false);

            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.WS_CONNECT_ERR, GaiaLevel.ERROR);
            }
        }

        /// <summary>
        /// 勤怠管理設定情報取得
        /// </summary>
        /// <param name="infoName"></param>
        private string GetSystemInfo(string infoName)
        {
            // Looks up the named entry in the system settings through the shared setting
            // component, and returns whatever GetSystemSetting gives for that name.
            var valroniaSetting = SettingFactory.GetInstance();
            var setting = valroniaSetting.GetComponent();
            return setting.GetSystemSetting(infoName);
        }

        /// <summary>
        /// Appends one line per call to a fixed local text file, holding a timestamp, its
        /// millisecond part, the function name and the bytes written as comma-separated decimals.
        /// Exceptions from opening or writing the file are not caught and reach the caller.
        /// </summary>
        private void LoggerByte(string strFuncName, byte[] message)
        {
            // The static lock covers the whole open, write and close sequence, so lines from
            // concurrent calls do not interleave.
            lock (fileLock)
            {
                FileStream fs = null;
                try
                {
                    // OpenOrCreate keeps any existing content. The file is created if it is
                    // missing.
                    fs = new FileStream(@"C:\AccessControl.txt", FileMode.OpenOrCreate);
                    using (var sw = new StreamWriter(fs))
                    {
                        // From here the writer owns the stream and disposes it. Clearing fs stops
                        // the finally block from disposing it a second time, while a failure in
                        // the StreamWriter constructor still leaves fs set so that finally closes
                        // it.
                        fs = null;
                        // OpenOrCreate positions the stream at offset 0, so moving to the end
                        // makes this an append rather than an overwrite of earlier lines.
                        sw.BaseStream.Seek(0, SeekOrigin.End);
                        var str = string.Empty;
                        // Each byte is printed as its decimal value followed by a comma. For
                        // example, {1, 255} becomes "1,255,", and an empty array leaves the field
                        // empty.
                        for (int i = 0; i < message.Length; i++)
                        {
                            str = str + message[i] + ",";
                        }

                        // The line is terminated with CR LF explicitly instead of relying on
                        // WriteLine.
                        sw.Write("{0}:{1},{2},{3}\r\n", DateTime.Now, DateTime.Now.Millisecond, strFuncName, str);
                        sw.Flush();
                    }
                }
                finally
                {
                    // fs is non-null here only when the StreamWriter was never created, so this
                    // releases the file handle on that failure path.
                    if (fs != null)
                    {
                        fs.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Writes a text entry under the "NamePinNamePW" category and never lets a logging failure
        /// inside its try block reach the caller.
        /// </summary>
        private void Logger(string strFuncName, string message)
        {
            // This first lookup sits outside the try, so an exception thrown while obtaining the
            // monitor propagates to the caller.
            ISystemMonitor systemMonitor = SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemMonitor();
            // Any exception from the retry or from either write is swallowed by the empty catch,
            // and the entry is then lost.
            try
            {
                if (systemMonitor != null)
                {
                    systemMonitor.WriteLog("NamePinNamePW", strFuncName, message);
                }
                else
                {
                    // When the first lookup returned null, the monitor is requested once more
                    // before the code falls back.
                    systemMonitor = SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemMonitor();
                    if (systemMonitor != null)
                    {
                        systemMonitor.WriteLog("NamePinNamePW", strFuncName, message);
                    }
                    else
                    {
                        // The static log receives the same category, function name and message
                        // when no system monitor is available.
                        Ralmevex.Valronia.Biz.SystemMonitor.Log.WriteLog("NamePinNamePW", strFuncName, message);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}

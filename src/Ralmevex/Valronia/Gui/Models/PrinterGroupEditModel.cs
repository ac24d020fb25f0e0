/*
 * Carries the printer-group edit form: group identity, logging, SNMP, LDAP, access-control and
 * panel settings, two parallel sets of schedule fields, and select lists for parent groups, maps
 * and formulas. SubPrintersSelectResult, BeforeGroupApiMode and GroupApiMode never return null.
 * ParseModelToArray flattens the role and user lists held in PrinterAccessControlModel into
 * two-dimensional string arrays on that same object. It joins list-valued fields with a
 * one-character separator and escapes backslashes and apostrophes in most columns. It needs
 * PrinterAccessControlModel to be assigned first, and it replaces any arrays already there.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Text;
using System.Web.Mvc;

namespace Ralmevex.Valronia.Gui.Models
{
    /// <summary>
    /// 印刷装置のモデルクラスのグループ分けを編集します。
    /// </summary>
    public class PrinterGroupEditModel
    {
        /// <summary>
        /// ログフルモードを取得して設定します。
        /// </summary>
        public string Logfullmode { get; set; }

        /// <summary>
        /// グループIDを取得して設定します。
        /// </summary>
        public string GroupId { get; set; }

        /// <summary>
        /// 選択されたコスト名を取得して設定します。
        /// </summary>
        public string SelectCostName { get; set; }

        /// <summary>
        /// 計算式の選択リストを取得して設定します。
        /// </summary>
        public IEnumerable<SelectListItem> SelectFormula { get; set; }

        /// <summary>
        /// グループ名を取得して設定します。
        /// </summary>
        public string GroupName { get; set; }

        /// <summary>
        /// 説明を取得して設定します。
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// すべてのグループ名を取得して設定します。
        /// </summary>
        public string AllgroupName { get; set; }

        /// <summary>
        /// プリンタログを取得して設定します。
        /// </summary>
        public string PrinterLog { get; set; }

        /// <summary>
        /// プリンタログの停止を取得して設定します。
        /// </summary>
        public string PrinterLogOff { get; set; }

        /// <summary>
        /// Webパスワードを取得して設定します。
        /// </summary>
        public string WebPassword { get; set; }

        /// <summary>
        /// プロパティやＳＮＭＰのコミュニティの読者の価値を取得し設定します
        /// </summary>
        public string ReadSNMPCommunity { get; set; }

        /// <summary>
        /// プロパティ値やＳＮＭＰのコミュニティライターを取得し設定します
        /// </summary>
        public string WriteSNMPCommunity { get; set; }

        /// <summary>
        /// 取得プロパティ値やＳＮＭＰトラップポートの設定
        /// </summary>
        public string SNMPTrapPort { get; set; }

        /// <summary>
        /// プロパティ値を取得し、それを設定するダウン組
        /// </summary>
        [Required]
        public string ParentGroup { get; set; }

        /// <summary>
        /// 組プロパティ値を取得し、それを設定のリスト
        /// </summary>
        public IEnumerable<SelectListItem> Groups { get; set; }

        /// <summary>
        /// 印刷グループのパス
        /// </summary>
        public string Map { get; set; }

        /// <summary>
        /// プリンターグループのパスの組を取得/設定します。
        /// </summary>
        public string MapName { get; set; }

        /// <summary>
        /// フラグ変更プリンタグループの編集は、フラグ、統一単一設計プリンタグループを変更したかどうか
        /// </summary>
        public string IsChangeMode { get; set; }

        /// <summary>
        /// LDAP名分割文字列の取得/設定
        /// </summary>
        public string LdapNameSettings { get; set; }

        /// <summary>
        /// LDAPの使用が変更されました
        /// </summary>
        public string LdapEmailSettings { get; set; }

        /// <summary>
        /// LDAP言語使用のNameList感覚帯の細文字列を取得して設定します。
        /// </summary>
        public string LdapLanguageSettings { get; set; }

        /// <summary>
        /// 組のLDAP状態は、列挙名リストを取得して設定します。
        /// </summary>
        public string LdapGroupSettings { get; set; }

        /// <summary>
        /// IC獲得/ LDAP IC設定文字列カード
        /// </summary>
        public string LdapICcardSettings { get; set; }

        /// <summary>
        /// 取得人/ LDAP PINのコードを
        /// </summary>
        public string LdapPINSettings { get; set; }

        /// <summary>
        /// 取得および設定LDAPルール文字列リストは、サーバは、物理的アドレスのリストを取得すると、サーバIDが改変された
        /// </summary>
        public string LdaprulelistSettings { get; set; }

        /// <summary>
        /// ゲストの権限が変更され、変換名前分割記号を記録し
        /// </summary>
        public string GuestPermissionSettings { get; set; }

        /// <summary>
        /// IOタイプを取得して設定します。
        /// </summary>
        public string GuestPermissionEnable { get; set; }

        /// <summary>
        /// リスト配列のユーザー情報を取得して設定します。
        /// </summary>
        public string StringUserInfoListArray { get; set; }

        /// <summary>
        /// 配列の役割情報リストを取得的に設定します。
        /// </summary>
        public string StringRoleInfoListArray { get; set; }

        /// <summary>
        /// プロパティ・プリンタログは、ログを獲得し。
        /// </summary>
        public string PrinterLogCheck { get; set; }

        /// <summary>
        /// 取得人/設定が印刷制御座標を取得するプロパティ
        /// </summary>
        public string PrintControlCheck { get; set; }

        /// <summary>
        /// 選択するプロパティは、データのリストを取得して設定するグループマップ
        /// </summary>
        [Required]
        public IEnumerable<SelectListItem> Maps { get; set; }

        /// <summary>
        /// プロパティプリンタのグループIDの選択が選択された後の、各グループが採択される形成された文字列です
        /// <para>プロパティプリンタのグループは、文字列が形成された後どの文字列に選択されています</para>
        /// </summary>
        public string SubPrintersSelectResult 
        {
            // Reading never changes the backing field.
            get
            {
                // Null becomes an empty string only in the returned value. Unlike the map models'
                // getters, the substitute is not written back, so the field stays null.
                return subPrintersSelectResult ?? string.Empty;
            }
            // Null can be stored. Reads still yield an empty string because of the getter.
            set
            {
                // The raw value is kept so that only the getter decides how null appears.
                subPrintersSelectResult = value;
            }
        }

        /// <summary>
        /// プロパティ値の設定される前のタイプを得るためにGroupApiModeをこする
        /// </summary>
        public string BeforeGroupApiMode
        {
            // Same null handling as SubPrintersSelectResult.
            get
            {
                // A null field reads as an empty string, so comparing it with GroupApiMode never
                // meets null on either side.
                return beforeGroupApiMode ?? string.Empty;
            }
            // Stored unchanged.
            set
            {
                // Null stays in the field, and the getter masks it.
                beforeGroupApiMode = value;
            }
        }

        /// <summary>
        /// 配下のプリンタリストを取得して設定します。
        /// </summary>
        public string SubPrinterList { get; set; }

        /// <summary>
        /// 配下のグループの結果を取得して設定します。
        /// </summary>
        public string SubGroupsResult { get; set; }

        /// <summary>
        /// 選択されたグループマップのIDを取得して設定します。
        /// </summary>
        public string SelectGroupMapID { get; set; }

        /// <summary>
        /// プリンタのアクセス制御モデルを取得して設定します。
        /// </summary>
        public PrinterAccessControlModel PrinterAccessControlModel { get; set; }

        /// <summary>
        /// 名前とPINの設定を取得して設定します。
        /// </summary>
        public string NamePinsSettings { get; set; }

        /// <summary>
        /// サーバIDを取得して設定します。
        /// </summary>
        public string ServerID { get; set; }

        // プロパティ3
        public string JobaccountMode { get; set; }

        // プロパティ
        public string Transmitcardtable { get; set; }

        /// <summary>
        /// プロパティ
        /// </summary>
        public string Cardsecondauthable { get; set; }

        /// <summary>
        /// ユーザが取得してアクセスを制御し、許可を設定
        /// </summary>
        public string UserAccessControlSettings { get; set; }

        /// <summary>
        /// アプリケーションのアクセス制御を取得し許可を設定
        /// </summary>
        public string AppAccessControlSettings { get; set; }

        /// <summary>
        /// ファイルは、アクセス制御を取得し、許可を設定します。
        /// </summary>
        public string DocAccessControlSettings { get; set; }

        /// <summary>
        /// ホストは、アクセス制御を取得し、許可を設定します。
        /// </summary>
        public string HostAccessControlSettings { get; set; }

        /// <summary>
        /// プロパティドロップダウンリストは、プリンタグループのIDを取得し
        /// </summary>
        public IEnumerable<SelectListItem> SelectGroupParents { get; set; }

        // プリンタ要求の操作/コードウィンドウに変更する情報が発生する前に
        private string groupApiMode;

        /// <summary>
        /// GroupApiModeプロパティを取得して設定します。
        /// </summary>
        public string GroupApiMode 
        {
            // Read-only view of the field with null masked.
            get
            {
                // An empty string is returned for null without storing it. A form that never posts
                // this field still compares cleanly.
                return groupApiMode ?? string.Empty;
            }
            // The setter does not validate the value.
            set
            {
                // Null is kept as is, and the getter covers it.
                groupApiMode = value;
            }
        }

        /// <summary>
        /// プロパティプリンタの割合
        /// </summary>
        public string PrintControl { get; set; }

        /// <summary>
        /// プロパティを変更グループの影響を与える場合
        /// </summary>
        public string PrintGroupControlValue { get; set; }

        /// <summary>
        /// プロパティ制御型定義
        /// </summary>
        public string AccessControlMode { get; set; }

        /// <summary>
        /// プロパティマネーポリシー
        /// </summary>
        public string PrintPolicy { get; set; }

        /// <summary>
        /// プロパティ操作パネルアクセス制御の方法を定義する
        /// </summary>
        public string PanelAccessControl { get; set; }

        /// <summary>
        /// プロパティは、プリンタのパネルパネルの認証方式を操作
        /// </summary>
        public string PanelAuthMethod { get; set; }

        /// <summary>
        /// プロパティは、プロトコル、サーバのプロトコルを調整するようにスケジュールされています
        /// </summary>
        public string Protocol { get; set; }

        /// <summary>
        /// スケジュールプロパティは、変数のタイプを定義します
        /// </summary>
        public string TimeDefineType { get; set; }

        /// <summary>
        /// スケジュールプロパティは、アクションを実行
        /// </summary>
        public string ExecuteData { get; set; }

        /// <summary>
        /// プロパティスケジュールを実行する時に
        /// </summary>
        public string ExecuteHour { get; set; }

        /// <summary>
        /// プロパティスケジュールの実行
        /// </summary>
        public string ExecuteMinite { get; set; }

        /// <summary>
        /// プロパティのスケジュールは、数回繰り返される
        /// </summary>
        public string ExecuteHour2 { get; set; }

        /// <summary>
        /// プロパティのスケジュールは、いくつかの時間の範囲を定義する
        /// </summary>
        public string ExecuteMinite2 { get; set; }

        /// <summary>
        /// スケジュールプロパティ繰り返し
        /// </summary>
        public bool Repeatable { get; set; }

        /// <summary>
        /// スケジュールプロパティを繰り返し
        /// </summary>
        public string Repeat { get; set; }

        /// <summary>
        /// プロパティスケジュールメールアドレス
        /// </summary>
        public string MailAddress { get; set; }

        /// <summary>
        /// プロパティスケジューリングコメント
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// スケジュールプロパティは、情報の範囲を定義する
        /// </summary>
        public string InfoRange { get; set; }

        /// <summary>
        /// プロパティの定義情報のスケジュールの範囲の単位
        /// </summary>
        public string InfoRangeUnit { get; set; }

        /// <summary>
        /// プロパティスケジュールの操作の種類
        /// </summary>
        public string ActionType { get; set; }

        /// <summary>
        /// プロパティスケジュールの操作名
        /// </summary>
        public string ActionName { get; set; }

        /// <summary>
        /// プロパティ時間やタイマーのベースとなる時計を定義する
        /// </summary>
        public string TimerBase { get; set; }

        /// <summary>
        /// プロパティ時間/タイマーは、ベースを定義
        /// </summary>
        public string TimerBase2 { get; set; }

        /// <summary>
        /// 取得可能な、スケジュールされた変数属性の値の定義
        /// </summary>
        public string UpdataTimeRequest { get; set; }

        /// <summary>
        /// プロパティ値を取得する可能性
        /// </summary>
        public string TimeListRequest { get; set; }

        /// <summary>
        /// 相対時間の列挙型を取得することによって、プロパティは定義されています
        /// </summary>
        public string RelativeTimeListRequest { get; set; }
        /// <summary>
        /// プロパティの時間のリストを取得する
        /// </summary>
        public List<string> TimeList { get; set; }

        /// <summary>
        /// タイマーのスケジュールが存在する場合、プロパティ相対時間の初期
        /// </summary>
        public string RelativeSchedulerIsExist { get; set; }

        /// <summary>
        /// 取得可能な、スケジュールされた変数属性の値の定義
        /// </summary>
        public string UpdataTimeRequest2 { get; set; }

        /// <summary>
        /// プロパティ値を取得する可能性
        /// </summary>
        public string TimeListRequest2 { get; set; }

        /// <summary>
        /// 相対時間の列挙型を取得することによって、プロパティは定義されています
        /// </summary>
        public string RelativeTimeListRequest2 { get; set; }

        /// <summary>
        /// プロパティの時間のリストを取得する
        /// </summary>
        public List<string> TimeList2 { get; set; }

        /// <summary>
        /// タイマーのスケジュールが存在する場合、プロパティ相対時間の初期
        /// </summary>
        public string RelativeSchedulerIsExist2 { get; set; }

        /// <summary>
        /// プロパティ割合認証フラグ
        /// </summary>
        public bool UserConfirmMsgFlag { get; set; }

        // Okiユーザプロパティ
        public string VelrotroUser { get; set; }

        // プロパティを無効にアクセス
        public string ClearAccess { get; set; }

        // JobAccountを閉じる
        public bool JobAccountOffFlag { get; set; }

        // プロパティの印刷を任意に
        public string EmailPrint { get; set; }

        // 印刷プロパティはGoogle雲。
        public string GoogleCloudPrint { get; set; }

        // プロパティのデフォルト・パーミッション
        public string DefaultPermission { get; set; }

        /// <summary>
        /// 各ファイルが文字列にわたって分割される
        /// </summary>
        public string[] strListSplitSign { get; set; }

        /// <summary>
        /// デフォルト等クラスに属する部材その他の容認フラグ・オン
        /// </summary>
        public string BelongMemberOnOtherServiceNoOnAcessControlAlert { get; set; }

        /// <summary>
        /// 他のサプライクラスに属する部材そのデフォルト式アクセス制御アラートフラグをオフに
        /// </summary>
        public string BelongMemberOnOtherServiceNoOffAcessControlAlert { get; set; }

        /// <summary>
        /// 基礎となる文字列応答を修飾。
        /// </summary>
        private string subPrintersSelectResult = null;
        /// <summary>
        /// Starts null, so BeforeGroupApiMode reads as an empty string until a value is set.
        /// </summary>
        private string beforeGroupApiMode = null;

        /// <summary>
        /// ModelからモデルのDotNet配列
        /// </summary>
        public void ParseModelToArray()
        {
            // One byte decoded as ASCII gives a one-character separator. It is placed after every
            // joined item, including the last.
            byte[] splitSignBytes = { 0x07 };
            // This local has the same name as the strListSplitSign property, so within this method
            // the name means the local. The property is neither read nor set here.
            string strListSplitSign = Encoding.ASCII.GetString(splitSignBytes);

            // 抽出管理タイプ：=>役割ラベル
            if (this.PrinterAccessControlModel.RoleAccessControlModels != null)
            {
                // Each role gets one row of five columns: role id, description, permission names,
                // permission values and permission codes. An empty role list gives a zero-row
                // array. If PrinterAccessControlModel was never assigned, this dereference throws
                // a NullReferenceException.
                this.PrinterAccessControlModel.RoleInfoListArray = new string[this.PrinterAccessControlModel.RoleAccessControlModels.Count, 5];
                // foreach gives no index, so this counter picks the row. Rows follow the list's
                // enumeration order.
                var roleindex = 0;
                if (this.PrinterAccessControlModel.RoleAccessControlModels != null)
                {
                    // The array was sized from Count just above, so the list must not gain items
                    // before this loop ends.
                    foreach (var roleAccessControlModel in this.PrinterAccessControlModel.RoleAccessControlModels)
                    {
                        // A role whose permission list is null still gets a row, with the three
                        // permission columns left as described below.
                        var permissionModelList = roleAccessControlModel.PermissionModelList;
                        //初期化する
                        var RolePermissionName = string.Empty;
                        // Starting from empty strings makes a role with no permissions give empty
                        // joined text, and so null cells.
                        var RolePermissionValue = string.Empty;
                        var RolePermissionCode = string.Empty;

                        // A null permission list leaves the three permission strings empty; the
                        // role still fills its row.
                        if (permissionModelList != null)
                        {
                            // Name, value and code are appended in the same pass, so the three
                            // strings stay aligned item by item. Permissions (Print, 1, P) and
                            // (Scan, 0, S) give names Print-separator-Scan-separator, values
                            // 1-separator-0-separator and codes P-separator-S-separator.
                            foreach (var feature in permissionModelList)
                            {
                                RolePermissionName += feature.PermissionName;
                                RolePermissionName += strListSplitSign;
                                RolePermissionValue += feature.PermissionValue;
                                RolePermissionValue += strListSplitSign;
                                RolePermissionCode += feature.PermissionCode;
                                RolePermissionCode += strListSplitSign;
                            }
                        }

                        // A null or empty id leaves cell 0 null, the array's default, not an empty
                        // string.
                        if (!string.IsNullOrEmpty(roleAccessControlModel.RoleId))
                        {
                            // Backslashes are doubled before apostrophes are escaped. The other
                            // order would also double the backslash just added before each
                            // apostrophe. For example, a'b\c becomes a\'b\\c.
                            this.PrinterAccessControlModel.RoleInfoListArray[roleindex, 0] = roleAccessControlModel.RoleId.Replace("\\", "\\\\").Replace("'", "\\'");
                        }
                        if (!string.IsNullOrEmpty(roleAccessControlModel.Description))
                        {
                            // The description is escaped in the same order. An empty description
                            // leaves column 1 null.
                            this.PrinterAccessControlModel.RoleInfoListArray[roleindex, 1] = roleAccessControlModel.Description.Replace("\\", "\\\\").Replace("'", "\\'");
                        }
                        // The joined names are empty only when the permission list is null or has
                        // no items. Then column 2 stays null.
                        if (!string.IsNullOrEmpty(RolePermissionName))
                        {
                            this.PrinterAccessControlModel.RoleInfoListArray[roleindex, 2] = RolePermissionName.Replace("\\", "\\\\").Replace("'", "\\'");
                        }

                        // Column 3 is filled without the null check or escaping used elsewhere, so
                        // a role with no permissions stores an empty string here rather than null.
                        this.PrinterAccessControlModel.RoleInfoListArray[roleindex, 3] = RolePermissionValue;
                        // Codes follow the same rule as names: null when none, escaped otherwise.
                        if (!string.IsNullOrEmpty(RolePermissionCode))
                        {
                            this.PrinterAccessControlModel.RoleInfoListArray[roleindex, 4] = RolePermissionCode.Replace("\\", "\\\\").Replace("'", "\\'");
                        }

                        // This advances once per role, after all five columns are written, so the
                        // next role starts a new row.
                        roleindex++;
                    }
                }
            }

            // 抽出管理タイプ: =>ユーザ情報
            if (this.PrinterAccessControlModel.UserAccessControlModels != null)
            {
                // Each user gets one row of seven columns: user id, user name, kind, PIN id,
                // assigned roles, local user members and user members. A null user list skips this
                // block and leaves UserInfoListArray as it was.
                this.PrinterAccessControlModel.UserInfoListArray = new string[this.PrinterAccessControlModel.UserAccessControlModels.Count, 7];
                // Row counter for users, independent of the role counter above.
                var userindex = 0;
                if (this.PrinterAccessControlModel.UserAccessControlModels != null)
                {
                    foreach (var userAccessControlModel in this.PrinterAccessControlModel.UserAccessControlModels)
                    {
                        // 割り当てられる役割
                        var AssignRoleList = string.Empty;
                        // A null assigned-role list leaves the joined string empty, which later
                        // leaves column 4 null.
                        if (userAccessControlModel.AssignedroleList != null)
                        {
                            foreach (var AssignRole in userAccessControlModel.AssignedroleList)
                            {
                                // Each role name is followed by the separator, so two roles give
                                // role1-separator-role2-separator.
                                AssignRoleList += AssignRole;
                                AssignRoleList += strListSplitSign;
                            }
                        }
                        // ローカルユーザグループ
                        var LocalUserMemberList = string.Empty;
                        // Local members are joined the same way. Null or empty lists end in a null
                        // column 5.
                        if (userAccessControlModel.LocalusermemberList != null)
                        {
                            foreach (var LocalUserMember in userAccessControlModel.LocalusermemberList)
                            {
                                // The text is appended as given; escaping happens once on the
                                // joined string.
                                LocalUserMemberList += LocalUserMember;
                                LocalUserMemberList += strListSplitSign;
                            }
                        }
                        // ユーザ情報
                        var UserInfoList = string.Empty;
                        // User members are joined into column 6 with the same separator and
                        // escaping.
                        if (userAccessControlModel.UsermemberList != null)
                        {
                            foreach (var UserInfo in userAccessControlModel.UsermemberList)
                            {
                                UserInfoList += UserInfo;
                                UserInfoList += strListSplitSign;
                            }
                        }

                        // A null or empty user id leaves column 0 null.
                        if (!string.IsNullOrEmpty(userAccessControlModel.UserID))
                        {
                            // Doubling backslashes first keeps the apostrophe escape intact, as
                            // for roles.
                            this.PrinterAccessControlModel.UserInfoListArray[userindex, 0] = userAccessControlModel.UserID.Replace("\\", "\\\\").Replace("'", "\\'");
                        }
                        if (!string.IsNullOrEmpty(userAccessControlModel.UserName))
                        {
                            // The user name is escaped in the same backslash-then-apostrophe
                            // order.
                            this.PrinterAccessControlModel.UserInfoListArray[userindex, 1] = userAccessControlModel.UserName.Replace("\\", "\\\\").Replace("'", "\\'");
                        }
                        // Kind and PIN id are copied directly, so null stays null and their text
                        // is not escaped.
                        this.PrinterAccessControlModel.UserInfoListArray[userindex, 2] = userAccessControlModel.UserKind;
                        this.PrinterAccessControlModel.UserInfoListArray[userindex, 3] = userAccessControlModel.PinID;
                        // Escaping the joined string escapes every item at once. The separator
                        // itself contains neither character, so it is unchanged.
                        if (!string.IsNullOrEmpty(AssignRoleList))
                        {
                            this.PrinterAccessControlModel.UserInfoListArray[userindex, 4] = AssignRoleList.Replace("\\", "\\\\").Replace("'", "\\'");
                        }
                        if (!string.IsNullOrEmpty(LocalUserMemberList))
                        {
                            this.PrinterAccessControlModel.UserInfoListArray[userindex, 5] = LocalUserMemberList.Replace("\\", "\\\\").Replace("'", "\\'");
                        }
                        if (!string.IsNullOrEmpty(UserInfoList))
                        {
                            this.PrinterAccessControlModel.UserInfoListArray[userindex, 6] = UserInfoList.Replace("\\", "\\\\").Replace("'", "\\'");
                        }

                        // One row per user, in list order.
                        userindex++;
                    }
                }
            }
        }

        /// <summary>
        /// プリンタグループを単一の標準設計プロパティを変更したかどうか
        /// </summary>
        public bool isSingleStandard { get; set; }
    }
}

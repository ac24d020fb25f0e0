/*
 * Data contract that gathers access-control results for one printer and its printer group. It
 * holds an authentication table of rows keyed by string, per-user and per-document result lists,
 * nested printer results and a card lookup table. It only holds values: nothing here fills,
 * validates or links the collections. Each one stays null until a caller assigns it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace Ralmevex.Valronia.Biz.Models
{
    /// <summary>
    /// プリンターグループアクセスコントロールで使用するモデル
    /// </summary>
    [DataContract]
    public class PrinterAccessControlResult
    {
        // プリンターID
        [DataMember]
        public string PrinterID
        {
            get;
            set;
        }

        // プリンターグループID
        [DataMember]
        public string PrinterGroupID
        {
            get;
            set;
        }

        // 認証結果表　カラム名を"USER_IDENTIFIER_TYPE","USER_IDENTIFIER_NAME","IGNORE_AUTH"に限定
        [DataMember]
        public Dictionary<string, Dictionary<string, string>> AccessControlResultTable
        {
            get;
            set;
        }

        // Userのアクセスコントロール
        [DataMember]
        public List<UserAccessControlResult> UserAccessControlResults
        {
            get;
            set;
        }

        // ドキュメントごとのACS　AuthSettingによって変わる
        [DataMember]
        public List<AccessControlResult> AccessControlResults
        {
            get;
            set;
        }

        // プリンターと認証のアクセスコントロール
        public List<PrinterAccessControlResult> PrinterAccessResultList
        {
            // This list has no DataMember attribute, so data contract serialization leaves it out.
            // It holds nested results of this same type.
            get;
            set;
        }

        // 認証個人データから付け合わせ
        [DataMember]
        public Dictionary<string, string> TransmitCardTable { get; set; }
    }
}

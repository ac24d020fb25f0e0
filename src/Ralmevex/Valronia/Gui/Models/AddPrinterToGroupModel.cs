/*
 * Carries the form for adding printers to a group. Validation requires GroupName, AllPrinterResult
 * and GetGroupSubPrinter. The other string fields are optional, and AutoCommit reads as the text
 * "false" until a non-empty value is set.
 */
using System.ComponentModel.DataAnnotations;

namespace Ralmevex.Valronia.Gui.Models
{
    /// <summary>
    /// グループ分けするプリンターモデルクラスを追加
    /// </summary>
    public class AddPrinterToGroupModel
    {
        /// <summary>
        /// 誰でもプロパティ文字列する事はできますか？
        /// </summary>
        private string autoCommit;

        /// <summary>
        /// プリンターグループのプロパティを取得設定
        /// </summary>
        [Required]
        public string GroupName { get; set; }

        /// <summary>
        /// プロパティ文字列は、グループの結果は、すべてのプリンタの情報を得る
        /// </summary>
        [Required]
        public string AllPrinterResult { get; set; }

        /// <summary>
        /// プロパティ文字列印刷すべてのグループ化されたIDを取得するには
        /// </summary>
        [Required]
        public string GetGroupSubPrinter { get; set; }

        /// <summary>
        /// プロパティ文字列グループのIDを取得設定
        /// </summary>
        public string GroupId { get; set; }

        /// <summary>
        /// プロパティ文字列印刷すべてのグループ化されたIDを取得するには
        /// </summary>
        public string SelectPrinterIdResult { get; set; }

        /// <summary>
        /// プロパティ文字列の代わりにグループのアドレス。
        /// </summary>
        public string GroupApiMode { get; set; }

        /// <summary>
        /// プロパティ文字列するの推進源へ、誰でも提案します
        /// </summary>
        public string AutoCommit 
        { 
            // The result is text, not a bool, so callers compare strings.
            get
            {
                // Null and empty both read as "false", but the backing field keeps what was
                // stored. Setting "" then reading gives "false".
                return string.IsNullOrEmpty(this.autoCommit)?"false":this.autoCommit;
            }

            // Any string is accepted unchanged; no check limits it to "true" or "false".
            set
            {
                // Storing null or empty is allowed and only affects what the getter reports.
                this.autoCommit = value;
            }
        }
    }
}

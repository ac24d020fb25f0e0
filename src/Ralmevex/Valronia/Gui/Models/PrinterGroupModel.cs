/*
 * Holds result strings and a sort direction for the printer group views. Validation requires
 * Result and Result2, and SortType starts as "Asc" until bound.
 */
namespace Ralmevex.Valronia.Gui.Models
{
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// 印刷装置グループのモデルおよびグループ分けされたモデル
    /// </summary>
    public class PrinterGroupModel
    {
        /// <summary>
        /// 結果プロパティ、ビューのタイプを返す
        /// </summary>
        [Required]
        public string Result { get; set; }
        /// <summary>
        /// 戻り値プロパティのいくつかの操作は、Sessionのページに記録します
        /// </summary>
        [Required]
        public string Result2 { get; set; }

        /// <summary>
        /// プロパティから適切なヘッダデータを変更し、アップステップの並べ替え」をクリックすると
        /// </summary>
        private string sortType = "Asc";
        /// <summary>
        /// プロパティから適切なヘッダデータを変更し、アップステップの並べ替え」をクリックすると
        /// </summary>
        public string SortType 
        {
            // Returns whatever was last set, including null. Only the initial value is "Asc".
            get 
            {
                // No check limits this to ascending or descending.
                return sortType; 
            } 
            // Any string is accepted unchanged.
            set 
            {
                // Stored as given; null replaces the "Asc" default.
                sortType = value; 
            } 
        }
    }
}

/*
 * Holds the printer list page's filters, select lists, refresh settings, result text and sort
 * direction. Validation requires the group, status, view and model filters, the select lists, the
 * result and the aggregate code. ModelClass turns the "0" placeholder posted by the model
 * drop-down list into SystemCode.ALLVALUE. The list service receives that value in place of a
 * literal zero. SortType starts as "Asc".
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Gui.Models
{
    /// <summary>
    /// プリンターリストモデルのクラスするの推進源へ。
    /// </summary>
    public class PrinterListModel
    {
        /// <summary>
        /// クラスのプロパティを定義し、ソート順を並べ替え
        /// </summary>
        private string sortType = "Asc";
        
        /// <summary>
        /// プロパティID・コードグループ
        /// </summary>
        [Required]
        public string GroupId { get; set; }

        /// <summary>
        /// プロパティのステータスコード
        /// </summary>
        [Required]
        public string StatusCode { get; set; }

        /// <summary>
        /// プロパティビューのコードタイプ
        /// </summary>
        [Required]
        public string ViewCode { get; set; }

        /// <summary>
        /// プロパティの再間隔
        /// </summary>
        public int ResearchTimer { get; set; }

        /// <summary>
        /// プロパティの時やタイマーのベース情報を判断
        /// </summary>
        public string IsAliveDeviceInfo { get; set; }

        /// <summary>
        /// 時間プロパティ/タイマーのベースを設定する
        /// </summary>
        public string TimerBaseDeviceInfo { get; set; }

        // 組プロパティのモデルのタイプ
        private string modelClass;

        /// <summary>
        /// 組プロパティのモデルのタイプ文字列
        /// </summary>
        [Required]
        public string ModelClass 
        {
            // Reading can change the stored value.
            get
            {
                // Null, empty and "0" all count as unset. "0" is the Value of the placeholder item
                // that PrinterListService puts first in the model-class list.
                if (string.IsNullOrEmpty(this.modelClass)
                    || this.modelClass == "0")
                {
                    // The replacement is written back, so later reads and the bound model both
                    // hold ALLVALUE.
                    this.modelClass = SystemCode.ALLVALUE;
                }

                // A real model class such as a selected name passes through unchanged.
                return this.modelClass;
            }

            // The value is stored raw; the normalizing happens on the next read.
            set
            {
                // Setting "0" again resets to ALLVALUE on the next read.
                this.modelClass = value;
            }
        }
        
        /// <summary>
        /// プロパティが一緒に行われたことを選択します
        /// </summary>
        [Required]
        public IEnumerable<SelectListItem> Groups { get; set; }

        /// <summary>
        /// を選択するプロパティは、モデルは下げたプリンターのモデルに基づいてグループ分け
        /// <para>/プロパティするモデルによると、のグループIDはモデル等に下げていプリンター。</para>
        /// </summary>
        [Required]
        public IEnumerable<SelectListItem> Models { get; set; }

        /// <summary>
        /// プロパティは、プリンターステータスが実行されて選択されている
        /// </summary>
        [Required]
        public IEnumerable<SelectListItem> Status { get; set; }

        /// <summary>
        /// プロパティビューのタイプを実行
        /// </summary>
        [Required]
        public IEnumerable<SelectListItem> ViewType { get; set; }

        /// <summary>
        /// プロパティによって返される結果のコード。
        /// </summary>
        [Required]
        public string Result { get; set; }

        /// <summary>
        /// プロパティアグリゲーション・コードは、コードは、集約
        /// <para>/コードによーバッチされているプロパティ識別子</para>
        /// </summary>
        [Required]
        public string AggCode { get; set; }

        /// <summary>
        /// ソートプロパティの削減
        /// </summary>
        public string SortType 
        { 
            // Starts as "Asc" from the field initializer and returns what was last set, including
            // null.
            get { return this.sortType; } 
            // Any string is accepted without a check.
            set { this.sortType = value; } }
    }
}

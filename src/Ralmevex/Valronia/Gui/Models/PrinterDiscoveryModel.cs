/*
 * Holds the settings of the printer discovery form: the search methods and their community and
 * exclusion data, sorting, schedule fields, the uploaded file data and the user select lists. Some
 * fields start with values the form shows when nothing is bound. The network search is off, the
 * default community and USB search are on, and the sort direction is "Asc". Binding the form
 * validates BroadCastIP, ExceptionIpData, SnmpCommunityData and FileData as required. The schedule
 * fields are all kept as plain strings, so any conversion to dates or numbers happens wherever the
 * model is read.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace Ralmevex.Valronia.Gui.Models
{
    /// <summary>
    /// 印刷装置発見のためのモデルクラス
    /// </summary>
    public class PrinterDiscoveryModel
    {
        // ネットワーク検索方法
        private bool network;

        // デフォルトコミュニティの指定
        private bool defaultCommunity = true;

        // USBの検索方法
        private bool usb = true;

        /// <summary>
        /// キーワードのIP文字列表示
        /// </summary>
        [Required]
        public string BroadCastIP { get; set; }

        /// <summary>
        /// 除外するIP文字列キーワード
        /// </summary>
         [Required]
        public string ExceptionIpData { get; set; }

        /// <summary>
        /// 静的コミュニティ文字列キーワード
        /// </summary>
         [Required]
        public string SnmpCommunityData { get; set; }

        // デフォルトコミュニティ文字列プロパティ
        public bool DefaultCommunity { get { return this.defaultCommunity; } set { this.defaultCommunity = value; } }

        /// <summary>
        /// ネットワークプロパティ
        /// </summary>
        public bool NetWork { get { return this.network; } set { this.network = value; } }

        /// <summary>
        /// USBプロパティ
        /// </summary>
        public bool USB { get { return this.usb; } set { this.usb = value; } }

        /// <summary>
        /// 検索プロパティのタイトル
        /// </summary>
        public string SearchType { get; set; }

        // 並び替えプロパティのタイトル
        private string sortType = "Asc";
        
        /// <summary>
        /// ソートプロパティの締結
        /// </summary>
        public string SortType { get { return this.sortType; } set { this.sortType = value; } }

        // データプロパティを実行
        public string ExecuteData { get; set; }

        // 実行プロパティの何時
        public string ExecuteHour { get; set; }

        // 実行間の議事録プロパティ
        public string ExecuteMinite { get; set; }

        // リピータープロパティ
        public string Repeat { get; set; }

        // メール・プロパティ
        public string MailAddress { get; set; }

        // 評論プロパティ
        public string Comment { get; set; }

        // 情報のプロパティの範囲
        public string InfoRange { get; set; }

        // 情報範囲単位プロパティ
        public string InfoRangeUnit { get; set; }

        // プロトコルのプロパティ
        public string Protocol { get; set; }

        // プロパティ操作のタイプ
        public string ActionType { get; set; }

        // 操作プロパティの名前
        public string ActionName { get; set; }

        // 反復プロパティを設定
        public bool Repeatable { get; set; }

        // 設定プロパティの範囲
        public string RangeSet { get; set; }

        // 変数のタイプ定義
        public string TimeDefineType { get; set; }

        /// <summary>
        /// 数十回繰り返す
        /// </summary>
        public string RepeatTimes { get; set; }

        // プロパティのユーザーID
        public string UserID { get; set; }

        /// <summary>
        /// Plain auto-property with no default, so it reads null until bound or assigned.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Required makes model validation fail when FileData is missing or empty.
        /// </summary>
        [Required]
        public string FileData { get; set; }
        /// <summary>
        /// Free-form result text for the view; it is not validated.
        /// </summary>
        public string ResultTable { get; set; }

        /// <summary>
        /// 締め日
        /// </summary>
        public string CutOffDay { get; set; }

        /// <summary>
        /// 指定日の翌日
        /// </summary>
        public string NextDayOfCutOffDay { get; set; }

        /// <summary>
        /// Null until the caller fills it; the view must not read it before then.
        /// </summary>
        public IList<SelectListItem> Users { get; set; }
        /// <summary>
        /// A separate list from Users, so a caller can offer a narrower set of users here.
        /// </summary>
        public IList<SelectListItem> UsersExceptAD { get; set; }
    }
}

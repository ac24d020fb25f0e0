/*
 * Backs the view of a printer group's map: the group and map ids, the group map object, the name,
 * the printers for a list box, the printer count, the background image path and the printer
 * positions as JSON text. Every string property and the printer list are filled lazily on first
 * read. A view can therefore render an unset model without null checks.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Gui.Models
{
    /// <summary>
    /// データモデルビュする印刷装置グループ分けというクラス。
    /// </summary>
    public class PrinterGroupMapViewModel
    {
        // グループ名
        private string groupName;

        // は印刷の情報であるか？
        private IEnumerable<SelectListItem> printers;

        // 背景のパス
        private string imgSrc;
        // プリンター情報の所在
        private string json;

        /// <summary>
        /// プロパティ値を取得し、プリンタグループのIDを設定します。
        /// </summary>
		public int GroupId { get; set; }

        /// <summary>
        /// プロパティ値を取得し、印刷のグループ化マップのIDを設定します。
        /// </summary>
		public int MapId { get; set; }

         /// <summary>
         /// が取得プロパティのプリンタグループマップ、設定プリンタグループマップのオブジェクトを取得します。PrinterGroupMap。
         /// </summary>
        public PrinterGroupMap GroupMap { get; set; }

        /// <summary>
        /// プロパティを取得し、プリンタグループの名前を設定します。
        /// </summary>
        public string GroupName 
        {
            // The first read with no name stored creates the substitute.
            get
            {
                // Null is replaced by an empty string and kept, so later reads return the same
                // value.
                return this.groupName ?? (this.groupName = string.Empty);
            }

            // Null may be set. The next read stores an empty string again.
            set
            {
                this.groupName = value;
            }
        }

        /// <summary>
        /// プロパティを取得し、プリンタのリストを設定します。
        /// </summary>
        public IEnumerable<SelectListItem> Printers 
        { 
            // With no list set, the first read builds and caches a one-item list.
            get
            {
                // The placeholder list is stored in the field, so repeated reads return the same
                // list instance.
                return this.printers ?? (this.printers = new List<SelectListItem>()
                {
                    new SelectListItem
                    {
                        // The placeholder has empty text and value "0", so a list box shows one
                        // blank choice that posts back 0.
                        Text = "", Value = "0"
                    }
                });
            }
            set
            {
                this.printers = value;
            }
        }

        /// <summary>
        /// プロパティを取得し、プリンタグループのカウント数を設定します。
        /// </summary>
		public int PrinterCount { get; set; }

        /// <summary>
        /// プロパティ値を取得しプリンター群のマップパスを設定します。
        /// </summary>
        public string ImgSrc 
        {
            // Same lazy empty-string rule as GroupName.
            get
            {
                // A null path becomes an empty string and is kept.
                return this.imgSrc ?? (this.imgSrc = string.Empty);
            }

            set
            {
                this.imgSrc = value;
            }
        }

        /// <summary>
        /// プロパティ値を取得し、プリンタグループのマップ情報場所json型文字列を設定する。
        /// </summary>
        public string PrinterJson 
        {
            // The JSON is handled only as text here; nothing parses or checks it.
            get
            {
                // A null value becomes an empty string, not valid JSON such as "[]". Any reader
                // that parses it must accept empty input.
                return this.json ?? (this.json = string.Empty);
            }

            set
            {
                this.json = value;
            }
        }
    }
}

/*
 * Models the form for adding a map to a printer group: the chosen file name, the selected map id
 * and the map choices for a drop-down list. FileName never reads as null.
 */
using System.Collections.Generic;
using System.Web.Mvc;

namespace Ralmevex.Valronia.Gui.Models
{
    /// <summary>
    /// プリンターグループのマップにモデルクラスするの推進源へ。
    /// </summary>
    public class AddPrinterGroupMapModel
    {
        // 取得/スレッドファイル名の設定をマップ
        private string fileName;

        // 設定ファイル名を取得する
        public string FileName 
        { 
            // Reading the property also fixes the stored value.
            get
            { 
                // A null backing field is replaced by an empty string and kept, so later reads
                // return that same empty string.
                return this.fileName ?? (this.fileName = string.Empty);
            }

           // Null may be stored here; the next read turns it back into an empty string.
           set
            {
                this.fileName = value;
            }
        }

        /// <summary>
        /// ID取得マッププロパティを取得し、マップ設定
        /// </summary>
        public string MapId { get; set; }

        /// <summary>
        /// 取得プロパティを表示し、列挙を選択したリストを設定します。
        /// </summary>
        public IEnumerable<SelectListItem> MapList { get; set; }
    }
}

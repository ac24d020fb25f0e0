using System.Collections.Generic;

namespace Ralmevex.Valronia.Gui.Models
{
    /// <summary>
    /// クラスのモデルは次のとおりです。
    /// </summary>
    public class CustomizeModel
    {
        /// <summary>
        /// プロパティのリストは、次のとおりです。
        /// </summary>
        public List<KeyValuePair<string, string>> ShowItems { get; set; }

        /// <summary>
        /// プロパティが表示されないアイテムのリスト
        /// </summary>
        public List<KeyValuePair<string, string>> UnShowItems { get; set; }

        /// <summary>
        /// リスト項目のプロパティは、列を表示します。
        /// </summary>
        public List<KeyValuePair<string, string>> ShowItemsAgg { get; set; }

        /// <summary>
        /// プロパティのリストは、列を隠す
        /// </summary>
        public List<KeyValuePair<string, string>> UnShowItemsAgg { get; set; }

        /// <summary>
        /// プロパティのリストは、規定のデータ列を示す
        /// </summary>
        public List<KeyValuePair<string, string>> ShowItems_default { get; set; }

        /// <summary>
        /// プロパティのリストは、インデックスを表示するには、デフォルトモデルのクラスを参照してください。
        /// </summary>
        public List<KeyValuePair<string, string>> UnShowItems_default { get; set; }

        /// <summary>
        /// プロパティのリストは、列を表示するには、デフォルトモデルのクラスを参照してください。
        /// </summary>
        public List<KeyValuePair<string, string>> ShowItemsAgg_default { get; set; }

        /// <summary>
        /// プロパティのリストは、デフォルトモデルのクラスを参照してください。
        /// </summary>
        public List<KeyValuePair<string, string>> UnShowItemsAgg_default { get; set; }

        /// <summary>
        /// プロパティのビューを示す最初の指標属性
        /// </summary>
        public string SelKeys { get; set; }

        /// <summary>
        /// プロパティのビューを示す2つ目のインデックス属性
        /// </summary>
        public string AggKeys { get; set; }

        /// <summary>
        /// プロパティのビューを示す3つ目のインデックス属性
        /// </summary>
        public string CustomizePage { get; set; }

        /// <summary>
        /// プロパティの集合コード
        /// </summary>
        public string AggCode { get; set; }

        /// <summary>
        /// プロパティのページの名前
        /// </summary>
        public string PageName { get; set; }

        /// <summary>
        /// デフォルトプロパティを表示
        /// </summary>
        public bool DefaultFlag { get; set; }
    }
}

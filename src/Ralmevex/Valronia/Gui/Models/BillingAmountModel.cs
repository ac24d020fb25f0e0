using System.Web;

namespace Ralmevex.Valronia.Gui.Models
{
    /// <summary>
    /// This holds one billing plan as entered on the page. Every price, life and flag is kept as a
    /// string, so parsing and range checks happen wherever the plan is consumed, not here. The Is*
    /// members mark which cost sources the plan uses: per-page printer price, print-action count,
    /// toner, drum, fixing unit, stapling, and paper size, tray or type. Each group of price fields
    /// belongs to the Is* member just above it. Empty strings and nulls are passed through
    /// untouched, so a missing value and an unchecked option cannot be told apart without reading
    /// the matching flag as well. The toner, drum and fixing-unit groups each carry a member naming
    /// the printer model the prices apply to.
    /// </summary>
    public class BillingAmountModel
    {
        /// <summary>
        /// 计费方案
        /// </summary>
        public string SelectedAmountName { get; set; }

        /// <summary>
        /// 费用方案名称
        /// </summary>
        public string AmountName { get; set; }

        /// <summary>
        /// 单价(号机)
        /// </summary>
        public string IsPrinterPagePrice { get; set; }

        /// <summary>
        /// 彩色(号机)
        /// </summary>
        public string PrintColorPagePrice { get; set; }

        /// <summary>
        /// 黑白(号机)
        /// </summary>
        public string PrintMonochromePagePrice { get; set; }

        /// <summary>
        /// 白色(号机)
        /// </summary>
        public string PrintWhiteClearPagePrice { get; set; }

        /// <summary>
        /// 专白(号机)
        /// </summary>
        public string PrintOnlyWhiteClearPagePrice { get; set; }

        /// <summary>
        /// 单价(打印动作单价)
        /// </summary>
        public string IsPrintPageCount { get; set; }

        /// <summary>
        /// 打印动作单价
        /// </summary>
        public string PrintPageCountPrice { get; set; }

        /// <summary>
        /// 单价(墨粉)
        /// </summary>
        public string IsTonerUsage { get; set; }

        /// <summary>
        /// 机种选择墨粉
        /// </summary>
        public string TonerUsagePrinter { get; set; }

        /// <summary>
        /// 彩色(墨粉单价)
        /// </summary>
        public string TonerColorPrice { get; set; }

        /// <summary>
        /// 黑白(墨粉单价)
        /// </summary>
        public string TonerMonochromePrice { get; set; }

        /// <summary>
        /// 底色(墨粉单价)
        /// </summary>
        public string TonerWhiteClearPrice { get; set; }

        /// <summary>
        /// 设定显示(墨粉)
        /// </summary>
        public string IsTonerSettingLife { get; set; }

        /// <summary>
        /// 彩色(墨粉寿命)
        /// </summary>
        public string TonerColorLife { get; set; }

        /// <summary>
        /// 黑白(墨粉寿命)
        /// </summary>
        public string TonerMonochromeLife { get; set; }

        /// <summary>
        /// 底色(墨粉寿命)
        /// </summary>
        public string TonerWhiteClearLife { get; set; }

        /// <summary>
        /// 单价(鼓)
        /// </summary>
        public string IsDrumUsage { get; set; }

        /// <summary>
        /// 彩色(鼓消耗费)
        /// </summary>
        public string DrumColorCost { get; set; }

        /// <summary>
        /// 黑白(鼓消耗费)
        /// </summary>
        public string DrumMonochromeCost { get; set; }

        /// <summary>
        /// 底色(鼓消耗费)
        /// </summary>
        public string DrumWhiteClearCost { get; set; }

        /// <summary>
        /// 对应机种(鼓)
        /// </summary>
        public string DrumUsagePrinter { get; set; }

        /// <summary>
        /// 单价(定影区)
        /// </summary>
        public string IsBletUsage { get; set; }

        /// <summary>
        /// 彩色/黑白/底色(定影油)
        /// </summary>
        public string BletCost { get; set; }

        /// <summary>
        /// 彩色/黑白/底色(定影区域)
        /// </summary>
        public string BletFixingUnitCost { get; set; }

        /// <summary>
        /// 对应机种(定影区)
        /// </summary>
        public string BletPrinter { get; set; }

        /// <summary>
        /// 定影油
        /// </summary>
        public string BletPrice { get; set; }

        /// <summary>
        /// 定影区域
        /// </summary>
        public string BletFixingUnitPrice { get; set; }

        /// <summary>
        /// 单价(装订)
        /// </summary>
        public string IsStapler { get; set; }

        /// <summary>
        /// 装订
        /// </summary>
        public string StaplerPrice { get; set; }

        /// <summary>
        /// 纸张大小
        /// </summary>
        public string IsPageSize { get; set; }

        /// <summary>
        /// 托盘设定
        /// </summary>
        public string IsPageTray { get; set; }

        /// <summary>
        /// 纸张类型
        /// </summary>
        public string IsPageType { get; set; }
    }
}

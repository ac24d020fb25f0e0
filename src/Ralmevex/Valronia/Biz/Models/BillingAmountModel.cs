/*
 * A plain data holder for billing price settings: per-page print prices, page-count pricing, toner
 * prices and lifetimes, drum and belt costs, stapler pricing and page size, tray and type options.
 * Every member is a string property with no logic or validation, so any parsing, defaulting or
 * range checks belong to the code that reads or fills the model.
 */
namespace Ralmevex.Valronia.Biz.Models
{
    public class BillingAmountModel
    {
        public string SelectedAmountName { set; get; }
        public string AmountName { set; get; }
        /// <summary>
        /// The Is-prefixed members are strings rather than bool. Nothing here converts them, so
        /// callers decide which text counts as on and which as off.
        /// </summary>
        public string IsPrinterPagePrice { set; get; }
        public string PrintColorPagePrice { set; get; }
        public string PrintMonochromePagePrice { set; get; }
        public string PrintWhiteClearPagePrice { set; get; }
        public string PrintOnlyWhiteClearPagePrice { set; get; }
        public string IsPrintPageCount { set; get; }
        public string PrintPageCountPrice { set; get; }
        public string IsTonerUsage { set; get; }
        public string TonerUsagePrinter { set; get; }
        public string TonerColorPrice { set; get; }
        public string TonerMonochromePrice { set; get; }
        public string TonerWhiteClearPrice { set; get; }
        public string IsTonerSettingLife { set; get; }
        public string TonerColorLife { set; get; }
        public string TonerMonochromeLife { set; get; }
        public string TonerWhiteClearLife { set; get; }
        public string IsDrumUsage { set; get; }
        public string DrumColorCost { set; get; }
        public string DrumMonochromeCost { set; get; }
        public string DrumWhiteClearCost { set; get; }
        public string DrumUsagePrinter { set; get; }
        public string IsBletUsage { set; get; }
        public string BletCost { set; get; }
        public string BletFixingUnitCost { set; get; }
        public string BletPrinter { set; get; }
        public string BletPrice { set; get; }
        public string BletFixingUnitPrice { set; get; }
        public string IsStapler { set; get; }
        public string StaplerPrice { set; get; }
        public string IsPageSize { set; get; }
        public string IsPageTray { set; get; }
        public string IsPageType { set; get; }
    }
}

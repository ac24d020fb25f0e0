/*
 * Maps a billing amount model between its Gui and Biz forms, in both directions, by assigning each
 * property across. ToBizBillingAmountModel and ToGuiBillingAmountModel assign the same property
 * list in the same order. A model converted one way and back therefore keeps every listed value. A
 * property added to either model type must be added to both initializers. Otherwise it is left at
 * its default after conversion and its value is lost on a round trip.
 */
using GuiBillingAmountModel = Ralmevex.Valronia.Gui.Models.BillingAmountModel;
using BizBillingAmountModel = Ralmevex.Valronia.Biz.Models.BillingAmountModel;

namespace Ralmevex.Valronia.Pre.Common
{
    public static class BillingAmountModelEx
    {
        /// <summary>
        /// Builds a new Biz model from the Gui one. Nothing checks obj, so a null obj throws
        /// NullReferenceException on the first property read.
        /// </summary>
        public static BizBillingAmountModel ToBizBillingAmountModel(this GuiBillingAmountModel obj)
        {
            // Values go straight across with no validation, rounding or defaulting. The page
            // price, toner, drum, Blet, stapler and page option values arrive exactly as the Gui
            // side held them, and so do their flags.
            BizBillingAmountModel model = new BizBillingAmountModel
            {
                SelectedAmountName = obj.SelectedAmountName,
                AmountName = obj.AmountName,
                IsPrinterPagePrice = obj.IsPrinterPagePrice,
                PrintColorPagePrice = obj.PrintColorPagePrice,
                PrintMonochromePagePrice = obj.PrintMonochromePagePrice,
                PrintWhiteClearPagePrice = obj.PrintWhiteClearPagePrice,
                PrintOnlyWhiteClearPagePrice = obj.PrintOnlyWhiteClearPagePrice,
                IsPrintPageCount = obj.IsPrintPageCount,
                PrintPageCountPrice = obj.PrintPageCountPrice,
                IsTonerUsage = obj.IsTonerUsage,
                TonerUsagePrinter = obj.TonerUsagePrinter,
                TonerColorPrice = obj.TonerColorPrice,
                TonerMonochromePrice = obj.TonerMonochromePrice,
                TonerWhiteClearPrice = obj.TonerWhiteClearPrice,
                IsTonerSettingLife = obj.IsTonerSettingLife,
                TonerColorLife = obj.TonerColorLife,
                TonerMonochromeLife = obj.TonerMonochromeLife,
                TonerWhiteClearLife = obj.TonerWhiteClearLife,
                IsDrumUsage = obj.IsDrumUsage,
                DrumColorCost = obj.DrumColorCost,
                DrumMonochromeCost = obj.DrumMonochromeCost,
                DrumWhiteClearCost = obj.DrumWhiteClearCost,
                DrumUsagePrinter = obj.DrumUsagePrinter,
                IsBletUsage = obj.IsBletUsage,
                BletCost = obj.BletCost,
                BletFixingUnitCost = obj.BletFixingUnitCost,
                BletPrinter = obj.BletPrinter,
                BletPrice = obj.BletPrice,
                BletFixingUnitPrice = obj.BletFixingUnitPrice,
                IsStapler = obj.IsStapler,
                StaplerPrice = obj.StaplerPrice,
                IsPageSize = obj.IsPageSize,
                IsPageTray = obj.IsPageTray,
                IsPageType = obj.IsPageType,
            };
            // The returned object is a new instance. The source model is not changed.
            return model;
        }

        /// <summary>
        /// Reverse of ToBizBillingAmountModel, with the same property list. Keep the two lists in
        /// step: a property present in only one initializer survives Gui to Biz but not Biz to Gui,
        /// or the other way round.
        /// </summary>
        public static GuiBillingAmountModel ToGuiBillingAmountModel(this BizBillingAmountModel obj)
        {
            // A null obj throws NullReferenceException here as well. Values are assigned
            // unchanged.
            GuiBillingAmountModel model = new GuiBillingAmountModel
            {
                SelectedAmountName = obj.SelectedAmountName,
                AmountName = obj.AmountName,
                IsPrinterPagePrice = obj.IsPrinterPagePrice,
                PrintColorPagePrice = obj.PrintColorPagePrice,
                PrintMonochromePagePrice = obj.PrintMonochromePagePrice,
                PrintWhiteClearPagePrice = obj.PrintWhiteClearPagePrice,
                PrintOnlyWhiteClearPagePrice = obj.PrintOnlyWhiteClearPagePrice,
                IsPrintPageCount = obj.IsPrintPageCount,
                PrintPageCountPrice = obj.PrintPageCountPrice,
                IsTonerUsage = obj.IsTonerUsage,
                TonerUsagePrinter = obj.TonerUsagePrinter,
                TonerColorPrice = obj.TonerColorPrice,
                TonerMonochromePrice = obj.TonerMonochromePrice,
                TonerWhiteClearPrice = obj.TonerWhiteClearPrice,
                IsTonerSettingLife = obj.IsTonerSettingLife,
                TonerColorLife = obj.TonerColorLife,
                TonerMonochromeLife = obj.TonerMonochromeLife,
                TonerWhiteClearLife = obj.TonerWhiteClearLife,
                IsDrumUsage = obj.IsDrumUsage,
                DrumColorCost = obj.DrumColorCost,
                DrumMonochromeCost = obj.DrumMonochromeCost,
                DrumWhiteClearCost = obj.DrumWhiteClearCost,
                DrumUsagePrinter = obj.DrumUsagePrinter,
                IsBletUsage = obj.IsBletUsage,
                BletCost = obj.BletCost,
                BletFixingUnitCost = obj.BletFixingUnitCost,
                BletPrinter = obj.BletPrinter,
                BletPrice = obj.BletPrice,
                BletFixingUnitPrice = obj.BletFixingUnitPrice,
                IsStapler = obj.IsStapler,
                StaplerPrice = obj.StaplerPrice,
                IsPageSize = obj.IsPageSize,
                IsPageTray = obj.IsPageTray,
                IsPageType = obj.IsPageType,
            };
            return model;
        }
    }
}

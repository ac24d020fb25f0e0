/*
 * Converts an app access-control record between the GUI and Biz model types in both directions.
 * Each method builds a new object and copies the same five properties, so a property added to
 * either model must be added to both initializers.
 */
using BizSVC=Ralmevex.Valronia.Biz.Models;
using GuiSvc=Ralmevex.Valronia.Gui.Models;

namespace Ralmevex.Valronia.Pre.Common
{
    public static class AppAccessControlModelEx
    {
        /// <summary>
        /// No null check: calling this on a null obj throws NullReferenceException at the first
        /// property read.
        /// </summary>
        public static BizSVC.AppAccessControlModel ToBizModel(this GuiSvc.AppAccessControlModel obj)
        {
            BizSVC.AppAccessControlModel m = new BizSVC.AppAccessControlModel
            {
                PrinterID = obj.PrinterID,
                AppName=obj.AppName,
                Print=obj.Print,
                ColorPrint=obj.ColorPrint,
                PrintInMono=obj.PrintInMono,
            };
            return m;
        }

        public static Ralmevex.Valronia.Gui.Models.AppAccessControlModel ToGuiModel(this BizSVC.AppAccessControlModel obj)
        {
            GuiSvc.AppAccessControlModel m = new GuiSvc.AppAccessControlModel
            {
                PrinterID = obj.PrinterID,
                AppName=obj.AppName,
                Print=obj.Print,
                ColorPrint=obj.ColorPrint,
                PrintInMono=obj.PrintInMono,
            };
            return m;
        }

    }
}

/*
 * Maps a per-host print permission between the GUI and Biz forms of HostAccessControlModel in both
 * directions. It copies PrinterID, HostName, Print, ColorPrint and PrintInMono. It mirrors
 * DocAccessControlModelEx, except that the entry is keyed by HostName instead of DocName.
 */
namespace Ralmevex.Valronia.Pre.Common
{
    using Ralmevex.Valronia.Biz.Models;

    public static class HostAccessControlModelEx
    {
        /// <summary>
        /// Builds a new object on each call and only reads the source. A null argument throws
        /// NullReferenceException at the first member read.
        /// </summary>
        public static HostAccessControlModel ToBizModel(this Gui.Models.HostAccessControlModel obj)
        {
            var m = new HostAccessControlModel
            {
                PrinterID = obj.PrinterID,
                HostName = obj.HostName,
                Print = obj.Print,
                ColorPrint = obj.ColorPrint,
                PrintInMono = obj.PrintInMono
            };

            return m;
        }

        /// <summary>
        /// Copies the same five members, so nothing else on the Biz model is carried to the GUI.
        /// </summary>
        public static Gui.Models.HostAccessControlModel ToGuiModel(this HostAccessControlModel obj)
        {
            var m = new Gui.Models.HostAccessControlModel
            {
                PrinterID = obj.PrinterID,
                HostName = obj.HostName,
                Print = obj.Print,
                ColorPrint = obj.ColorPrint,
                PrintInMono = obj.PrintInMono
            };
            return m;
        }
    }
}

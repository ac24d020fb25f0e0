/*
 * Copies a document access-control entry between the GUI and Biz forms of DocAccessControlModel,
 * field by field. It works in both directions with the same five members: PrinterID, DocName,
 * Print, ColorPrint and PrintInMono.
 */
namespace Ralmevex.Valronia.Pre.Common
{
    using Ralmevex.Valronia.Biz.Models;

    public static class DocAccessControlModelEx
    {
        /// <summary>
        /// The result is a new Biz object, and the argument is only read. Calling this on a null
        /// reference throws NullReferenceException at the first member read.
        /// </summary>
        public static DocAccessControlModel ToBizModel(this Gui.Models.DocAccessControlModel obj)
        {
            var m = new DocAccessControlModel
            {
                PrinterID = obj.PrinterID,
                DocName = obj.DocName,
                Print = obj.Print,
                ColorPrint = obj.ColorPrint,
                PrintInMono = obj.PrintInMono
            };

            return m;
        }

        /// <summary>
        /// Copies the same five members back. Any other member on the Biz model does not reach the
        /// GUI model.
        /// </summary>
        public static Gui.Models.DocAccessControlModel ToGuiModel(this DocAccessControlModel obj)
        {
            var m = new Gui.Models.DocAccessControlModel
            {
                PrinterID = obj.PrinterID,
                DocName = obj.DocName,
                Print = obj.Print,
                ColorPrint = obj.ColorPrint,
                PrintInMono = obj.PrintInMono
            };
            return m;
        }
    }
}

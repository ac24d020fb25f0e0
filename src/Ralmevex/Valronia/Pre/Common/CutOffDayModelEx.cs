/*
 * Copies a cut-off-day setting between the GUI and Biz model types. Both methods set the same six
 * properties, so a property added to one model must go into both initializers or it is dropped
 * when converting.
 */
using BizSVC=Ralmevex.Valronia.Biz.Models;
using GuiSvc=Ralmevex.Valronia.Gui.Models;

namespace Ralmevex.Valronia.Pre.Common
{
    public static class CutOffDayModelEx
    {

        /// <summary>
        /// A null obj throws NullReferenceException when its first property is read, since nothing
        /// checks it first.
        /// </summary>
        public static BizSVC.CutOffDayModel ToBizCutOffDayModel(this Ralmevex.Valronia.Gui.Models.CutOffDayModel obj)
        {
            BizSVC.CutOffDayModel m = new BizSVC.CutOffDayModel
            {
                CutOffDay=obj.CutOffDay,
                CutToNextMonth=obj.CutToNextMonth ,
                Protocol=obj.Protocol ,
                MailAddress=obj.MailAddress ,
                Comment=obj.Comment,
                Execute=obj.Execute,
            };
            return m;
        }

        public static Ralmevex.Valronia.Gui.Models.CutOffDayModel ToGuiCutOffDayModel(this BizSVC.CutOffDayModel obj)
        {
            GuiSvc.CutOffDayModel m = new GuiSvc.CutOffDayModel
            {
                CutOffDay = obj.CutOffDay,
                CutToNextMonth = obj.CutToNextMonth,
                Protocol = obj.Protocol,
                MailAddress = obj.MailAddress,
                Comment = obj.Comment,
                Execute = obj.Execute,
            };
            return m;
        }
    }
}

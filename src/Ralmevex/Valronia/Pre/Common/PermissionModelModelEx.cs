/*
 * Copies a permission's name, value and code between the GUI and Biz model types in either
 * direction, with no change to any value.
 */
using BizSVC=Ralmevex.Valronia.Biz.Models;
using GuiSvc=Ralmevex.Valronia.Gui.Models;

namespace Ralmevex.Valronia.Pre.Common
{
    public static class PermissionModelModelEx
    {
        /// <summary>
        /// A null obj throws NullReferenceException on the first property read; the method adds no
        /// check or default.
        /// </summary>
        public static BizSVC.PermissionModel ToBizModel(this Ralmevex.Valronia.Gui.Models.PermissionModel obj)
        {
            BizSVC.PermissionModel m = new BizSVC.PermissionModel
            {
                PermissionName=obj.PermissionName,
                PermissionValue=obj.PermissionValue,
                PermissionCode=obj.PermissionCode
            };
            return m;
        }

        public static Ralmevex.Valronia.Gui.Models.PermissionModel ToGuiModel(this BizSVC.PermissionModel obj)
        {
            GuiSvc.PermissionModel m = new GuiSvc.PermissionModel
            {
                PermissionName=obj.PermissionName,
                PermissionValue=obj.PermissionValue,
                PermissionCode=obj.PermissionCode,
            };
            return m;
        }

    }
}

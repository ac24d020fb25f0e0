/*
 * Converts guest permission records between the GUI model and the business model by copying the
 * name, value and code fields one to one, in either direction.
 */
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Pre.Common
{
    public static class GuestPermissionModelEx
    {
        /// <summary>
        /// Builds a new business model from the GUI model; obj must not be null, since its
        /// properties are read without a check.
        /// </summary>
        public static GuestPermissionModel ToBizModel(this Ralmevex.Valronia.Gui.Models.GuestPermissionModel obj)
        {
            GuestPermissionModel model = new GuestPermissionModel()
            {
                PermissionName = obj.PermissionName,
                PermissionValue = obj.PermissionValue,
                PermissionCode = obj.PermissionCode
            };
            return model;
        }

        public static Ralmevex.Valronia.Gui.Models.GuestPermissionModel ToGuiModel(this GuestPermissionModel obj)
        {
            Ralmevex.Valronia.Gui.Models.GuestPermissionModel model = new Ralmevex.Valronia.Gui.Models.GuestPermissionModel()
            {
                PermissionName = obj.PermissionName,
                PermissionValue = obj.PermissionValue,
                PermissionCode = obj.PermissionCode
            };
            return model;
        }
    }
}

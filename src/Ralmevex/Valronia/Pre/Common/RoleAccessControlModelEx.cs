/*
 * Converts a role and its permissions between the Gui and Biz models. RoleId and Description are
 * copied. The permission list is rebuilt element by element, in the same order, through each
 * PermissionModel's own ToBizModel or ToGuiModel extension.
 */
using Ralmevex.Valronia.Biz.Models;
using Ralmevex.Valronia.Gui.Models;
using System.Collections.Generic;

namespace Ralmevex.Valronia.Pre.Common
{
    public static class RoleAccessControlModelEx
    {
        public static Biz.Models.RoleAccessControlModel ToBizModel(this Gui.Models.RoleAccessControlModel obj)
        {
            Biz.Models.RoleAccessControlModel model = new Biz.Models.RoleAccessControlModel()
            {
                RoleId=obj.RoleId,
                Description=obj.Description,
                PermissionModelList=new List<Biz.Models.PermissionModel>()
            };
          
            // A null source list yields an empty, non-null list on the target, so a round trip
            // turns null into empty.
            if(obj.PermissionModelList!=null)
            {
                foreach(Gui.Models.PermissionModel ob in obj.PermissionModelList)
                {
                    // Each element is converted separately and appended, so the target list has
                    // the same count and order as the source.
                    model.PermissionModelList.Add(ob.ToBizModel());
                }
            }
            return model;
        }

        public static Gui.Models.RoleAccessControlModel ToGuiModel(this Biz.Models.RoleAccessControlModel obj)
        {
            Gui.Models.RoleAccessControlModel model = new Gui.Models.RoleAccessControlModel()
            {
                RoleId = obj.RoleId,
                Description = obj.Description,
                PermissionModelList = new List<Gui.Models.PermissionModel>()
            };

            // The same null rule applies in this direction, so callers can enumerate
            // PermissionModelList on the result without checking it for null.
            if (obj.PermissionModelList != null)
            {
                foreach (Biz.Models.PermissionModel ob in obj.PermissionModelList)
                {
                    model.PermissionModelList.Add(ob.ToGuiModel());
                }
            }
            return model;
        }
    }
}

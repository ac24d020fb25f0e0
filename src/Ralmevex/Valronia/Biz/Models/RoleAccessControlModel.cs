/*
 * Plain data holders that pair a role's ID and description with a list of permissions, each given
 * as a name, value and code string.
 */
using System.Collections.Generic;

namespace Ralmevex.Valronia.Biz.Models
{
    public class RoleAccessControlModel
    {
        public string RoleId { get; set; }
        public string Description { get; set; }
        public List<PermissionModel> PermissionModelList { get; set; }
    }

    public class PermissionModel
    {
        public string PermissionName { get; set; }
        public string PermissionValue { get; set; }
        public string PermissionCode { get; set; }
    }
}

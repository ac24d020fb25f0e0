/*
 * Holds a permission's name, value and code as plain strings, with no validation or defaults.
 */
namespace Ralmevex.Valronia.Gui.Models
{
    /// <summary>
    /// 权限（PM）实体类
    /// </summary>
    public class PermissionModel
    {
        public string PermissionName { get; set; }

        public string PermissionValue { get; set; }

        public string PermissionCode { get; set; }
    }
}

/*
 * Carries a permission's name, value and code as three unvalidated strings.
 */
namespace Ralmevex.Valronia.Gui.Models
{
    public class GuestPermissionModel
    {
        public string PermissionName { get; set; }
        public string PermissionValue { get; set; }
        public string PermissionCode { get; set; }
    }
}

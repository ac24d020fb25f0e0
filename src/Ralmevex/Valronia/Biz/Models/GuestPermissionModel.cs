/*
 * A plain data holder that pairs a permission's name, value and code as three independent strings.
 */
namespace Ralmevex.Valronia.Biz.Models
{
    public class GuestPermissionModel
    {
        public string PermissionName { set; get; }
        public string PermissionValue { set; get; }
        public string PermissionCode { set; get; }
    }
}

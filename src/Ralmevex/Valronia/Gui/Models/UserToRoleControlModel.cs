/*
 * Carries a two-dimensional user table and an array of split separators.
 */
namespace Ralmevex.Valronia.Gui.Models
{
    public class UserToRoleControlModel
    {
        public string[,] GaiaAllUserlist { get; set; }

        public string[] strSplitSign { get; set; }
    }
}

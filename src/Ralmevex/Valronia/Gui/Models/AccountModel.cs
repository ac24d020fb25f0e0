/*
 * Carries the user name and password posted by the logon form.
 */
namespace Ralmevex.Valronia.Gui.Models
{
    /// <summary>
    /// ログオン画面の入力（Account/Index POST）
    /// </summary>
    public class AccountModel
    {
        public string UserName { get; set; }

        public string Password { get; set; }
    }
}

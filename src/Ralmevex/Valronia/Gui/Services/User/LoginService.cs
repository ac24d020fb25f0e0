/*
 * Checks logon credentials and reads per-user settings by passing both requests to two imported
 * services. The [Import] properties are filled by MEF composition, so the object must be composed
 * before either method is called.
 */
using System.ComponentModel.Composition;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Gui.Models;
using Ralmevex.Valronia.Gui.Services.Interface;

namespace Ralmevex.Valronia.Gui.Services.User
{
    /// <summary>
    /// ログオン認証（Pre の UserService.Login に委譲）
    /// </summary>
    public class LoginService : CommonService, ILoginService
    {
        [Import]
        public IUserLogin UserLogin { get; set; }

        [Import]
        public Gui.Services.Interface.IGetSystemSetting SystemSetting { get; set; }

        public IUser ValidateUser(string userName, string password)
        {
            return this.UserLogin.Login(userName, password);
        }

        public string GetSystemSetting(IUser user, string key)
        {
            // Because the setting is cast with "as", a stored value that is not a string comes
            // back as null instead of throwing.
            return this.SystemSetting.GetUserSetting(user.GetUserID(), key) as string;
        }
    }
}

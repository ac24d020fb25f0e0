/*
 * Contract that checks a user name and password, returning an IUser, and reads system settings for
 * a given user.
 */
using System;
using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Gui.Models
{
    // Not Mocked FormsAuthentication
    public interface ILoginService : IDisposable
    {
        IUser ValidateUser(string userName, string password);
        string GetSystemSetting(IUser user, string key);
    }
}

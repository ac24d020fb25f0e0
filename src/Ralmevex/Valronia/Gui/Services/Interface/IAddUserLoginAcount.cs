/*
 * Contract for attaching a login name and password to a user id.
 */
using System;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    public interface IAddUserLoginAcount : IDisposable
    {
        void AddLoginAccount(int user,string name,string password);
    }
}

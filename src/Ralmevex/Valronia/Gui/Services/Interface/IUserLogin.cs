/*
 * Disposable login contract: a user name and password go in, and an IUser comes back.
 */
using Ralmevex.Valronia.Biz.Common.User;
using System;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    public interface IUserLogin : IDisposable
    {

        /// <summary>
        /// 用户认证
        /// </summary>
        /// <returns></returns>
        IUser Login(String userName, String password);

        
    }
}

/*
 * Disposable logout contract: LogOut takes an integer user id, DestroySession a session id string,
 * matching members of IUserService.
 */
using System;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    public interface IUserLogout : IDisposable
    {

        void LogOut(Int32 userId);

        /// <summary>
        /// 指定Session IDのハンドラにセッション破棄を通知する。
        /// </summary>
        /// <param name="sessionId"></param>
        void DestroySession(string sessionId);
    }
}

/*
 * Disposable contract whose single call returns string key-value results; IUserService declares
 * the same SynchronizeUser signature.
 */
using System;
using System.Collections.Generic;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    public interface ISynchronizeUser:IDisposable
    {
        /// <summary>
        /// AD連携を実行する
        /// </summary>
        /// <returns></returns>
        Dictionary<String, String> SynchronizeUser();
    }
}

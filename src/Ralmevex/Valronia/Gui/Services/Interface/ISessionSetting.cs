/*
 * Disposable key-based store that reads and writes untyped object values.
 */
using System;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    public interface ISessionSetting : IDisposable
    {

        object GetPropertyValue(string key);

        void SetPropertyValue(string key, object value);

    }
}

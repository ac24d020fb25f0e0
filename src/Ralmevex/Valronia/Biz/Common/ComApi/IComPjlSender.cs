/*
 * A PJL connection shared by ComPjlEntity and ComPjlEntityMulti: open it, send commands for text
 * or bytes, then Close it or dispose it in a using block.
 */
using System;
using System.Collections.Generic;

namespace Ralmevex.Valronia.Biz.Common.ComApi
{
    /// <summary>
    /// PJL送信インターフェイス（ComPjlEntity、ComPjlEntityMulti共通）
    /// </summary>
    public interface IComPjlSender : IDisposable
    {
        bool Open();

        void Close();

        bool Echo();

        string PjlPostMessage(string command, bool hasResponse = true);

        List<byte> PjlPostBytes(string command);

        void ResetResponse();

        void SetPjlNumber(int num);

        bool Ping(string ip);
    }
}

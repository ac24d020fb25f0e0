/*
 * Sends PJL commands over the port that portMode selects. PjlPostMessage returns text, while
 * PjlPostBytes and PjlPostBytesEx return bytes. Each call exists both with and without an
 * IComPjlSender, which GetPjlSender supplies for a portMode. The data overloads also send a byte
 * array.
 */
using System.Collections.Generic;

namespace Ralmevex.Valronia.Biz.Common.ComApi
{
    /// <summary>
    /// PJL管理インターフェイス
    /// </summary>
    public interface IComPjlManager
    {
        string PjlPostMessage(string portMode, string command, bool hasResponse = true);

        string PjlPostMessage(IComPjlSender sender, string portMode, string command, bool hasResponse = true);

        string PjlPostMessage(string portMode, string command, byte[] data, bool hasResponse = true);

        string PjlPostMessage(IComPjlSender sender, string portMode, string command, byte[] data, bool hasResponse = true);

        List<byte> PjlPostBytes(string portMode, string command);

        List<byte> PjlPostBytes(IComPjlSender sender, string portMode, string command);

        List<byte> PjlPostBytesEx(string portMode, string command, byte[] data, bool hasResponse = true);

        List<byte> PjlPostBytesEx(IComPjlSender sender, string portMode, string command, byte[] data, bool hasResponse = true);

        IComPjlSender GetPjlSender(string portMode);
    }
}

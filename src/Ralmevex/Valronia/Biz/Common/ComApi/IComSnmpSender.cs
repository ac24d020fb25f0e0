/*
 * An SNMP session to one address: Open it, post MibInfo requests through the three bool-returning
 * variants, then Close or Dispose.
 */
using System;

namespace Ralmevex.Valronia.Biz.Common.ComApi
{
    /// <summary>
    /// SNMP送信インターフェイス
    /// </summary>
    public interface IComSnmpSender : IDisposable
    {
        bool Open();

        void Close();

        bool SnmpPostMessage(MibInfo mibInfo);

        bool SnmpPostMessageGet(MibInfo mibInfo);

        bool SnmpPostMessageGetUni(MibInfo mibInfo);
    }
}

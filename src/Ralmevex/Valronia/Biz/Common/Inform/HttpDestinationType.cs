/*
 * Lists the two HTTP destination types, amount data and error logs, with fixed numeric values.
 */
using System;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;


namespace Ralmevex.Valronia.Biz.Common.Inform
{
    /**
     * @brief HttpDestinationType Enum.
     **/
    public enum HttpDestinationType
    {
        Amount = 0,
        ErrorLog = 1,
    }
}

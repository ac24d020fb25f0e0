/*
 * Contract for a handler that takes a name, a set of printers and a property name to send.
 */
using System.Collections.Generic;

namespace Ralmevex.Valronia.Biz.Common.Printer
{
    public interface IAlertEventHandler
    {
        void Send(string name,IEnumerable<IPrinter> printerList, string propertyName);
    }
}

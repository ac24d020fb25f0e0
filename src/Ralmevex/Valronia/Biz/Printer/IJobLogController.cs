/*
 * Declares two operations that take an IPrinter and a doInit flag and return PrinterJobLog lists.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Printer
{
    public interface IJobLogController
    {
         List<PrinterJobLog> GetJobLog(IPrinter printer, bool doInit);


         List<PrinterJobLog> SaveJobLog(IPrinter printer, string jobLogString, bool doInit);
    }
}

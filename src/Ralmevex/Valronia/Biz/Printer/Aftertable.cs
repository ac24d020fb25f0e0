/*
 * Abstract step with an After check on a PrinterInfo and a Clone that returns another Aftertable.
 */
using Ralmevex.Valronia.Biz.Common.ComApi;

namespace Ralmevex.Valronia.Biz.Printer
{
    public abstract class Aftertable 
    {
        public abstract bool After(PrinterInfo info);

        public abstract Aftertable Clone();
    }
}

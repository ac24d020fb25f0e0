/*
 * Base for printer-specific filters: each Chain overload takes a Printer, optionally with an SNMP
 * or PJL sender, and returns a bool.
 */
using Ralmevex.Valronia.Biz.Common.ComApi;

namespace Ralmevex.Valronia.Biz.Printer
{
    /// <summary>
    /// 顧客機固有フィルタ（meta XMLのFilters/Filter Class=で指定）
    /// </summary>
    public abstract class Filter
    {
        public abstract bool Chain(Printer printer);

        public abstract bool Chain(Printer printer, IComSnmpSender sender);

        public abstract bool Chain(Printer printer, IComPjlSender sender);
    }
}

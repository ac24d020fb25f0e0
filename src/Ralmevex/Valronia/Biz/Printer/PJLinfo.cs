/*
 * Pairs a PJL string with a PJLParser; both properties are freely settable after construction.
 */
namespace Ralmevex.Valronia.Biz.Printer
{
    public class PJLinfo
    {
        public PJLinfo() { }
        public string PJL { get; set; }
        public PJLParser ParserMethod { get; set; }
    }
}

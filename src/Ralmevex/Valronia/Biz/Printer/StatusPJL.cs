/*
 * Plain holder for one PJL status entry's level, text and code.
 */
namespace Ralmevex.Valronia.Biz.Printer
{
    public class StatusPJL
    {
        public string Level { get; set; }
        public string Text { get; set; }
        public string Code { get; set; }
    }
}

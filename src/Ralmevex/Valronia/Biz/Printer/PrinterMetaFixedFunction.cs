/*
 * Five function names, implicitly numbered zero through four in declaration order.
 */
namespace Ralmevex.Valronia.Biz.Printer
{
   public  enum PrinterMetaFixedFunction
    {
       Max,
       Min,
       Avg,
       Remind,
       Sum
    }
}

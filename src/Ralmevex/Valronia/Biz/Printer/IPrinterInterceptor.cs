/*
 * Pairs name and round-type string accessors with an execute step that takes a concrete Printer.
 */
namespace Ralmevex.Valronia.Biz.Printer
{
    public interface IPrinterInterceptor
    {
        string GetName();
        void SetName(string name);

        string GetRoundType();
        void SetRoundType(string type);

        object DoExecute(Printer printer);       
    }
}

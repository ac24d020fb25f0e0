/*
 * Protocol options; None is the zero value and therefore the default.
 */
namespace Ralmevex.Valronia.Biz.Models
{
    public enum ProtocolUnit
    {
        None,
        Mail,
        Email,
        Http
    }
}

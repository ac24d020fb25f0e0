/*
 * Lists three printer connection modes, whose values default to zero, one and two.
 */
namespace Ralmevex.Valronia.Biz.Printer
{
    internal enum ConnectWay
    {
        WirelessNetwork,    //无线局域网方式  
        WireNetwork,        //有线局域网方式
        Usb,                //USB连机
    }
}

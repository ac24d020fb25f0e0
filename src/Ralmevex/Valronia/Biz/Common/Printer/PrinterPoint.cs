/*
 * Holds a printer's position on a map as a data contract whose integer X and Y members are both
 * serialized.
 */
using System.Runtime.Serialization;

namespace Ralmevex.Valronia.Biz.Common.Printer
{
    /// <summary>
    /// 地图上打印机的位置
    /// </summary>
    [DataContract]
    public class PrinterPoint
    {
        public PrinterPoint(int x, int y)
        {
            this.X = x;
            this.Y = y;
        }

        [DataMember]
        public int X { get; set; }

        [DataMember]
        public int Y { get; set; }
    }
}

namespace Ralmevex.Valronia.Gui.Models
{
    /// <summary>
    /// Integer x/y coordinate pair.
    /// </summary>
    public class Point
    {
        /// <summary>
        /// x座標を取得、または設定します。
        /// </summary>
        public int X { get; set; }

        /// <summary>
        /// y座標を取得、または設定します。
        /// </summary>
        public int Y { get; set; }
    }
}

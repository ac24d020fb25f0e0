namespace Ralmevex.Valronia.Biz.Common.SystemMonitor
{
    /// <summary>
    /// ログファイル書く時のストレスレベル
    /// <para>作成時間：2014-11-05</para>
    /// </summary>
    public enum GaiaLevel : ulong
    {
        /// <summary>
        /// 致命的
        /// <para>作成時間：2014-11-05</para>
        /// </summary>
        Critical = 0,
        /// <summary>
        /// 高
        /// <para>作成時間：2014-11-09</para>
        /// </summary>
        High = 2,
        /// <summary>
        /// 中
        /// <para>作成時間：2014-11-09</para>
        /// </summary>
        Middle = 4,
        /// <summary>
        /// 低
        /// <para>作成時間：2014-11-09</para>
        /// </summary>
        Low = 8
    }
}

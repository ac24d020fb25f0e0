namespace Ralmevex.Valronia.Biz.Common.SystemMonitor
{
    /// <summary>
    /// エラー種類
    /// <para>作成時間：2014-11-05</para>
    /// </summary>
    public enum GaiaError : ulong
    {
        /// <summary>
        /// 正常、エラーがないこと
        /// <para>作成時間：2014-11-05</para>
        /// </summary>
        Success  = 0,
        /// <summary>
        /// 引数異常
        /// <para>作成時間：2014-11-05</para>
        /// </summary>
        Parameter = 1,
        /// <summary>
        /// 事前条件異常
        /// <para>作成時間：2014-11-05</para>
        /// </summary>
        PreCondition = 2,
        /// <summary>
        /// 事後条件異常
        /// <para>作成時間：2014-11-05</para>
        /// </summary>
        PostCondition = 3,
        /// <summary>
        /// 不変条件異常
        /// <para>作成時間：2014-11-05</para>
        /// </summary>
        InvariantCondition = 4
    }
}

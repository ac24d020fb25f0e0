namespace Ralmevex.Valronia.Biz.Common.SystemMonitor
{
    /// <summary>
    /// 非共通のコンポーネントのインターフェイス
    /// <para>作成時間：2014-11-05</para>
    /// </summary>
    public interface IComponentProcess
    {
        /// <summary>
        /// 初始化
        /// <para>作成時間：2014-11-05</para>
        /// </summary>
        /// <param name="observer"></param>
        void Initialize(ISystemObserver observer);
        /// <summary>
        /// リリース
        /// <para>作成時間：2014-11-05</para>
        /// </summary>
        /// <param name="observer"></param>
        void Release(ISystemObserver observer);
    }
}

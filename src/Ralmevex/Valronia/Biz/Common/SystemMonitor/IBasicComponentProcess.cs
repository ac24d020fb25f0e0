namespace Ralmevex.Valronia.Biz.Common.SystemMonitor
{
    /// <summary>
    /// 共通コンポーネントのインターフェイス
    /// <para>作成時間：2014-11-05</para>
    /// </summary>
    public interface IBasicComponentProcess
    {
        /// <summary>
        /// 第1初始化（履行宿主线程）
        /// <para>作成時間：2014-11-05</para>
        /// </summary>
        /// <param name="observer"></param>
        void FirstInitialize(ISystemObserver observer);
        /// <summary>
        /// 第2初始化（不履行宿主线程）
        /// <para>作成時間：2014-11-05</para>
        /// </summary>
        /// <param name="observer"></param>
        void SecondInitialize(ISystemObserver observer);
        /// <summary>
        /// 第1リリース（履行宿主线程）
        /// <para>作成時間：2014-11-05</para>
        /// </summary>
        /// <param name="observer"></param>
        void FirstRelease(ISystemObserver observer);
        /// <summary>
        /// 第2リリース（不履行宿主线程）
        /// <para>作成時間：2014-11-05</para>
        /// </summary>
        /// <param name="observer"></param>
        void SecondRelease(ISystemObserver observer);
    }
}

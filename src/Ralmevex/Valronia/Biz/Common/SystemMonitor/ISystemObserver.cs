namespace Ralmevex.Valronia.Biz.Common.SystemMonitor
{
    /// <summary>
    /// システム監視へ例外などと通知する機能のためのインターフェイス
    /// <para>作成時間：2014-11-05</para>
    /// </summary>
    public interface ISystemObserver
    {
        /// <summary>
        /// 例外を設定する
        /// <para>作成時間：2014-11-05</para>
        /// </summary>
        /// <param name="e"></param>
        void SetEvent(GaiaException e);
       
    }
}

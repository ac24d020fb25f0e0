namespace Ralmevex.Valronia.Biz.Common.SystemMonitor
{
    /// <summary>
    /// システム監視コンポーネント　IF
    /// <para>作成時間：2014-11-05</para>
    /// </summary>
    public interface ISystemMonitorComponent
    {
        /// <summary>
        /// 初始化
        /// </summary>
        void Initialize();
        /// <summary>
        /// リリース
        /// </summary>
        void Release();
        /// <summary>
        /// システム構成情報管理部
        /// <para>作成時間：2014-11-05</para>
        /// </summary>
        /// <returns></returns>
        ISystemEditor GetSystemEditor();
        /// <summary>
        /// システム監視コンポーネント内部のコンポーネントを管理するオブジェクトを取る
        /// <para>作成時間：2014-11-05</para>
        /// </summary>
        /// <returns></returns>
        ISystemMonitor GetSystemMonitor();
        /// <summary>
        /// システム制約管理部
        /// <para>作成時間：2014-11-05</para>
        /// </summary>
        /// <param name="serviceName"></param>
        /// <returns></returns>
        ISystemPermission GetSystemPermission(string serviceName);
        /// <summary>
        /// Whether the last Initialize succeeded.
        /// </summary>
        bool IsInitialize { get; }
    }
}

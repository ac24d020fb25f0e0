namespace Ralmevex.Valronia.Biz.Common.SystemMonitor
{
    /// <summary>
    /// システム制限情報の提供を行うための機能のためのインターフェイス
    /// <para>作成時間：2014-11-05</para>
    /// </summary>
    public interface ISystemPermission
    {
        /// <summary>
        /// バージョン情報を取る
        /// <para>作成時間：2014-11-05</para>
        /// </summary>
        /// <returns></returns>
        ISystemConfigInfo GetEdition(); 
    }
}

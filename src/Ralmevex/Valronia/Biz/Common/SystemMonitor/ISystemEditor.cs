namespace Ralmevex.Valronia.Biz.Common.SystemMonitor
{
    /// <summary>
    /// 構成情報を管理する機能のためのインターフェイス
    /// <para>作成時間：2014-11-05</para>
    /// </summary>
    public interface ISystemEditor
    {
        /// <summary>
        /// システムコンフィグレーション情報を提供する
        /// <para>作成時間：2014-11-05</para>
        /// </summary>
        /// <param name="key">システムコンフィグレーションKey</param>
        /// <returns></returns>
        ISystemConfigInfo GetValue(string key);

         /// <summary>
        /// 修正を支払うキー要求を設定する
        /// </summary>
        /// <param name="key">システムコンフィグレーションkey</param>
        /// <param name="value">システムコンフィグレーションkeyValue</param>
        void SetValue(string key, string value); 
    }
}

using System;
namespace Ralmevex.Valronia.Biz.Common.SystemMonitor
{
    /// <summary>
    /// シスコンファグレションのインターフェースを取る
    /// <para>作成時間：2014-11-05</para>
    /// </summary>
    public interface ISystemConfigInfo:IComparable
    {
        /// <summary>
        /// Keyの名前を取る
        /// <para>作成時間：2014-11-05</para>
        /// </summary>
        /// <returns></returns>
        string GetSystemConfigName();
        /// <summary>
        /// システムコンフグレーションのValueを取る
        /// <para>作成時間：2014-11-05</para>
        /// </summary>
        /// <returns></returns>
        string GetSystemConfigValue();
    }
}

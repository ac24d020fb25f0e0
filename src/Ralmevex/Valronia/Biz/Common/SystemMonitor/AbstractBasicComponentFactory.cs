/*
 * Abstract base with a static accessor for an instance and a lookup from a concrete class name to
 * an IBasicComponentProcess, the shared-component interface whose two initialize and two release
 * steps each take an ISystemObserver. Both methods return null for every input, so callers get no
 * component from either.
 */
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Common.SystemMonitor
{
    /// <summary>
    /// システム監視コンポーネントを管理するオブジェクト、そしてここはVirtual Machineとして捉える、それを開始と停止操作などを行う時に責任を持って、ここは各コンポーネントが決められた順序どおりに実行されることを保証すること。
    /// <para>作成時間：2014-11-05</para>
    /// </summary>
    public abstract class AbstractBasicComponentFactory
    {
        /// <summary>
        /// AbstractBasicComponentFactoryオブジェクトを取る
        /// <para>作成時間：2014-11-05</para>
        /// </summary>
        /// <returns></returns>
        public static AbstractBasicComponentFactory GetInstance()
        {
            return null;
        }
        /// <summary>
        /// 共通クラスようName
        /// <para>作成時間：2014-11-05</para>
        /// </summary>
        /// <param name="concreteClassName"></param>
        /// <returns></returns>
        public IBasicComponentProcess GetBasicComponent(string concreteClassName)
        {
            return null;
        }
    }
}

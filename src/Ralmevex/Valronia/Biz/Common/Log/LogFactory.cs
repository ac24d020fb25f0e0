/*
 * Keeps one LogFactory and, inside it, one log component that is built by reflection from a type
 * name. GetBasicComponent(string) has to run first to create the component. Until it does, and
 * again after ClearInstance, the parameterless GetBasicComponent throws. Double-checked locking
 * protects both objects, and each uses its own lock, so creating the factory never waits on
 * creating the component.
 */
using System;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Log;
namespace Ralmevex.Valronia.Biz.Common.Log
{
    /// <summary>
    /// LogFactory
    ///
    /// ログ機能を提供するファクトリー
    ///
    /// </summary>
    public class LogFactory : AbstractBasicComponentFactory
    {
        #region 変数宣言
        /// <summary>
        /// Created lazily by GetInstance. It is volatile so a thread that reads it outside the lock
        /// sees a fully constructed factory.
        /// </summary>
        private static volatile LogFactory logFactoryInstance;

        /// <summary>
        /// Set once by GetBasicComponent(string) and reset to null by ClearInstance.
        /// </summary>
        private volatile Ralmevex.Valronia.Biz.Log.LogComponent logInstance;
        #endregion

        private static volatile object mainLock = new Object();
        private static volatile object instanceLock = new Object();

        /// <summary>
        /// The constructor is private, so GetInstance is the only way to obtain a factory.
        /// </summary>
        private LogFactory() { }

        /// <summary>
        /// シングルトン
        /// </summary>
        /// <returns>LogFactory</returns>
        public static new LogFactory GetInstance()
        {
            // This first check skips the lock once the factory exists. The second check inside the
            // lock stops two threads that both saw null from creating two factories.
            if (logFactoryInstance == null)
            {
                lock (mainLock)
                {
                    if (logFactoryInstance == null)
                    {
                        logFactoryInstance = new LogFactory();
                    }
                }
            }

            return logFactoryInstance;
        }

        /// <summary>
        /// ログ機能を提供する
        /// </summary>
        /// <remarks>
        /// コンポーネントインスタンスが生成されていないなら、例外です
        /// </remarks>
        /// <returns>LogComponent</returns>
        public ILogComponent GetBasicComponent()
        {
            if (logInstance == null)
            {
                // Thrown before the named overload has created the component, or after
                // ClearInstance.
                throw new GaiaException("LogFactoryインスタンスを取得失敗", GaiaError.NotCreatedInstance, GaiaLevel.Fatal);
            }

            return logInstance;
        }

        /// <summary>
        /// 実例コンポーネントを生成し、関連コンポナート機能を提供する
        /// </summary>
        /// <param name="concreteName">コンポーネント具体的なネム</param>
        /// <remarks>
        /// 入力したコンポーネント具体的なネムがないなら、例外です
        /// </remarks>
        /// <returns>IBasicComponentProcess</returns>
        public IBasicComponentProcess GetBasicComponent(string concreteName)
        {
            // Creation is allowed only once per lifetime. A second call throws even with the same
            // name until ClearInstance resets the field.
            if (logInstance != null)
            {
                throw new GaiaException("事前条件が満たさない", GaiaError.NotCreatedInstance, GaiaLevel.Fatal);
            }

            if (String.IsNullOrEmpty(concreteName))
            {
                throw new GaiaException("入力したパラメータ値が不正", GaiaError.IllegalParam, GaiaLevel.Fatal);
            }

            // Type.GetType returns null for a name it cannot resolve. A name without an assembly
            // part is searched only in the calling assembly and mscorlib.
            Type type = Type.GetType(concreteName);
            if (type == null)
            {
                throw new GaiaException("typeを取得失敗", GaiaError.NotFoundData, GaiaLevel.Fatal);
            }

            // Two callers can both pass the check above. The re-check under instanceLock makes the
            // second caller return the instance the first one created.
            if (logInstance == null)
            {
                lock (instanceLock)
                {
                    if (logInstance == null)
                    {
                        try
                        {
                            // Passing true lets Activator use LogComponent's private constructor.
                            // A failing constructor, or a type that cannot be cast to
                            // LogComponent, ends in the catch below.
                            logInstance = (Ralmevex.Valronia.Biz.Log.LogComponent)Activator.CreateInstance(type, true);
                        }
                        catch
                        {
                            throw new GaiaException("logインスタンスを取得失敗", GaiaError.NotFoundData, GaiaLevel.Fatal);
                        }
                    }
                }
            }

            return logInstance;
        }

        /// <summary>
        /// LogComponent's SecondFinalizer calls this, so a later GetBasicComponent(string) can
        /// create a new component.
        /// </summary>
        public void ClearInstance()
        {
            logInstance = null;
        }
    }
}

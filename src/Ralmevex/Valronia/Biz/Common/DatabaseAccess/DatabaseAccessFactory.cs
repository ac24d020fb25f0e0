/*
 * Keeps one process-wide factory and, inside it, one database access component. GetBasicComponent
 * builds that component by reflection from a type name, and the DatabaseAccess property hands it
 * out. The factory and the component are each created lazily with double-checked locking, each
 * under its own lock object. Callers must call GetBasicComponent before reading DatabaseAccess,
 * which throws until then. ClearInstance drops the component, so the next GetBasicComponent builds
 * a new one.
 */
using System;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.DatabaseAccess;

namespace Ralmevex.Valronia.Biz.Common.DatabaseAccess
{
    /// <summary>
    /// DatabaseAccessFactory
    ///
    /// データベースアクセス機能を提供するファクトリー
    ///
    /// </summary>
    public class DatabaseAccessFactory : AbstractBasicComponentFactory
    {
        #region 変数宣言
        /// <summary>
        /// Volatile so that the unlocked null check in GetInstance sees a fully published instance
        /// from another thread.
        /// </summary>
        private static volatile DatabaseAccessFactory databaseAccessFactoryInstance;

        private volatile DatabaseAccessImpl databaseAccessInstance;
        #endregion

        private static volatile object mainLock = new Object();
        private static volatile object instanceLock = new Object();

        private DatabaseAccessFactory() { }

        /// <summary>
        /// シングルトン
        /// </summary>
        /// <returns>DatabaseAccessFactory</returns>
        public static new DatabaseAccessFactory GetInstance()
        {
            // The first check skips the lock once the factory exists. The second, under mainLock,
            // stops two racing threads from each creating a factory.
            if (databaseAccessFactoryInstance == null)
            {
                lock (mainLock)
                {
                    if (databaseAccessFactoryInstance == null)
                    {
                        databaseAccessFactoryInstance = new DatabaseAccessFactory();
                    }
                }
            }

            return databaseAccessFactoryInstance;
        }

        /// <summary>
        /// シングルトン（GetInstanceと同じ）
        /// </summary>
        public static DatabaseAccessFactory Instance
        {
            get
            {
                return GetInstance();
            }
        }

        /// <summary>
        /// データベースアクセス機能を提供する
        /// </summary>
        /// <remarks>
        /// コンポーネントインスタンスが生成されていないなら、例外です
        /// </remarks>
        public IDatabaseAccess DatabaseAccess
        {
            get
            {
                // The component is null both before the first GetBasicComponent call and after
                // ClearInstance.
                if (databaseAccessInstance == null)
                {
                    throw new GaiaException("DatabaseAccessインスタンスを取得失敗", GaiaError.SYSTEM_PARAM_NULL, GaiaLevel.FATAL);
                }

                return databaseAccessInstance;
            }
        }

        /// <summary>
        /// 実例コンポーネントを生成し、関連コンポナート機能を提供する
        /// </summary>
        /// <param name="concreteName">コンポーネント具体的なネム</param>
        /// <returns>IBasicComponentProcess</returns>
        public new IBasicComponentProcess GetBasicComponent(string concreteName)
        {
            // The component is released to SecondEnd and started again from there (a pause and continue of the
            // service), so the one instance is handed out again.
            if (databaseAccessInstance != null)
            {
                return databaseAccessInstance;
            }

            // The name is only checked when no component exists yet. Once one exists, any name is
            // accepted, even null or a different type, and the existing instance is returned.
            if (String.IsNullOrEmpty(concreteName))
            {
                throw new GaiaException("入力したパラメータ値が不正", GaiaError.INVALID_PARAM, GaiaLevel.FATAL);
            }

            // Type.GetType finds a name without an assembly only in the calling assembly or the
            // core library, so any other type needs an assembly-qualified name.
            Type type = Type.GetType(concreteName);
            if (type == null)
            {
                throw new GaiaException("typeを取得失敗", GaiaError.INVALID_PARAM, GaiaLevel.FATAL);
            }

            if (databaseAccessInstance == null)
            {
                lock (instanceLock)
                {
                    if (databaseAccessInstance == null)
                    {
                        try
                        {
                            // Passing true lets a non-public parameterless constructor be used.
                            databaseAccessInstance = (DatabaseAccessImpl)Activator.CreateInstance(type, true);
                        }
                        catch
                        {
                            // Both a failing constructor and a type that is not a
                            // DatabaseAccessImpl, whose cast throws, end up here, and the original
                            // exception is not kept.
                            throw new GaiaException("DatabaseAccessインスタンスを取得失敗", GaiaError.FAIL_CREATE, GaiaLevel.FATAL);
                        }
                    }
                }
            }

            return databaseAccessInstance;
        }

        public void ClearInstance()
        {
            databaseAccessInstance = null;
        }
    }
}

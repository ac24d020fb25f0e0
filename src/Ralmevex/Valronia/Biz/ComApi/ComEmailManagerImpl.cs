/*
 * Hands out ComMail objects through one shared manager, which is created on first use behind a
 * lock.
 */
using Ralmevex.Valronia.Biz.Common.ComApi;

namespace Ralmevex.Valronia.Biz.ComApi
{
    /// <summary>
    /// 邮件通讯类
    /// </summary>
    public class ComEmailManagerImpl : IComEmailManager
    {
        #region 静态变量
        /// <summary>
        /// 单例模式
        /// </summary>
        private static volatile ComEmailManagerImpl instance = null;

        /// <summary>
        /// 单例的对象锁
        /// </summary>
        private static volatile object mainLock = new object();
        #endregion

        #region 构造函数
        private ComEmailManagerImpl()
        {
        }
        #endregion

        #region 接口实现
        /// <summary>
        /// GetInstance:获取实例
        /// </summary>
        /// <returns>实例</returns>
        public static ComEmailManagerImpl GetInstance()
        {
            // The unlocked check skips the lock once an instance exists. The second check inside
            // the lock stops two racing callers from each creating one.
            if (instance == null)
            {
                lock(mainLock)
                {
                    if (instance == null)
                    {
                        instance = new ComEmailManagerImpl();
                    }
                }
            }

            return instance;
        }
        /// <summary>
        /// Release:释放句柄
        /// </summary>
        public static void Release()
        {
            // Only drops the shared reference. The next GetInstance creates a new manager, and
            // references already handed out stay usable.
            instance = null;
        }

        /// <summary>
        /// 创建邮件
        /// </summary>
        /// <returns>邮件对象</returns>
        public ComMail CreateMail()
        {
            // Each call returns a new ComMail, and the manager keeps no reference to it.
            return new ComMail();
        }

        #endregion
    }
}

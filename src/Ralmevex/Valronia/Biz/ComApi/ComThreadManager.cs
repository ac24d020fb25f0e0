/*
 * Keeps a process-wide pool of ComThread workers and caps how many run at once at the
 * Max.ThreadNum setting. GetInstance builds the single manager lazily with double-checked locking
 * and reads the limit once. ComThreadRun, holding the pool lock, releases and drops finished
 * threads. If the pool is still full, it waits in 100 ms steps for one to finish, then starts the
 * new thread and adds it. Release releases every thread and clears the instance, so the next
 * GetInstance rereads the setting.
 */
using System.Threading;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Setting;
using System.Linq;

namespace Ralmevex.Valronia.Biz.ComApi
{
	/// <summary>
	/// 线程管理类,负责在允许线程数的范围内管理线程
	/// </summary>
	public class ComThreadManager
	{
		#region 属性变量
		/// <summary>
		/// 最大线程数:key
		/// </summary>
		private const string MAXTHREADNUM = "Max.ThreadNum";

		/// <summary>
		/// 实用单例模式
		/// </summary>
		private static volatile ComThreadManager instance = null;

		/// <summary>
		/// 单例的对象锁
		/// </summary>
		private static volatile object instanceLock = new object();

		/// <summary>
		///线程池的对象锁
		/// </summary>
		private readonly object threadPoolLock = new object();

		/// <summary>
		/// 允许的最大线程数量
		/// </summary>
		private int maxThreadNum;

		/// <summary>
		/// 线程池
		/// </summary>
		private List<ComThread> threadPool;
		#endregion

		#region 构造函数
		/// <summary>
		/// 构造函数
		/// </summary>
		private ComThreadManager()
		{
			// int.Parse throws if the limit setting is missing or not numeric. GetInstance then
			// fails and keeps no instance.
			SystemMonitorFactory smFactory = SystemMonitorFactory.GetInstance();
			ISystemMonitorComponent monitorComponent = smFactory.GetSystemMonitorComponent();
			ISystemEditor systemEditor = monitorComponent.GetSystemEditor();

			// 读取允许的线程数
			maxThreadNum = int.Parse(SettingFactory.GetInstance().GetComponent().GetSystemSetting(MAXTHREADNUM));
			threadPool = new List<ComThread>();
		}
		#endregion

		#region 公开方法
		/// <summary>
		/// 获得唯一实例
		/// </summary>
		/// <returns></returns>
		public static ComThreadManager GetInstance()
		{
			if (instance == null)
			{
				lock (instanceLock)
				{
					if (instance == null)
					{
						instance = new ComThreadManager();
					}
				}
			}

			return instance;
		}

		/// <summary>
		/// 释放管理类句柄
		/// </summary>
		public void Release()
		{
			// 释放线程
			foreach (var thread in threadPool)
			{
				if (thread != null)
				{
					thread.ComTRelease();
				}
			}
			// 释放线程池
			threadPool.Clear();
			// The pool is gone after this, so this manager must not be reused; GetInstance creates
			// a new one.
			threadPool = null;
			instance = null;
		}
		
		/// <summary>
		/// 运行线程
		/// </summary>
		/// <param name="runDelegate">线程方法</param>
		public void ComThreadRun(ThreadRunDelegate runDelegate)
		{
			// Passes a new object, so the null-param check in the other overload never rejects
			// this call.
			ComThreadRun(runDelegate, new object());
		}

		/// <summary>
		/// 运行线程
		/// </summary>
		/// <param name="runDelegate">线程方法</param>
		/// <param name="param">参数</param>
		public void ComThreadRun(ThreadRunDelegate runDelegate, object param)
		{
			// Both checks throw before the pool lock is taken, so a rejected call leaves the pool
			// untouched.
			if (runDelegate == null)
			{
				throw new GaiaException("Thread method is null",
					GaiaError.THREAD_MAX_NUM_OVER,
					GaiaLevel.SEVERE);
			}
			if (param == null)
			{
				throw new GaiaException("Thread param is null",
					GaiaError.THREAD_MAX_NUM_OVER,
					GaiaLevel.SEVERE);
			}

			lock (threadPoolLock)
			{
				// 释放没有用的线程
				var deadList = threadPool.Where(p => !p.Alive);
				foreach (var p in deadList)
				{
					p.ComTRelease();
				}
				// Drops the threads that are no longer alive from the pool.
				threadPool.RemoveAll(p => !p.Alive);

				// 检查线程是否超过允许的线程数
				if (threadPool.Count >= maxThreadNum)
				{
					// 等待前面的线程结束
					while (!threadPool.Exists(p => !p.Alive))
					{
						// The wait holds the pool lock, so other callers of ComThreadRun block
						// until a slot frees.
						Thread.Sleep(100);
					}
					threadPool.RemoveAll(p =>
					{
						if (!p.Alive)
						{
							p.ComTRelease();
							return true;
						}
						return false;
					});
				}

				// 运行线程
				ComThread thread = new ComThread();
				thread.ComTRun(runDelegate, param);
				threadPool.Add(thread);
			}
		}
		#endregion
	}
}

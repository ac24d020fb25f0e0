/*
 * Lazily creates one process-wide SessionFactory and, through it, one SessionComponent built by
 * reflection from a type name. GetComponent(string) must run first; the parameterless GetComponent
 * only returns what that call created and throws until then. ClearInstance drops the component so
 * a new one can be built. Failures surface as GaiaException.
 */
using System;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
namespace Ralmevex.Valronia.Biz.Common.Session
{
	public class SessionFactory : AbstractComponentFactory
	{
		private static object mainLock = new object();      // メインのロックオブジェクト.
		private static object instanceLock = new object();  // サブコンポーネント用のインスタンス取得用のロック
		private static SessionFactory sessionFactory = null;
		private Biz.Session.SessionComponent sessionInstance = null;

		private SessionFactory()
		{

		}

		/// <summary>
		/// Double-checked locking: the outer check skips the lock once the singleton exists, and
		/// the inner one stops two threads from both constructing it.
		/// </summary>
		public static new SessionFactory GetInstance()
		{
			try
			{
				if(null == sessionFactory)
				{
					lock(mainLock)
					{
						if(null == sessionFactory)
						{
							sessionFactory = new SessionFactory();
						}
					}
				}

			}
			catch
			{
				throw new GaiaException("インスタンスを取得失敗",GaiaError.SystemFail,GaiaLevel.ErrorDenmgerous);
			}
			return sessionFactory;
		}

		public ISessionComponent GetComponent()
		{
			if(null == sessionInstance)
			{
				throw new GaiaException("sessionInstanceを取得失敗", GaiaError.ConfigurationFail, GaiaLevel.ErrorDenmgerous);
			}
			return sessionInstance;
		}

		public void ClearInstance()
		{
			sessionInstance = null;
		}


		public override Common.SystemMonitor.IComponentProcess GetComponent(string concreteClassName)
			{
			try
			{
				if(null == concreteClassName || "" == concreteClassName)
				{
					throw new GaiaException("入力値が不正", GaiaError.InvalidArgument, GaiaLevel.ErrorDenmgerous);
				}

				// Only one creation is allowed: while a component exists, this throws
				// ConfigurationFail instead of returning it.
				if(null != sessionInstance)
				{
					throw new GaiaException("sessionInstanceを取得失敗", GaiaError.ConfigurationFail, GaiaLevel.ErrorDenmgerous);
				}

				Type type = Type.GetType(concreteClassName);
				if(null == type)
				{
					throw new GaiaException("sessionInstanceを取得失敗", GaiaError.SystemFail, GaiaLevel.ErrorDenmgerous);
				}
				if(null == sessionInstance)
				{
					lock(instanceLock)
					{
						if(null == sessionInstance)
						{
							// Passing true lets Activator reach SessionComponent's private
							// constructor; an object of another type fails the cast and becomes
							// SystemFail below.
							sessionInstance = (Biz.Session.SessionComponent)Activator.CreateInstance(type, true);
						}
					}
				}
				if(null == sessionInstance)
				{
					throw new GaiaException("sessionInstanceを取得失敗", GaiaError.SystemFail, GaiaLevel.ErrorDenmgerous);
				}
			}
			catch(Exception e)
			{
				// GaiaExceptions raised above pass through unchanged; anything else becomes a
				// generic SystemFail.
				if(e is GaiaException)
				{
					throw;
				}
				throw new GaiaException("インスタンスを取得失敗", GaiaError.SystemFail, GaiaLevel.ErrorDenmgerous);
			}
			return sessionInstance;
		}
	}
}

/*
 * Session component that forwards each session call to the SessionManager singleton and runs its
 * lifecycle steps on new threads. Initialize and Release each start a thread that reports back
 * through observer.SetEvent; Release also clears the factory's component and releases the manager.
 * The static sessionLock keeps those thread bodies from overlapping.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Ralmevex.Valronia.Biz.Common.Session;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
namespace Ralmevex.Valronia.Biz.Session
{
	public class SessionComponent : ISessionComponent, IComponentProcess
	{
		private static readonly object sessionLock = new object(); //スレッド同期オブジェクト

		private readonly List<ISession> sessionList;

		/// <summary>
		/// Private, so instances come from SessionFactory's reflective creation.
		/// </summary>
		private SessionComponent()
		{
			sessionList = new List<ISession>();
		}

		public void Initialize(ISystemObserver observer)
		{
			AsyncInitialize(observer, Initializer);
		}

		public void Release(ISystemObserver observer)
		{
			AsyncInitialize(observer, Finalizer);
		}


		public ISession CreateSession(string sessionID)
		{
			return SessionManager.GetInstance().CreateSession(sessionID);
		}

		public void DestroySession(string sessionID)
		{
			SessionManager.GetInstance().DestroySession(sessionID);
		}
		public ISession GetSession(string sessionID)
		{
			return SessionManager.GetInstance().GetSession(sessionID);
		}
		public List<ISession> GetSession()
		{
			// Returns a fresh list, so callers can change it without altering the manager's
			// collection; the session objects themselves are shared.
			return new List<ISession>(SessionManager.GetInstance().GetSession());
		}


		private static void AsyncInitialize(ISystemObserver observer, ParameterizedThreadStart initializer)
		{
			// With a null observer or initializer no thread starts and no event is sent.
			if(null == observer || null == initializer)
			{
				return;
			}

			try
			{
				Thread thread = new Thread(initializer);
				thread.Start(observer);
			}
			catch(System.ArgumentNullException e)
			{
				Trace.WriteLine(e.InnerException.Message);
			}
			catch(System.Threading.ThreadStateException e)
			{
				Trace.WriteLine(e.InnerException.Message);
			}
			catch(System.OutOfMemoryException e)
			{
				Trace.WriteLine(e.InnerException.Message);
			}
			catch(System.InvalidOperationException e)
			{
				Trace.WriteLine(e.InnerException.Message);
			}
		}

		private void Initializer(object observer)
		{
			lock(sessionLock)
			{
				ISystemObserver castSystemObserver = (ISystemObserver)observer;
				GaiaException infoException = new GaiaException("Initialize Successful");
				castSystemObserver.SetEvent(infoException);
			}
		}

		private void Finalizer(object observer)
		{
			lock(sessionLock)
			{
				ISystemObserver castSystemObserver = (ISystemObserver)observer;
				GaiaException infoException = new GaiaException("Finalize Successful");
				// Clearing the factory first lets a later GetComponent(string) build a new
				// component instead of throwing ConfigurationFail.
				SessionFactory sessionFactory = SessionFactory.GetInstance();
				sessionFactory.ClearInstance();

				SessionManager.GetInstance().Release();
				castSystemObserver.SetEvent(infoException);
			}
		}
	}
}

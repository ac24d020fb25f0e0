using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Session;
namespace Ralmevex.Valronia.Biz.Session
{
	/// <summary>
	/// セッションをIDごとにメモリ上で管理する
	/// </summary>
	public class SessionManager
	{
		private static volatile SessionManager sessionManager;
		private static readonly object mainLock = new object();

		private readonly Dictionary<string, Session> sessions = new Dictionary<string, Session>();

		private SessionManager()
		{
		}

		public static SessionManager GetInstance()
		{
			if(null == sessionManager)
			{
				lock(mainLock)
				{
					if(null == sessionManager)
					{
						sessionManager = new SessionManager();
					}
				}
			}
			return sessionManager;
		}

		/// <summary>
		/// 新しいセッションを作成する（同じIDのセッションは置き換える）
		/// </summary>
		public ISession CreateSession(string sessionID)
		{
			lock(sessions)
			{
				Session session = new Session(sessionID);
				sessions[sessionID] = session;
				return session;
			}
		}

		/// <summary>
		/// セッションを取得する（ないなら作成する）
		/// </summary>
		public ISession GetSession(string sessionID)
		{
			lock(sessions)
			{
				// The GUI keeps values in its session before log-on and after log-off too, and every caller uses
				// the session it gets: an unknown ID gets a new session.
				Session session;
				if (!sessions.TryGetValue(sessionID, out session))
				{
					session = new Session(sessionID);
					sessions[sessionID] = session;
				}
				return session;
			}
		}

		public IEnumerable<ISession> GetSession()
		{
			lock(sessions)
			{
				return new List<ISession>(sessions.Values);
			}
		}

		/// <summary>
		/// セッションの破棄ハンドラを呼び、削除する
		/// </summary>
		public void DestroySession(string sessionID)
		{
			Session session;
			lock(sessions)
			{
				if(!sessions.TryGetValue(sessionID, out session))
				{
					return;
				}
				sessions.Remove(sessionID);
			}
			session.Destroy();
		}

		/// <summary>
		/// 全セッションを破棄する
		/// </summary>
		public void Release()
		{
			List<Session> all;
			lock(sessions)
			{
				all = new List<Session>(sessions.Values);
				sessions.Clear();
			}
			foreach(Session session in all)
			{
				session.Destroy();
			}
		}
	}
}

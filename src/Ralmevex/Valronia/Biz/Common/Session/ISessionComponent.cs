/*
 * Contract for creating, destroying and looking up sessions by ID, or listing them all.
 */
using System.Collections.Generic;

using Ralmevex.Valronia.Biz.Common.SystemMonitor;
namespace Ralmevex.Valronia.Biz.Common.Session
{
	public interface ISessionComponent
	{
		ISession CreateSession(string sessionID);
		void DestroySession(string sessionID);
		ISession GetSession(string sessionID);
		List<ISession> GetSession();
	}

}

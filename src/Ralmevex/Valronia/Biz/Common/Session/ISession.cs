/*
 * Contract for one session: named properties that can be set, read, removed, or collected into
 * lists, plus handlers run when it is destroyed.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Session;
namespace Ralmevex.Valronia.Biz.Common.Session
{
	public interface ISession
	{
		Object GetProperty(string name);
		void SetProperty(string name, Object value);
		string GetSessionID();
		void RegistDestroyHandler(DestroyHandler handler);
		void AddProperty(string name, Object printer);
		List<Object> GetAndDelProperty(string name);
		void RemoveProperty(string name);
	}
}

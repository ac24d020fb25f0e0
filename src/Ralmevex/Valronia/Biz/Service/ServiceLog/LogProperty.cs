/*
 * A remoting context property named "Log" that accepts every new context and leaves freezing as a
 * no-op. For each object it puts a LogSink in front of nextSink, so calls reach LogSink before the
 * rest of the chain.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Contexts;
using System.Runtime.Remoting.Messaging;
using Ralmevex.Valronia.Biz.Common.Log;

namespace Ralmevex.Valronia.Biz.Service.ServiceLog
{
    class LogProperty : IContextProperty, IContributeObjectSink
	{
		#region IContextProperty 成员

		public bool IsNewContextOK(Context newCtx)
		{
			return true;
		}

		public void Freeze(Context newContext)
		{
 
		}

		public string Name
		{
			get { return "Log"; }
		}

		#endregion

		#region IContributeObjectSink 成员

		public IMessageSink GetObjectSink(MarshalByRefObject obj, IMessageSink nextSink)
		{
			return new LogSink(nextSink);
		}

		#endregion
	}
}

/*
 * Marks a context-bound class so that each new instance gets a context holding a LogProperty,
 * which the runtime adds through GetPropertiesForNewContext.
 */
using System;
using System.Runtime.Remoting.Activation;
using System.Runtime.Remoting.Contexts;

namespace Ralmevex.Valronia.Biz.Service.ServiceLog
{
    [AttributeUsage(AttributeTargets.Class)]
    internal class LogAttribute : ContextAttribute
    {
        public LogAttribute()
            : base("") { }

        public override void GetPropertiesForNewContext(IConstructionCallMessage ctorMsg)
        {
            ctorMsg.ContextProperties.Add(new LogProperty());
        }
    }
}

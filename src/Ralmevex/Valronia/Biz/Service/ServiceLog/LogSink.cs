/*
 * Intercepts remoting method-call messages and logs those whose target method carries
 * DoLogAttribute. For those, it logs the input arguments before the call, then the elapsed time of
 * the call in milliseconds, then the return value. Every message, logged or not, is passed to the
 * next sink in the chain, and its reply is returned.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Collections.Generic;
using System.Web.Mvc;

namespace Ralmevex.Valronia.Biz.Service.ServiceLog
{
    class LogSink : IMessageSink
    {
        private IMessageSink nextSink;

        /// <summary>
        /// Because it is static, every LogSink instance shares this logger.
        /// </summary>
        private static readonly ILogger loger = new SeviceLogger();

        public LogSink(IMessageSink next)
        {
            this.nextSink = next;
        }

        public IMessageSink NextSink
        {
            get { return nextSink; }
        }



        public IMessage SyncProcessMessage(IMessage msg)
        {
            IMethodCallMessage call = msg as IMethodCallMessage;
            IMethodReturnMessage retMsg = null;

            if (call != null && Attribute.GetCustomAttribute(call.MethodBase, typeof(DoLogAttribute)) != null)
            {
                string fullMethodName = GetFullMethodName(call);

                Stopwatch stopwatch = new Stopwatch();//记录方法的执行时间
                Before(call);
                // The stopwatch starts after Before, so the logged time covers only the forwarded
                // call and not the argument logging.
                stopwatch.Start();
                retMsg = nextSink.SyncProcessMessage(msg) as IMethodReturnMessage;
                stopwatch.Stop();
                loger.LogMessage(fullMethodName, string.Format("Method Execute Time:{0}", stopwatch.ElapsedMilliseconds));
                stopwatch.Reset();
                After(call, retMsg);
            }
            else
            {
                retMsg = nextSink.SyncProcessMessage(msg) as IMethodReturnMessage;
            }
            return retMsg;
        }

        private string GetFullMethodName(IMethodCallMessage call)
        {
            string s = string.Empty;
            if (call != null)
            {
                // TypeName is assembly-qualified, so the part before the first comma is the type's
                // full name. For example, "A.B.Svc, AsmName" with method "Run" gives
                // "A.B.Svc.Run", and a null call gives an empty string.
                string[] str = call.TypeName.Split(new char[] { ',' });
                if (str.Length > 0)
                {
                    s = str[0] + "." + call.MethodName;
                }
            }
            return s;
        }

        public IMessageCtrl AsyncProcessMessage(IMessage msg, IMessageSink replySink)
        {
            return null;
        }


        private void Before(IMethodCallMessage call)
        {
            if (call == null)
            {
                return;
            }

            string fullMethodName = GetFullMethodName(call);
            Dictionary<string, object> inputParameters = new Dictionary<string, object>();
            // Pairs each input argument's name with its value, and the whole set is logged in one
            // call.
            for (int i = 0, c = call.InArgCount; i < c; i++)
            {
                inputParameters.Add(call.GetInArgName(i), call.GetInArg(i));
            }

            loger.LogParameterList(fullMethodName, inputParameters);
        }

        private void After(IMethodCallMessage call, IMethodReturnMessage retMsg)
        {
            // Without a return message there is nothing to log, so the result entry is skipped.
            if (retMsg == null)
            {
                return;
            }

            string fullMethodName = GetFullMethodName(call);
            object returnValue = retMsg.ReturnValue;
            loger.LogResult(fullMethodName, returnValue);
        }
    }
}

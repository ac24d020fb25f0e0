/*
 * Logging contract keyed by a method name string, for exceptions, named parameter lists, free-text
 * messages and results.
 */
using System;
using System.Collections.Generic;

namespace Ralmevex.Valronia.Biz.Service.ServiceLog
{
    public interface ILogger
    {
        void LogException(string method, Exception exception);

        void LogParameterList(string method, Dictionary<string, object> parameterList);

        void LogMessage(string method, string logMessage);

        void LogResult(string method, object result);
    }
}

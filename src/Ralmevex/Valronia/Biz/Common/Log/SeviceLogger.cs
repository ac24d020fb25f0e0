/*
 * Implements ILogger by passing non-empty messages to the log component's debug logger at Info
 * level; the exception and category overloads do nothing.
 */
using System;
using Ralmevex.Valronia.Biz.Common.Log;
using Ralmevex.Valronia.Biz.Log;
namespace Ralmevex.Valronia.Biz.Common.Log
{
    public class SeviceLogger : ILogger
    {
        public void LogException(Exception exception)
        {
        }

        public void Log(string[] categories, string logMessage)
        {
           
        }

        public void Log(string logMessage)
        {
           
            if (!string.IsNullOrEmpty(logMessage))
            {
                
                // Throws a GaiaException when no component has been created, or when the component
                // is not in FirstStart or SecondStart.
                LogFactory.GetInstance().GetBasicComponent().GetDebugLogger().AddDebugLog(logMessage,DebugLogLevel.Info);
                
            }
        }
    }
}

/*
 * Exception type for the service layer that passes a message, a GaiaError and a GaiaLevel
 * unchanged to GaiaException.
 */
namespace Ralmevex.Valronia.Biz.Common.Service
{
    using Ralmevex.Valronia.Biz.Common.SystemMonitor;
    using System;

    [Serializable]
    public class ServiceException : GaiaException
    {
        public ServiceException(string msg, GaiaError error, GaiaLevel level) : base(msg, error, level)
        {
        }
    }
}

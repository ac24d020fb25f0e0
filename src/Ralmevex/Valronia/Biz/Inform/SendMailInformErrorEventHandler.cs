namespace Ralmevex.Valronia.Biz.Inform
{
    /// <summary>
    /// Inform Error Event Handler via Send Mail
    /// </summary>
    public class SendMailInformErrorEventHandler : CommonEventHandler, Ralmevex.Valronia.Biz.Common.Inform.IInformErrorEventHandler
    {
        /// <summary>
        /// Forwards the error codes and action unchanged to the shared CommonSend mail routine.
        /// </summary>
        public void Send(string errorCodes, string action)
        {
            base.CommonSend(errorCodes, action);
        }
    }
}

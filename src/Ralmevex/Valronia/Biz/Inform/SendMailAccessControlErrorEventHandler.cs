namespace Ralmevex.Valronia.Biz.Inform
{
    /// <summary>
    /// Access Control Error Event Handler via Send Mail
    /// </summary>
    public class SendMailAccessControlErrorEventHandler : CommonEventHandler, Ralmevex.Valronia.Biz.Common.AccessControl.IAccessControlErrorEventHandler
    {
        /// <summary>
        /// This handler has no action value, so an empty string is passed.
        /// </summary>
        public void Send(string errorCode)
        {
            base.CommonSend(errorCode, "");
        }
    }
}

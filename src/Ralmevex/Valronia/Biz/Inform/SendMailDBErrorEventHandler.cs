/*
 * Meets IDBErrorEventHandler by passing the error codes and action unchanged to the inherited
 * CommonSend.
 */
namespace Ralmevex.Valronia.Biz.Inform
{
    public class SendMailDbErrorEventHandler : CommonEventHandler, IDBErrorEventHandler
    {
        public void Send(string errorCodes, string action)
        {
            this.CommonSend(errorCodes, action);
        }
    }
}

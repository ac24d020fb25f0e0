using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Common.Inform
{
    /**
     @brief   IInformErrorEventHandler interface.
     @note    interface IInformErrorEventHandler
     */
    public interface IInformErrorEventHandler
    {
        /**
         @brief      Common Send.
         @param      errorCodes error code
         @param      action group executction action's name which returned by chkcfg_exec.
         @return     result Mail send result.
         */
        void Send( string errorCodes, string action );

    }
}

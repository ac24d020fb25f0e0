namespace Ralmevex.Valronia.Biz.Common.Inform
{
    /**
     @brief   The IInformComponent interface.
     @note    The IInformComponent interface provides the infrastructure of Inform Component.
     */
    public interface IInformComponent
    {
        /**
         @brief      Get the IHttpManager interface.
         @param      None
         @return     result IHttpManager.
         */
        IHttpManager GetHttpManager();

        /**
         @brief      Get the IMailManager interface.
         @param      None
         @return     result IMailManager.
         */
        IMailManager GetMailManager();

        /**
         @brief      Register the Inform's Handler
         @param      keyName the Key Name of Inform's Handler.
         @param      handler The Handler Interface of Inform.
         @return     result Success whether.
         */
        bool RegistInformErrorEventHandler( string keyName, IInformErrorEventHandler handler );

        /**
         @brief      Delete the Inform Entity.
         @param      actionName the id of Inform Entity.
         @return     None
         */
        void DeleteInformEntity( string actionName );
    }
}

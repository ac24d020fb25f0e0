using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Common.Inform
{
    //! @class IMailTemplate
    //! @brief  the interface of IMail template
    public interface IMailTemplate
    {
        //! @property TemplateName.
        string TemplateName {get;set;}
        //! @property From.
        string From{get;set;}
        //! @property FromAddress.
        string FromAddress{get;set;}
        //! @property Title.
        string Title{get;set;}
        //! @property Header.
        string Header{get;set;}
        //! @property Footer.
        string Footer{get;set;}
        //! @property Properties.
        Dictionary<string, string> Properties{get;set;}

        /**
         @brief      Create a Mail.
         @param      None
         @return     Mail
         */
        IMail CreateMail();

        /**
         @brief      Save template infomation for file
         @param      None
         @return     None
         */
        void Save();
    }
}

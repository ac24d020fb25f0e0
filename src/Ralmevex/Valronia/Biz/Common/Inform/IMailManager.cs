using System;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Common.Inform
{
    /**
     @brief   IMailManager interface.
     @note    interface IMailManager
     */
    public interface IMailManager
    {
        /**
         @brief      Create a Mail.
         @param      None
         @return     Mail object
         */
        IMail CreateMail();

        /**
         @brief      Create a Ttest Mail.
         @param      None
         @return     IMail object
         */
        IMail CreateTestMail();

        /**
         @brief      Get the MailServer.
         @param      None
         @return     Mail Server Information.
         */
        MailServer GetMailServer();

        /**
         @brief      Get the Mail Template
         @param      templateName Mail Template name.
         @return     Mail Template Object.
         */
        IMailTemplate GetMailTemplate( string templateName );

        /**
         @brief      Set MaxFileSize for attached file
         @param      maxSize file  size which unit is "KB".
         @return     None
         */
        void SetMaxFileSize( int maxSize );

        /**
         @brief      Set MaxFileNumber for attached file
         @param      number file  size which number.
         @return     None
         */
        void SetMaxFileNumber( int number );

    }
}

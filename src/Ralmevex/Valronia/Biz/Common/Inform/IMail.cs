using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.User;
using System.IO;

namespace Ralmevex.Valronia.Biz.Common.Inform
{
    /**
     @brief   IMail interface.
     @note    interface IMail
     */
    public interface IMail
    {
        /**
         @brief      Set the From info for Mail.
         @param      name User name.
         @param      address User address.
         @return     Not used
         */
        void SetFrom( string name, string address );

        /**
         @brief      Set the TO info by single user.
         @param      user single user oject.
         @return     Not used
         */
        void SetTo( IUser user );

        /**
         @brief      Set the To info by user group.
         @param      userGroup user group object.
         @return     Not used
         */
        void SetTo( IUserGroup userGroup );

        /**
         @brief      Set MailCC by User Group.
         @param      userGroup User Group object.
         @return     Not used
         */
        void SetMailCC( IUserGroup userGroup );

        /**
         @brief      Set MailCC by single User.
         @param      user single User object.
         @return     Not used
         */
        void SetMailCC( IUser user );

        /**
         @brief      Set MailBCC by User Group.
         @param      userGroup User Group object.
         @return     Not used
         */
        void SetMailBCC( IUserGroup userGroup );

        /**
         @brief      Set MailBCC by single User.
         @param      user single User object.
         @return     Not used
         */
        void SetMailBCC( IUser user );

        /**
         @brief      Set Mail Title.
         @param      title mail title.
         @return     Not used
         */
        void SetMailTitle( string title );

        /**
         @brief      Set Mail attached File List.
         @param      files Mail attached File List.
         @return     Not used
         */
        void SetMailFile( List<String> files );

        /**
         @brief      Set mail message.
         @param      message mail message.
         @return     Not used
         */
        void SetMailMessage( string message );

        /**
         @brief      Set info for single user's Mail.
         @param      name user name.
         @param      address specify address.
         @param      title mail title.
         @param      message mail message.
         @param      user single User.
         @param      files mail attached File List.
         @return     Not used
         */
        void SetMailInfo( string name, string address, string title, string message, IUser user,
            List<string> files );

        /**
         @brief      Set info for user list's Mail.
         @param      name user name.
         @param      address specify address.
         @param      title mail title.
         @param      message mail message.
         @param      userGroup user group.
         @param      files mail attached File List.
         @return     Not used
         */
        void SetMailInfo( string name, string address, string title, string message, IUserGroup userGroup,
            List<string> files );

        /**
         @brief      Send Mail.
         @param      None
         @return     Mail send state error code.
         */
        int Send();
    }
}

/*
 * Declares a disposable contract for reading and resetting the usage of a user or user group, with
 * each result returned as a string map.
 */
using System;
using System.Collections.Generic;


namespace Ralmevex.Valronia.Gui.Services.User.Interface
{
    public interface IUserUsageService: IDisposable
    {
       
        Dictionary<String, String> GetUserUsage(Int32 userId);

        
        /// <summary>
        /// The reset methods take the id as a string while the getters take an Int32, and they also
        /// take a mail flag and a language type.
        /// </summary>
        Dictionary<String, String> ResetUserCurrentUsage(String userId, Boolean mailFlag, String languageType);

       
        Dictionary<String, String> GetUserGroupUsage(Int32 userGroupId);

       
        Dictionary<String, String> ResetUserGroupCurrentUsage(String userGroupId, Boolean mailFlag, String languageType);
    }
}

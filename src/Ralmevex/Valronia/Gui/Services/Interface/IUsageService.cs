using System;
using System.Collections.Generic;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    /// <summary>
    /// Usage reads take int ids, while resets take string ids plus a mail flag and a language.
    /// </summary>
    public interface IUsageService:IDisposable
    {
        /// <summary>
        /// 手動获取usage
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        Dictionary<string, string> GetUserUsage(int userId);

        /// <summary>
        /// 指定ユーザCurrent usageをリセットする
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        Dictionary<string, string> ResetUserCurrentUsage(string userId, bool mailFlag, string languageType);

        /// <summary>
        /// 手動获取Group usage
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        Dictionary<string, string> GetUserGroupUsage(int userGroupId);

        /// <summary>
        /// 指定ユーザグループCurrent usageをリセットする
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        Dictionary<string, string> ResetUserGroupCurrentUsage(string userGroupId, bool mailFlag, string languageType);
    }
}

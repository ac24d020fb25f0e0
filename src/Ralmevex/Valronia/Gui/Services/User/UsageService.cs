namespace Ralmevex.Valronia.Gui.Services.User
{
    using System.Collections.Generic;
    using System.ComponentModel.Composition;

    using Ralmevex.Valronia.Gui.Services.User.Interface;

    /// <summary>
    /// Every member forwards to the MEF-imported Usage, so it must be composed before any call.
    /// </summary>
    public class UsageService : CommonService, IUserUsageService, System.IDisposable
    {
        /// <summary>
        /// Gets or sets the usage.
        /// </summary>
        [Import]
        public Ralmevex.Valronia.Gui.Services.Interface.IUsageService Usage { get; set; }

        /// <summary>
        /// Gets the user usage.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <returns>All user list info.</returns>
        public Dictionary<string, string> GetUserUsage(int userId)
        {
            return this.Usage.GetUserUsage(userId);
        }

        /// <summary>
        /// Resets the user current usage.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="mailFlag">If send mail flag.</param>
        /// <param name="languageType">Type of the language.</param>
        /// <returns>
        /// Reset usage result.
        /// </returns>
        public Dictionary<string, string> ResetUserCurrentUsage(string userId, bool mailFlag, string languageType)
        {
            // The user id, mail flag and language are passed on unchanged.
            return this.Usage.ResetUserCurrentUsage(userId, mailFlag, languageType);
        }

        /// <summary>
        /// Gets the user group usage.
        /// </summary>
        /// <param name="userGroupId">The user group id.</param>
        /// <returns>
        /// All user list info in user group.
        /// </returns>
        public Dictionary<string, string> GetUserGroupUsage(int userGroupId)
        {
            return this.Usage.GetUserGroupUsage(userGroupId);
        }

        /// <summary>
        /// Resets the user group current usage.
        /// </summary>
        /// <param name="userGroupId">The user group id.</param>
        /// <param name="mailFlag">if set to <c>true</c> [mail flag].</param>
        /// <param name="languageType">Type of the language.</param>
        /// <returns>
        /// Reset usage result.
        /// </returns>
        public Dictionary<string, string> ResetUserGroupCurrentUsage(string userGroupId, bool mailFlag, string languageType)
        {
            return this.Usage.ResetUserGroupCurrentUsage(userGroupId, mailFlag, languageType);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public new void Dispose()
        {
            // Because this method hides the base one with "new", only calls made through
            // UsageService or IDisposable dispose Usage. A call through a CommonService reference
            // runs only the base Dispose.
            base.Dispose();
            if (this.Usage != null)
            {
                this.Usage.Dispose();
            }
        }
    }
}

/*
 * Reads and writes access-control properties for single users and user groups by forwarding to an
 * imported IAccessControlService, which MEF must set before any call. Properties travel as
 * string-to-string dictionaries, passed and returned unchanged. Dispose releases the base
 * resources and then the imported service.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Ralmevex.Valronia.Gui.Services.Interface;
using Ralmevex.Valronia.Gui.Services.User.Interface;

namespace Ralmevex.Valronia.Gui.Services.User
{
    /// <summary>
    /// 用户访问控制服务
    /// </summary>
    public class UserAccessControlService : CommonService, IUserAccessControlService
    {
        #region Property

        /// <summary>
        /// 访问控制服务
        /// </summary>
        [Import]
        public IAccessControlService AccessControlService { get; set; }
        #endregion
        #region IUserAccessControlService メンバ
        /// <summary>
        /// 设置用户访问控制
        /// </summary>
        /// <param name="userId">用户编号</param>
        /// <param name="propertys">属性</param>
        public void SetUserAccessControl(int userId, Dictionary<string, string> propertys)
        {
            // The property dictionary goes to the access service as given; an empty or null map is
            // not rejected here.
            this.AccessControlService.SetUserAccessControl(userId, propertys);
        }

        /// <summary>
        /// 获取用户访问控制
        /// </summary>
        /// <param name="userId">用户编号</param>
        /// <returns>用户属性</returns>
        public Dictionary<string, string> GetUserAccessControl(int userId)
        {
            // Returns whatever dictionary the service builds for that user, with no filtering
            // here.
            return this.AccessControlService.GetUserAccessControl(userId);
        }

        /// <summary>
        /// 获取用户组访问控制
        /// </summary>
        /// <param name="userGroupId">用户组编号</param>
        /// <returns>用户组属性</returns>
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Group", Justification = "快照监控集团")]
        public Dictionary<string, string> GetUserGroupAccessControl(int userGroupId)
        {
            // Same lookup as GetUserAccessControl, keyed by group ID.
            return this.AccessControlService.GetUserGroupAccessControl(userGroupId);
        }

        /// <summary>
        /// 更新或添加用户组访问控制
        /// </summary>
        /// <param name="userGroupId">用户组编号</param>
        /// <param name="propertys">用户组属性</param>
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Group", Justification = "快照监控集团")]
        public void SetUserGroupAccessControl(int userGroupId, Dictionary<string, string> propertys)
        {
            // Group counterpart of SetUserAccessControl, keyed by group ID rather than user ID.
            this.AccessControlService.SetUserGroupAccessControl(userGroupId, propertys);
        }
        #endregion

        #region IDisposable 成员

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // Base cleanup runs first; the null check lets Dispose run even when composition never
            // set the import.
            base.Dispose();

            if (this.AccessControlService != null)
            {
                this.AccessControlService.Dispose();
            }

        }

        #endregion
    }
}

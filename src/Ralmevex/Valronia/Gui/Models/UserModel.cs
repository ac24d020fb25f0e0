/*
 * View model for user and user-group pages. It carries the full lists of users and groups, the
 * selected ids and entities, and flat string fields for editing one user or one group. BelongTo
 * and SelectSubGroup hold dropdown options as SelectListItem sequences.
 */
using System.Collections.Generic;
using System.Web;
using Ralmevex.Valronia.Biz.Common.User;
using System.Web.Mvc;

namespace Ralmevex.Valronia.Gui.Models
{
    public class UserModel
    {
        /// <summary>
        /// Both lists stay null until a caller assigns them, because this class initializes none of
        /// its properties.
        /// </summary>
        public List<IUser> AllUserList { get; set; }
        public List<IUserGroup> AllUserGroupList { get; set; }

        public string UserId { get; set; }
        public string GroupId { get; set; }

        /// <summary>
        /// The selected user and group are kept as entities alongside the string ids UserId and
        /// GroupId, and this class does not keep the two in step.
        /// </summary>
        public IUser SelectedUser { get; set; }
        public IUserGroup SelectedGroup { get; set; }

        #region  //权限管理功能自定义属性，用于画面与bizz间里传值

        public string UserName { get; set; }
        public string UserType { get; set; }

        public IEnumerable<SelectListItem> BelongTo { get; set; }

        public string GaiaAuthority { get; set; }
        public string EMail { get; set; }
        public string EMailUserFlag { get; set; }
        public string AuthIdentity { get; set; }
        public string TelNumber { get; set; }
        public string Language { get; set; }
        public string Authority { get; set; }


        public string GroupName { get; set; }
        public string GroupEmail { get; set; }
        public string EMailGroupFlag { get; set; }
        public string SubGroup { get; set; }
        public string Description { get; set; }
        public IEnumerable<SelectListItem> SelectSubGroup { get; set; }
        public string TempGroupId { get; set; }

        #endregion
    }
}

/*
 * Contract for updating a user group's name, properties and parent, and for removing members given
 * a string user id.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    public interface IEditUserGroup : IDisposable
    {
        IUserGroup EditUserGroup(int groupId,string groupName, Dictionary<string, string> propertys,string parentGroupId);

        IUserGroup DeleteUserGroupAllMember(int groupId, string userId);
    }
}

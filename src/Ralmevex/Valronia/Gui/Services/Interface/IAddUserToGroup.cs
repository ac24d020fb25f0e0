/*
 * Contract for adding several user ids to one group, returning that group.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    public interface IAddUserToGroup:IDisposable
    {
        IUserGroup AddUserToUserGroup(int group, List<int> users);
    }
}

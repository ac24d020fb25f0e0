/*
 * Contract for nesting one user group under another by integer ids.
 */
using System;
using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    public interface IAddSubUserGroupToUserGroup : IDisposable
    {
        IUserGroup AddSubUserGroupToUserGroup(int parentGroup, int parentChild);
    }
}

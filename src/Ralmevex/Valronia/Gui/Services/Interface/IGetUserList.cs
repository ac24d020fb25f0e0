/*
 * Contract returning users as a formatted string for a user id, plus the members of an AD group.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    public interface IGetUserList : IDisposable
    {
        string GetUserList(string formater,int userId);

        List<IUser> GetADGroupMemberFromADDomain(string adGroupName);
    }
}

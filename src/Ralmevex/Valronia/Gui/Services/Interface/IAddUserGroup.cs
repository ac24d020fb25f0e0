/*
 * Contract for creating a user group with properties under a parent given as a string id.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    public interface IAddUserGroup :IDisposable
    {
        IUserGroup AddUserGroup(string displayName, Dictionary<string, string> propertys,string parentGroupId);
    }
}

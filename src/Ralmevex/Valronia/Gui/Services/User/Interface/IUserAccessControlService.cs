/*
 * Declares a disposable contract that reads and writes access-control property maps for a user id
 * or a user group id, with a matching Get and Set for each.
 */
using System;
using System.Collections.Generic;


namespace Ralmevex.Valronia.Gui.Services.User.Interface
{
    public interface IUserAccessControlService: IDisposable
    {
        void SetUserAccessControl(Int32 userId, Dictionary<String, String> propertys);
        Dictionary<String, String> GetUserAccessControl(Int32 userId);
        Dictionary<String, String> GetUserGroupAccessControl(Int32 p);
        void SetUserGroupAccessControl(Int32 p, Dictionary<String, String> propertys);
    }
}

/*
 * Declares a disposable contract for reading and writing key-based settings at three scopes: per
 * user id, per user group id and system wide. Values are written as strings but read back as
 * Object, so callers must cast.
 */
using System;


namespace Ralmevex.Valronia.Gui.Services.User.Interface
{
    public interface IGetSystemSetting: IDisposable
    {
        Object GetUserSetting(Int32 userId,String key);

        void SetUserSetting(Int32 userId, String key, String value);

        void SetUserGroupSetting(Int32 userGroupId, String key, String value);

        Object GetUserGroupSetting(Int32 userGroupId, String key);

        Object GetSystemSetting(String key);

        void SetSystemSetting(String key, String value);
    }
}

/*
 * Reads and writes system, user and user-group settings by forwarding every call unchanged to
 * Setting, which MEF import supplies. The class implements two IGetSystemSetting interfaces, one
 * from this namespace and one from Gui.Services.Interface, so it can be handed out for either.
 * GuiControllerFactory maps the latter to it, and MvcApplication creates it directly to read the
 * language setting.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Ralmevex.Valronia.Gui.Services.User
{
    /// <summary>
    /// システム設定・ユーザ設定の取得と保存（Pre の SystemSettingService に委譲）
    /// </summary>
    public class SystemSetting : CommonService, Interface.IGetSystemSetting, Gui.Services.Interface.IGetSystemSetting
    {
        /// <summary>
        /// Every method below dereferences this property, so none works until it is set.
        /// </summary>
        [Import]
        public Gui.Services.Interface.IGetSystemSetting Setting { get; set; }

        public object GetUserSetting(int userId, string key)
        {
            return this.Setting.GetUserSetting(userId, key);
        }

        public Dictionary<int, string> GetAllUserSetting(List<int> userId, string key)
        {
            return this.Setting.GetAllUserSetting(userId, key);
        }

        public void SetUserSetting(int userId, string key, string value)
        {
            this.Setting.SetUserSetting(userId, key, value);
        }

        public void SetUserSettingNoSync(int userId, string key, string value)
        {
            this.Setting.SetUserSettingNoSync(userId, key, value);
        }

        public void SetUserGroupSetting(int userGroupId, string key, string value)
        {
            this.Setting.SetUserGroupSetting(userGroupId, key, value);
        }

        public object GetUserGroupSetting(int userGroupId, string key)
        {
            return this.Setting.GetUserGroupSetting(userGroupId, key);
        }

        /// <summary>
        /// Returns object, so callers cast; MvcApplication uses as string and treats a non-string
        /// value as absent.
        /// </summary>
        public object GetSystemSetting(string key)
        {
            return this.Setting.GetSystemSetting(key);
        }

        public void SetSystemSetting(string key, string value)
        {
            this.Setting.SetSystemSetting(key, value);
        }

        public bool ExistsPinId(string pinId)
        {
            return this.Setting.ExistsPinId(pinId);
        }
    }
}

using System;
using System.Collections.Generic;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    public interface IGetSystemSetting : IDisposable
    {
        /// <summary>
        /// 取得用户设置
        /// </summary>
        /// <param name="key">名字</param>
        /// <param name="userId">用户Id</param>
        /// <returns></returns>
        object  GetUserSetting(int userId, string key);

        /// <summary>
        /// 取得指定的多个用户的指定属性
        /// </summary>
        /// <param name="userId">用户Id列表</param>
        /// <param name="key">要取得属性名</param>
        /// <returns></returns>
        Dictionary<int,string> GetAllUserSetting(List<int> userId, string key);

        /// <summary>
        /// 更新用户设置
        /// </summary>
        /// <param name="key">名字</param>
        /// <param name="value">值</param>
        /// <param name="userId">用户Id</param>
        void SetUserSetting(int userId, string key, string value);

        /// <summary>
        /// 更新用户设置(不示判断语言，不同步）
        /// </summary>
        /// <param name="key">名字</param>
        /// <param name="value">值</param>
        /// <param name="userId">用户Id</param>
        void SetUserSettingNoSync(int userId, string key, string value);

        /// <summary>
        /// 更新用户组设置
        /// </summary>
        /// <param name="key">名字</param>
        /// <param name="value">值</param>
        /// <param name="userGroupId">用户组Id</param>
        void SetUserGroupSetting(int userGroupId, string key, string value);

		/// <summary>
		/// 取得用户组设置
		/// </summary>
		/// <param name="key">名字</param>
		/// <param name="userGroupId">用户组Id</param>
		/// <returns></returns>
		object GetUserGroupSetting(int userGroupId, string key);

        /// <summary>
        /// 取得系统配置
        /// </summary>
        /// <param name="key">名字</param>
        /// <returns></returns>
        object GetSystemSetting(string key);

        /// <summary>
        /// 更新系统配置
        /// </summary>
        /// <param name="key">名字</param>
        /// <param name="value">值</param>
        void SetSystemSetting(string key, string value);

        /// <summary>
        /// 检查是否已存在该PIN
        /// </summary>
        /// <param name="pinId">名字</param>
        /// <returns></returns>
        bool ExistsPinId(string pinId);
    }
}

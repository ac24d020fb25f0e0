/*
 * Contract for looking up users by id, by user name, or by login type with an authentication
 * identity, and for listing all users, filtered users, or one group's users.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.User;
namespace Ralmevex.Valronia.Gui.Services.Interface
{
	public interface IGetUser:IDisposable
	{
		IUser GetUser(int userId);
        IUser GetUserByUserName(string userName);

        IUser GetUserByLoginTypeAuthIdentify(LoginType loginType, string authIdentify);

        List<IUser> GetAllUser();
        List<IUser> GetFilterAllUser();

        List<IUser> GetUserByGroup(int groupId);
	}
}

/*
 * Contract for looking up user groups by id, name or member user, listing all or filtered groups,
 * and mapping lists of user ids to group names through two similar methods.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.User;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
	public interface IGetUserGroup:IDisposable
	{
		IUserGroup GetUserGroup(int groupId);

        IUserGroup GetUserGroupByName(string groupName);

		List<IUserGroup> GetUserGroupByUser(int userId);


		Dictionary<int, string> GetUserGroupNameByUser(List<int> userId);

        Dictionary<int, string> GetUserGroupNameByUserList(List<int> userId);
        List<IUserGroup> GetAllUserGroup();
        List<IUserGroup> GetFilterAllUserGroup();
    }
}

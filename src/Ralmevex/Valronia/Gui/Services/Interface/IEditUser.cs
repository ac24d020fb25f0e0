/*
 * Contract for editing a user from string fields and a property dictionary, removing a user from
 * every group, adding users to a group, and maintaining card attribute names from new and old
 * lists.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    public interface IEditUser : IDisposable 
    {
		IUser EditUser(string userId,string userName,string userType ,Dictionary<string, string> dicData, string authorityId,string password,string key,string value,string DisName, string LanCode,string CardInfo);
        void DeleteUserFromAllGroup(int userId);
        void AddUserToGroup(int id, List<int> users);

        bool AddIcCardUserAttribute(List<string> attributeNames, List<string> oldattributeNames);

        string APICardLanAttributeSyn(string attributeLan, string attributecard);
    }
}

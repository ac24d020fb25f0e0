/*
 * Contract for creating a user from a display name, type, properties, authentication values, one
 * key-value pair, a language code and card information.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    public interface IAddUser :IDisposable
    {
         IUser AddUser(string displayName, UserType userType,
             Dictionary<string, string> propertys, string authIdentity, string authKey, string key, string value, string DisplayName, string LanguageCode,string ICCardInfo);
    }
}

/*
 * Creates a user from the constructor's values. The user component makes the user from one display
 * name and a user type. The property dictionary, plus a "displayname" entry, is then applied,
 * followed by the given key/value pair, a language code and card info. A login account built from
 * the identity and the processed key is attached last, and the new user becomes the result on the
 * passed action.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class AddUserAction : Action
    {
        private readonly string displayName;

        private readonly UserType userType;

        private readonly Dictionary<string, string> propertys;

        private readonly string authIdentity;
        private readonly string authKey;
        /// <summary>
        /// Name and value handed unchanged to user.Save in DoExecute.
        /// </summary>
        private readonly string key;
        private readonly string value;
        /// <summary>
        /// Distinct from displayName above: this one is stored as the "displayname" property, while
        /// displayName is what AddUser receives.
        /// </summary>
        private readonly string DisplayName;
        private readonly string LanguageCode;
        private readonly string ICCardInfo;
        /// <summary>
        /// AddUserAction
        /// </summary>
        /// <param name="displayName">displayName</param>
        /// <param name="userType">userType</param>
        /// <param name="propertys">properytys</param>
        /// <param name="authIdentity">authIdentity</param>
        /// <param name="authKey">authKey</param>
        /// <param name="LanguageCode">LanguageCode</param>
        /// <param name="ICCardInfo">ICCardInfo</param>
        public AddUserAction(string displayName, UserType userType, Dictionary<string, string> propertys, string authIdentity, string authKey, string key, string value, string DisplayName, string LanguageCode, string ICCardInfo)
        {
            this.displayName = displayName;
            this.userType = userType;
            this.propertys = propertys;
            this.authIdentity = authIdentity;
            // The login account later gets the output of Action.DecryptedPasswordData, not the raw
            // argument.
            this.authKey = Action.DecryptedPasswordData(authKey);
            this.key = key;
            this.value = value;
            this.DisplayName = DisplayName;
            this.LanguageCode = LanguageCode;
            this.ICCardInfo = ICCardInfo;
        }

        /// <summary>
        /// DoExecute
        /// </summary>
        /// <param name="act">act</param>
        public override void DoExecute(Action act)
        {

            IUserComponent userCom = UserFactory.GetInstance().GetComponent();
            IUser user = userCom.AddUser(this.displayName, this.userType);
            // Adds to the caller's own dictionary; Dictionary.Add throws ArgumentException if it
            // already has a "displayname" key.
            this.propertys.Add("displayname", this.DisplayName);
            user.SetPropertys(this.propertys, false);
            user.Save(key, value);
            // Null and empty both save an empty string, so the key is always written; the card
            // info below follows the same rule.
            if (!String.IsNullOrEmpty(LanguageCode))
            {
                user.Save("LanguageCode", LanguageCode);
            }
            else
            {
                user.Save("LanguageCode", string.Empty);
            }
            if (!String.IsNullOrEmpty(ICCardInfo))
            {
                user.Save("CardInfo", ICCardInfo);
            }
            else
            {
                user.Save("CardInfo", string.Empty);
            }
            user.AddLoginAccount(new GaiaAccount { AuthIdentity = this.authIdentity, AuthKey = this.authKey });
            act.SetResult(user);
        }
    }
}

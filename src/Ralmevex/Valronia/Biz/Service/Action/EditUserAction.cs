/*
 * Updates an existing user from form values: name, type, properties including the display name,
 * credentials on the first login account, and the language and card settings. All values are
 * captured in the constructor and applied in DoExecute to the user loaded by numeric ID. That user
 * then becomes the action's result.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    // Edit a user.
    public class EditUserAction : Action
    {
        #region private member variable
        private readonly string userId;
        private readonly string userName;
        private readonly string userType;
        private readonly Dictionary<string, string> propertys;
        private readonly string authIdentity;
        private readonly string authKey;
        private readonly string key;
        private readonly string value;
        private readonly string DisName;
        private readonly string LanCode;
        private readonly string CardInfo;
        #endregion
        public EditUserAction(string userId, string userName, string userType, Dictionary<string, string> propertys, string authIdentity, string authKey,string key, string value, string DisName, string LanCode, string CardInfo)
        {
            this.userId = userId;
            this.userName = userName;
            this.userType = userType;
            this.propertys = propertys;
            this.authIdentity = authIdentity;
            // The auth key is stored after passing through DecryptedPasswordData, so DoExecute
            // writes that value rather than the one passed in.
            this.authKey = DecryptedPasswordData(authKey);
            this.key = key;
            this.value = value;
            this.DisName = DisName;
            this.LanCode = LanCode;
            this.CardInfo = CardInfo;
        }

        #region implement abstract method
        public override void DoExecute(Action act)
        {
            IUserComponent uco = UserFactory.GetInstance().GetComponent();
            // int.Parse throws on a non-numeric userId. The user type is matched to UserType names
            // ignoring case.
            IUser u = uco.GetUser(int.Parse(userId));
            u.SetUserName(userName);
            u.SetUserType((UserType)System.Enum.Parse(typeof(UserType), userType, true));
            // This adds to the dictionary passed to the constructor, and Dictionary.Add throws if
            // it already holds a displayname key.
            propertys.Add("displayname", DisName);
            u.SetPropertys(propertys, false);
            var account = u.GetLoginAccount();
            // Only the first login account gets the new credentials; a user without accounts is
            // left without any.
            if (account.Count > 0)
            {
                account[0].AuthIdentity = authIdentity;
                account[0].AuthKey = authKey;
            }
            u.Save(key, value);
            // A null or empty language code or card info is written as an empty string, which
            // clears any earlier value.
            if (!string.IsNullOrEmpty(LanCode))
            {
                u.SetUserSetting("LanguageCode", LanCode);
            }
            else
            {
                u.SetUserSetting("LanguageCode", string.Empty);
            }
             if (!string.IsNullOrEmpty(CardInfo))
            {
                u.SetUserSetting("CardInfo", CardInfo);
            }
            else
            {
                u.SetUserSetting("CardInfo", string.Empty);
            }
            act.SetResult(u);
        }
        #endregion
    }
}

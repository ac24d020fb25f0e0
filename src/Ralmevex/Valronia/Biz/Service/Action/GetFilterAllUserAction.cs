/*
 * Returns only the users that pass five checks on account name, display name, e-mail, language
 * code and card info; the && chain stops at the first failing check. Most checks pass a user when
 * reading the value throws.
 */
using Ralmevex.Valronia.Biz.Common.User;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Text;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System.Web.UI;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class GetFilterAllUserAction:Action
    {
        public static List<Char> IllegalChars = new List<char>() { '#', '%', '&', '/', '\\' };
        public static readonly String EmailPattern = "^([\\w-\\.]+)@((\\[[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}\\.)|(([\\w-]+\\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\\]?)$";

        public GetFilterAllUserAction()
        {
            this.actionHandler = new ActionHandler(DoExecute);
        }

        public override void DoExecute(Ralmevex.Valronia.Biz.Service.Action.Action act)
        {
            List<IUser> retList = new List<IUser>();
            IUserComponent comp = UserFactory.GetInstance().GetComponent();
            List<IUser> users = comp.GetUser();

            foreach (IUser user in users)
            {
                if (CheckUserMail(user) && CheckUserName(user) && CheckUserDisplayName(user) && CheckUserCode(user) && CheckUserICcardID(user))
                    retList.Add(user);
            }
            act.SetResult(retList);
        }

        private Boolean CheckUserName(IUser user)
        {
            if (user == null)
                return false;
            String name = user.GetUserName();
            // These four names are dropped only for Printer-kind users; users of other kinds with
            // the same name are kept.
            if ((name == "spsvevaticadmin" || name == "spsvmpsadmin" || name == "admin" || name == "Guest") && user.GetUserKind()==UserKind.Printer)
                return false;
            return true;
        }

        private Boolean CheckUserDisplayName(IUser user)
        {
            if (user == null)
                return false;
            try
            {
                // Over 64 characters fails; a null name passes, as does any exception while
                // reading it.
                String displayName = user.GetPropertys()["displayname"];
                if (displayName != null && displayName.Length > 64)
                    return false;
            }
            catch
            {
                return true;
            }
            return true;
        }

        private Boolean CheckUserMail(IUser user)
        {
            if (user == null)
                return false;
            try
            {
                String mail = user.GetPropertys()["email"].Trim();
                if (String.IsNullOrEmpty(mail))
                    return true;
                // Byte count equal to length under Encoding.Default means every character is
                // single-byte, so a mail with a multi-byte character fails despite matching the
                // pattern.
                if (Encoding.Default.GetByteCount(mail) <= 64 && Regex.IsMatch(mail, EmailPattern) && Encoding.Default.GetByteCount(mail) == mail.Length)
                    return true;
            }
            catch
            {
                // A null mail makes Trim throw, and it ends here as valid.
                return true;
            }
            return false;
        }

        private Boolean CheckUserCode(IUser user)
        {
            if (user == null)
                return false;

            try 
            {
                String userCode = user.GetUserSetting("LanguageCode").Trim();

                //用户编码可以为空，如果不为空的时候必须为合法编码
                if (!String.IsNullOrEmpty(userCode))
                {
                    // && binds before ||, so the code fails if over 64 characters or starting or
                    // ending with '-': "-en" fails, "zh-CN" passes.
                    if (userCode.Length > 64 || userCode.Contains('-') && (userCode.StartsWith("-") || userCode.EndsWith("-")))
                        return false;
                }
            }
            catch
            {
                return true;
            }

            return true;
        }

        private Boolean CheckUserICcardID(IUser user)
        {
            if (user == null)
                return false;

            try 
            {
                String iccardID = user.GetUserSetting("CardInfo").Trim();
                // After trimming, card info must be single-byte under Encoding.Default and at most
                // 256 characters; an empty value passes.
                if (Encoding.Default.GetByteCount(iccardID) != iccardID.Length || iccardID.Length > 256)
                    return false;
            }
            catch 
            {
                return true;            
            }
            return true;
        }
    }
}

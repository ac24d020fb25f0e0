/*
 * Checks Active Directory users or groups that are about to be registered against the local users
 * and groups known to IUserService, and builds a warning text for any name clashes.
 * IsRegisterIegal reads Type to choose the user or the group check, then disposes UserService, so
 * one model instance can run the check once. The group check reuses the user check on each group's
 * members fetched from the AD domain. Message pieces come from the caller's errorMessage
 * dictionary, which must hold the keys each branch reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralmevex.Valronia.Gui.Services.Interface;
namespace Ralmevex.Valronia.Gui.Models
{
    public class ADModel
    {
        public IUserService UserService { get; set; }

        public ADModel()
        {
            // Created per model instance; IsRegisterIegal disposes it.
            UserService = new Services.Interface.UserService();
        }

        #region Property

        /// <summary>
        /// Values of Type: "0" means the names in UserNames are AD users, "1" means AD groups.
        /// </summary>
        private const int ADUSERTYPE = 0;
        private const int ADGROUPTYPE = 1;
        public string Name { get; set; }
        public string Comment { get; set; }
        public string Type { get; set; }    //0 ad user,1 ad group
        public string Result { get; set; }
        public string UserNames { get; set; }
        public string IllegalMember { get; set; }
        public string LanguageCodeAtr { get; set; }
        public string ICCardInfoAtr { get; set; }
        public string ResultTable { get; set; }
        #endregion

        private void IsRegisterAdGroupIegal()
        {
        }



        /// <summary>
        /// 确认AD用户是否存在名称冲突
        /// </summary>
        /// <returns></returns>
        public string IsRegisterIegal(IDictionary<string, string> errorMessage)
        {
            // Returns before touching UserService, so only in this case does the service stay
            // undisposed.
            if (string.IsNullOrEmpty(UserNames))
            {
                return "";
            }
            // Type must parse as an integer, since null or non-numeric text throws; numbers other
            // than 0 and 1 give "".
            switch (int.Parse(Type))
            {
                case ADUSERTYPE:
                    var resultUser = IsRegisterAdUserIegal(null);
                    UserService.Dispose();
                    if (string.IsNullOrEmpty(resultUser))
                    {
                        return "";
                    }
                    // Example: clashes "a,b" produce userAlertHead, a blank line, then "a,b:" and
                    // userErrorMessage on the next line.
                    return errorMessage["userAlertHead"] + "\n\n" + resultUser + ":\n" + errorMessage["userErrorMessage"];

                case ADGROUPTYPE:
                    var resultGroup = IsRegisterAdGroupIegal(errorMessage);
                    UserService.Dispose();
                    if (string.IsNullOrEmpty(resultGroup))
                    {
                        return "";
                    }
                    return errorMessage["userGroupAlertHead"] + "\n\n" + resultGroup;
            }
            UserService.Dispose();
            return "";
        }
        /// <summary>
        /// 当前需要注册到GAIA的AD用户是否冲突
        /// </summary>
        /// <param name="nameList"></param>
        /// <returns></returns>
        private string IsRegisterAdUserIegal(IEnumerable<string> nameList)
        {
            string result=null;
            //系统中的所有用户
            var gaiaExsitUsers = UserService.GetAllUser();

            // With exactly two users in the system, or exactly two local users below, no clash is
            // reported at all.
            if (gaiaExsitUsers.Count == 2)
            {
                return "";
            }
            if (nameList == null)
            {
                // Split on commas only, without trimming, so "a, b" checks "a" and " b"; names
                // compare case-sensitively.
                nameList = UserNames.Split(',').ToList();
            }
            if (gaiaExsitUsers.Count(exsitUser => exsitUser.GetUserKind().ToString().ToLower() == "localuser") == 2) //admin user
            {
                return "";
            }

            // Pairs every wanted name with each local user of the same name, so a name listed
            // twice in the input is reported twice. Example: input a,b,c with local users a and c
            // gives "a,c".
            var resultUser = from wantToAdd in nameList
                             from exsitUser in gaiaExsitUsers
                             select new { wantToAdd, exsitUser } into a
                         where a.exsitUser.GetUserKind().ToString().ToLower() == "localuser" && a.exsitUser.GetUserName() == a.wantToAdd
                         select a.wantToAdd;
            foreach (string i in resultUser)
            {
                if (string.IsNullOrEmpty(result))
                {
                    result += i;
                }
                else
                {
                    result = result + "," + i;
                }

            }
            if (string.IsNullOrEmpty(result))
            {
                return "";
            }
            return result;
        }

        /// <summary>
        /// 添加ad组时确认ad组名称的冲突用户
        /// </summary>
        /// <returns></returns>
        private string IsRegisterAdGroupIegal(IDictionary<string, string> errorMessage)
        {
            var wantToAddADGroups = UserNames.Split(',').ToList();
            var gaiaExitsGroups = UserService.GetAllUserGroup();

            var groupErrorMessage = errorMessage["groupErrorMessage"];

            var groupMemberErrorMessage = errorMessage["groupMemberErrorMessage"];
            string result = null;
            foreach (string i in wantToAddADGroups)
            {
                bool addable = true;
                foreach (var exsitGroup in gaiaExitsGroups)
                {
                    // Either break ends the existing-group loop at once for every wanted name when
                    // the system has exactly one group, or exactly one local group, so addable
                    // stays true; both tests give the same answer on every pass.
                    if (gaiaExitsGroups.Count == 1)
                    {
                        break;
                    }
                    if (gaiaExitsGroups.Count(exsitGroup1 => exsitGroup1.GetGroupType().ToString().ToLower() == "localgroup") == 1)
                    {
                        break;
                    }
                    // A local group with the same name makes the group unaddable and puts its name
                    // on a new line of the result; the member check below still runs.
                    if (exsitGroup.GetGroupType().ToString().ToLower() == "localgroup")
                    {
                        if (exsitGroup.GetGroupName() == i)
                        {
                            addable = false;
                            if (string.IsNullOrEmpty(result))
                            {
                                result += i;

                            }
                            else
                            {
                                result = result + "\n" + i;
                            }
                            break;

                        }
                    }
                }

                // Members are looked up in the AD domain by the wanted group's name and checked
                // with the same user rule, including its two-user shortcut.
                var gaiaExitsADGroupMembers =
                    UserService.GetADGroupMemberFromADDomain(i).Select(user => user.GetUserName()).ToList();
                var notAdd = IsRegisterAdUserIegal(gaiaExitsADGroupMembers);

                if (!string.IsNullOrEmpty(notAdd) || !addable) //group repetition with other group or group member repetition
                {
                    if (addable)
                    {
                        if (string.IsNullOrEmpty(result))
                        {
                            result += i + "(" + notAdd + "):\n" + groupMemberErrorMessage;
                        }
                        else
                        {
                            result = result + "\n" + i + "(" + notAdd + "):\n" + groupMemberErrorMessage;
                        }

                    } else
                    {
                        // When the group itself clashed, its name is already in result, so only
                        // the suffix is appended. Example: group G clashing, with member u also
                        // clashing, gives "G(u):" followed by groupErrorMessage and then
                        // groupMemberErrorMessage directly after it.
                        if (string.IsNullOrEmpty(notAdd))
                        {
                            result = result + ":\n" + groupErrorMessage;
                        } else
                        {
                            result = result + "(" + notAdd + "):\n" + groupErrorMessage + groupMemberErrorMessage;
                        }
                        
                    }

                }

            }
            if (string.IsNullOrEmpty(result))
            {
                return "";
            }
            return result;
        }
    }
}

/*
 * Queries Active Directory through a directory path and bind credentials. Users or groups can be
 * found by attribute conditions or by lists of names, and it also lists computer names and the
 * user names for a computer.
 */
using System.Collections.Generic;

namespace Ralmevex.Valronia.Biz.Common.ComApi
{
    /// <summary>
    /// AD管理インターフェイス
    /// </summary>
    public interface IComAdManager
    {
        /// <summary>
        /// baseDn and isGetLockedUser can be left out. When they are, they default to null and
        /// false.
        /// </summary>
        List<ADUser> GetADUsersByProperty(string adPath, string loginName, string adPassword, Dictionary<string, string> conditions, string baseDn = null, bool isGetLockedUser = false);

        List<ADUser> GetADUsersByPropertyUserNames(string adPath, string loginName, string adPassword, Dictionary<string, List<string>> userNames);

        List<ADGroup> GetADGroupsByProperty(string adPath, string loginName, string adPassword, Dictionary<string, string> conditions, string baseDn = null, bool isGetLockedUser = false);

        List<ADGroup> GetADGroupsByPropertyGroupNames(string adPath, string loginName, string adPassword, Dictionary<string, List<string>> groupNames);

        List<string> GetADComputerName(string adPath, string loginName, string adPassword);

        List<string> GetADComputerUserName(string computerName);
    }
}

/*
 * Process-wide access point for Active Directory lookups: a lazily created singleton that forwards
 * every query to the one ComAdEntity it owns. Callers obtain it with GetInstance, and each method
 * passes its AD path, credentials and filters straight through and returns the entity's result
 * unchanged. Release drops the cached instance, so the next GetInstance builds a new one with a
 * new ComAdEntity.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.ComApi;

namespace Ralmevex.Valronia.Biz.ComApi
{
    /// <summary>
    /// ADの情報を取得するクラス（ComAdEntityに委譲する）
    /// </summary>
    public class ComAdManagerImpl : IComAdManager
    {
        private static readonly object instanceLock = new object();

        private static ComAdManagerImpl instance;

        private readonly ComAdEntity adEntity = new ComAdEntity();

        private ComAdManagerImpl()
        {
        }

        /// <summary>
        /// Double-checked locking: the outer check skips the lock once the instance exists, and the
        /// inner check stops two threads that both saw null from each creating an instance.
        /// </summary>
        public static ComAdManagerImpl GetInstance()
        {
            if (instance == null)
            {
                lock (instanceLock)
                {
                    if (instance == null)
                    {
                        instance = new ComAdManagerImpl();
                    }
                }
            }
            return instance;
        }

        /// <summary>
        /// References already handed out keep pointing to the old instance and its ComAdEntity;
        /// only later GetInstance calls see the new one.
        /// </summary>
        public static void Release()
        {
            instance = null;
        }

        /// <summary>
        /// baseDn and isGetLockedUser default to null and false and are passed on to ComAdEntity
        /// exactly as given.
        /// </summary>
        public List<ADUser> GetADUsersByProperty(string adPath, string loginName, string adPassword, Dictionary<string, string> conditions, string baseDn = null, bool isGetLockedUser = false)
        {
            return adEntity.GetADUsers(adPath, loginName, adPassword, conditions, baseDn, isGetLockedUser);
        }

        public List<ADUser> GetADUsersByPropertyUserNames(string adPath, string loginName, string adPassword, Dictionary<string, List<string>> userNames)
        {
            return adEntity.GetSpecifiedADUsers(adPath, loginName, adPassword, userNames);
        }

        public List<ADGroup> GetADGroupsByProperty(string adPath, string loginName, string adPassword, Dictionary<string, string> conditions, string baseDn = null, bool isGetLockedUser = false)
        {
            return adEntity.GetADGroups(adPath, loginName, adPassword, conditions, baseDn, isGetLockedUser);
        }

        public List<ADGroup> GetADGroupsByPropertyGroupNames(string adPath, string loginName, string adPassword, Dictionary<string, List<string>> groupNames)
        {
            return adEntity.GetSpecifiedADGroups(adPath, loginName, adPassword, groupNames);
        }

        public List<string> GetADComputerName(string adPath, string loginName, string adPassword)
        {
            return adEntity.GetADComputerName(adPath, loginName, adPassword);
        }

        public List<string> GetADComputerUserName(string computerName)
        {
            return adEntity.GetADComputerUserName(computerName);
        }
    }
}

/*
 * Queries a directory over LDAP for users, groups or both, and turns each entry into a
 * CollectDataImpl record. One constructor stores filter conditions for GetData and the other
 * stores name lists for GetDataByNames. Both public methods check serviceEntry and pick private
 * queries by requestType. Each query gets an IComAdManager through ComApiFactory, builds the LDAP
 * path from the entry's domain and port, copies every returned property and then sets the name
 * key. Group records also carry one child record for each member user.
 */
using System.Collections.Generic;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.Collect;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Collect
{
    /// <summary>
    /// Turns directory users and groups into CollectDataImpl records keyed by property name.
    /// </summary>
    public class ADServerDeviceObject : DeviceObject
    {
        /// <summary>
        /// Property keys written last on each record, so they replace any directory property with
        /// the same name.
        /// </summary>
        private const string ADUSERPRIMARYKEY = "UserName";

        /// <summary>
        /// Group records take this key; member records attached under a group take the user key
        /// instead, so a consumer can tell the two apart by which key is present.
        /// </summary>
        private const string ADGROUPPRIMARYKEY = "GroupName";

        /// <summary>
        /// Supplies domain, port, logon name and password to every query; only the condition-based
        /// queries also read ADServiceEntryRange for the base DN and locked-user flag.
        /// </summary>
        private ADServiceEntry serviceEntry;

        /// <summary>
        /// Compared against ADUser, ADGroup and All only; Normal and Group are the same values, so
        /// they take the same branches, and any other value yields an empty list.
        /// </summary>
        private RequestType requestType;

        /// <summary>
        /// Passed unchanged to both condition-based manager calls and never read or changed here.
        /// </summary>
        private Dictionary<string, string> conditions;

        #region User&Group Names
        /// <summary>
        /// Set only by the names constructor; the conditions constructor leaves it null, and the
        /// reverse holds for conditions.
        /// </summary>
        private Dictionary<string, List<string>> NamesCondition;
        #endregion

        /// <summary>
        /// Use with GetData, which reads the conditions dictionary.
        /// </summary>
        public ADServerDeviceObject(ADServiceEntry serviceEntry, RequestType requestType,Dictionary<string,string> conditions)
        {
            this.serviceEntry = serviceEntry;
            this.requestType = requestType;
            this.conditions = conditions;
        }
        #region Construct User&Group
        /// <summary>
        /// Use with GetDataByNames, which reads these names.
        /// </summary>
        public ADServerDeviceObject(ADServiceEntry serviceEntry, RequestType requestType, Dictionary<string, List<string>> names)
        {
            this.serviceEntry = serviceEntry;
            this.requestType = requestType;
            this.NamesCondition = names;
        }
        #endregion
        /// <summary>
        /// Each request type matches one branch only, so All yields users first, then groups, in
        /// one flat list.
        /// </summary>
        public override List<ICollectData> GetData()
        {
            if (this.serviceEntry == null)
            {
                // Thrown before any manager call, so no partial result is built.
                throw new GaiaException("the parameter is Illegal", GaiaError.SystemError, GaiaLevel.Error);
            }
            List<ICollectData> list = new List<ICollectData>();
            if (this.requestType == RequestType.ADUser)
            {
                IEnumerable<ICollectData> personList = this.GetADUser();
                list.AddRange(personList);
            }
            if (this.requestType == RequestType.ADGroup)
            {
                IEnumerable<ICollectData> groupList = this.GetADGroup();
                list.AddRange(groupList);
            }
            if (this.requestType == RequestType.All)
            {
                IEnumerable<ICollectData> personList =  this.GetADUser();
                IEnumerable<ICollectData> groupList =  this.GetADGroup();
                list.AddRange(personList);
                list.AddRange(groupList);
            }
            // Never null: a manager returning null leaves its part empty rather than failing.
            return list;
        }
        #region Get User&Group By Names
        /// <summary>
        /// Not an override of DeviceObject, so callers need an ADServerDeviceObject reference to
        /// reach it. It also checks only serviceEntry, so a null NamesCondition is passed on to the
        /// manager.
        /// </summary>
        public List<ICollectData> GetDataByNames()
        {
            if (this.serviceEntry == null)
            {
                throw new GaiaException("the parameter is Illegal", GaiaError.SystemError, GaiaLevel.Error);
            }
            List<ICollectData> list = new List<ICollectData>();
            if (this.requestType == RequestType.ADUser)
            {
                IEnumerable<ICollectData> personList = this.GetADUserByNames();
                list.AddRange(personList);
            }
            if (this.requestType == RequestType.ADGroup)
            {
                IEnumerable<ICollectData> groupList = this.GetADGroupByNames();
                list.AddRange(groupList);
            }
            // All runs both name-based queries, which read NamesCondition, users first, then groups.
            if (this.requestType == RequestType.All)
            {
                IEnumerable<ICollectData> personList = this.GetADUserByNames();
                IEnumerable<ICollectData> groupList = this.GetADGroupByNames();
                list.AddRange(personList);
                list.AddRange(groupList);
            }
            return list;
        }
        #endregion

        /// <summary>
        /// Feeds GetData; each returned record is flat, with no child records.
        /// </summary>
        private IEnumerable<ICollectData> GetADUser()
        {
            ComApiFactory factory = ComApiFactory.GetInstance();
            IComApiComponent component = factory.GetComponent();
            IComAdManager manager = component.GetAdManager();
            string testAD = string.Format("LDAP://{0}:{1}", serviceEntry.DomainName, serviceEntry.Port);
            // Reads ADServiceEntryRange without a null check, so a missing range fails here with a
            // null reference rather than the GaiaException above.
            List<ADUser> list = manager.GetADUsersByProperty(testAD, serviceEntry.LogonName, serviceEntry.Password, this.conditions,serviceEntry.ADServiceEntryRange.BaseDn,
                serviceEntry.ADServiceEntryRange.IsGetLockedUser);
            List<ICollectData> result = new List<ICollectData>();
            // A null result from the manager gives an empty list rather than an exception.
            if (list != null)
            {
                foreach (ADUser user in list)
                {
                    CollectDataImpl collectData = new CollectDataImpl();
                    foreach (KeyValuePair<string, string> kv in user.Properties)
                    {
                        // SetProperty throws on a null or empty key, so one such directory
                        // property aborts the whole query, not just that user.
                        collectData.SetProperty(kv.Key, kv.Value);
                    }
                    // Set after the copied properties so the user name always holds this key.
                    collectData.SetProperty(ADUSERPRIMARYKEY,user.UserName);
                    result.Add(collectData);
                }
            }
            return result;

        }
        #region Get User by Names
        /// <summary>
        /// Differs from GetADUser only in the manager call: no base DN or locked-user flag is
        /// passed, and selection rests entirely on NamesCondition.
        /// </summary>
        private IEnumerable<ICollectData> GetADUserByNames()
        {
            ComApiFactory factory = ComApiFactory.GetInstance();
            IComApiComponent component = factory.GetComponent();
            IComAdManager manager = component.GetAdManager();
            string testAD = string.Format("LDAP://{0}:{1}", serviceEntry.DomainName, serviceEntry.Port);
            List<ADUser> list = manager.GetADUsersByPropertyUserNames(testAD, serviceEntry.LogonName, serviceEntry.Password, this.NamesCondition);
            List<ICollectData> result = new List<ICollectData>();
            if (list != null)
            {
                foreach (ADUser user in list)
                {
                    CollectDataImpl collectData = new CollectDataImpl();
                    foreach (KeyValuePair<string, string> kv in user.Properties)
                    {
                        collectData.SetProperty(kv.Key, kv.Value);
                    }
                    collectData.SetProperty(ADUSERPRIMARYKEY, user.UserName);
                    result.Add(collectData);
                }
            }
            return result;
        }
        #endregion
        /// <summary>
        /// Same path and credential handling as GetADUser. The difference is in the loop: each
        /// group record gets its members as child records.
        /// </summary>
        private IEnumerable<ICollectData> GetADGroup()
        {
            ComApiFactory factory = ComApiFactory.GetInstance();
            IComApiComponent component = factory.GetComponent();
            IComAdManager manager = component.GetAdManager();
            string testAD = string.Format("LDAP://{0}:{1}", serviceEntry.DomainName, serviceEntry.Port);
            // Passes the same locked-user flag as the user query.
            List<ADGroup> list = manager.GetADGroupsByProperty(testAD, serviceEntry.LogonName, serviceEntry.Password, this.conditions, 
                serviceEntry.ADServiceEntryRange.BaseDn,serviceEntry.ADServiceEntryRange.IsGetLockedUser);
            List<ICollectData> result = new List<ICollectData>();
            if (list != null)
            {
                // The loop variable is named user but holds an ADGroup; its Users list supplies
                // the members.
                foreach (ADGroup user in list)
                {
                    CollectDataImpl collectData = new CollectDataImpl();
                    foreach (KeyValuePair<string, string> kv in user.Properties)
                    {
                        collectData.SetProperty(kv.Key, kv.Value);
                    }
                    // Set after the copied properties so the group name always holds this key.
                    collectData.SetProperty(ADGROUPPRIMARYKEY, user.GroupName);
                    // The group record is added before its members are attached; they are
                    // reachable only through GetSubCollectData, not in the returned list.
                    result.Add(collectData);

                    #region Add User
                    // Groups without member data simply get no child records.
                    if (user.Users != null)
                    {
                        foreach (ADUser subUser in user.Users)
                        {
                            CollectDataImpl subCollectData = new CollectDataImpl();
                            // A member property with a null or empty key throws here as well,
                            // which also discards groups already built.
                            foreach (KeyValuePair<string, string> kv in subUser.Properties)
                            {
                                subCollectData.SetProperty(kv.Key, kv.Value);
                            }
                            // Each member record gets the user-name key, matching top-level user
                            // records.
                            subCollectData.SetProperty(ADUSERPRIMARYKEY, subUser.UserName);
                            // Two groups with three members each still give a result of two
                            // records; the six members sit only in the groups' child lists.
                            collectData.AddSubCollectData(subCollectData);
                        }
                    }
                    #endregion
                }
            }
            return result;
        }
        #region Get Group by Names
        /// <summary>
        /// Mirrors GetADGroup except for the manager call, which takes NamesCondition and no range
        /// settings, so results are not limited to a base DN.
        /// </summary>
        private IEnumerable<ICollectData> GetADGroupByNames()
        {
            ComApiFactory factory = ComApiFactory.GetInstance();
            IComApiComponent component = factory.GetComponent();
            IComAdManager manager = component.GetAdManager();
            string testAD = string.Format("LDAP://{0}:{1}", serviceEntry.DomainName, serviceEntry.Port);
            // Group names come from NamesCondition, so this needs the names constructor.
            List<ADGroup> list = manager.GetADGroupsByPropertyGroupNames(testAD, serviceEntry.LogonName, serviceEntry.Password, 
                this.NamesCondition);
            List<ICollectData> result = new List<ICollectData>();
            if (list != null)
            {
                foreach (ADGroup user in list)
                {
                    CollectDataImpl collectData = new CollectDataImpl();
                    foreach (KeyValuePair<string, string> kv in user.Properties)
                    {
                        collectData.SetProperty(kv.Key, kv.Value);
                    }
                    // As in GetADGroup, the group name replaces any directory property already
                    // stored under this key.
                    collectData.SetProperty(ADGROUPPRIMARYKEY, user.GroupName);
                    result.Add(collectData);

                    #region Add User
                    if (user.Users != null)
                    {
                        foreach (ADUser subUser in user.Users)
                        {
                            CollectDataImpl subCollectData = new CollectDataImpl();
                            foreach (KeyValuePair<string, string> kv in subUser.Properties)
                            {
                                subCollectData.SetProperty(kv.Key, kv.Value);
                            }
                            // Same ordering rule as the top-level users: the member's UserName
                            // overrides a copied property with the same key.
                            subCollectData.SetProperty(ADUSERPRIMARYKEY, subUser.UserName);
                            collectData.AddSubCollectData(subCollectData);
                        }
                    }
                    #endregion
                }
            }
            // Empty when the manager returns null.
            return result;

        }
        #endregion
        



    }
}

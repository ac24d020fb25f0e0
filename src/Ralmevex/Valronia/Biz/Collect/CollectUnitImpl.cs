/*
 * Front end for running collections. GetCollectCondition hands out one CollectConditionImpl per
 * collect name, caching it in _collectConditionList, and ExecuteCollection runs a Collecter on a
 * condition only if its name is in that cache. The AD methods come in pairs: the overloads without
 * an entry build an ADServiceEntry from the Collect.* system settings and pass it to the overloads
 * that take one, which check the connection fields and then delegate to a new Collecter.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Ralmevex.Valronia.Biz.Common.Collect;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Collect
{
    /// <summary>
    /// CollectUnitImpl
    /// </summary>
    public class CollectUnitImpl : ICollectUnit
    {
        #region private field

        /// <summary>
        /// store ICollectConditionList's list
        /// </summary>
        private readonly List<CollectConditionImpl> _collectConditionList =
        new List<CollectConditionImpl>();

        #endregion

        #region ICollectUnit implements

        /// <summary>
        /// Execute to collect IPrinter instance according to ICollectCondition instance
        /// </summary>
        /// <param name="collectCondition">the ICollectCondition instance</param>
        /// <returns>the list of IPrinter instance</returns>
        public Dictionary<string, List<ICollectData>> ExecuteCollection(
            ICollectCondition collectCondition)
        {
            //whether the input arguments are valid
            if (collectCondition == null)
            {
                throw new GaiaException(
                    "the instance is illegitmacy",
                    GaiaError.ERR_INVALIDPARAM,
                    GaiaLevel.LVL_ERROR);
            }
              
            var collecter = new Collecter();
            Dictionary<string, List<ICollectData>> result = new Dictionary<string, List<ICollectData>>();

            // Returns an empty dictionary when no cached condition has the same name, for example
            // before GetCollectCondition was called for that name.
            foreach (var serchCollectCondition in _collectConditionList)
            {
                // The argument must be a CollectConditionImpl; any other ICollectCondition fails
                // this cast once the cache is not empty.
                if (((CollectConditionImpl)collectCondition).CollectName == serchCollectCondition.CollectName)
                {
                    // The argument itself is collected, not the cached object; only the name has
                    // to match.
                    result = collecter.ExcuteCollection((CollectConditionImpl)collectCondition);
                }
            }
            return result;
        }

        /// <summary>
        /// fetch ICollectCondition instance, it is applied to collect IPrinter instance
        /// </summary>
        /// <returns>ICollectCondition instance</returns>
        public ICollectCondition GetCollectCondition(string collectName)
        {
            //whether the input arguments are valid
            if (string.IsNullOrEmpty(collectName))
            {
                // A null or empty name is rejected before any file is touched.
                throw new GaiaException(
                    "the collectName is Null",
                    GaiaError.ERR_INVALIDPARAM,
                    GaiaLevel.LVL_ERROR);
            }

            // The condition is built, and its XML parsed, before the cache lookup, so a file that
            // fails to load throws here even when a condition with this name is already cached.
            var collectCondition = new CollectConditionImpl(collectName);

            //has the ICollectCondition instance be created before?,will return it or create a new one
            foreach (CollectConditionImpl colCondition in
            _collectConditionList.Where(condition => condition.CollectName == collectName))
            {
                // Returns the first cached condition with this name, so each name maps to one
                // object.
                return colCondition;
            }

            collectCondition.CollectName = collectName;
            _collectConditionList.Add(collectCondition);

            return collectCondition;
        }
        #endregion

        #region AD

        /// <summary>
        /// Collects from AD using the settings Collect.DomainName, Collect.LogonName,
        /// Collect.Password, Collect.Port and Collect.BaseDN. Missing domain, logon or password
        /// settings are reported by the overload called at the end.
        /// </summary>
        public List<ICollectData> ExecuteADCollection(RequestType requestType, Dictionary<string, string> conditions)
        {
            SettingFactory settingFactory = SettingFactory.GetInstance();
            ISetting setting = settingFactory.GetComponent();

            string domain = setting.GetSystemSetting("Collect.DomainName");
            string logon = setting.GetSystemSetting("Collect.LogonName");
            string password = setting.GetSystemSetting("Collect.Password");
            string port = setting.GetSystemSetting("Collect.Port");
            string basedn = setting.GetSystemSetting("Collect.BaseDN");
            bool searchType;
            // Case-insensitive: True or TRUE turn on locked-user search, while a missing setting
            // (mapped to "null") or any other text falls to false.
            string searchFlag = setting.GetSystemSetting("Collect.SerachUserFlag") == null ? "null"
                : setting.GetSystemSetting("Collect.SerachUserFlag").ToLowerInvariant();
            switch (searchFlag)
            {
                case "true": searchType = true; break;
                case "false": searchType = false; break;
                default: searchType = false; break;
            }
            ADServiceEntryRange serviceEntryRange = new ADServiceEntryRange()
            {
                BaseDn = basedn,
                IsGetLockedUser = searchType
            };
            ADServiceEntry entry = new ADServiceEntry()
            {
                DomainName = domain,
                LogonName = logon,
                Password = password,
                ADServiceEntryRange = serviceEntryRange,
            };
            if (!string.IsNullOrEmpty(port))
            {
                // An empty or missing port keeps the entry's default of 389; a value that is not a
                // number throws from int.Parse.
                entry.Port = int.Parse(port);
            }
            return ExecuteADCollection(entry, requestType, conditions);
        }

        public List<ICollectData> ExecuteADCollectionByNames(RequestType requestType, Dictionary<string, List<string>> conditions)
        {
            SettingFactory settingFactory = SettingFactory.GetInstance();
            ISetting setting = settingFactory.GetComponent();

            string domain = setting.GetSystemSetting("Collect.DomainName");
            string logon = setting.GetSystemSetting("Collect.LogonName");
            string password = setting.GetSystemSetting("Collect.Password");
            string port = setting.GetSystemSetting("Collect.Port");
            // Unlike the overload above, no ADServiceEntryRange is set, so it stays null and no
            // base DN or locked-user flag is passed.
            ADServiceEntry entry = new ADServiceEntry()
            {
                DomainName = domain,
                LogonName = logon,
                Password = password,
            };
            if (!string.IsNullOrEmpty(port))
            {
                // Same port rule as above: empty keeps 389, non-numeric throws.
                entry.Port = int.Parse(port);
            }
            return ExecuteADCollectionByNames(entry, requestType, conditions);
        }

        /// <summary>
        /// Checks that the entry and its domain, logon name and password are present, each with its
        /// own GaiaException; the port is not checked. Then a new Collecter runs the search with
        /// the given request type and condition pairs.
        /// </summary>
        public List<ICollectData> ExecuteADCollection(ADServiceEntry serviceEntry, RequestType requestType, Dictionary<string, string> conditions)
        {
            if (serviceEntry == null)
            {
                throw new GaiaException(
                   "ADServiceEntry is null",
                   GaiaError.ERR_INVALIDPARAM,
                   GaiaLevel.LVL_ERROR);
            }
            if (string.IsNullOrEmpty(serviceEntry.DomainName))
            {
                throw new GaiaException(
                   "DomianName is null",
                   GaiaError.ERR_INVALIDPARAM,
                   GaiaLevel.LVL_ERROR);
            }
            if (string.IsNullOrEmpty(serviceEntry.LogonName))
            {
                throw new GaiaException(
                   "LogonName is null",
                   GaiaError.ERR_INVALIDPARAM,
                   GaiaLevel.LVL_ERROR);
            }
            if (string.IsNullOrEmpty(serviceEntry.Password))
            {
                throw new GaiaException(
                   "Password is null",
                   GaiaError.ERR_INVALIDPARAM,
                   GaiaLevel.LVL_ERROR);
            }
            Collecter collecter = new Collecter();
            return collecter.ExcuteADCollection(serviceEntry, requestType, conditions);
        }

        /// <summary>
        /// Same checks as ExecuteADCollection, but each condition key maps to a list of values and
        /// the search goes to the Collecter's by-names method.
        /// </summary>
        public List<ICollectData> ExecuteADCollectionByNames(ADServiceEntry serviceEntry, RequestType requestType, Dictionary<string, List<string>> conditions)
        {
            if (serviceEntry == null)
            {
                throw new GaiaException(
                   "ADServiceEntry is null",
                   GaiaError.ERR_INVALIDPARAM,
                   GaiaLevel.LVL_ERROR);
            }
            if (string.IsNullOrEmpty(serviceEntry.DomainName))
            {
                throw new GaiaException(
                   "DomianName is null",
                   GaiaError.ERR_INVALIDPARAM,
                   GaiaLevel.LVL_ERROR);
            }
            if (string.IsNullOrEmpty(serviceEntry.LogonName))
            {
                throw new GaiaException(
                   "LogonName is null",
                   GaiaError.ERR_INVALIDPARAM,
                   GaiaLevel.LVL_ERROR);
            }
            if (string.IsNullOrEmpty(serviceEntry.Password))
            {
                throw new GaiaException(
                   "Password is null",
                   GaiaError.ERR_INVALIDPARAM,
                   GaiaLevel.LVL_ERROR);
            }
            Collecter collecter = new Collecter();
            return collecter.ExcuteADCollectionByNames(serviceEntry, requestType, conditions);
        }

        #endregion
    }
}

/*
 * Reads Active Directory and Windows networking data through System.DirectoryServices: users,
 * groups with their member users, computer names, and the local user accounts of one machine. The
 * user, group and computer queries choose a connection in one of three ways: an explicit LDAP path
 * with secure credentials when the arguments look usable, otherwise an LDAP path built from the
 * machine's DNS domain with no credentials, otherwise a failing bind or an empty result. Search
 * filters come from GetSearchFilter or GetSearchNamesFilter, whose values pass through
 * EscapeFilterValue. Each hit is flattened by GetProperty into a string-per-attribute dictionary.
 * Group queries expand each member by calling GetADUsers again with the member's DN as the base. A
 * locked file logger sits alongside, appending lines and rotating to a backup file once it grows
 * past about 100 MB.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System.DirectoryServices;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.Setting;
using System.IO;
using System.Net.NetworkInformation;

namespace Ralmevex.Valronia.Biz.ComApi
{
    /// <summary>
    /// Holds only constants, so each query builds its directory connection from its own arguments,
    /// or, for machine user lookups, from system settings.
    /// </summary>
    public class ComAdEntity
    {

        private const string PROPERTYCN = "cn";

        /// <summary>
        /// Attribute used as the name key for both users and groups; GetProperty returns an empty
        /// string when a result lacks it.
        /// </summary>
        private const string ADUSERPRIMARYKEY = "samaccountname";

        /// <summary>
        /// Multi-valued group attribute holding member DNs, read by GetUserFromGroup.
        /// </summary>
        private const string PROPERTYMEMBER = "member";

        /// <summary>
        /// Returns whether the server accepts the path and credentials: constructing the entry does
        /// not contact the server, but RefreshCache forces a bind, and any exception from that bind
        /// yields false.
        /// </summary>
        public bool TryToConnectADServer(string adPath, string loginName, string adPassword)
        {
            DirectoryEntry entry = new DirectoryEntry(adPath, loginName, adPassword, AuthenticationTypes.Secure);
            
            try
            {
                entry.RefreshCache();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Three routes: explicit credentials; otherwise the machine's domain with no credentials
        /// on the entry; otherwise a bind attempt whose only outcomes are a GaiaException or a null
        /// return. isGetLockedUser true keeps locked but enabled accounts; false drops locked ones
        /// as well. Disabled accounts are dropped either way.
        /// </summary>
        public List<ADUser> GetADUsers(string adPath, string loginName, string adPassword, Dictionary<string, string> conditions, string baseDn = null, bool isGetLockedUser = false)
        {
           // Empty when the machine reports no DNS domain, which makes the third branch run if the
           // credentials are also unusable.
           string domain= IPGlobalProperties.GetIPGlobalProperties().DomainName;

            if (!string.IsNullOrEmpty(adPath) && !string.IsNullOrEmpty(loginName) && !string.IsNullOrEmpty(adPassword) && adPath != "LDAP://null:389" && loginName != "null" && adPassword != "null" && loginName != "" && adPassword != "")
            {
                // GetQuestadPath appends baseDn, so the search root can be a single object such as
                // a group member rather than the whole directory.
                DirectoryEntry entry = new DirectoryEntry(GetQuestadPath(adPath, baseDn), loginName, adPassword, AuthenticationTypes.Secure);
                try
                {
                    // Binding here separates connection failures, reported as
                    // BusinessComponentFail, from search failures, which the later catch reports
                    // as BusinessComponentNoData with only the inner message kept.
                    entry.RefreshCache();
                }
                catch (Exception exp)
                {
                    throw new GaiaException("Connect AD error.", exp, GaiaError.BusinessComponentFail, GaiaLevel.Error);
                }

                string filter = GetSearchFilter(conditions);

                // A nonzero PageSize turns on paged results, so searches larger than the server's
                // size limit are still read in full. With conditions {"department":"Sales"} the
                // filter becomes
                // (&(&(objectClass=user)(objectCategory=person)(!(objectClass=computer)))(department=Sales*)).
                DirectorySearcher searcher = new DirectorySearcher { SearchRoot = entry, PageSize = 1000, Filter = string.Format(@"(&(&(objectClass=user)(objectCategory=person)(!(objectClass=computer))){0})", filter), SearchScope = SearchScope.Subtree };
                try
                {
                    SearchResultCollection userResults = searcher.FindAll();
                    List<ADUser> userSearchResults = new List<ADUser>();
                    foreach (SearchResult rs in userResults)
                    {
                        // UserName comes from samaccountname, and every returned attribute is also
                        // copied into Properties, keeping only its first value.
                        ADUser user = new ADUser { UserName = GetProperty(rs, ADUSERPRIMARYKEY), Properties = new Dictionary<string, string>() };
                        if (rs.Properties.PropertyNames != null)
                        {
                            foreach (object propertyKey in rs.Properties.PropertyNames)
                            {
                                user.Properties[propertyKey.ToString()] = GetProperty(rs, propertyKey.ToString());
                            }
                        }
                        if (isGetLockedUser)
                        {
                            // GetDirectoryEntry opens the user's own object, because the lock and
                            // disable checks read it from the entry rather than from the search
                            // result.
                            if (IsAccountActive(rs.GetDirectoryEntry()))
                                userSearchResults.Add(user);
                        }
                        else
                        {
                            if (!IsAccountLocked(rs.GetDirectoryEntry()) && IsAccountActive(rs.GetDirectoryEntry()))
                                userSearchResults.Add(user);
                        }
                    }
                    return userSearchResults;
                }
                catch (Exception exp)
                {
                    throw new GaiaException("GetADUsers->Get Users Error----->" + exp.Message, GaiaError.BusinessComponentNoData, GaiaLevel.Error);
                }
                finally
                {
                    // Runs after the results list is built, so the parent binding stays open while
                    // the per-user entries are read.
                    entry.Close();
                }
            }
            else if(domain!="")
            {
                // No path is set yet, so the first RefreshCache tests a default binding, and a
                // failure is reported as a connect error before the path is switched to the
                // domain.
                DirectoryEntry entry = new DirectoryEntry();

                try
                {
                    try
                    {
                        entry.RefreshCache();
                    }
                    catch (Exception exp)
                    {
                        throw new GaiaException("Connect AD error.", exp, GaiaError.BusinessComponentFail, GaiaLevel.Error);
                    }


                    entry.Path = GetQuestadPath(string.Format("LDAP://{0}", domain), baseDn);
                    entry.AuthenticationType = AuthenticationTypes.None;
                    string filter = GetSearchFilter(conditions);

                    DirectorySearcher searcher = new DirectorySearcher { SearchRoot = entry, PageSize = 1000, Filter = string.Format(@"(&(&(objectClass=user)(objectCategory=person)(!(objectClass=computer))){0})", filter), SearchScope = SearchScope.Subtree };
                    searcher.SearchScope= SearchScope.Subtree;
                    List<ADUser> userSearchResults = new List<ADUser>();
                    SearchResultCollection userResults = searcher.FindAll();
                    List<ADUser> matchedUsers = new List<ADUser>();
                    foreach (SearchResult rs in userResults)
                    {
                        ADUser user = new ADUser { UserName = GetProperty(rs, ADUSERPRIMARYKEY), Properties = new Dictionary<string, string>() };
                        if (rs.Properties.PropertyNames != null)
                        {
                            foreach (object propertyKey in rs.Properties.PropertyNames)
                            {
                                user.Properties[propertyKey.ToString()] = GetProperty(rs, propertyKey.ToString());
                            }
                        }
                        if (isGetLockedUser)
                        {
                            if (IsAccountActive(rs.GetDirectoryEntry()))
                                matchedUsers.Add(user);
                        }
                        else
                        {
                            if (!IsAccountLocked(rs.GetDirectoryEntry()) && IsAccountActive(rs.GetDirectoryEntry()))
                                matchedUsers.Add(user);
                        }
                    }
                    return matchedUsers;
                }
                catch (Exception exp)
                {
                    // Unlike the credentialed branch, search errors here are also reported as
                    // connection failures, with the inner exception kept.
                    throw new GaiaException("Connect AD error.", exp, GaiaError.BusinessComponentFail, GaiaLevel.Error);
                }
                finally
                {
                    entry.Close();
                }
                
            }
            else
            {
                // Reached when the credentials are unusable and the domain is empty; a failed bind
                // throws, and a successful one returns null rather than an empty list.
                DirectoryEntry entry = new DirectoryEntry(GetQuestadPath(adPath, baseDn), loginName, adPassword, AuthenticationTypes.Secure);
                try
                {
                    entry.RefreshCache();
                }
                catch (Exception exp)
                {
                    throw new GaiaException("Connect AD error.", exp, GaiaError.BusinessComponentFail, GaiaLevel.Error);
                }
                return null;
            }
        }

        /// <summary>
        /// Fetches users by exact account name with no lock or disable filtering. Empty arguments
        /// throw at Info level. The literal "null" in any argument switches to the machine's domain
        /// when one exists; otherwise the given values are used as they are.
        /// </summary>
        public List<ADUser> GetSpecifiedADUsers(string adPath, string loginName, string adPassword, Dictionary<string, List<string>> userNames)
        {
            if (string.IsNullOrEmpty(adPath))
                throw new GaiaException(@"ADPath is null", GaiaError.BusinessComponentNoData, GaiaLevel.Info);
            if (string.IsNullOrEmpty(loginName))
                throw new GaiaException(@"LoginName is null", GaiaError.BusinessComponentNoData, GaiaLevel.Info);
            if (string.IsNullOrEmpty(adPassword))
                throw new GaiaException(@"ADPassword is null", GaiaError.BusinessComponentNoData, GaiaLevel.Info);

            DirectoryEntry entry;
            if (loginName.Equals("null")||adPassword.Equals("null")||adPath.Equals("null"))
            {
                string domain = IPGlobalProperties.GetIPGlobalProperties().DomainName;
                if (domain != null && (!domain.Equals("")))
                {
                    entry = new DirectoryEntry();
                    entry.Path = string.Format("LDAP://{0}", domain);
                    entry.AuthenticationType = AuthenticationTypes.None;
                }
                else
                {
                    entry = new DirectoryEntry(adPath, loginName, adPassword, AuthenticationTypes.Secure);
                }
            }
            else
            {
                 entry = new DirectoryEntry(adPath, loginName, adPassword, AuthenticationTypes.Secure);
            }
            
            try
            {
                entry.RefreshCache();
            }
            catch (Exception exp)
            {
                throw new GaiaException("Connect AD error.", exp, GaiaError.BusinessComponentFail, GaiaLevel.Error);
            }

            // When no names are supplied this returns an empty string, so the search then matches
            // every person user under the root.
            string filter = GetSearchNamesFilter(userNames);

            DirectorySearcher searcher = new DirectorySearcher { SearchRoot = entry,  PageSize = 1000, Filter = string.Format(@"(&(&(objectClass=user)(objectCategory=person)(!(objectClass=computer))){0})", filter), SearchScope = SearchScope.Subtree };
            try
            {
                SearchResultCollection userResults = searcher.FindAll();
                List<ADUser> userSearchResults = new List<ADUser>();
                foreach (SearchResult rs in userResults)
                {
                    ADUser user = new ADUser { UserName = GetProperty(rs, ADUSERPRIMARYKEY), Properties = new Dictionary<string, string>() };
                    if (rs.Properties.PropertyNames != null)
                    {
                        foreach (object propertyKey in rs.Properties.PropertyNames)
                            user.Properties[propertyKey.ToString()] = GetProperty(rs, propertyKey.ToString());
                    }
                    userSearchResults.Add(user);
                }
                return userSearchResults;
            }
            catch (Exception exp)
            {
                throw new GaiaException("GetSpecifiedADUsers->Get Users Error----->" + exp.Message, GaiaError.BusinessComponentNoData, GaiaLevel.Error);
            }
            finally
            {
                entry.Close();
            }
        }

        /// <summary>
        /// Mirrors GetADUsers for groups: the same three routes, a group filter, and each group's
        /// members resolved to users. isGetLockedUser is passed through to the member lookup.
        /// </summary>
        public List<ADGroup> GetADGroups(string adPath, string loginName, string adPassword, Dictionary<string, string> conditions, string baseDn = null, bool isGetLockedUser = false)
        {

            string domain = IPGlobalProperties.GetIPGlobalProperties().DomainName;

           
            if (!string.IsNullOrEmpty(adPath) && !string.IsNullOrEmpty(loginName) && !string.IsNullOrEmpty(adPassword) && adPath != "LDAP://null:389" && loginName != "null" && adPassword != "null" && loginName != "" && adPassword != "")
            {
                DirectoryEntry entry = new DirectoryEntry(GetQuestadPath(adPath, baseDn), loginName, adPassword, AuthenticationTypes.Secure);
                try
                {
                    entry.RefreshCache();
                }
                catch (Exception exp)
                {
                    throw new GaiaException("Connect AD error.", exp, GaiaError.BusinessComponentFail, GaiaLevel.Error);
                }

                // Filter assembly matches the user search, except the class clause is
                // objectClass=group.
                DirectorySearcher searcher = new DirectorySearcher(entry);
                searcher.PageSize = 1000;
                string filter = GetSearchFilter(conditions);
                searcher.Filter = string.Format(@"(&(&(objectClass=group)(!(objectClass=computer))){0})", filter);
                searcher.SearchScope = SearchScope.Subtree;
                try
                {
                    SearchResultCollection groupResults = searcher.FindAll();
                    if (groupResults != null)
                    {
                        List<ADGroup> groupSearchResults = new List<ADGroup>();
                        foreach (SearchResult rs in groupResults)
                        {
                            // The group name is the group's own samaccountname.
                            ADGroup group = new ADGroup { GroupName = GetProperty(rs, ADUSERPRIMARYKEY), Properties = new Dictionary<string, string>() };
                            if (rs.Properties.PropertyNames != null)
                            {
                                foreach (object propertyKey in rs.Properties.PropertyNames)
                                {
                                    group.Properties[propertyKey.ToString()] = GetProperty(rs, propertyKey.ToString());
                                }
                            }
                            // Each member lookup rebinds with the same path and credentials, so a
                            // group with N members costs N extra binds and searches.
                            group.Users = GetUserFromGroup(rs, adPath, loginName, adPassword, isGetLockedUser);
                            groupSearchResults.Add(group);
                        }
                        return groupSearchResults;
                    }
                    return null;
                }
                catch (Exception exp)
                {
                    throw new GaiaException("GetADGroups:Get Groups Error---->" + exp.Message, GaiaError.BusinessComponentNoData, GaiaLevel.Error);
                }
                finally
                {
                    entry.Close();
                }
            }
            else if(domain!="")
            {
                DirectoryEntry entry = new DirectoryEntry();

                try
                {
                    // As in GetADUsers, the default binding is tested before the path is replaced.
                    entry.RefreshCache();
                }
                catch (Exception exp)
                {
                    throw new GaiaException("Connect AD error.", exp, GaiaError.BusinessComponentFail, GaiaLevel.Error);
                }

                // The search root is the domain itself; baseDn is not applied on this route.
                entry.Path = string.Format("LDAP://{0}", domain);
                entry.AuthenticationType = AuthenticationTypes.None;

                DirectorySearcher searcher = new DirectorySearcher(entry);
                searcher.PageSize = 1000;
                string filter = GetSearchFilter(conditions);
                searcher.Filter = string.Format(@"(&(&(objectClass=group)(!(objectClass=computer))){0})", filter);
                searcher.SearchScope = SearchScope.Subtree;
                try
                {
                    SearchResultCollection groupResults = searcher.FindAll();
                    if (groupResults != null)
                    {
                        List<ADGroup> groupSearchResults = new List<ADGroup>();
                        foreach (SearchResult rs in groupResults)
                        {
                            ADGroup group = new ADGroup { GroupName = GetProperty(rs, ADUSERPRIMARYKEY), Properties = new Dictionary<string, string>() };
                            if (rs.Properties.PropertyNames != null)
                            {
                                foreach (object propertyKey in rs.Properties.PropertyNames)
                                {
                                    group.Properties[propertyKey.ToString()] = GetProperty(rs, propertyKey.ToString());
                                }
                            }
                            group.Users = GetUserFromGroup(rs, adPath, loginName, adPassword, isGetLockedUser);
                            groupSearchResults.Add(group);
                        }
                        return groupSearchResults;
                    }
                    return null;
                }
                catch (Exception exp)
                {
                    throw new GaiaException("Connect AD error.", exp, GaiaError.BusinessComponentFail, GaiaLevel.Error);
                }
                finally
                {
                    entry.Close();
                }
            }
            else
            {
                DirectoryEntry entry = new DirectoryEntry(GetQuestadPath(adPath, baseDn), loginName, adPassword, AuthenticationTypes.Secure);
                try
                {
                    entry.RefreshCache();
                }
                catch (Exception exp)
                {
                    throw new GaiaException("Connect AD error.", exp, GaiaError.BusinessComponentFail, GaiaLevel.Error);
                }
                return null;
            }
        }

        /// <summary>
        /// Fetches groups by exact account name. Members are always resolved with isGetLockedUser
        /// true, so locked but enabled members are included and disabled ones are not.
        /// </summary>
        public List<ADGroup> GetSpecifiedADGroups(string adPath, string loginName, string adPassword, Dictionary<string, List<string>> groupNames)
        {
            if (string.IsNullOrEmpty(adPath))
                throw new GaiaException(@"ADPath is null", GaiaError.BusinessComponentNoData, GaiaLevel.Info);
            if (string.IsNullOrEmpty(loginName))
                throw new GaiaException(@"LoginName is null", GaiaError.BusinessComponentNoData, GaiaLevel.Info);
            if (string.IsNullOrEmpty(adPassword))
                throw new GaiaException(@"ADPassword is null", GaiaError.BusinessComponentNoData, GaiaLevel.Info);

            DirectoryEntry entry;
            // The same "null" test as GetSpecifiedADUsers picks between the domain entry and the
            // given credentials.
            if (loginName.Equals("null") || adPassword.Equals("null") || adPath.Equals("null"))
            {
                string domain = IPGlobalProperties.GetIPGlobalProperties().DomainName;
                if (domain != null && (!domain.Equals("")))
                {
                    entry = new DirectoryEntry();
                    entry.Path = string.Format("LDAP://{0}", domain);
                    entry.AuthenticationType = AuthenticationTypes.None;
                }
                else
                {
                    entry = new DirectoryEntry(adPath, loginName, adPassword, AuthenticationTypes.Secure);
                }
            }
            else
            {
                entry = new DirectoryEntry(adPath, loginName, adPassword, AuthenticationTypes.Secure);
            }
            
            try
            {
                entry.RefreshCache();
            }
            catch (Exception exp)
            {
                throw new GaiaException("Connect AD error.", exp, GaiaError.BusinessComponentFail, GaiaLevel.Error);
            }

            DirectorySearcher searcher = new DirectorySearcher(entry);
            searcher.PageSize = 1000;
            string filter = GetSearchNamesFilter(groupNames);
            searcher.Filter = string.Format(@"(&(&(objectClass=group)(!(objectClass=computer))){0})", filter);
            searcher.SearchScope = SearchScope.Subtree;
            try
            {
                SearchResultCollection groupResults = searcher.FindAll();
                List<ADGroup> groupSearchResults = new List<ADGroup>();
                foreach (SearchResult rs in groupResults)
                {
                    ADGroup group = new ADGroup { GroupName = GetProperty(rs, ADUSERPRIMARYKEY), Properties = new Dictionary<string, string>() };
                    if (rs.Properties.PropertyNames != null)
                    {
                        foreach (object propertyKey in rs.Properties.PropertyNames)
                        {
                            group.Properties[propertyKey.ToString()] = GetProperty(rs, propertyKey.ToString());
                        }

                    }
                    // The original adPath and credentials are passed on, so member lookups choose
                    // their own route in GetADUsers.
                    group.Users = GetUserFromGroup(rs, adPath, loginName, adPassword, true);
                    groupSearchResults.Add(group);
                }
                return groupSearchResults;
            }
            catch (Exception exp)
            {
                throw new GaiaException("GetSpecifiedADGroups:Get Groups Error---->" + exp.Message, GaiaError.BusinessComponentNoData, GaiaLevel.Error);
            }
            finally
            {
                entry.Close();
            }
        }

        /// <summary>
        /// Lists computer names, sorted with the default string comparer. Without a domain it
        /// browses the WinNT provider. With usable credentials it searches that LDAP server, and
        /// otherwise it searches the machine's domain with no credentials on the entry.
        /// </summary>
        public List<string> GetADComputerName(string adPath, string loginName, string adPassword)
        {
            string domain = IPGlobalProperties.GetIPGlobalProperties().DomainName;
            
            if (domain == "")
            {
                // The root WinNT: entry's children are the visible domains or workgroups, and
                // their children include the machines, picked out by schema class Computer.
                DirectoryEntry entry = new DirectoryEntry("WinNT:");
                try
                {
                    List<string> computerName = new List<string>();
                    foreach (DirectoryEntry childEntry in entry.Children)
                    {
                        foreach (DirectoryEntry eChild in childEntry.Children)
                        {
                            if (eChild.SchemaClassName == "Computer")
                            {
                                computerName.Add(eChild.Name.ToString());
                            }
                        }

                    }
                    return (computerName.OrderBy(p => p).ToList());
                }
                catch (Exception exp)
                {
                    throw new GaiaException("GetADComputerName:Get ComputerName Error(此时证明函数没有执行)--->" + exp.Message, GaiaError.BusinessComponentNoData, GaiaLevel.Error);
                }
                finally
                {
                    entry.Close();
                }
            }

            else if (!string.IsNullOrEmpty(adPath) && !string.IsNullOrEmpty(loginName) && !string.IsNullOrEmpty(adPassword) && adPath != "LDAP://null:389" && loginName != "null" && adPassword != "null" && loginName != "" && adPassword != "")
            {
                DirectoryEntry entry = new DirectoryEntry();
                try
                {
                    if (string.IsNullOrEmpty(adPath))
                        throw new GaiaException(@"ADPath is null", GaiaError.BusinessComponentNoData, GaiaLevel.Info);
                    if (string.IsNullOrEmpty(loginName))
                        throw new GaiaException(@"LoginName is null", GaiaError.BusinessComponentNoData, GaiaLevel.Info);
                    if (string.IsNullOrEmpty(adPassword))
                        throw new GaiaException(@"ADPassword is null", GaiaError.BusinessComponentNoData, GaiaLevel.Info);

                    entry.Path = adPath.StartsWith("LDAP://", StringComparison.OrdinalIgnoreCase) ? adPath : string.Format("LDAP://{0}", adPath);
                    entry.Username = loginName;
                    entry.Password = adPassword;
                    entry.AuthenticationType = AuthenticationTypes.Secure;
                    DirectorySearcher searcher = new DirectorySearcher();
                    searcher.PageSize = 1000;
                    searcher.SearchRoot = entry;
                    string filter = string.Format(@"({0}={1})", "objectCategory", "computer");
                    searcher.Filter = filter;
                    searcher.SearchScope = SearchScope.Subtree;
                    List<string> computerName = new List<string>();
                    SearchResultCollection results = searcher.FindAll();
                    if (results != null)
                    {
                        foreach (SearchResult r in results)
                        {
                            // Takes the first value of the name attribute of each computer object.
                            computerName.Add(r.Properties["name"][0].ToString());
                        }
                    }
                    return (computerName.OrderBy(p => p).ToList());
                }
                catch (Exception exp)
                {
                    throw new GaiaException("GetADComputerName:Get ComputerName Error--->" + exp.Message, GaiaError.BusinessComponentNoData, GaiaLevel.Error);
                }
                finally
                {
                    entry.Close();
                }
            }

            else
            {
                // This route has no catch, so directory errors reach the caller as the original
                // exceptions rather than as GaiaException.
                DirectoryEntry entry = new DirectoryEntry();
                try
                {
                    entry.Path = string.Format("LDAP://{0}", domain);
                    entry.AuthenticationType = AuthenticationTypes.None;
                    DirectorySearcher searcher = new DirectorySearcher();
                    searcher.PageSize = 1000;
                    searcher.SearchRoot = entry;
                    string filter = string.Format(@"({0}={1})", "objectCategory", "computer");
                    searcher.Filter = filter;
                    searcher.SearchScope = SearchScope.Subtree;
                    List<string> computerName = new List<string>();
                    SearchResultCollection results = searcher.FindAll();
                    if (results != null)
                    {
                        foreach (SearchResult r in results)
                        {
                            computerName.Add(r.Properties["name"][0].ToString());
                        }
                    }
                    return (computerName.OrderBy(p => p).ToList());
                }
                finally
                {
                    entry.Close();
                }

            }
        }

        /// <summary>
        /// Returns the local account names on one machine, read from its WinNT computer object.
        /// Credentials come from the Collect.LogonName and Collect.Password settings. Any failure
        /// while binding or enumerating is swallowed and yields null, as does having neither usable
        /// credentials nor a domain.
        /// </summary>
        public List<string> GetADComputerUserName(string computerName)
        {
           object loginName= SettingFactory.GetInstance().GetComponent().GetSystemSetting("Collect.LogonName");
            object loginPassword = SettingFactory.GetInstance().GetComponent().GetSystemSetting("Collect.Password");
            string domain = IPGlobalProperties.GetIPGlobalProperties().DomainName;
            string user = loginName.ToString();
            string pwd = loginPassword.ToString();
            // The ",computer" suffix binds to the machine object, whose children include users,
            // groups and services; only the User schema class is kept.
            DirectoryEntry ent = new DirectoryEntry("WinNT://" + computerName + ",computer");
         
            if (!string.IsNullOrEmpty(user) && !string.IsNullOrEmpty(pwd) && user != "" && pwd != "" && user != "null" && pwd != "null")
            {
                try
                {
                    ent.AuthenticationType = AuthenticationTypes.Secure;
                    ent.Username = user;
                    ent.Password = pwd;
                    var userEntries = ent.Children;
                    // The child enumeration runs inside ToList, within the try, so its errors land
                    // in the empty catch.
                    return userEntries.Cast<DirectoryEntry>().Where(en => en.SchemaClassName == "User").Select(en => en.Name).ToList();
                     
                }
                catch { }
                finally
                {
                    ent.Close();
                }
                return null;
            }
            else if (domain != "")
            {
                try
                {
                    ent.AuthenticationType = AuthenticationTypes.None;
                    var userEntries = ent.Children;
                    return userEntries.Cast<DirectoryEntry>().Where(en => en.SchemaClassName == "User").Select(en => en.Name).ToList();
                   
                }
                catch { }
                finally
                {
                    ent.Close();
                }
                return null;
            }
            else
            {
            
                ent.Close();
                return null;                    
            }
        }
    

        /// <summary>
        /// Resolves each DN in the group's member attribute by searching with that DN as the base
        /// path. A user member yields itself if it passes the person, lock and disable filters, so
        /// members that are groups or computers add whatever user objects the subtree search finds
        /// under them.
        /// </summary>
        private List<ADUser> GetUserFromGroup(SearchResult deGroup, string adPath, string loginName, string adPassword, bool isGetLockedUser)
        {
            ResultPropertyCollection props = deGroup.Properties;
            int count = props[PROPERTYMEMBER].Count;
            List<ADUser> users = new List<ADUser>();
            for (int i = 0; i < count; i++)
            {
                List<ADUser> output = GetADUsers(adPath, loginName, adPassword, null, props[PROPERTYMEMBER][i].ToString(), isGetLockedUser);
                users.AddRange(output);
            }
            return users;
        }

        /// <summary>
        /// Returns the first value of the attribute as a string, or an empty string when the
        /// attribute is absent or has no values.
        /// </summary>
        private string GetProperty(SearchResult result, string propertyName)
        {
            List<string> props = new List<string>();
            foreach (object prop in result.Properties)
            {
                props.Add(prop.ToString());
            }
            if (result.Properties.Contains(propertyName))
            {
                ResultPropertyValueCollection valueCollection = result.Properties[propertyName];
                if (valueCollection.Count == 0)
                {
                    return string.Empty;
                }
                else
                {
                    return result.Properties[propertyName][0].ToString();
                }
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Builds an OR of exact sAMAccountName matches, but only when some key equals "searchname"
        /// in any casing. The names come from every list in the dictionary, not just that key's
        /// list. {"SearchName":["u1","u2"]} gives (|(sAMAccountName=u1)(sAMAccountName=u2)), and no
        /// names give an empty string.
        /// </summary>
        private static string GetSearchNamesFilter(Dictionary<string, List<string>> names)
        {
            if (names == null) return string.Empty;

            string filter = string.Empty;
            foreach (var key in names.Keys)
            {
                if (key.ToLowerInvariant() != "searchname") continue;

                var filterNamesTemp = filter;
                foreach (var nameList in names.Values)
                {
                    filterNamesTemp = nameList.Aggregate(filterNamesTemp,
                                                         (current, oneName) =>
                                                         current + string.Format("({0}={1})",
                                                                                 ADCollectType.sAMAccountName,
                                                                                 EscapeFilterValue(oneName)));
                    // The filter is rewrapped after each list from the running concatenation, so
                    // the result is a single OR holding all names so far.
                    if (!string.IsNullOrEmpty(filterNamesTemp))
                        filter = string.Format(@"(|{0})", filterNamesTemp);
                }
            }
            return filter;
        }

        /// <summary>
        /// Turns key/value pairs into prefix-match clauses. Keys other than searchname become
        /// (key=value*) and are skipped when the key or value is empty.
        /// </summary>
        private static string GetSearchFilter(Dictionary<string, string> conditions)
        {
            if (conditions == null) return string.Empty;
            string filter = string.Empty;
            foreach (var key in conditions.Keys)
            {
                if (key.ToLowerInvariant() == "searchname")
                {
                    // The OR group is appended after clauses from keys enumerated before
                    // "searchname", which stay required. With the value "ab", each
                    // ADCollectType member adds one clause of the form (Member=ab*).
                    string filterTemp = Enum.GetValues(typeof(ADCollectType)).Cast<ADCollectType>().Aggregate(string.Empty,
                            (current, type) =>
                            current + string.Format("({0}={1}*)", type, EscapeFilterValue(conditions[key])));
                    filter = filter + string.Format(@"(|{0})", filterTemp);
                }
                else
                {
                    // Skipped entries still count in conditions.Count below, so {"a":"x","b":""}
                    // is wrapped as (&(a=x*)) rather than left bare.
                    if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(conditions[key])) continue;
                    filter = filter + string.Format("({0}={1}*)", key, EscapeFilterValue(conditions[key]));
                }
            }
            if (string.IsNullOrEmpty(filter)) return string.Empty;
            // Two or more entries are ANDed: {"department":"Sales","title":"Eng"} gives
            // (&(department=Sales*)(title=Eng*)). A single entry is used as it is.
            return conditions.Count <= 1 ? filter : string.Format(@"(&{0})", filter);
        }

        /// <summary>
        /// Replaces the LDAP filter metacharacters with a backslash and their two-digit hex code,
        /// so "a*b" becomes a\2ab and user input cannot add wildcards or clauses. Null or empty
        /// input is returned as it is, which in GetSearchFilter leaves a presence test such as
        /// (type=*).
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            if (string.IsNullOrEmpty(value)) return value;
            StringBuilder escaped = new StringBuilder();
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\': escaped.Append(@"\5c"); break;
                    case '*': escaped.Append(@"\2a"); break;
                    case '(': escaped.Append(@"\28"); break;
                    case ')': escaped.Append(@"\29"); break;
                    case '\0': escaped.Append(@"\00"); break;
                    default: escaped.Append(c); break;
                }
            }
            return escaped.ToString();
        }

        private static string GetQuestadPath(string adPath, string filterBaseDn)
        {
            if (!string.IsNullOrEmpty(filterBaseDn) && filterBaseDn != "null") 
                adPath = adPath + "/" + filterBaseDn;
            return adPath;
        }

        private bool IsAccountLocked(DirectoryEntry oDe)
        {
            if (oDe == null) throw new ArgumentNullException("oDe");
            try
            {
                // Asks ADSI for the IsAccountLocked property of the user object and converts the
                // result to bool.
                return System.Convert.ToBoolean(oDe.InvokeGet("IsAccountLocked"));
            }
            catch (NotImplementedException)
            {
                // Mono's LDAP-only DirectoryEntry has no ADSI; lockoutTime is the attribute the lock is kept in.
                return oDe.Properties.Contains("lockoutTime") && Convert.ToInt64(oDe.Properties["lockoutTime"].Value) > 0;
            }
        }

        /// <summary>
        /// An account counts as active unless the UF_ACCOUNTDISABLE bit of userAccountControl is
        /// set; the AND isolates that single bit, and any nonzero result means disabled.
        /// </summary>
        private bool IsAccountActive(int iUserAccountControl)
        {
            int iADS_UF_ACCOUNTDISABLE =
                Convert.ToInt32(ADAccountOptions.UF_ACCOUNTDISABLE);
            int iAccountStatus = iUserAccountControl & iADS_UF_ACCOUNTDISABLE;
            return (iAccountStatus > 0) ? false : true;
        }

        /// <summary>
        /// A null entry counts as inactive; otherwise the first userAccountControl value is read
        /// and passed to the flag check.
        /// </summary>
        private bool IsAccountActive(DirectoryEntry oDe)
        {
            if (oDe == null) return false;
            int iUserAccountControl =
                Convert.ToInt32(oDe.Properties["userAccountControl"][0]);
            return IsAccountActive(iUserAccountControl);
        }

        #region 辅助方法
        /// <summary>
        /// Appends one timestamped line to ComAdEntity.txt under the configured Gaia.AbsPath and
        /// SystemMonitor.Log.Path. The lock on the instance serializes writers that share this
        /// object.
        /// </summary>
        public void logger(string strFuncName, string message)
        {
            FileStream fileStream = null;

            lock (this)
            {
                try
                {
                    string logPath = Path.Combine(SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("Gaia.AbsPath").GetSystemConfigValue(), SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("SystemMonitor.Log.Path").GetSystemConfigValue());
                    // The backup name drops the last four characters, ".txt", and adds "back.txt",
                    // giving ComAdEntityback.txt.
                    string filePath = logPath + "\\ComAdEntity.txt";

                    //备份文件名
                    string strTargetFilePath = filePath.Substring(0, filePath.Length - 4) + "back.txt";

                    //打开日志文件
                    fileStream = new FileStream(filePath, FileMode.OpenOrCreate);

                    //检查日志文件的大小
                    double fileLength = Math.Round(fileStream.Length / 1024.0, 2);

                    // The size in KB is measured before this write, so rotation happens on the
                    // call after the file first passes 102400 KB, about 100 MB.
                    using (StreamWriter sw = new StreamWriter(fileStream))
                    {
                        // The writer now owns the stream and disposes it, so the local is cleared
                        // to stop the finally block from disposing it a second time.
                        fileStream = null;

                        //移动位置到文件尾
                        sw.BaseStream.Seek(0, SeekOrigin.End);

                        //写入日志
                        sw.Write("{0}:{1},{2},{3}\r\n", DateTime.Now, DateTime.Now.Millisecond, strFuncName, message);

                        sw.Flush();

                        // OpenOrCreate does not truncate the file and the seek moves to its end,
                        // so each line is appended with the time, its milliseconds, the function
                        // name and the message.
                        sw.Close();
                    }

                    //当日志文件大小大于100M时备份
                    if (fileLength > 102400)
                    {
                        if (File.Exists(strTargetFilePath))
                        {
                            File.Delete(strTargetFilePath);
                        }

                        // Any earlier backup is deleted first because File.Move fails when the
                        // target exists; the next call then creates a fresh log file.
                        File.Move(filePath, filePath.Substring(0, filePath.Length - 4) + "back.txt");
                    }
                }
                finally
                {
                    // Non-null only if an error occurred before the writer took over the stream.
                    if (fileStream != null)
                    {
                        //关闭文件
                        fileStream.Dispose();
                    }
                }
            }
        }
        #endregion
    }
}

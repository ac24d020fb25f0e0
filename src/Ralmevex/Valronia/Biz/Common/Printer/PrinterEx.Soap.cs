/*
 * Calls a printer's Open-API SOAP service over plain HTTP to manage its local users, groups,
 * roles, permissions and LDAP mappings. Sessions live in one static dictionary keyed by printer
 * IP. login creates a client and a session id and stores them. Each operation method fetches the
 * stored session, logging in first if none exists, and sends its request with that session id.
 * logout removes the entry and ends the session on the device. The dictionary is only read and
 * written under a lock on itself, while network calls run outside that lock.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.Setting;
using SxpSoap.sxp;

namespace Ralmevex.Valronia.Biz.Common.Printer
{
    /// <summary>
    /// The sXP2 Open-API (SOAP) calls for printers in STANDARD Open-API mode. login opens one
    /// session per printer IP, the other calls use it, and logout ends it.
    /// </summary>
    public static partial class PrinterEx
    {
        /// <summary>
        /// System setting that holds the HTTP port of the printers' Open-API service (80 when unset).
        /// </summary>
        private const string OPENAPI_PORT = "OpenAPIPort";

        /// <summary>
        /// Local user of the device that the server logs in as; its password is the printer's
        /// WebPassword, as for the PJL and FX calls.
        /// </summary>
        private const string OPENAPI_LOGINNAME = "admin";

        /// <summary>
        /// Pairs a WCF client with the session id its login returned. Every request sends this id,
        /// so the two are always stored and replaced together.
        /// </summary>
        private class SoapSession
        {
            public OutputManagementPortTypeClient Client;
            public string SessionId;
        }

        /// <summary>
        /// Keyed by IP alone, so two printer objects with the same IP share one session.
        /// </summary>
        private static readonly Dictionary<string, SoapSession> soapSessions = new Dictionary<string, SoapSession>();

        /// <summary>
        /// Returns true only after a session has been stored. GetSoapSession calls this same method
        /// to open a session on demand.
        /// </summary>
        public static bool login(IPrinter printer)
        {
            string ip = printer.GetBasicProperty("IP");
            // The port setting is read on every login, so a changed setting applies to the next
            // session. An empty or null value falls back to 80.
            string port = SettingFactory.GetInstance().GetComponent().GetSystemSetting(OPENAPI_PORT);
            if (string.IsNullOrEmpty(port))
            {
                port = "80";
            }

            BasicHttpBinding binding = new BasicHttpBinding(BasicHttpSecurityMode.None);
            binding.MaxReceivedMessageSize = int.MaxValue;
            binding.ReaderQuotas = XmlDictionaryReaderQuotas.Max;
            OutputManagementPortTypeClient client = new OutputManagementPortTypeClient(binding,
                new EndpointAddress("http://" + ip + ":" + port + "/OutputManagement/"));

            UserIDType userId = new UserIDType();
            userId.userName = OPENAPI_LOGINNAME;
            userId.userType = UserType.LOCALUSER;
            loginResponse response;
            try
            {
                response = client.login(new loginRequest(userId, printer.GetBasicProperty("WebPassword")));
            }
            catch
            {
                // Abort releases the channel without the close handshake that a faulted client
                // cannot complete, and the error is then rethrown to the caller.
                client.Abort();
                throw;
            }
            // A refused login returns false and leaves any existing session for this IP in place.
            if (!response.result)
            {
                client.Abort();
                return false;
            }

            SoapSession old;
            lock (soapSessions)
            {
                // The swap happens under the lock, but the replaced client is aborted afterwards,
                // so the lock is never held during channel work. The old session is not logged out
                // on the device.
                soapSessions.TryGetValue(ip, out old);
                soapSessions[ip] = new SoapSession { Client = client, SessionId = response.sessionId };
            }
            if (old != null)
            {
                old.Client.Abort();
            }
            return true;
        }

        public static void logout(IPrinter printer)
        {
            string ip = printer.GetBasicProperty("IP");
            SoapSession session;
            lock (soapSessions)
            {
                // Returns quietly when no session is stored for the IP.
                if (!soapSessions.TryGetValue(ip, out session))
                {
                    return;
                }
                // The entry is removed before the network call. It is therefore gone even if
                // logout or Close then fails, and no other caller can pick up a session that is
                // being ended.
                soapSessions.Remove(ip);
            }
            try
            {
                session.Client.logout(new logoutRequest(session.SessionId));
                session.Client.Close();
            }
            catch
            {
                // Abort frees the channel after a failed logout or Close, and the error still
                // reaches the caller.
                session.Client.Abort();
                throw;
            }
        }

        /// <summary>
        /// The printer's session. TargetPrinter (AccessControl) shares one operation counter between its PJL Connect and its
        /// WSConnect, so a SOAP call can come while only the PJL session was opened: it logs in then, and the session
        /// lasts until the next logout.
        /// </summary>
        private static SoapSession GetSoapSession(IPrinter printer)
        {
            string ip = printer.GetBasicProperty("IP");
            SoapSession session;
            lock (soapSessions)
            {
                // Fast path: an existing session is returned without any network call.
                if (soapSessions.TryGetValue(ip, out session))
                {
                    return session;
                }
            }
            // Login runs outside the lock. If two callers miss at the same time, both log in, and
            // the later login replaces and aborts the earlier client.
            if (!login(printer))
            {
                // A refusal is turned into an exception here, while transport errors from login
                // pass through as they were thrown.
                throw new InvalidOperationException("The Open-API login of printer " + ip + " was refused.");
            }
            lock (soapSessions)
            {
                // Reads back the entry that login stored, because login itself returns only a
                // success flag.
                return soapSessions[ip];
            }
        }

        /// <summary>
        /// fromIndex and count are passed on unchanged, as in the other list calls below.
        /// </summary>
        public static getUserInfoListResponse getUserInfoList(IPrinter printer, uint fromIndex, uint count, UserInfoFiltersType filters)
        {
            SoapSession s = GetSoapSession(printer);
            return s.Client.getUserInfoList(new getUserInfoListRequest(s.SessionId, fromIndex, count, filters));
        }

        /// <summary>
        /// Each operation below follows the same pattern: take or open the session, then send one
        /// request carrying its id. Nothing is caught, so a fault propagates and the session stays
        /// stored for the next call.
        /// </summary>
        public static deleteLocalUserResponse deleteLocalUser(IPrinter printer, string userName)
        {
            SoapSession s = GetSoapSession(printer);
            return s.Client.deleteLocalUser(new deleteLocalUserRequest(s.SessionId, userName));
        }

        public static setLocalUserInfoResponse setLocalUserInfo(IPrinter printer, string userName, PersonalInfoType personalInfo)
        {
            SoapSession s = GetSoapSession(printer);
            return s.Client.setLocalUserInfo(new setLocalUserInfoRequest(s.SessionId, userName, personalInfo));
        }

        /// <summary>
        /// The whole array goes in one request, so the device receives all the new users in a
        /// single call.
        /// </summary>
        public static createLocalUsersResponse createLocalUsers(IPrinter printer, UserAttributeType[] userAttributeList)
        {
            SoapSession s = GetSoapSession(printer);
            return s.Client.createLocalUsers(new createLocalUsersRequest(s.SessionId, userAttributeList));
        }

        public static addUsersToRoleResponse addUsersToRole(IPrinter printer, UserIDType[] userIdList, string roleName)
        {
            SoapSession s = GetSoapSession(printer);
            return s.Client.addUsersToRole(new addUsersToRoleRequest(s.SessionId, userIdList, roleName));
        }

        public static removeUsersFromRoleResponse removeUsersFromRole(IPrinter printer, UserIDType[] userIdList, string roleName)
        {
            SoapSession s = GetSoapSession(printer);
            return s.Client.removeUsersFromRole(new removeUsersFromRoleRequest(s.SessionId, userIdList, roleName));
        }

        public static getGroupInfoListResponse getGroupInfoList(IPrinter printer, uint fromIndex, uint count)
        {
            SoapSession s = GetSoapSession(printer);
            return s.Client.getGroupInfoList(new getGroupInfoListRequest(s.SessionId, fromIndex, count));
        }

        public static getGroupInfoResponse getGroupInfo(IPrinter printer, string groupName)
        {
            SoapSession s = GetSoapSession(printer);
            return s.Client.getGroupInfo(new getGroupInfoRequest(s.SessionId, groupName));
        }

        public static deleteGroupResponse deleteGroup(IPrinter printer, string groupName)
        {
            SoapSession s = GetSoapSession(printer);
            return s.Client.deleteGroup(new deleteGroupRequest(s.SessionId, groupName));
        }

        /// <summary>
        /// Members passed as userIdList go in the same request that creates the group.
        /// </summary>
        public static createGroupResponse createGroup(IPrinter printer, string groupName, string description, UserIDType[] userIdList)
        {
            SoapSession s = GetSoapSession(printer);
            return s.Client.createGroup(new createGroupRequest(s.SessionId, groupName, description, userIdList));
        }

        public static setGroupInfoResponse setGroupInfo(IPrinter printer, string groupName, string description)
        {
            SoapSession s = GetSoapSession(printer);
            return s.Client.setGroupInfo(new setGroupInfoRequest(s.SessionId, groupName, description));
        }

        public static addUsersToGroupResponse addUsersToGroup(IPrinter printer, UserIDType[] userIdList, string groupName)
        {
            SoapSession s = GetSoapSession(printer);
            return s.Client.addUsersToGroup(new addUsersToGroupRequest(s.SessionId, userIdList, groupName));
        }

        public static removeUsersFromGroupResponse removeUsersFromGroup(IPrinter printer, UserIDType[] userIdList, string groupName)
        {
            SoapSession s = GetSoapSession(printer);
            return s.Client.removeUsersFromGroup(new removeUsersFromGroupRequest(s.SessionId, userIdList, groupName));
        }

        public static getPermissionDefinitionListResponse getPermissionDefinitionList(IPrinter printer, uint fromIndex, uint count)
        {
            SoapSession s = GetSoapSession(printer);
            return s.Client.getPermissionDefinitionList(new getPermissionDefinitionListRequest(s.SessionId, fromIndex, count));
        }

        public static getRoleInfoListResponse getRoleInfoList(IPrinter printer, uint fromIndex, uint count)
        {
            SoapSession s = GetSoapSession(printer);
            return s.Client.getRoleInfoList(new getRoleInfoListRequest(s.SessionId, fromIndex, count));
        }

        public static getLdapRoleMappingListResponse getLdapRoleMappingList(IPrinter printer, uint fromIndex, uint count)
        {
            SoapSession s = GetSoapSession(printer);
            return s.Client.getLdapRoleMappingList(new getLdapRoleMappingListRequest(s.SessionId, fromIndex, count));
        }

        public static getRoleInfoResponse getRoleInfo(IPrinter printer, string roleName)
        {
            SoapSession s = GetSoapSession(printer);
            return s.Client.getRoleInfo(new getRoleInfoRequest(s.SessionId, roleName));
        }

        public static deleteRoleResponse deleteRole(IPrinter printer, string roleName)
        {
            SoapSession s = GetSoapSession(printer);
            return s.Client.deleteRole(new deleteRoleRequest(s.SessionId, roleName));
        }

        /// <summary>
        /// The permission list is sent with the create request. addPermission, changePermission and
        /// removePermission below each edit one named permission of an existing role.
        /// </summary>
        public static createRoleResponse createRole(IPrinter printer, string roleName, string description, PermissionType[] permissionList)
        {
            SoapSession s = GetSoapSession(printer);
            return s.Client.createRole(new createRoleRequest(s.SessionId, roleName, description, permissionList));
        }

        public static setRoleInfoResponse setRoleInfo(IPrinter printer, string roleName, string description)
        {
            SoapSession s = GetSoapSession(printer);
            return s.Client.setRoleInfo(new setRoleInfoRequest(s.SessionId, roleName, description));
        }

        public static addPermissionResponse addPermission(IPrinter printer, string roleName, string permissionName, PermissionValueType permissionValue)
        {
            SoapSession s = GetSoapSession(printer);
            return s.Client.addPermission(new addPermissionRequest(s.SessionId, roleName, permissionName, permissionValue));
        }

        public static changePermissionResponse changePermission(IPrinter printer, string roleName, string permissionName, PermissionValueType permissionValue)
        {
            SoapSession s = GetSoapSession(printer);
            return s.Client.changePermission(new changePermissionRequest(s.SessionId, roleName, permissionName, permissionValue));
        }

        public static removePermissionResponse removePermission(IPrinter printer, string roleName, string permissionName)
        {
            SoapSession s = GetSoapSession(printer);
            return s.Client.removePermission(new removePermissionRequest(s.SessionId, roleName, permissionName));
        }

        /// <summary>
        /// Pairs one internal user attribute with an LDAP attribute name. clearLdapInternalAttrMap
        /// below takes only the internal attribute.
        /// </summary>
        public static setLdapInternalAttrMapResponse setLdapInternalAttrMap(IPrinter printer, UserInternalAttrType internalAttribute, string ldapAttribute)
        {
            SoapSession s = GetSoapSession(printer);
            return s.Client.setLdapInternalAttrMap(new setLdapInternalAttrMapRequest(s.SessionId, internalAttribute, ldapAttribute));
        }

        public static clearLdapInternalAttrMapResponse clearLdapInternalAttrMap(IPrinter printer, UserInternalAttrType internalAttribute)
        {
            SoapSession s = GetSoapSession(printer);
            return s.Client.clearLdapInternalAttrMap(new clearLdapInternalAttrMapRequest(s.SessionId, internalAttribute));
        }

        public static getLdapInternalAttrMapResponse getLdapInternalAttrMap(IPrinter printer)
        {
            SoapSession s = GetSoapSession(printer);
            return s.Client.getLdapInternalAttrMap(new getLdapInternalAttrMapRequest(s.SessionId));
        }

        /// <summary>
        /// The same LdapRoleMappingEntryType value is used both to add and to delete an entry.
        /// </summary>
        public static addLdapRoleMappingInfoResponse addLdapRoleMappingInfo(IPrinter printer, LdapRoleMappingEntryType info)
        {
            SoapSession s = GetSoapSession(printer);
            return s.Client.addLdapRoleMappingInfo(new addLdapRoleMappingInfoRequest(s.SessionId, info));
        }

        public static deleteLdapRoleMappingInfoResponse deleteLdapRoleMappingInfo(IPrinter printer, LdapRoleMappingEntryType info)
        {
            SoapSession s = GetSoapSession(printer);
            return s.Client.deleteLdapRoleMappingInfo(new deleteLdapRoleMappingInfoRequest(s.SessionId, info));
        }

        /// <summary>
        /// Sends only the session id, with no role name, unlike deleteRole.
        /// </summary>
        public static deleteAllRoleResponse deleteAllRole(IPrinter printer)
        {
            SoapSession s = GetSoapSession(printer);
            return s.Client.deleteAllRole(new deleteAllRoleRequest(s.SessionId));
        }
    }
}

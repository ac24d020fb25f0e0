// Part of the printer stand-in (see PrinterStandIn.cs): the device's sXP2 Open-API SOAP service, which AccessControl
// reaches through SxpSoap's OutputManagementPortTypeClient (PrinterEx.Soap.cs) at http://IP:port/OutputManagement/
// over BasicHttpBinding. Only the 31 operations the project calls are served, with SxpSoap's message contracts and
// the same SOAP actions; their answers come from the local users, groups, roles, permissions and LDAP maps kept
// here. Failures are result=false with an errorReason, as the device gives them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using SxpSoap.sxp;

namespace StandIns
{
    [ServiceContract(Namespace = SxpNs.Value, Name = "OutputManagementPortType")]
    public interface SxpContract
    {
        [OperationContract(Action = SxpNs.Value + "/login", ReplyAction = "*"), XmlSerializerFormat(SupportFaults = true)]
        loginResponse login(loginRequest request);
        [OperationContract(Action = SxpNs.Value + "/logout", ReplyAction = "*"), XmlSerializerFormat(SupportFaults = true)]
        logoutResponse logout(logoutRequest request);
        [OperationContract(Action = SxpNs.Value + "/getUserInfoList", ReplyAction = "*"), XmlSerializerFormat(SupportFaults = true)]
        getUserInfoListResponse getUserInfoList(getUserInfoListRequest request);
        [OperationContract(Action = SxpNs.Value + "/deleteLocalUser", ReplyAction = "*"), XmlSerializerFormat(SupportFaults = true)]
        deleteLocalUserResponse deleteLocalUser(deleteLocalUserRequest request);
        [OperationContract(Action = SxpNs.Value + "/setLocalUserInfo", ReplyAction = "*"), XmlSerializerFormat(SupportFaults = true)]
        setLocalUserInfoResponse setLocalUserInfo(setLocalUserInfoRequest request);
        [OperationContract(Action = SxpNs.Value + "/createLocalUsers", ReplyAction = "*"), XmlSerializerFormat(SupportFaults = true)]
        createLocalUsersResponse createLocalUsers(createLocalUsersRequest request);
        [OperationContract(Action = SxpNs.Value + "/addUsersToRole", ReplyAction = "*"), XmlSerializerFormat(SupportFaults = true)]
        addUsersToRoleResponse addUsersToRole(addUsersToRoleRequest request);
        [OperationContract(Action = SxpNs.Value + "/removeUsersFromRole", ReplyAction = "*"), XmlSerializerFormat(SupportFaults = true)]
        removeUsersFromRoleResponse removeUsersFromRole(removeUsersFromRoleRequest request);
        [OperationContract(Action = SxpNs.Value + "/getGroupInfoList", ReplyAction = "*"), XmlSerializerFormat(SupportFaults = true)]
        getGroupInfoListResponse getGroupInfoList(getGroupInfoListRequest request);
        [OperationContract(Action = SxpNs.Value + "/getGroupInfo", ReplyAction = "*"), XmlSerializerFormat(SupportFaults = true)]
        getGroupInfoResponse getGroupInfo(getGroupInfoRequest request);
        [OperationContract(Action = SxpNs.Value + "/deleteGroup", ReplyAction = "*"), XmlSerializerFormat(SupportFaults = true)]
        deleteGroupResponse deleteGroup(deleteGroupRequest request);
        [OperationContract(Action = SxpNs.Value + "/createGroup", ReplyAction = "*"), XmlSerializerFormat(SupportFaults = true)]
        createGroupResponse createGroup(createGroupRequest request);
        [OperationContract(Action = SxpNs.Value + "/setGroupInfo", ReplyAction = "*"), XmlSerializerFormat(SupportFaults = true)]
        setGroupInfoResponse setGroupInfo(setGroupInfoRequest request);
        [OperationContract(Action = SxpNs.Value + "/addUsersToGroup", ReplyAction = "*"), XmlSerializerFormat(SupportFaults = true)]
        addUsersToGroupResponse addUsersToGroup(addUsersToGroupRequest request);
        [OperationContract(Action = SxpNs.Value + "/removeUsersFromGroup", ReplyAction = "*"), XmlSerializerFormat(SupportFaults = true)]
        removeUsersFromGroupResponse removeUsersFromGroup(removeUsersFromGroupRequest request);
        [OperationContract(Action = SxpNs.Value + "/getPermissionDefinitionList", ReplyAction = "*"), XmlSerializerFormat(SupportFaults = true)]
        getPermissionDefinitionListResponse getPermissionDefinitionList(getPermissionDefinitionListRequest request);
        [OperationContract(Action = SxpNs.Value + "/getRoleInfoList", ReplyAction = "*"), XmlSerializerFormat(SupportFaults = true)]
        getRoleInfoListResponse getRoleInfoList(getRoleInfoListRequest request);
        [OperationContract(Action = SxpNs.Value + "/getLdapRoleMappingList", ReplyAction = "*"), XmlSerializerFormat(SupportFaults = true)]
        getLdapRoleMappingListResponse getLdapRoleMappingList(getLdapRoleMappingListRequest request);
        [OperationContract(Action = SxpNs.Value + "/getRoleInfo", ReplyAction = "*"), XmlSerializerFormat(SupportFaults = true)]
        getRoleInfoResponse getRoleInfo(getRoleInfoRequest request);
        [OperationContract(Action = SxpNs.Value + "/deleteRole", ReplyAction = "*"), XmlSerializerFormat(SupportFaults = true)]
        deleteRoleResponse deleteRole(deleteRoleRequest request);
        [OperationContract(Action = SxpNs.Value + "/createRole", ReplyAction = "*"), XmlSerializerFormat(SupportFaults = true)]
        createRoleResponse createRole(createRoleRequest request);
        [OperationContract(Action = SxpNs.Value + "/setRoleInfo", ReplyAction = "*"), XmlSerializerFormat(SupportFaults = true)]
        setRoleInfoResponse setRoleInfo(setRoleInfoRequest request);
        [OperationContract(Action = SxpNs.Value + "/addPermission", ReplyAction = "*"), XmlSerializerFormat(SupportFaults = true)]
        addPermissionResponse addPermission(addPermissionRequest request);
        [OperationContract(Action = SxpNs.Value + "/changePermission", ReplyAction = "*"), XmlSerializerFormat(SupportFaults = true)]
        changePermissionResponse changePermission(changePermissionRequest request);
        [OperationContract(Action = SxpNs.Value + "/removePermission", ReplyAction = "*"), XmlSerializerFormat(SupportFaults = true)]
        removePermissionResponse removePermission(removePermissionRequest request);
        [OperationContract(Action = SxpNs.Value + "/setLdapInternalAttrMap", ReplyAction = "*"), XmlSerializerFormat(SupportFaults = true)]
        setLdapInternalAttrMapResponse setLdapInternalAttrMap(setLdapInternalAttrMapRequest request);
        [OperationContract(Action = SxpNs.Value + "/clearLdapInternalAttrMap", ReplyAction = "*"), XmlSerializerFormat(SupportFaults = true)]
        clearLdapInternalAttrMapResponse clearLdapInternalAttrMap(clearLdapInternalAttrMapRequest request);
        [OperationContract(Action = SxpNs.Value + "/getLdapInternalAttrMap", ReplyAction = "*"), XmlSerializerFormat(SupportFaults = true)]
        getLdapInternalAttrMapResponse getLdapInternalAttrMap(getLdapInternalAttrMapRequest request);
        [OperationContract(Action = SxpNs.Value + "/addLdapRoleMappingInfo", ReplyAction = "*"), XmlSerializerFormat(SupportFaults = true)]
        addLdapRoleMappingInfoResponse addLdapRoleMappingInfo(addLdapRoleMappingInfoRequest request);
        [OperationContract(Action = SxpNs.Value + "/deleteLdapRoleMappingInfo", ReplyAction = "*"), XmlSerializerFormat(SupportFaults = true)]
        deleteLdapRoleMappingInfoResponse deleteLdapRoleMappingInfo(deleteLdapRoleMappingInfoRequest request);
        [OperationContract(Action = SxpNs.Value + "/deleteAllRole", ReplyAction = "*"), XmlSerializerFormat(SupportFaults = true)]
        deleteAllRoleResponse deleteAllRole(deleteAllRoleRequest request);
    }

    public static class SxpNs
    {
        public const string Value = "http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement";
    }

    public class SxpUser
    {
        public string Password;
        public PersonalInfoType PersonalInfo = new PersonalInfoType();
        public readonly List<string> Roles = new List<string>();
    }

    public class SxpGroup
    {
        public string Description;
        public readonly List<string> Users = new List<string>();
    }

    public class SxpRole
    {
        public string Description;
        public bool BuiltIn;
        public readonly Dictionary<string, PermissionValueType> Permissions = new Dictionary<string, PermissionValueType>();
    }

    /// <summary>
    /// The Open-API store of the device. Roles whose name starts with "." are the device's own and stay.
    /// </summary>
    public class SxpStore
    {
        public int MaxUsers = 1000;
        public int MaxGroups = 100;
        public int MaxRoles = 100;
        public readonly HashSet<string> Sessions = new HashSet<string>();
        public readonly Dictionary<string, SxpUser> Users = new Dictionary<string, SxpUser>();
        public readonly Dictionary<string, SxpGroup> Groups = new Dictionary<string, SxpGroup>();
        public readonly Dictionary<string, SxpRole> Roles = new Dictionary<string, SxpRole>();
        public readonly Dictionary<string, string> PermissionDefinitions = new Dictionary<string, string>
        {
            { "print", "Print" }, { "colorPrint", "Color print" }, { "copy", "Copy" }, { "colorCopy", "Color copy" },
            { "scan", "Scan" }, { "fax", "Fax" }, { "usbPrint", "Print from USB memory" }, { "deviceAdmin", "Device administration" }
        };
        public readonly Dictionary<UserInternalAttrType, string> LdapAttrMap = new Dictionary<UserInternalAttrType, string>();
        public readonly List<LdapRoleMappingEntryType> LdapRoleMappings = new List<LdapRoleMappingEntryType>();

        public SxpStore()
        {
            foreach (string name in new[] { ".AdminRole", ".GuestRole", ".NetPrintRole", ".CloudPrintRole", ".DefaultRole" })
            {
                var role = new SxpRole { Description = name.Substring(1), BuiltIn = true };
                foreach (string permission in PermissionDefinitions.Keys)
                {
                    role.Permissions[permission] = name == ".AdminRole" || (name != ".GuestRole" && permission != "deviceAdmin")
                        ? PermissionValueType.permit : PermissionValueType.deny;
                }
                Roles[name] = role;
            }
        }
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single,
        AddressFilterMode = AddressFilterMode.Any, IncludeExceptionDetailInFaults = true)]
    public class SxpService : SxpContract
    {
        private readonly DeviceState device;
        private readonly SxpStore s;

        public SxpService(DeviceState device)
        {
            this.device = device;
            s = device.Sxp;
        }

        /// <summary>The error of a call, or null; every call but login needs a session.</summary>
        private ErrorReasonType? Check(string sessionId, Func<ErrorReasonType?> work)
        {
            lock (device)
            {
                if (sessionId == null || !s.Sessions.Contains(sessionId))
                {
                    return ErrorReasonType.InvalidSession;
                }
                return work();
            }
        }

        private static List<T> Page<T>(IList<T> all, uint? from, uint? count, out CommonListInfoType info)
        {
            int skip = (int)Math.Max(1, from ?? 1) - 1;
            List<T> page = all.Skip(skip).Take((int)Math.Min(count ?? uint.MaxValue, int.MaxValue)).ToList();
            info = new CommonListInfoType { count = (uint)page.Count, total = (uint)all.Count };
            return page;
        }

        private IEnumerable<string> Names(UserIDType[] ids)
        {
            return (ids ?? new UserIDType[0]).Select(i => i.userName);
        }

        public loginResponse login(loginRequest request)
        {
            lock (device)
            {
                string name = request.userId == null ? null : request.userId.userName;
                SxpUser user;
                bool admin = name == device.AdminName && request.password == device.AdminPassword;
                bool local = name != null && s.Users.TryGetValue(name, out user) && user.Password == request.password && user.Roles.Contains(".AdminRole");
                if (!admin && !local)
                {
                    return new loginResponse(false, ErrorReasonType.AuthenticationError, null, null);
                }
                string session = Guid.NewGuid().ToString("N");
                s.Sessions.Add(session);
                return new loginResponse(true, null, session, "PT30M");
            }
        }

        public logoutResponse logout(logoutRequest request)
        {
            ErrorReasonType? error = Check(request.sessionId, () => { s.Sessions.Remove(request.sessionId); return null; });
            return new logoutResponse(error == null, error);
        }

        public getUserInfoListResponse getUserInfoList(getUserInfoListRequest request)
        {
            CommonListInfoType info = null;
            List<UserInfoType> page = null;
            ErrorReasonType? error = Check(request.sessionId, () =>
            {
                // Every user here is a local user, which AccessControl names with the ROLE type where roles are given (its list filter).
                List<UserInfoType> all = s.Users.Select(u => new UserInfoType
                {
                    userId = new UserIDType { userName = u.Key, userType = UserType.LOCALUSER },
                    personalInfo = u.Value.PersonalInfo,
                    roleNameList = u.Value.Roles.ToArray()
                }).ToList();
                page = Page(all, request.fromIndex, request.count, out info);
                return null;
            });
            return new getUserInfoListResponse(error == null, error, info, page == null ? null : page.ToArray());
        }

        public deleteLocalUserResponse deleteLocalUser(deleteLocalUserRequest request)
        {
            ErrorReasonType? error = Check(request.sessionId, () =>
            {
                if (request.userName == device.AdminName)
                {
                    return ErrorReasonType.AccessDenied;
                }
                if (!s.Users.Remove(request.userName ?? string.Empty))
                {
                    return ErrorReasonType.NotFound;
                }
                foreach (SxpGroup group in s.Groups.Values)
                {
                    group.Users.Remove(request.userName);
                }
                return null;
            });
            return new deleteLocalUserResponse(error == null, error);
        }

        public setLocalUserInfoResponse setLocalUserInfo(setLocalUserInfoRequest request)
        {
            ErrorReasonType? error = Check(request.sessionId, () =>
            {
                SxpUser user;
                if (!s.Users.TryGetValue(request.userName ?? string.Empty, out user))
                {
                    return ErrorReasonType.NotFound;
                }
                if (request.personalInfo == null)
                {
                    return ErrorReasonType.InvalidArgument;
                }
                user.PersonalInfo = request.personalInfo;
                return null;
            });
            return new setLocalUserInfoResponse(error == null, error);
        }

        public createLocalUsersResponse createLocalUsers(createLocalUsersRequest request)
        {
            ErrorReasonType? error = Check(request.sessionId, () =>
            {
                UserAttributeType[] users = request.userAttributeList ?? new UserAttributeType[0];
                if (users.Any(u => string.IsNullOrEmpty(u.userName)) || users.Select(u => u.userName).Distinct().Count() != users.Length)
                {
                    return ErrorReasonType.InvalidArgument;
                }
                if (users.Any(u => s.Users.ContainsKey(u.userName) || u.userName == device.AdminName))
                {
                    return ErrorReasonType.AlreadyExists;
                }
                if (users.Any(u => (u.roleNameList ?? new string[0]).Any(r => !s.Roles.ContainsKey(r))))
                {
                    return ErrorReasonType.NotFound;
                }
                if (s.Users.Count + users.Length > s.MaxUsers)
                {
                    return ErrorReasonType.MaximumNumberExceeded;
                }
                foreach (UserAttributeType u in users)
                {
                    var user = new SxpUser { Password = u.password, PersonalInfo = u.personalInfo ?? new PersonalInfoType() };
                    user.Roles.AddRange(u.roleNameList ?? new string[0]);
                    s.Users[u.userName] = user;
                }
                return null;
            });
            return new createLocalUsersResponse(error == null, error);
        }

        private ErrorReasonType? ChangeRoleMembers(string sessionId, UserIDType[] ids, string roleName, bool add)
        {
            return Check(sessionId, () =>
            {
                if (roleName == null || !s.Roles.ContainsKey(roleName) || Names(ids).Any(n => n == null || !s.Users.ContainsKey(n)))
                {
                    return ErrorReasonType.NotFound;
                }
                foreach (string name in Names(ids))
                {
                    List<string> roles = s.Users[name].Roles;
                    roles.Remove(roleName);
                    if (add)
                    {
                        roles.Add(roleName);
                    }
                }
                return null;
            });
        }

        public addUsersToRoleResponse addUsersToRole(addUsersToRoleRequest request)
        {
            ErrorReasonType? error = ChangeRoleMembers(request.sessionId, request.userIdList, request.roleName, true);
            return new addUsersToRoleResponse(error == null, error);
        }

        public removeUsersFromRoleResponse removeUsersFromRole(removeUsersFromRoleRequest request)
        {
            ErrorReasonType? error = ChangeRoleMembers(request.sessionId, request.userIdList, request.roleName, false);
            return new removeUsersFromRoleResponse(error == null, error);
        }

        private GroupInfoType GroupInfo(string name)
        {
            SxpGroup group = s.Groups[name];
            return new GroupInfoType
            {
                groupName = name,
                description = group.Description,
                userIdList = group.Users.Select(u => new UserIDType { userName = u, userType = UserType.LOCALUSER }).ToArray()
            };
        }

        public getGroupInfoListResponse getGroupInfoList(getGroupInfoListRequest request)
        {
            CommonListInfoType info = null;
            List<GroupInfoType> page = null;
            ErrorReasonType? error = Check(request.sessionId, () =>
            {
                page = Page(s.Groups.Keys.Select(GroupInfo).ToList(), request.fromIndex, request.count, out info);
                return null;
            });
            return new getGroupInfoListResponse(error == null, error, info, page == null ? null : page.ToArray());
        }

        public getGroupInfoResponse getGroupInfo(getGroupInfoRequest request)
        {
            GroupInfoType group = null;
            ErrorReasonType? error = Check(request.sessionId, () =>
            {
                if (request.groupName == null || !s.Groups.ContainsKey(request.groupName))
                {
                    return ErrorReasonType.NotFound;
                }
                group = GroupInfo(request.groupName);
                return null;
            });
            return new getGroupInfoResponse(error == null, error, group);
        }

        public deleteGroupResponse deleteGroup(deleteGroupRequest request)
        {
            ErrorReasonType? error = Check(request.sessionId, () => s.Groups.Remove(request.groupName ?? string.Empty) ? (ErrorReasonType?)null : ErrorReasonType.NotFound);
            return new deleteGroupResponse(error == null, error);
        }

        public createGroupResponse createGroup(createGroupRequest request)
        {
            ErrorReasonType? error = Check(request.sessionId, () =>
            {
                if (string.IsNullOrEmpty(request.groupName))
                {
                    return ErrorReasonType.InvalidArgument;
                }
                if (s.Groups.ContainsKey(request.groupName))
                {
                    return ErrorReasonType.AlreadyExists;
                }
                if (Names(request.userIdList).Any(n => n == null || !s.Users.ContainsKey(n)))
                {
                    return ErrorReasonType.NotFound;
                }
                if (s.Groups.Count >= s.MaxGroups)
                {
                    return ErrorReasonType.MaximumNumberExceeded;
                }
                var group = new SxpGroup { Description = request.description };
                group.Users.AddRange(Names(request.userIdList).Distinct());
                s.Groups[request.groupName] = group;
                return null;
            });
            return new createGroupResponse(error == null, error);
        }

        public setGroupInfoResponse setGroupInfo(setGroupInfoRequest request)
        {
            ErrorReasonType? error = Check(request.sessionId, () =>
            {
                SxpGroup group;
                if (!s.Groups.TryGetValue(request.groupName ?? string.Empty, out group))
                {
                    return ErrorReasonType.NotFound;
                }
                group.Description = request.description;
                return null;
            });
            return new setGroupInfoResponse(error == null, error);
        }

        private ErrorReasonType? ChangeGroupMembers(string sessionId, UserIDType[] ids, string groupName, bool add)
        {
            return Check(sessionId, () =>
            {
                SxpGroup group;
                if (!s.Groups.TryGetValue(groupName ?? string.Empty, out group) || Names(ids).Any(n => n == null || !s.Users.ContainsKey(n)))
                {
                    return ErrorReasonType.NotFound;
                }
                foreach (string name in Names(ids))
                {
                    group.Users.Remove(name);
                    if (add)
                    {
                        group.Users.Add(name);
                    }
                }
                return null;
            });
        }

        public addUsersToGroupResponse addUsersToGroup(addUsersToGroupRequest request)
        {
            ErrorReasonType? error = ChangeGroupMembers(request.sessionId, request.userIdList, request.groupName, true);
            return new addUsersToGroupResponse(error == null, error);
        }

        public removeUsersFromGroupResponse removeUsersFromGroup(removeUsersFromGroupRequest request)
        {
            ErrorReasonType? error = ChangeGroupMembers(request.sessionId, request.userIdList, request.groupName, false);
            return new removeUsersFromGroupResponse(error == null, error);
        }

        public getPermissionDefinitionListResponse getPermissionDefinitionList(getPermissionDefinitionListRequest request)
        {
            CommonListInfoType info = null;
            List<PermissionDefinitionType> page = null;
            ErrorReasonType? error = Check(request.sessionId, () =>
            {
                page = Page(s.PermissionDefinitions.Select(p => new PermissionDefinitionType { permissionName = p.Key, description = p.Value }).ToList(),
                    request.fromIndex, request.count, out info);
                return null;
            });
            return new getPermissionDefinitionListResponse(error == null, error, info, page == null ? null : page.ToArray());
        }

        private RoleInfoType RoleInfo(string name)
        {
            SxpRole role = s.Roles[name];
            return new RoleInfoType
            {
                roleName = name,
                description = role.Description,
                permissions = role.Permissions.Select(p => new PermissionType { permissionName = p.Key, value = p.Value }).ToArray()
            };
        }

        public getRoleInfoListResponse getRoleInfoList(getRoleInfoListRequest request)
        {
            CommonListInfoType info = null;
            List<RoleInfoType> page = null;
            ErrorReasonType? error = Check(request.sessionId, () =>
            {
                // The guest and print-service roles are only given by name (getRoleInfo), not in the list.
                page = Page(s.Roles.Keys.Except(new[] { ".GuestRole", ".NetPrintRole", ".CloudPrintRole" }).Select(RoleInfo).ToList(), request.fromIndex, request.count, out info);
                return null;
            });
            return new getRoleInfoListResponse(error == null, error, info, page == null ? null : page.ToArray());
        }

        public getRoleInfoResponse getRoleInfo(getRoleInfoRequest request)
        {
            RoleInfoType role = null;
            ErrorReasonType? error = Check(request.sessionId, () =>
            {
                if (request.roleName == null || !s.Roles.ContainsKey(request.roleName))
                {
                    return ErrorReasonType.NotFound;
                }
                role = RoleInfo(request.roleName);
                return null;
            });
            return new getRoleInfoResponse(error == null, error, role);
        }

        private void RemoveRole(string name)
        {
            s.Roles.Remove(name);
            foreach (SxpUser user in s.Users.Values)
            {
                user.Roles.Remove(name);
            }
            s.LdapRoleMappings.RemoveAll(m => m.roleName == name);
        }

        public deleteRoleResponse deleteRole(deleteRoleRequest request)
        {
            ErrorReasonType? error = Check(request.sessionId, () =>
            {
                SxpRole role;
                if (!s.Roles.TryGetValue(request.roleName ?? string.Empty, out role))
                {
                    return ErrorReasonType.NotFound;
                }
                if (role.BuiltIn)
                {
                    return ErrorReasonType.AccessDenied;
                }
                RemoveRole(request.roleName);
                return null;
            });
            return new deleteRoleResponse(error == null, error);
        }

        public createRoleResponse createRole(createRoleRequest request)
        {
            ErrorReasonType? error = Check(request.sessionId, () =>
            {
                PermissionType[] permissions = request.permissionList ?? new PermissionType[0];
                if (string.IsNullOrEmpty(request.roleName) || request.roleName.StartsWith("."))
                {
                    return ErrorReasonType.InvalidArgument;
                }
                if (s.Roles.ContainsKey(request.roleName))
                {
                    return ErrorReasonType.AlreadyExists;
                }
                if (permissions.Any(p => p.permissionName == null || !s.PermissionDefinitions.ContainsKey(p.permissionName)))
                {
                    return ErrorReasonType.NotFound;
                }
                if (s.Roles.Count(r => !r.Value.BuiltIn) >= s.MaxRoles)
                {
                    return ErrorReasonType.MaximumNumberExceeded;
                }
                var role = new SxpRole { Description = request.description };
                foreach (PermissionType p in permissions)
                {
                    role.Permissions[p.permissionName] = p.value;
                }
                s.Roles[request.roleName] = role;
                return null;
            });
            return new createRoleResponse(error == null, error);
        }

        public setRoleInfoResponse setRoleInfo(setRoleInfoRequest request)
        {
            ErrorReasonType? error = Check(request.sessionId, () =>
            {
                SxpRole role;
                if (!s.Roles.TryGetValue(request.roleName ?? string.Empty, out role))
                {
                    return ErrorReasonType.NotFound;
                }
                role.Description = request.description;
                return null;
            });
            return new setRoleInfoResponse(error == null, error);
        }

        /// <summary>add: the permission must be new on the role; change/remove: it must be there.</summary>
        private ErrorReasonType? ChangePermission(string sessionId, string roleName, string permission, PermissionValueType? value, bool add)
        {
            return Check(sessionId, () =>
            {
                SxpRole role;
                if (!s.Roles.TryGetValue(roleName ?? string.Empty, out role) || permission == null || !s.PermissionDefinitions.ContainsKey(permission))
                {
                    return ErrorReasonType.NotFound;
                }
                if (add == role.Permissions.ContainsKey(permission))
                {
                    return add ? ErrorReasonType.AlreadyExists : ErrorReasonType.NotFound;
                }
                if (value == null)
                {
                    role.Permissions.Remove(permission);
                }
                else
                {
                    role.Permissions[permission] = value.Value;
                }
                return null;
            });
        }

        public addPermissionResponse addPermission(addPermissionRequest request)
        {
            ErrorReasonType? error = ChangePermission(request.sessionId, request.roleName, request.permissionName, request.permissionValue ?? PermissionValueType.permit, true);
            return new addPermissionResponse(error == null, error);
        }

        public changePermissionResponse changePermission(changePermissionRequest request)
        {
            ErrorReasonType? error = ChangePermission(request.sessionId, request.roleName, request.permissionName, request.permissionValue, false);
            return new changePermissionResponse(error == null, error);
        }

        public removePermissionResponse removePermission(removePermissionRequest request)
        {
            ErrorReasonType? error = ChangePermission(request.sessionId, request.roleName, request.permissionName, null, false);
            return new removePermissionResponse(error == null, error);
        }

        public setLdapInternalAttrMapResponse setLdapInternalAttrMap(setLdapInternalAttrMapRequest request)
        {
            ErrorReasonType? error = Check(request.sessionId, () =>
            {
                if (string.IsNullOrEmpty(request.ldapAttribute))
                {
                    return ErrorReasonType.InvalidArgument;
                }
                s.LdapAttrMap[request.internalAttribute] = request.ldapAttribute;
                return null;
            });
            return new setLdapInternalAttrMapResponse(error == null, error);
        }

        public clearLdapInternalAttrMapResponse clearLdapInternalAttrMap(clearLdapInternalAttrMapRequest request)
        {
            ErrorReasonType? error = Check(request.sessionId, () => { s.LdapAttrMap.Remove(request.internalAttribute); return null; });
            return new clearLdapInternalAttrMapResponse(error == null, error);
        }

        public getLdapInternalAttrMapResponse getLdapInternalAttrMap(getLdapInternalAttrMapRequest request)
        {
            LdapInternalAttrMapEntryType[] map = null;
            ErrorReasonType? error = Check(request.sessionId, () =>
            {
                // Every internal attribute is in the map; an unmapped one has no LDAP attribute.
                map = Enum.GetValues(typeof(UserInternalAttrType)).Cast<UserInternalAttrType>().Select(a => new LdapInternalAttrMapEntryType
                {
                    internalAttribute = a, ldapAttribute = s.LdapAttrMap.ContainsKey(a) ? s.LdapAttrMap[a] : null
                }).ToArray();
                return null;
            });
            return new getLdapInternalAttrMapResponse(error == null, error, map);
        }

        private static bool Same(LdapRoleMappingEntryType a, LdapRoleMappingEntryType b)
        {
            return a.ldapAttrKey == b.ldapAttrKey && a.ldapAttrValue == b.ldapAttrValue && a.roleName == b.roleName;
        }

        public addLdapRoleMappingInfoResponse addLdapRoleMappingInfo(addLdapRoleMappingInfoRequest request)
        {
            ErrorReasonType? error = Check(request.sessionId, () =>
            {
                LdapRoleMappingEntryType info = request.info;
                if (info == null || string.IsNullOrEmpty(info.ldapAttrKey) || info.roleName == null)
                {
                    return ErrorReasonType.InvalidArgument;
                }
                if (!s.Roles.ContainsKey(info.roleName))
                {
                    return ErrorReasonType.NotFound;
                }
                if (s.LdapRoleMappings.Any(m => Same(m, info)))
                {
                    return ErrorReasonType.AlreadyExists;
                }
                s.LdapRoleMappings.Add(info);
                return null;
            });
            return new addLdapRoleMappingInfoResponse(error == null, error);
        }

        public deleteLdapRoleMappingInfoResponse deleteLdapRoleMappingInfo(deleteLdapRoleMappingInfoRequest request)
        {
            ErrorReasonType? error = Check(request.sessionId, () =>
                request.info != null && s.LdapRoleMappings.RemoveAll(m => Same(m, request.info)) > 0 ? (ErrorReasonType?)null : ErrorReasonType.NotFound);
            return new deleteLdapRoleMappingInfoResponse(error == null, error);
        }

        public getLdapRoleMappingListResponse getLdapRoleMappingList(getLdapRoleMappingListRequest request)
        {
            CommonListInfoType info = null;
            List<LdapRoleMappingEntryType> page = null;
            ErrorReasonType? error = Check(request.sessionId, () =>
            {
                page = Page(s.LdapRoleMappings, request.fromIndex, request.count, out info);
                return null;
            });
            return new getLdapRoleMappingListResponse(error == null, error, info, page == null ? null : page.ToArray());
        }

        /// <summary>Deletes every role the server made; the answer names them.</summary>
        public deleteAllRoleResponse deleteAllRole(deleteAllRoleRequest request)
        {
            List<string> deleted = null;
            ErrorReasonType? error = Check(request.sessionId, () =>
            {
                deleted = s.Roles.Where(r => !r.Value.BuiltIn).Select(r => r.Key).ToList();
                deleted.ForEach(RemoveRole);
                return null;
            });
            CommonListInfoType info = deleted == null ? null : new CommonListInfoType { count = (uint)deleted.Count, total = (uint)deleted.Count };
            return new deleteAllRoleResponse(error == null, error, info, deleted == null ? null : deleted.ToArray());
        }
    }

    /// <summary>
    /// Hosts SxpService at http://127.0.0.1:port/OutputManagement/.
    /// </summary>
    public class SxpHost
    {
        private readonly ServiceHost host;

        public SxpHost(DeviceState state, int port)
        {
            host = new ServiceHost(new SxpService(state));
            var binding = new BasicHttpBinding(BasicHttpSecurityMode.None) { MaxReceivedMessageSize = int.MaxValue };
            host.AddServiceEndpoint(typeof(SxpContract), binding, "http://" + PrinterStandIn.Address + ":" + port + "/OutputManagement/");
        }

        public void Start()
        {
            host.Open();
        }

        public void Stop()
        {
            try
            {
                host.Close(TimeSpan.FromSeconds(5));
            }
            catch (Exception)
            {
                host.Abort();
            }
        }
    }
}

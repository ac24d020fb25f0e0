// Part of the printer stand-in (see PrinterStandIn.cs): the device's OutputManagementService SOAP service, which
// ClientAgent (used by JAAccessControl for PIN users) reaches at http://IP:port/OutputManagementService/ over
// BasicHttpBinding. Only the 13 operations ClientAgent calls are served, with the JA client's message contracts and SOAP
// actions; users, roles and the authentication setting are kept here. Errors are the device's
// e-BridgeServiceException faults. The session token is issued but not checked (Mono drops the header).
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Velrotro.ZenroRix.OutputManagement.Proxy;

namespace StandIns
{
    public static class JaNs
    {
        public const string Value = "http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService";
        public const string Fault = "http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception";
        public const string FaultName = "e-BridgeServiceException";
    }

    [ServiceContract(Namespace = JaNs.Value, Name = "OutputManagementServicePortType")]
    public interface JaContract
    {
        [OperationContract(Action = JaNs.Value + "/login", ReplyAction = "*"), XmlSerializerFormat]
        [FaultContract(typeof(eBridgeServiceExceptionType), Action = JaNs.Value + "/login", Name = JaNs.FaultName, Namespace = JaNs.Fault)]
        loginResponse1 login(loginRequest request);
        [OperationContract(Action = JaNs.Value + "/logout", ReplyAction = "*"), XmlSerializerFormat]
        [FaultContract(typeof(eBridgeServiceExceptionType), Action = JaNs.Value + "/logout", Name = JaNs.FaultName, Namespace = JaNs.Fault)]
        logoutResponse1 logout(logoutRequest request);
        [OperationContract(Action = JaNs.Value + "/getSecuritySetting", ReplyAction = "*"), XmlSerializerFormat]
        [FaultContract(typeof(eBridgeServiceExceptionType), Action = JaNs.Value + "/getSecuritySetting", Name = JaNs.FaultName, Namespace = JaNs.Fault)]
        getSecuritySettingResponse1 getSecuritySetting(getSecuritySettingRequest request);
        [OperationContract(Action = JaNs.Value + "/setSecuritySetting", ReplyAction = "*"), XmlSerializerFormat]
        [FaultContract(typeof(eBridgeServiceExceptionType), Action = JaNs.Value + "/setSecuritySetting", Name = JaNs.FaultName, Namespace = JaNs.Fault)]
        setSecuritySettingResponse1 setSecuritySetting(setSecuritySettingRequest request);
        [OperationContract(Action = JaNs.Value + "/getRoleNames", ReplyAction = "*"), XmlSerializerFormat]
        [FaultContract(typeof(eBridgeServiceExceptionType), Action = JaNs.Value + "/getRoleNames", Name = JaNs.FaultName, Namespace = JaNs.Fault)]
        getRoleNamesResponse1 getRoleNames(getRoleNamesRequest request);
        [OperationContract(Action = JaNs.Value + "/getRole", ReplyAction = "*"), XmlSerializerFormat]
        [FaultContract(typeof(eBridgeServiceExceptionType), Action = JaNs.Value + "/getRole", Name = JaNs.FaultName, Namespace = JaNs.Fault)]
        getRoleResponse1 getRole(getRoleRequest request);
        [OperationContract(Action = JaNs.Value + "/getUserList", ReplyAction = "*"), XmlSerializerFormat]
        [FaultContract(typeof(eBridgeServiceExceptionType), Action = JaNs.Value + "/getUserList", Name = JaNs.FaultName, Namespace = JaNs.Fault)]
        getUserListResponse1 getUserList(getUserListRequest request);
        [OperationContract(Action = JaNs.Value + "/getUserInfo", ReplyAction = "*"), XmlSerializerFormat]
        [FaultContract(typeof(eBridgeServiceExceptionType), Action = JaNs.Value + "/getUserInfo", Name = JaNs.FaultName, Namespace = JaNs.Fault)]
        getUserInfoResponse1 getUserInfo(getUserInfoRequest request);
        [OperationContract(Action = JaNs.Value + "/createUser", ReplyAction = "*"), XmlSerializerFormat]
        [FaultContract(typeof(eBridgeServiceExceptionType), Action = JaNs.Value + "/createUser", Name = JaNs.FaultName, Namespace = JaNs.Fault)]
        createUserResponse1 createUser(createUserRequest request);
        [OperationContract(Action = JaNs.Value + "/deleteUser", ReplyAction = "*"), XmlSerializerFormat]
        [FaultContract(typeof(eBridgeServiceExceptionType), Action = JaNs.Value + "/deleteUser", Name = JaNs.FaultName, Namespace = JaNs.Fault)]
        deleteUserResponse1 deleteUser(deleteUserRequest request);
        [OperationContract(Action = JaNs.Value + "/setUserInfo", ReplyAction = "*"), XmlSerializerFormat]
        [FaultContract(typeof(eBridgeServiceExceptionType), Action = JaNs.Value + "/setUserInfo", Name = JaNs.FaultName, Namespace = JaNs.Fault)]
        setUserInfoResponse1 setUserInfo(setUserInfoRequest request);
        [OperationContract(Action = JaNs.Value + "/getBasicDeviceInfo", ReplyAction = "*"), XmlSerializerFormat]
        [FaultContract(typeof(eBridgeServiceExceptionType), Action = JaNs.Value + "/getBasicDeviceInfo", Name = JaNs.FaultName, Namespace = JaNs.Fault)]
        getBasicDeviceInfoResponse1 getBasicDeviceInfo(getBasicDeviceInfoRequest request);
        [OperationContract(Action = JaNs.Value + "/getComponentInfo", ReplyAction = "*"), XmlSerializerFormat]
        [FaultContract(typeof(eBridgeServiceExceptionType), Action = JaNs.Value + "/getComponentInfo", Name = JaNs.FaultName, Namespace = JaNs.Fault)]
        getComponentInfoResponse getComponentInfo(getComponentInfoRequest request);
    }

    /// <summary>
    /// Users by UserID (the device numbers them from 1 when createUser gives none), the device roles (permission names per role) and the authentication setting.
    /// </summary>
    public class JaStore
    {
        public int MaxUsers = 10000;
        public bool HddInstalled = true;
        public readonly HashSet<string> Tokens = new HashSet<string>();
        public readonly Dictionary<string, userInfoType> Users = new Dictionary<string, userInfoType>();
        public readonly Dictionary<string, string[]> Roles = new Dictionary<string, string[]>
        {
            { "Admin", new[] { "DeviceAdmin", "Print", "ColorPrint", "Copy", "ColorCopy", "Scan", "Fax" } },
            { "User", new[] { "Print", "ColorPrint", "Copy", "ColorCopy", "Scan", "Fax" } },
            { "Print", new[] { "Print" } }, { "ColorPrintCopyOperator", new[] { "ColorPrint", "ColorCopy" } },
            { "CopyOperator", new[] { "Copy" } }, { "ScanOperator", new[] { "Scan" } }, { "Fax", new[] { "Fax" } }
        };
        public authenticationSettingType Authentication = new authenticationSettingType
        {
            UserAuthenticationMode = userAuthenticationModeNameType.MFPLocalAuthentication,
            PINAuthenticationMode = pINAuthenticationModeNameType.PIN,
            PINAuthenticationModeSpecified = true,
            PINAuthentication = new pINAuthenticationSettingType { MinimumPINLength = 1, MinimumPINLengthSpecified = true },
            UserAuthentication = new userAuthenticationSettingType()
        };
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single,
        AddressFilterMode = AddressFilterMode.Any, IncludeExceptionDetailInFaults = true)]
    public class JaService : JaContract
    {
        private readonly DeviceState device;
        private readonly JaStore s;

        public JaService(DeviceState device)
        {
            this.device = device;
            s = device.Ja;
        }

        private static FaultException<eBridgeServiceExceptionType> Fault(string type, string description)
        {
            return new FaultException<eBridgeServiceExceptionType>(
                new eBridgeServiceExceptionType { FaultType = type, Description = description }, new FaultReason(description));
        }

        private static FaultException<eBridgeServiceExceptionType> Invalid(string description)
        {
            return Fault("ERR_EBS_COMMON_PAR_INVALID_VALUE", description);
        }

        public loginResponse1 login(loginRequest request)
        {
            lock (device)
            {
                var user = request.login == null ? null : request.login.Authentication as userAuthenticationType;
                if (user == null || user.LoginName != device.AdminName || user.Password != device.AdminPassword)
                {
                    throw Fault("ERR_EBS_AUTH_INVALID_CREDENTIALS", "Invalid credentials");
                }
                string token = Guid.NewGuid().ToString("N");
                s.Tokens.Add(token);
                return new loginResponse1 { loginResponse = new loginResponse { Token = new sessionTokenType { Value = token } } };
            }
        }

        public logoutResponse1 logout(logoutRequest request)
        {
            lock (device)
            {
                if (request.sessionHeader != null)
                {
                    s.Tokens.Remove(request.sessionHeader.Value);
                }
                return new logoutResponse1 { logoutResponse = new logoutResponse { Result = operationResultType.NORMAL } };
            }
        }

        public getSecuritySettingResponse1 getSecuritySetting(getSecuritySettingRequest request)
        {
            lock (device)
            {
                return new getSecuritySettingResponse1 { getSecuritySettingResponse = new getSecuritySettingResponse { SecuritySetting = s.Authentication } };
            }
        }

        public setSecuritySettingResponse1 setSecuritySetting(setSecuritySettingRequest request)
        {
            lock (device)
            {
                if (request.setSecuritySetting == null || request.setSecuritySetting.SecuritySetting == null)
                {
                    throw Invalid("No security setting");
                }
                s.Authentication = request.setSecuritySetting.SecuritySetting;
                return new setSecuritySettingResponse1 { setSecuritySettingResponse = new setSecuritySettingResponse { Result = operationResultType.NORMAL } };
            }
        }

        public getRoleNamesResponse1 getRoleNames(getRoleNamesRequest request)
        {
            lock (device)
            {
                return new getRoleNamesResponse1 { getRoleNamesResponse = new getRoleNamesResponse { NameList = s.Roles.Keys.ToArray() } };
            }
        }

        public getRoleResponse1 getRole(getRoleRequest request)
        {
            lock (device)
            {
                string[] permissions;
                if (request.getRole == null || request.getRole.RoleName == null || !s.Roles.TryGetValue(request.getRole.RoleName, out permissions))
                {
                    throw Invalid("Role does not exist");
                }
                var all = s.Roles.Values.SelectMany(p => p).Distinct();
                var setting = new roleSettingType
                {
                    Type = roleTypeEnumType.System,
                    TypeSpecified = true,
                    Privilege = new[] { new privilegeType { Permission = all.Select(p => new nameEnableType { Name = p, Enable = permissions.Contains(p) }).ToArray() } }
                };
                return new getRoleResponse1 { getRoleResponse = new getRoleResponse { RoleSetting = setting } };
            }
        }

        public getUserListResponse1 getUserList(getUserListRequest request)
        {
            lock (device)
            {
                basicUserInfoType[] list = s.Users.Values.Select(u => new basicUserInfoType { UserID = u.UserID, Name = u.Name }).ToArray();
                return new getUserListResponse1 { getUserListResponse = new getUserListResponse { UserList = list } };
            }
        }

        /// <summary>The listed users; no ID at all lists every user.</summary>
        public getUserInfoResponse1 getUserInfo(getUserInfoRequest request)
        {
            lock (device)
            {
                var list = new List<userInfoType>();
                string[] ids = request.getUserInfo == null || request.getUserInfo.Length == 0 ? s.Users.Keys.ToArray() : request.getUserInfo;
                foreach (string id in ids)
                {
                    userInfoType user;
                    if (!s.Users.TryGetValue(id, out user))
                    {
                        throw Invalid("User does not exist");
                    }
                    list.Add(user);
                }
                return new getUserInfoResponse1 { getUserInfoResponse = new getUserInfoResponse { UserInfoList = list.ToArray() } };
            }
        }

        /// <summary>Roles must exist and a PIN may belong to one user only.</summary>
        private void CheckUser(userInfoType user)
        {
            if ((user.RoleList ?? new string[0]).Any(r => !s.Roles.ContainsKey(r)))
            {
                throw Invalid("Role does not exist");
            }
            if (!string.IsNullOrEmpty(user.PIN) && s.Users.Values.Any(u => u.UserID != user.UserID && u.PIN == user.PIN))
            {
                throw Invalid("PIN exists");
            }
        }

        public createUserResponse1 createUser(createUserRequest request)
        {
            lock (device)
            {
                userInfoType user = request.createUser == null ? null : request.createUser.UserInfo;
                if (user == null || string.IsNullOrEmpty(user.Name))
                {
                    throw Invalid("No user name");
                }
                if (s.Users.Values.Any(u => u.Name == user.Name) || (user.UserID != null && s.Users.ContainsKey(user.UserID)))
                {
                    throw Invalid("User exists");
                }
                if (s.Users.Count >= s.MaxUsers)
                {
                    throw Fault("ERR_EBS_COMMON_LIMIT_REACHED", "Limit reached");
                }
                CheckUser(user);
                if (string.IsNullOrEmpty(user.UserID))
                {
                    user.UserID = Enumerable.Range(1, s.MaxUsers).First(i => !s.Users.ContainsKey(i.ToString())).ToString();
                }
                s.Users[user.UserID] = user;
                return new createUserResponse1 { createUserResponse = new createUserResponse { Result = operationResultType.NORMAL } };
            }
        }

        public deleteUserResponse1 deleteUser(deleteUserRequest request)
        {
            lock (device)
            {
                if (request.deleteUser == null || request.deleteUser.UserID == null || !s.Users.Remove(request.deleteUser.UserID))
                {
                    throw Invalid("User does not exist");
                }
                return new deleteUserResponse1 { deleteUserResponse = new deleteUserResponse { Result = operationResultType.NORMAL } };
            }
        }

        /// <summary>Replaces each listed user's record; every user must exist.</summary>
        public setUserInfoResponse1 setUserInfo(setUserInfoRequest request)
        {
            lock (device)
            {
                userInfoType[] users = request.setUserInfo == null ? null : request.setUserInfo.UserInfoList;
                foreach (userInfoType user in users ?? new userInfoType[0])
                {
                    if (user.UserID == null || !s.Users.ContainsKey(user.UserID))
                    {
                        throw Invalid("User does not exist");
                    }
                    CheckUser(user);
                }
                foreach (userInfoType user in users ?? new userInfoType[0])
                {
                    s.Users[user.UserID] = user;
                }
                return new setUserInfoResponse1 { setUserInfoResponse = new setUserInfoResponse { Result = operationResultType.NORMAL } };
            }
        }

        public getBasicDeviceInfoResponse1 getBasicDeviceInfo(getBasicDeviceInfoRequest request)
        {
            lock (device)
            {
                var info = new deviceBasicInfoType { MFPSerialNumber = device.SerialNumber, CopierModel = device.Model };
                return new getBasicDeviceInfoResponse1 { getBasicDeviceInfoResponse = new getBasicDeviceInfoResponse { BasicInfo = info } };
            }
        }

        public getComponentInfoResponse getComponentInfo(getComponentInfoRequest request)
        {
            lock (device)
            {
                string name = request.getComponentInfo == null ? null : request.getComponentInfo.Name;
                string status = name == "HDD" && s.HddInstalled ? "Installed" : "NotInstalled";
                return new getComponentInfoResponse { getComponentInfoResponse1 = new[] { new abstractComponentType { Status = status } } };
            }
        }
    }

    /// <summary>
    /// Hosts JaService at http://127.0.0.1:port/OutputManagementService/.
    /// </summary>
    public class JaHost
    {
        private readonly ServiceHost host;

        public JaHost(DeviceState state, int port)
        {
            host = new ServiceHost(new JaService(state));
            host.AddServiceEndpoint(typeof(JaContract), new BasicHttpBinding(BasicHttpSecurityMode.None),
                "http://" + PrinterStandIn.Address + ":" + port + "/OutputManagementService/");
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

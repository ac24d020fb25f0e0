using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Ralmevex.Valronia.Biz.AccessControl;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Setting;
using SxpSoap.sxp;
using Xunit;

namespace Gaia.Tests
{
    /// <summary>
    /// The device SOAP clients: 021's JAAccessControl reached through the FX plug-in API (008 IComFXManager), and 025's
    /// sXP2 client reached through 003 for printers in STANDARD Open-API mode; the device is the printer stand-in.
    /// </summary>
    public class SoapTests
    {
        private static IComFXManager FxManager(StandIns.PrinterStandIn device)
        {
            DataLayer.Start();
            SettingFactory.GetInstance().GetComponent().SetSystemSetting("JAPort", device.JaPort.ToString());
            return DataLayer.Component(() => ComApiFactory.GetInstance().GetComponent(), () => ComApiFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.ComApi.ComApiComponent")).GetFxManager();
        }

        [Fact]
        public void FxPinUserIsRegisteredReadSetListedRenamedAndDeletedOverJa()
        {
            var device = new StandIns.PrinterStandIn(TestSite.Root, 0, 0, 0, StandInPrinter.FreePort(SocketType.Stream, ProtocolType.Tcp));
            device.Start();
            try
            {
                IComFXManager fx = FxManager(device);
                const string ip = "127.0.0.1";
                string pwd = device.State.AdminPassword;
                Assert.NotEqual(0u, fx.AddFxPin(ip, 1234, 0x1, 0, pwd));
                // The device holds a PIN user named after its PIN; registering it again is the JA duplicate code, which counts as done.
                Assert.Equal(1u, fx.AddFxPin(ip, 1234, 0, 0, pwd));
                uint attr, attr2;
                Assert.NotEqual(0u, fx.GetFxPinAttribute(ip, 1234, out attr, out attr2, pwd));
                Assert.Equal(0x1u, attr);
                Assert.NotEqual(0u, fx.SetFxPin(ip, 1234, 0x400, 0, pwd));
                fx.GetFxPinAttribute(ip, 1234, out attr, out attr2, pwd);
                Assert.Equal(0x400u, attr);
                fx.AddFxPin(ip, 77, 0, 0, pwd);
                uint[] pins;
                Assert.NotEqual(0u, fx.InfoFxUserID(ip, out pins, pwd));
                Assert.Equal(new uint[] { 77, 1234 }, pins.OrderBy(p => p));

                // Renamed: the user holding PIN 77 takes the name "taro".
                Assert.NotEqual(0u, fx.SetFxUserIDUserName(ip, "taro\t77\r\n\0", pwd));
                var names = new StringBuilder(430000);
                Assert.NotEqual(0u, fx.GetFxUserIDUserName(ip, names, pwd));
                Assert.Contains("taro\t77\r\n", names.ToString());

                Assert.NotEqual(0u, fx.DeleteFxPin(ip, 1234, pwd));
                fx.InfoFxUserID(ip, out pins, pwd);
                Assert.Equal(new uint[] { 77 }, pins);
                Assert.NotEqual(0u, fx.DeleteAllFxPin(ip, pwd));
                fx.InfoFxUserID(ip, out pins, pwd);
                Assert.Empty(pins);
            }
            finally
            {
                device.Stop();
            }
        }

        [Fact]
        public void JaFailuresReachTheFxManagerAsTheirCodes()
        {
            var device = new StandIns.PrinterStandIn(TestSite.Root, 0, 0, 0, StandInPrinter.FreePort(SocketType.Stream, ProtocolType.Tcp));
            device.Start();
            try
            {
                IComFXManager fx = FxManager(device);
                const string ip = "127.0.0.1";
                Assert.Contains("JA_LOGINFAILED", Assert.Throws<GaiaException>(() => fx.AddFxPin(ip, 12, 0, 0, "wrong")).GetErrorMsg());
                fx.AddFxPin(ip, 12, 0, 0, device.State.AdminPassword);
                // Only the print, colour and copy bits exist on the device.
                Assert.Contains("JA_BADPARAMETER", Assert.Throws<GaiaException>(() => fx.SetFxPin(ip, 12, 0x4, 0, device.State.AdminPassword)).GetErrorMsg());
                Assert.Contains("JA_NOTREGIST", Assert.Throws<GaiaException>(() => fx.SetFxPin(ip, 13, 0, 0, device.State.AdminPassword)).GetErrorMsg());
                device.Stop();
                // A device that does not answer: the plug-in's connect error, which AddFxPin reports as failure.
                Assert.Equal(0u, fx.AddFxPin(ip, 14, 0, 0, device.State.AdminPassword));
            }
            finally
            {
                device.Stop();
            }
        }

        [Fact]
        public void StandardModeRolesPermissionsGroupsAndLdapMapsReachTheDeviceAndReadBack()
        {
            IPrinter printer;
            StandIns.PrinterStandIn device = StandInPrinter.Start(out printer);
            try
            {
                Assert.True(PrinterEx.login(printer));
                var allow = new PermissionType { permissionName = "print", value = PermissionValueType.permit };
                Assert.True(PrinterEx.createRole(printer, "Night", "night shift", new[] { allow }).result);
                Assert.True(PrinterEx.changePermission(printer, "Night", "print", PermissionValueType.deny).result);
                Assert.True(PrinterEx.addPermission(printer, "Night", "copy", PermissionValueType.denyFixed).result);
                RoleInfoType role = PrinterEx.getRoleInfo(printer, "Night").roleInfo;
                Assert.Equal("night shift", role.description);
                Assert.Equal(PermissionValueType.deny, role.permissions.Single(p => p.permissionName == "print").value);
                Assert.Equal(PermissionValueType.denyFixed, role.permissions.Single(p => p.permissionName == "copy").value);

                var hana = new UserIDType { userName = "hana", userType = UserType.LOCALUSER };
                Assert.True(PrinterEx.createLocalUsers(printer, new[] { new UserAttributeType { userName = "hana", password = "pw", personalInfo = new PersonalInfoType { displayName = "Hana" }, roleNameList = new string[0] } }).result);
                Assert.True(PrinterEx.addUsersToRole(printer, new[] { hana }, "Night").result);
                Assert.True(PrinterEx.createGroup(printer, "desk", "front desk", new[] { hana }).result);
                Assert.Equal("hana", PrinterEx.getGroupInfo(printer, "desk").groupInfo.userIdList.Single().userName);
                Assert.Contains("Night", PrinterEx.getUserInfoList(printer, 1, 100, new UserInfoFiltersType()).userInfoList.Single(u => u.userId.userName == "hana").roleNameList);

                Assert.True(PrinterEx.setLdapInternalAttrMap(printer, UserInternalAttrType.mail, "mail").result);
                Assert.Contains(PrinterEx.getLdapInternalAttrMap(printer).map, e => e.internalAttribute == UserInternalAttrType.mail && e.ldapAttribute == "mail");
                var mapping = new LdapRoleMappingEntryType { ldapAttrKey = "department", ldapAttrValue = "night", roleName = "Night" };
                Assert.True(PrinterEx.addLdapRoleMappingInfo(printer, mapping).result);
                Assert.Contains(PrinterEx.getLdapRoleMappingList(printer, 1, 100).ldapRoleMappingList, e => e.ldapAttrValue == "night" && e.roleName == "Night");
                Assert.True(PrinterEx.deleteLdapRoleMappingInfo(printer, mapping).result);
                Assert.True(PrinterEx.deleteRole(printer, "Night").result);
                Assert.False(PrinterEx.getRoleInfo(printer, "Night").result);
                PrinterEx.logout(printer);
            }
            finally
            {
                device.Stop();
            }
        }

        [Fact]
        public void OpenApiRefusalsCarryTheirReasonAndABadPasswordRefusesTheSession()
        {
            IPrinter printer;
            StandIns.PrinterStandIn device = StandInPrinter.Start(out printer);
            try
            {
                Assert.True(PrinterEx.login(printer));
                var user = new UserAttributeType { userName = "dup", password = "pw", personalInfo = new PersonalInfoType(), roleNameList = new string[0] };
                PrinterEx.createLocalUsers(printer, new[] { user });
                createLocalUsersResponse twice = PrinterEx.createLocalUsers(printer, new[] { user });
                Assert.False(twice.result);
                Assert.Equal("AlreadyExists", XmlUtility.GetInstance().GetOpenAPIErrorReason(twice.errorReason.Value));
                Assert.Equal("NotFound", XmlUtility.GetInstance().GetOpenAPIErrorReason(PrinterEx.deleteLocalUser(printer, "nobody").errorReason.Value));
                PrinterEx.logout(printer);
                // Without a session a call logs in first (003 opens its PJL and SOAP sessions on one counter).
                Assert.True(PrinterEx.getRoleInfoList(printer, 1, 100).result);
                PrinterEx.logout(printer);
                printer.SetBasicProperty("WebPassword", "wrong");
                Assert.False(PrinterEx.login(printer));
                Assert.Throws<InvalidOperationException>(() => PrinterEx.getRoleInfoList(printer, 1, 100));
                printer.SetBasicProperty("WebPassword", device.State.AdminPassword);
            }
            finally
            {
                device.Stop();
            }
        }
    }
}

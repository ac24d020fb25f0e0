using System;
using System.Linq;
using System.Xml;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Ralmevex.Valronia.Biz.AccessControl;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.User;
using SxpSoap.sxp;
using Xunit;

namespace Gaia.Tests
{
    /// <summary>
    /// The device SOAP clients: JAAccessControl reached through the FX plug-in API (ComApi IComFXManager), and SxpSoap's
    /// sXP2 client reached through AccessControl for printers in STANDARD Open-API mode; the device is the printer stand-in.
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
                // A nonzero return means success. PIN 1234 is registered with attribute 0x1, and
                // the attribute read below returns that value.
                Assert.NotEqual(0u, fx.AddFxPin(ip, 1234, 0x1, 0, pwd));
                // The device holds a PIN user named after its PIN; registering it again is the JA duplicate code, which counts as done.
                Assert.Equal(1u, fx.AddFxPin(ip, 1234, 0, 0, pwd));
                // attr receives the first attribute word; attr2 is filled but never checked.
                uint attr, attr2;
                Assert.NotEqual(0u, fx.GetFxPinAttribute(ip, 1234, out attr, out attr2, pwd));
                Assert.Equal(0x1u, attr);
                // Setting 0x400 replaces 0x1 rather than adding to it, so the next read returns
                // 0x400 alone.
                Assert.NotEqual(0u, fx.SetFxPin(ip, 1234, 0x400, 0, pwd));
                fx.GetFxPinAttribute(ip, 1234, out attr, out attr2, pwd);
                Assert.Equal(0x400u, attr);
                // A second PIN user gives the list, rename and delete steps two entries. The
                // list's order is not relied on, so it is sorted before the comparison.
                fx.AddFxPin(ip, 77, 0, 0, pwd);
                uint[] pins;
                Assert.NotEqual(0u, fx.InfoFxUserID(ip, out pins, pwd));
                Assert.Equal(new uint[] { 77, 1234 }, pins.OrderBy(p => p));

                // Renamed: the user holding PIN 77 takes the name "taro".
                Assert.NotEqual(0u, fx.SetFxUserIDUserName(ip, "taro\t77\r\n\0", pwd));
                // The rename input is a name, a tab, the PIN and CRLF, ended by a NUL. The read
                // fills this builder with lines in the same name-tab-PIN-CRLF form, so it is given
                // a large starting capacity.
                var names = new StringBuilder(430000);
                Assert.NotEqual(0u, fx.GetFxUserIDUserName(ip, names, pwd));
                Assert.Contains("taro\t77\r\n", names.ToString());

                // After PIN 1234 is deleted only 77 is left, and DeleteAllFxPin then empties the
                // list.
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
                // A wrong password does not come back as a zero return. It is raised as a
                // GaiaException whose message carries the JA code.
                Assert.Contains("JA_LOGINFAILED", Assert.Throws<GaiaException>(() => fx.AddFxPin(ip, 12, 0, 0, "wrong")).GetErrorMsg());
                // PIN 12 is registered so that the next call reaches the parameter check on a
                // known user. PIN 13, which is never registered, gives JA_NOTREGIST.
                fx.AddFxPin(ip, 12, 0, 0, device.State.AdminPassword);
                // Only the print, colour and copy bits exist on the device.
                Assert.Contains("JA_BADPARAMETER", Assert.Throws<GaiaException>(() => fx.SetFxPin(ip, 12, 0x4, 0, device.State.AdminPassword)).GetErrorMsg());
                Assert.Contains("JA_NOTREGIST", Assert.Throws<GaiaException>(() => fx.SetFxPin(ip, 13, 0, 0, device.State.AdminPassword)).GetErrorMsg());
                // The device is stopped so that the next call finds no listener. The finally block
                // calls Stop a second time.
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
        public void StandardModeRolesPermissionsAndLdapMapsGoThroughAccessControlToTheDeviceAndReadBack()
        {
            IPrinter printer;
            // StandInPrinter.Start returns the running device and, through the out parameter, the
            // printer record that AccessControl addresses by its ID.
            StandIns.PrinterStandIn device = StandInPrinter.Start(out printer);
            IAccessControlComponent access = DataLayer.Component(() => AccessControlFactory.GetInstance().GetComponent(), () => AccessControlFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.AccessControl.AccessControlComponent"));
            IUserComponent users = UserFactory.GetInstance().GetComponent();
            // A random six-character suffix keeps the user name apart from users made in other
            // runs.
            IUser user = users.AddUser("role-" + Guid.NewGuid().ToString("N").Substring(0, 6), Ralmevex.Valronia.Biz.Common.User.UserType.GeneralUser);
            try
            {
                // The user gets a PIN and a login account before the restriction XML names it by
                // ID and assigns it the role.
                user.Save("Pin", "1357");
                user.AddLoginAccount(new GaiaAccount { AuthIdentity = user.GetUserName(), AuthKey = "secret" });
                var doc = new XmlDocument();
                // A single printer element carries everything being written: a role with two
                // permissions, an ACL and role assignment for the user, and an LDAP setup that
                // maps the mail address and a department value to the role.
                doc.LoadXml("<printers><printer id=\"" + printer.GetPrinterID() + "\"><jobaccountmode>0</jobaccountmode><accesscontrolmode>0</accesscontrolmode><restrictions>"
                    + "<role id=\"Night\"><description>night shift</description><permission id=\"print\">Deny</permission><permission id=\"copy\">DenyFixed</permission></role>"
                    + "<user id=\"" + user.GetUserID() + "\"><acl item=\"PRINT\">ON</acl><assignedrole id=\"Night\"/></user>"
                    + "<ldapauthsetup><mailaddress>mail</mailaddress><rule><ldapkey>department</ldapkey><ldapvalue>night</ldapvalue><assignedrole id=\"Night\"/></rule></ldapauthsetup>"
                    + "</restrictions></printer></printers>");
                // SetRestriction returns an XML result, and FAILED appearing anywhere in it fails
                // the test.
                Assert.DoesNotContain("FAILED", access.SetRestriction(doc.DocumentElement).OuterXml);
                StandIns.SxpRole night = device.State.Sxp.Roles["Night"];
                Assert.Equal("night shift", night.Description);
                // A permission the role leaves out is allowed.
                Assert.Equal(new[] { PermissionValueType.deny, PermissionValueType.denyFixed, PermissionValueType.permit },
                    new[] { night.Permissions["print"], night.Permissions["copy"], night.Permissions["scan"] });
                Assert.Contains("Night", device.State.Sxp.Users[user.GetUserName()].Roles);
                Assert.Equal("mail", device.State.Sxp.LdapAttrMap[UserInternalAttrType.mail]);
                Assert.Contains(device.State.Sxp.LdapRoleMappings, m => m.ldapAttrKey == "department" && m.ldapAttrValue == "night" && m.roleName == "Night");

                // Read back from the device.
                doc.LoadXml("<printers><printer id=\"" + printer.GetPrinterID() + "\"><roles/><ldapauthsetup/></printer></printers>");
                // Syncronize with false runs before GetRestriction. The XML that comes back must
                // show the DenyFixed permission and the LDAP rule written above.
                access.Syncronize(doc.DocumentElement, false);
                string read = access.GetRestriction(doc.DocumentElement).OuterXml;
                Assert.Contains("<permission id=\"copy\">DenyFixed</permission>", read);
                Assert.Contains("<mailaddress>mail</mailaddress>", read);
                Assert.Contains("<ldapvalue>night</ldapvalue><assignedrole id=\"Night\" />", read);
            }
            finally
            {
                // The user is deleted and users are resynchronized while the device still runs.
                // The device is stopped last.
                user.Delete();
                access.SyncronizeUser();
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
                // login succeeds with the printer's stored WebPassword.
                Assert.True(PrinterEx.login(printer));
                // The same user is created twice. The second response has result false, and its
                // errorReason maps to AlreadyExists.
                var user = new UserAttributeType { userName = "dup", password = "pw", personalInfo = new PersonalInfoType(), roleNameList = new string[0] };
                PrinterEx.createLocalUsers(printer, new[] { user });
                createLocalUsersResponse twice = PrinterEx.createLocalUsers(printer, new[] { user });
                Assert.False(twice.result);
                Assert.Equal("AlreadyExists", XmlUtility.GetInstance().GetOpenAPIErrorReason(twice.errorReason.Value));
                // Deleting a user that does not exist maps to NotFound.
                Assert.Equal("NotFound", XmlUtility.GetInstance().GetOpenAPIErrorReason(PrinterEx.deleteLocalUser(printer, "nobody").errorReason.Value));
                PrinterEx.logout(printer);
                // Without a session a call logs in first (AccessControl opens its PJL and SOAP sessions on one counter).
                Assert.True(PrinterEx.getRoleInfoList(printer, 1, 100).result);
                PrinterEx.logout(printer);
                // With a wrong WebPassword, login returns false. A call that needs a session then
                // throws InvalidOperationException instead of returning a result.
                printer.SetBasicProperty("WebPassword", "wrong");
                Assert.False(PrinterEx.login(printer));
                Assert.Throws<InvalidOperationException>(() => PrinterEx.getRoleInfoList(printer, 1, 100));
                // The stored password is put back before the device stops.
                printer.SetBasicProperty("WebPassword", device.State.AdminPassword);
            }
            finally
            {
                device.Stop();
            }
        }
    }
}

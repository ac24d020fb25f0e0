/*
 * Holds string constants only. They are XML element and attribute names grouped by area, plus the
 * keys of the printer setting dictionary. Several names appear in both groups, and they stay equal
 * only while both sides keep the same text.
 */
namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// Element and attribute names of the access control XML of printers.
    /// </summary>
    public static class TagName
    {
        public static class Common
        {
            /// <summary>
            /// Common.ACL and AccessControl.ACL both hold "acl"; changing only one makes them
            /// differ.
            /// </summary>
            public const string ID = "id";
            public const string ITEM = "item";
            public const string ACL = "acl";
        }

        public static class AccessControl
        {
            public const string ACL = "acl";
        }

        public static class PrinterControl
        {
            public const string PRINTERS = "printers";
            public const string PRINTER = "printer";
            public const string USERS = "users";
            public const string USERGROUPS = "usergroups";
            public const string PINS = "pins";
            public const string LOGINS = "logins";
            public const string APPLICATIONS = "applications";
            public const string DOCUMENTS = "documents";
            public const string HOSTS = "hosts";
            public const string NAMEPINS = "namepins";
            public const string NAME_PASSWORDS = "namepasswords";
            /// <summary>
            /// JOBACCOUNT_MODE, PANEL_ACCESSCONTROL, PANEL_AUTHMETHOD, TRANSMIT_CARDTABLE,
            /// CARD_SECONDAUTH_ABLE, INFO_VELROTRO_SYSTEM and JVMVERSION share their text with
            /// SettingKey constants. ACCESS_CONTROL_MODE has no SettingKey twin.
            /// </summary>
            public const string JOBACCOUNT_MODE = "jobaccountmode";
            public const string ACCESS_CONTROL_MODE = "accesscontrolmode";
            public const string PANEL_ACCESSCONTROL = "panelaccesscontrol";
            public const string PANEL_AUTHMETHOD = "panelauthmethod";
            public const string TRANSMIT_CARDTABLE = "transmitcardtable";
            public const string CARD_SECONDAUTH_ABLE = "cardsecondauthable";
            public const string INFO_VELROTRO_SYSTEM = "infovelrotrosystem";
            public const string JVMVERSION = "jvmversion";
            public const string LOCALUSERS = "localusers";
            public const string LOCALGROUPS = "localgroups";
            public const string ROLES = "roles";
            public const string LDAPAUTHSETUP = "ldapauthsetup";
            public const string SUPPORTEDPERMISSIONS = "supportedpermissions";
            public const string RESTRICTIONS = "restrictions";
            public const string DEVICE_PASSWORD = "devicepassword";
        }
    }

    /// <summary>
    /// Keys of the printer setting dictionary (normal setting "PrinterSetting").
    /// </summary>
    public static class SettingKey
    {
        /// <summary>
        /// This is the one key in mixed case with no PrinterControl counterpart. Each of the other
        /// keys is lower case and equals an XML name above.
        /// </summary>
        public const string PRINTER_SETTING_KAKIN_VERSION = "KakinVersion";
        public const string PRINTER_SETTING_JOB_ACCOUNT_MODE = "jobaccountmode";
        public const string PRINTER_SETTING_PANEL_ACCESS_CONTROL = "panelaccesscontrol";
        public const string PRINTER_SETTING_PANEL_AUTH_METHOD = "panelauthmethod";
        public const string PRINTER_SETTING_TRANSMIT_CARD_TABLE = "transmitcardtable";
        public const string PRINTER_SETTING_CARD_SECOND_AUTH_ABLE = "cardsecondauthable";
        public const string PRINTER_SETTING_JVM_VERSION = "jvmversion";
        public const string PRINTER_SETTING_INFO_VELROTRO_SYSTEM = "infovelrotrosystem";
    }
}

/*
 * Plain data model with no behaviour, holding a printer's access-control settings mostly as
 * strings, plus a few bool flags, string-to-string dictionaries, lists of the user, role, guest,
 * app, document and host access models, and one LDAP setup model. Nothing here validates or
 * defaults any value. Every reference-typed property starts null until a caller assigns it, so
 * consumers must handle null strings, lists and dictionaries.
 */
using System.Collections.Generic;

namespace Ralmevex.Valronia.Biz.Models
{
    public class PrinterAccessControlModel
    {
        public string ObjectID { get; set; }

        public string ObjectType { get; set; }

        public string PrintControl { get; set; }

        public string PrintPolicy { get; set; }

        public string PanelAccessControl { get; set; }

        public string PanelAuthMethod { get; set; }

        public string AccessControlMode { get; set; }

        public string JobaccountMode { get; set; }

        public string ServerID { get; set; }

        public string Transmitcardtable { get; set; }

        public string Cardsecondauthable { get; set; }

        /// <summary>
        /// A dictionary rejects a duplicate key on Add, so each name appears at most once here.
        /// </summary>
        public Dictionary<string, string> NamePins { get; set; }

        public List<UserAccessControlModel> UserAccessControlModels { get; set; }

        public List<RoleAccessControlModel> RoleAccessControlModels { get; set; }

        public string Guestenable { get; set; }

        public Dictionary<string, string> SupportedpermissionList { get; set; }

        public LdapauthsetupModel LdapauthsetupModel { get; set; }

        public string EmailPrint { get; set; }

        public string GoogleCloudPrint { get; set; }

        public List<GuestPermissionModel> GuestPermissionModel { get; set; }

        public List<AppAccessControlModel> AppAccessControlModels { get; set; }

        public List<DocAccessControlModel> DocAccessControlModels { get; set; }

        public List<HostAccessControlModel> HostAccessControlModels { get; set; }

        public string UserAccessControlTable { get; set; }

        public string AppAccessControlTable { get; set; }

        public string DocAccessControlTable { get; set; }

        public string Logfullmode { get; set; }

        public string HostAccessControlTable { get; set; }

        public bool UserAlert { get; set; }

        public string DevicePassword { get; set; }

        public string SelectCostName { get; set; }

        public bool UserConfirmMsgFlag { get; set; }

        public string VelrotroUser { get; set; }

        public string ClearAccess { get; set; }

        public string LogFullModeFlag { get; set; }

        public bool HavePrinterAccess { get; set; }

        public bool JobAccountOffFlag { get; set; }

        /// <summary>
        /// This flag is separate from whether the object itself is null; this class never sets it,
        /// so it stays false unless a caller assigns it.
        /// </summary>
        public bool isModelNull { get; set; }

        public bool IsPasswordExtendFromGroup { get; set; }

        public string ConnetFlagKey { get; set; }
    }
}

using System.Collections.Generic;
using System.Web;

namespace Ralmevex.Valronia.Gui.Models
{
    /// <summary>
    /// This carries one device's or group's access-control state between the controller and the
    /// page. ObjectType tells which of the two ObjectID refers to. The user and role lists are kept
    /// both as typed lists and as string grids. The grids UserInfoListArray and RoleInfoListArray
    /// are filled by EditPrinterInfoModel.ParseModelToArray from the typed lists. They stay null
    /// until that method runs with non-null lists, and each cell holds either escaped text or null.
    /// The several *Table strings and the grids are parallel views meant for rendering. Changing a
    /// typed list after the grids are built does not update them, so rebuild before output whenever
    /// the lists change. Most switches, such as Logfullmode, PrintControl, Guestenable and
    /// ClearAccess, are carried as strings holding whatever value the device reports. They are not
    /// interpreted in this class.
    /// </summary>
    public class PrinterAccessControlModel
    {
        /// <summary>
        /// 对象ID
        /// </summary>
        public string ObjectID { get; set; }
        /// <summary>
        /// 对象元素判断I：印判断，F：组判断
        /// </summary>
        public string ObjectType { get; set; }

        /// <summary>
        /// ジョブアカウント機能の状態（オン/オフ）
        /// </summary>
        public string Logfullmode { get; set; }

        /// <summary>
        /// 印制限制御函数
        /// </summary>
        public string PrintControl { get; set; }

        /// <summary>
        /// 印制限控制
        /// </summary>
        public string PrintPolicy { get; set; }

        /// <summary>
        /// 操作面板利用控制
        /// </summary>
        public string PanelAccessControl { get; set; }

        /// <summary>
        /// 认证元
        /// </summary>
        public string PanelAuthMethod { get; set; }

        /// <summary>
        /// 制御方式
        /// </summary>
        public string AccessControlMode { get; set; }

        /// <summary>
        /// 彩色机使用判断
        /// </summary>
        public string JobaccountMode { get; set; }

        /// <summary>
        /// 主机ID
        /// </summary>
        public string ServerID { get; set; }

        /// <summary>
        /// IC卡打印控制
        /// </summary>
        public string Transmitcardtable { get; set; }

        /// <summary>
        /// 双重认证
        /// </summary>
        public string Cardsecondauthable { get; set; }

        /// <summary>
        /// 用户列表
        /// </summary>
        public Dictionary<string, string> NamePins { get; set; }

        /// <summary>
        ///  用户一览
        /// </summary>
        public List<UserAccessControlModel> UserAccessControlModels { get; set; }

        /// <summary>
        /// 角色一览
        /// </summary>
        public List<RoleAccessControlModel> RoleAccessControlModels { get; set; }

        /// <summary>
        /// 访客权限
        /// </summary>
        public string Guestenable { get; set; }

        /// <summary>
        /// 平台支持Permission
        /// </summary>
        public Dictionary<string, string> SupportedpermissionList { get; set; }

        /// <summary>
        /// Ldap认证设定
        /// </summary>
        public LdapauthsetupModel LdapauthsetupModel { get; set; }

        /// <summary>
        /// These values are passed to and from the page as plain strings, with no conversion.
        /// </summary>
        public string EmailPrint { get; set; }
        public string GoogleCloudPrint { get; set; }

        /// <summary>
        /// 访客权限
        /// </summary>
        public List<GuestPermissionModel> GuestPermissionModel { get; set; }

        /// <summary>
        /// 保存用户一览string
        /// </summary>
        public string[,] UserInfoListArray { get; set; }

        /// <summary>
        /// 保存角色一览string
        /// </summary>
        public string[,] RoleInfoListArray { get; set; }

        /// <summary>
        /// 权限Model
        /// </summary>
        public UserToRoleControlModel UserToRoleControlMode { get; set; }

        /// <summary>
        /// 应用一览
        /// </summary>
        public List<AppAccessControlModel> AppAccessControlModels { get; set; }

        /// <summary>
        /// 文件一览
        /// </summary>
        public List<DocAccessControlModel> DocAccessControlModels { get; set; }

        /// <summary>
        /// 主机一览
        /// </summary>
        public List<HostAccessControlModel> HostAccessControlModels { get; set; }

        //用户一览
        public string UserAccessControlTable { get; set; }

        //应用一览
        public string AppAccessControlTable { get; set; }

        //文件一览
        public string DocAccessControlTable { get; set; }

        //主机一览
        public string HostAccessControlTable { get; set; }

        //访客权限
        public string GuestPermissionTable { get; set; }

        /// <summary>
        /// use_Alert提示开关
        /// </summary>
        public bool UserAlert { get; set; }

        /// <summary>
        /// DevicePassword_Set设备密码
        /// </summary>
        public string DevicePassword { get; set; }

        //设定选择
        public string SelectCostName { get; set; }

        //用户确认标志
        public bool UserConfirmMsgFlag { get; set; }

        /// <summary>
        /// 计数专用启用
        /// </summary>
        public string VelrotroUser { get; set; }

        /// <summary>
        /// ログフルモード
        /// </summary>
        public string LogFullModeFlag { get; set; }

        /// <summary>
        /// clearaccess的值
        /// </summary>
        public string ClearAccess { get; set; }

        /// <summary>
        /// 判断设备权限
        /// </summary>
        public bool HavePrinterAccess { get; set; }

        /// <summary>
        /// 计费帐户
        /// </summary>
        public bool JobAccountOffFlag { get; set; }

        /// <summary>
        /// 外来model是否为Null
        /// </summary>
        public bool isModelNull { get; set; }

        /// <summary>
        /// 密码强化
        /// </summary>
        public bool IsPasswordExtendFromGroup { get; set; }

        /// <summary>
        /// 连接标志
        /// </summary>
        public string ConnetFlagKey { get; set; }
    }
}

/*
 * Holds the enums shared by the user contracts: login type, user base-info property keys, group
 * type, change-event type and user type.
 */
using System.Runtime.Serialization;
namespace Ralmevex.Valronia.Biz.Common.User
{
    /// <summary>
    /// Only GaiaAccount is marked EnumMember; GaiaUserLogin is an alias with the same value.
    /// </summary>
    [DataContract]
    public enum LoginType
    {
        [EnumMember]
        GaiaAccount,
        GaiaUserLogin = GaiaAccount
    }
    public enum UserBaseInfo
    {
        UserName,
        UserType,
        UserKind,
        Disable,
        gaiaAuthority,
        emailflag,
        teleNumber,
        email,
        name,
        firstname,
        lastname,
        description,
        cn,
        displayname,
        samaccountname,
        LimitOverEnable,
        StatusResetEnable,
        isAddWithGroup,
        scriptpath
    }

    public enum GroupType
    {
        /// <summary>
        /// Explicit values 0 and 1 fix the numbers; AD and Windows equal ADGroup, and CommonGroup
        /// equals LocalGroup.
        /// </summary>
        LocalGroup = 0,
        ADGroup = 1,
        AD = ADGroup,
        Windows = ADGroup,
        CommonGroup = LocalGroup

    }


    public enum UserChangeEventType
    {
        /// <summary>
        /// 用户表变化
        /// </summary>
        UserTable = 0,
        /// <summary>
        /// 用户卡信息表变化
        /// </summary>
        ICCard = 1,
        /// <summary>
        /// AddUser and UserAdd are distinct values, 2 and 3, so a handler registered under one is
        /// not found under the other.
        /// </summary>
        AddUser = 2,
        UserAdd = 3,
    }

    public enum UserType
    {
        SuperAdmin,
        AdminUser,
        GeneralUser,
        GuestUser,
        None,
        DeviceManager,
        Auditor,
        SysEvatic,
        SLAM,
        IT,
        FactoryOperator,
        ServiceOperator,
        UnregisteredUser,
        /// <summary>
        /// The aliases below reuse the AdminUser, GeneralUser and GuestUser values; for example,
        /// Admin equals AdminUser, which is 1.
        /// </summary>
        Administrator = AdminUser,
        ADMIN = AdminUser,
        Admin = AdminUser,
        GroupAdmin = AdminUser,
        Normal = GeneralUser,
        GENERAL = GeneralUser,
        Guest = GuestUser,
        GUEST = GuestUser
    }

   
   
}

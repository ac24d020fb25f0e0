/*
 * Gives the GUI user and user-group management through MEF exports and forwards each call to a
 * single remote user service client. Covered areas are login and logout, user and group create,
 * edit and delete, membership, synchronization, directory lookups and IC card attributes. Every
 * method except DestroySession appends the current ASP.NET session ID, so the remote side sees the
 * caller's session. The client comes from Init, which the base constructor runs, and the HostPre
 * getter rebuilds it on demand when it is missing or faulted.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ServiceModel.Description;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Gui.Services.Interface;
using Ralmevex.Valronia.Pre.Common;
using Ralmevex.Valronia.Pre.Common.Service;
using Web = System.Web;

namespace Ralmevex.Valronia.Pre.Service
{
    /// <summary>
    /// The same class satisfies every listed contract, so all of them reach the one remote
    /// endpoint, which is resolved from the class name UserService.
    /// </summary>
    [Export(typeof(IUserLogin))]
    [Export(typeof(IGetUser))]
    [Export(typeof(IUserLogout))]
    [Export(typeof(IAddUser))]
    [Export(typeof(IDeleteUser))]
    [Export(typeof(IAddUserLoginAcount))]
    [Export(typeof(IEditUser))]
    [Export(typeof(IAddUserGroup))]
    [Export(typeof(IDeleteUserGroup))]
    [Export(typeof(IEditUserGroup))]
    [Export(typeof(IGetUserGroup))]
    [Export(typeof(IAddUserToGroup))]
    [Export(typeof(IAddSubUserGroupToUserGroup))]
    [Export(typeof(ISynchronizeUser))]
    [Export(typeof(IGetUserList))]
    public class UserService : PreService,
                               IUserLogin,IGetUser,IUserLogout,IAddUser,IDeleteUser,IAddUserLoginAcount,IEditUser,
                               IAddUserGroup,IDeleteUserGroup,IEditUserGroup,IGetUserGroup,IAddUserToGroup,IAddSubUserGroupToUserGroup,ISynchronizeUser,IGetUserList 
    {
        #region PRIVATE FIELD

        /// <summary>
        /// Backing field, read only through HostPre so that a faulted channel is replaced before
        /// use.
        /// </summary>
        private UserServiceActionClient hostPre; 
        private UserServiceActionClient HostPre
        {
            get
            {
                // Rebuilds through Init on null or Faulted; a call that faults the channel still
                // throws to its caller, and only the next call gets a fresh client.
                if (this.hostPre == null || this.hostPre.State == System.ServiceModel.CommunicationState.Faulted)
                {
                    this.Init();
                }
                return this.hostPre;
            }
            set { this.hostPre = value; }
        }

        #endregion

        #region PREPARE

        protected override void Init()
        {
            // The endpoint is the configured ServerURL plus /GaiaService/UserService, because Name
            // comes from this class's type name.
            this.HostPre = new UserServiceActionClient(GetBinding(), GetEndpointAddress());
            Ralmevex.Valronia.Biz.Common.Service.KnownTypesOperationBehavior.Apply(this.HostPre.Endpoint, 65536000);
            DataContractSerializerOperationBehavior d1;
            // Raises MaxItemsInObjectGraph on every operation that has a data contract serializer
            // behavior, so replies with up to 65536000 objects can deserialize; operations without
            // that behavior keep their default limit.
            foreach (OperationDescription op in this.HostPre.Endpoint.Contract.Operations)
            {
                d1 = op.Behaviors.Find<DataContractSerializerOperationBehavior>() as DataContractSerializerOperationBehavior;
                if (d1 != null)
                {
                    d1.MaxItemsInObjectGraph = 65536000;
                }
            }
        }

        public override void Dispose()
        {
            // Uses the HostPre getter, so a faulted client is replaced before it is closed; this
            // class has no finalizer, so the channel is closed here only when Dispose is called.
            this.HostPre.Close();
        }

        #endregion

        #region IUserLogin 成员

        public IUser Login(string userName, string password)
        {
            // The as cast yields null instead of throwing when the returned object does not
            // implement IUser, so callers must check for null.
            return HostPre.Login(userName, password, Web.HttpContext.Current.ApplicationInstance.Session.SessionID) as IUser;
        }

        #endregion

        #region IGetUser 成员

        public List<IUser> GetAllUser()
        {
            return HostPre.GetAllUser(Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public List<IUser> GetFilterAllUser()
        {
            return HostPre.GetFilterAllUser(Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }
        public IUser GetUser(int userId)
        {
            return HostPre.GetUser(userId, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public IUser GetUserByUserName(string userName)
        {
            return HostPre.GetUserByUserName(userName, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public IUser GetUserByLoginTypeAuthIdentify(LoginType loginType,string authIdentify)
        {
            // The interface name differs from the remote operation: this maps to
            // GetUserByLoginAccount with the login type and identifier unchanged.
            return HostPre.GetUserByLoginAccount(loginType, authIdentify, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        #endregion

        #region IUserLogout 成员

        public void LogOut(int userId)
        {
            HostPre.Logout(userId, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public void DestroySession(string sessionId)
        {
            // Takes the session ID as an argument instead of the current one, so it can end any
            // session and does not need HttpContext.
            HostPre.DestroySession(sessionId);
        }

        #endregion

        #region IAddUser 成员

        public IUser AddUser(string displayName,UserType userType,Dictionary<string,string> propertys,string authIdentity,string authKey,string key,string value,string DisplayName,string LanguageCode,string ICCardInfo)
        {
            // displayName and DisplayName are separate parameters forwarded in this order;
            // swapping them changes which value the remote side receives for each.
            return HostPre.AddUser(displayName,userType,propertys,authIdentity,authKey,key,value,DisplayName, LanguageCode,ICCardInfo,Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        #endregion

        #region IDeleteUser 成员

        public void DeleteUser(int userId)
        {
            HostPre.DeleteUser(userId, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        #endregion

        #region IAddUserLoginAcount 成员

        public void AddLoginAccount(int userId, string name, string password)
        {
            HostPre.AddLoginAccount(userId, name, password, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        #endregion

        #region IEditUser 成员

        public IUser EditUser(string userId, string userName, string userType, Dictionary<string, string> propertys, string authIdentity, string authKey, string key, string value, string DisName, string LanCode, string CardInfo)
        {
            // Every identifier here, including userId and userType, is a string, whereas AddUser
            // and DeleteUser take typed values.
            return HostPre.EditUser(userId, userName, userType, propertys, authIdentity, authKey, key, value, DisName, LanCode, CardInfo, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        #endregion

        #region IAddUserGroup 成员

        public IUserGroup AddUserGroup(string displayName,Dictionary<string,string> propertys,string parentGroupId)
        {
            // parentGroupId is a string here, while group IDs elsewhere are ints; it is passed
            // through without conversion.
            return HostPre.AddUserGroup(displayName,propertys,parentGroupId, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        #endregion

        #region IDeleteUserGroup 成员

        public void DeleteUserGroup(int group)
        {
            HostPre.DeleteUserGroup(group,Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        #endregion

        #region IEditUserGroup 成员

        public IUserGroup EditUserGroup(int groupId,string groupName,Dictionary<string,string> propertys,string parentGroupId)
        {
            return HostPre.EditUserGroup(groupId,groupName, propertys,parentGroupId, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        #endregion

        #region IGetUserGroup 成员

        public List<IUserGroup> GetAllUserGroup()
        {
            return HostPre.GetAllUserGroup(Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public List<IUserGroup> GetFilterAllUserGroup()
        {
            return HostPre.GetFilterAllUserGroup(Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public IUserGroup GetUserGroup(int groupId)
        {
            return HostPre.GetUserGroup(groupId, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }
        
        public IUserGroup GetUserGroupByName(string groupName)
        {
            return HostPre.GetUserGroupByName(groupName, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        #endregion

        #region IAddUserToGroup 成员

        public IUserGroup AddUserToUserGroup(int group,List<int> users)
        {
            // Returns the updated group from the remote call; AddUserToGroup below calls the same
            // remote operation but discards that result.
            return HostPre.AddUserToUserGroup(group,users, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        #endregion

        #region IAddSubUserGroupToUserGroup 成员

        public IUserGroup AddSubUserGroupToUserGroup(int parentGroup, int parentChild)
        {
            // Forwards the two IDs in this order to the remote AddSubGroupToUserGroup operation.
            return HostPre.AddSubGroupToUserGroup(parentGroup, parentChild, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        #endregion

        #region ISynchronizeUser 成员

        public Dictionary<string, string> SynchronizeUser()
        {
            return HostPre.SynchronizeUser(Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        #endregion

        #region IGetUserList 成员

        /// <summary>
        /// 取得数据根据用户ID
        /// </summary>
        /// <param name="formater"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public string GetUserList(string formater, int userId)
        {
            // formater is passed through untouched, and the returned string is not parsed here.
            return HostPre.GetUserList(formater, userId, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        #endregion

        #region IUserService 成员

        public List<IUserGroup> GetUserGroupByUser(int userId)
        {
            return HostPre.GetUserGroupByUser(userId, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public Dictionary<int, string> GetUserGroupNameByUser(List<int> userId)
        {
            // This method and GetUserGroupNameByUserList take the same argument type but call
            // distinct remote operations, so they cannot be swapped for each other.
            return HostPre.GetUserGroupNameByUser(userId, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public Dictionary<int, string> GetUserGroupNameByUserList(List<int> userId)
        {
            return HostPre.GetUserGroupNameByUserList(userId, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }
        #endregion

        #region IUserGroupService 成员

        public void DeleteUserFromAllGroup(int userId)
        {
            this.HostPre.DeleteUserFromAllGroup(userId, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public void AddUserToGroup(int id, List<int> users)
        {
            // Same remote call as AddUserToUserGroup; the returned group is dropped because this
            // method returns void.
            this.HostPre.AddUserToUserGroup(id, users, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public List<IUser> GetUserByGroup(int groupId)
        {
            return this.HostPre.GetUserByGroup(groupId, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        #endregion

        #region IUserService 成员


        public IUserGroup DeleteUserGroupAllMember(int groupId, string userId)
        {
            // userId is passed as a string even though the group is identified by an int.
            return this.HostPre.DeleteUserGroupAllMember(groupId, userId, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        #endregion




        #region IUserService 成员

        public List<IUser> GetADGroupMemberFromADDomain(string adGroupName)
        {
            // Only the group name and session are sent; the directory query itself is made by the
            // remote call.
            return this.HostPre.GetADGroupMemberFromADDomain(adGroupName, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        #endregion

        #region IUserService 成员


        public bool AddIcCardUserAttribute(List<string> attributeNames, List<string> oldattributeNames)
        {
            // Both lists are forwarded as given, and the boolean result from the remote side is
            // returned unchanged.
            return this.HostPre.AddIcCardUserAttribute(attributeNames, oldattributeNames, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        #endregion

        #region IUserService 成员


        public string APICardLanAttributeSyn(string attributeLan, string attributecard)
        {
            // Forwards both attribute strings in order and returns the remote string result
            // unchanged.
            return this.HostPre.APICardLanAttributeSyn(attributeLan, attributecard, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }


        #endregion
    }
}

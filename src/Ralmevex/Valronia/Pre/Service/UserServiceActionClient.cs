namespace Ralmevex.Valronia.Pre.Service {
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.ServiceModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class UserServiceActionClient : System.ServiceModel.ClientBase<UserServiceAction>, UserServiceAction {
        
        public UserServiceActionClient() {
        }
        
        public UserServiceActionClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public UserServiceActionClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public UserServiceActionClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public UserServiceActionClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public Ralmevex.Valronia.Biz.Common.User.IUser AddUser(string displayName, Ralmevex.Valronia.Biz.Common.User.UserType userType, System.Collections.Generic.Dictionary<string, string> propertys, string authIdentity, string authKey, string key, string value, string DisplayName, string LanguageCode, string ICCardInfo, string sessionID) {
            return base.Channel.AddUser(displayName, userType, propertys, authIdentity, authKey, key, value, DisplayName, LanguageCode, ICCardInfo, sessionID);
        }
        
        public Ralmevex.Valronia.Biz.Common.User.IUser EditUser(string userId, string userName, string userType, System.Collections.Generic.Dictionary<string, string> propertys, string authIdentity, string authKey, string key, string value, string DisName, string LanCode, string CardInfo, string sessionID) {
            return base.Channel.EditUser(userId, userName, userType, propertys, authIdentity, authKey, key, value, DisName, LanCode, CardInfo, sessionID);
        }
        
        public void DeleteUser(int userID, string sessionID) {
            base.Channel.DeleteUser(userID, sessionID);
        }
        
        public Ralmevex.Valronia.Biz.Common.User.IUserGroup AddUserGroup(string displayName, System.Collections.Generic.Dictionary<string, string> propertys, string parentGroupId, string sessionID) {
            return base.Channel.AddUserGroup(displayName, propertys, parentGroupId, sessionID);
        }
        
        public Ralmevex.Valronia.Biz.Common.User.IUserGroup AddUserToUserGroup(int groupId, System.Collections.Generic.List<int> userIds, string sessionID) {
            return base.Channel.AddUserToUserGroup(groupId, userIds, sessionID);
        }
        
        public Ralmevex.Valronia.Biz.Common.User.IUserGroup AddSubGroupToUserGroup(int parentGroupId, int childGroupId, string sessionID) {
            return base.Channel.AddSubGroupToUserGroup(parentGroupId, childGroupId, sessionID);
        }
        
        public Ralmevex.Valronia.Biz.Common.User.IUserGroup EditUserGroup(int groupId, string groupName, System.Collections.Generic.Dictionary<string, string> propertys, string parentGroupId, string sessionID) {
            return base.Channel.EditUserGroup(groupId, groupName, propertys, parentGroupId, sessionID);
        }
        
        public void DeleteUserGroup(int groupId, string sessionID) {
            base.Channel.DeleteUserGroup(groupId, sessionID);
        }
        
        public Ralmevex.Valronia.Biz.Common.User.IUser GetUser(int userId, string sessionID) {
            return base.Channel.GetUser(userId, sessionID);
        }
        
        public System.Collections.Generic.List<Ralmevex.Valronia.Biz.Common.User.IUser> GetAllUser(string sessionID) {
            return base.Channel.GetAllUser(sessionID);
        }
        
        public System.Collections.Generic.List<Ralmevex.Valronia.Biz.Common.User.IUser> GetFilterAllUser(string sessionID) {
            return base.Channel.GetFilterAllUser(sessionID);
        }
        
        public System.Collections.Generic.List<Ralmevex.Valronia.Biz.Common.User.IUserGroup> GetAllUserGroup(string sessionID) {
            return base.Channel.GetAllUserGroup(sessionID);
        }
        
        public System.Collections.Generic.List<Ralmevex.Valronia.Biz.Common.User.IUserGroup> GetFilterAllUserGroup(string sessionID) {
            return base.Channel.GetFilterAllUserGroup(sessionID);
        }
        
        public Ralmevex.Valronia.Biz.Common.User.IUserGroup GetUserGroup(int groupId, string sessionID) {
            return base.Channel.GetUserGroup(groupId, sessionID);
        }
        
        public Ralmevex.Valronia.Biz.Common.User.IUserGroup GetUserGroupByName(string groupName, string sessionID) {
            return base.Channel.GetUserGroupByName(groupName, sessionID);
        }
        
        public System.Collections.Generic.Dictionary<int, string> GetUserGroupNameByUserList(System.Collections.Generic.List<int> userId, string sessionID) {
            return base.Channel.GetUserGroupNameByUserList(userId, sessionID);
        }
        
        public object Login(string userName, string password, string sessionID) {
            return base.Channel.Login(userName, password, sessionID);
        }
        
        public void Logout(int userId, string sessionId) {
            base.Channel.Logout(userId, sessionId);
        }
        
        public void DestroySession(string sessionId) {
            base.Channel.DestroySession(sessionId);
        }
        
        public void AddLoginAccount(int userId, string name, string password, string sessionID) {
            base.Channel.AddLoginAccount(userId, name, password, sessionID);
        }
        
        public Ralmevex.Valronia.Biz.Common.User.IUser GetUserByUserName(string name, string sessionID) {
            return base.Channel.GetUserByUserName(name, sessionID);
        }
        
        public Ralmevex.Valronia.Biz.Common.User.IUser GetUserByLoginAccount(Ralmevex.Valronia.Biz.Common.User.LoginType loginType, string authIdentify, string sessionID) {
            return base.Channel.GetUserByLoginAccount(loginType, authIdentify, sessionID);
        }
        
        public System.Collections.Generic.Dictionary<string, string> SynchronizeUser(string sessionID) {
            return base.Channel.SynchronizeUser(sessionID);
        }
        
        public string GetUserList(string formater, int userId, string sessionID) {
            return base.Channel.GetUserList(formater, userId, sessionID);
        }
        
        public System.Collections.Generic.List<Ralmevex.Valronia.Biz.Common.User.IUserGroup> GetUserGroupByUser(int userId, string sessionID) {
            return base.Channel.GetUserGroupByUser(userId, sessionID);
        }
        
        public System.Collections.Generic.Dictionary<int, string> GetUserGroupNameByUser(System.Collections.Generic.List<int> userId, string sessionID) {
            return base.Channel.GetUserGroupNameByUser(userId, sessionID);
        }
        
        public void DeleteUserFromAllGroup(int userId, string sessionID) {
            base.Channel.DeleteUserFromAllGroup(userId, sessionID);
        }
        
        public System.Collections.Generic.List<Ralmevex.Valronia.Biz.Common.User.IUser> GetUserByGroup(int groupId, string sessionID) {
            return base.Channel.GetUserByGroup(groupId, sessionID);
        }
        
        public Ralmevex.Valronia.Biz.Common.User.IUserGroup DeleteUserGroupAllMember(int groupId, string userId, string sessionID) {
            return base.Channel.DeleteUserGroupAllMember(groupId, userId, sessionID);
        }
        
        public System.Collections.Generic.List<Ralmevex.Valronia.Biz.Common.User.IUser> GetADGroupMemberFromADDomain(string adGroupName, string sessionID) {
            return base.Channel.GetADGroupMemberFromADDomain(adGroupName, sessionID);
        }
        
        public bool AddIcCardUserAttribute(System.Collections.Generic.List<string> attributeNames, System.Collections.Generic.List<string> oldattributeNames, string sessionID) {
            return base.Channel.AddIcCardUserAttribute(attributeNames, oldattributeNames, sessionID);
        }
        
        public string APICardLanAttributeSyn(string attributeLan, string attributecard, string sessionID) {
            return base.Channel.APICardLanAttributeSyn(attributeLan, attributecard, sessionID);
        }
    }
}

namespace Ralmevex.Valronia.Pre.Service {
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.ServiceModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class SystemSettingServiceActionClient : System.ServiceModel.ClientBase<SystemSettingServiceAction>, SystemSettingServiceAction {
        
        public SystemSettingServiceActionClient() {
        }
        
        public SystemSettingServiceActionClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SystemSettingServiceActionClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SystemSettingServiceActionClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SystemSettingServiceActionClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public object GetUserSetting(int userId, string key, string sessionId) {
            return base.Channel.GetUserSetting(userId, key, sessionId);
        }
        
        public System.Collections.Generic.Dictionary<int, string> GetAllUserSetting(System.Collections.Generic.List<int> userId, string key, string sessionId) {
            return base.Channel.GetAllUserSetting(userId, key, sessionId);
        }
        
        public void SetUserSetting(int userId, string key, string value, string sessionId) {
            base.Channel.SetUserSetting(userId, key, value, sessionId);
        }
        
        public void SetUserSettingNoSync(int userId, string key, string value, string sessionId)
        {
            base.Channel.SetUserSettingNoSync(userId, key, value, sessionId);
        }
        
        public object GetUserGroupSetting(int userGroupId, string key, string sessionId) {
            return base.Channel.GetUserGroupSetting(userGroupId, key, sessionId);
        }
        
        public void SetUserGroupSetting(int userGroupId, string key, string value, string sessionId) {
            base.Channel.SetUserGroupSetting(userGroupId, key, value, sessionId);
        }
        
        public object GetSystemSetting(string key) {
            return base.Channel.GetSystemSetting(key);
        }
        
        public void SetSystemSetting(string key, string value) {
            base.Channel.SetSystemSetting(key, value);
        }
        
        public bool ExistsPinId(string pinId) {
            return base.Channel.ExistsPinId(pinId);
        }
        
        public bool IsCommunicateBiz() {
            return base.Channel.IsCommunicateBiz();
        }
    }
}

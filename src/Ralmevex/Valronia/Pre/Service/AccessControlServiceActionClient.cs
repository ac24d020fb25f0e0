using System.CodeDom.Compiler;
using System.ServiceModel;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Pre.Service
{
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class AccessControlServiceActionClient : System.ServiceModel.ClientBase<AccessControlServiceAction>, AccessControlServiceAction {
        
        public AccessControlServiceActionClient() {
        }
        
        public AccessControlServiceActionClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public AccessControlServiceActionClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AccessControlServiceActionClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AccessControlServiceActionClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public PrinterAccessControlResult SetPrinterAccess(PrinterAccessControlModel model, string sessionID) {
            return base.Channel.SetPrinterAccess(model, sessionID);
        }
        
        public bool ComparePrinterAccess(PrinterAccessControlModel model, string sessionID) {
            return base.Channel.ComparePrinterAccess(model, sessionID);
        }
        
        public bool ComparePrinterServerID(string printerID, string serverID, string sessionID) {
            return base.Channel.ComparePrinterServerID(printerID, serverID, sessionID);
        }
        
        public bool SetPrinterPassWord(string printerID, string passWord, string sessionID) {
            return base.Channel.SetPrinterPassWord(printerID, passWord, sessionID);
        }
        
        public PrinterAccessControlResult SetPrinterGroupAccess(PrinterAccessControlModel model, string sessionID) {
            return base.Channel.SetPrinterGroupAccess(model, sessionID);
        }
        
        public bool GetPrinterJobLogOff(string type, int printerID) {
            return base.Channel.GetPrinterJobLogOff(type, printerID);
        }
        
        public PrinterAccessControlModel GetPrinterAccess(int printerID, bool syncronize, string sessionID) {
            return base.Channel.GetPrinterAccess(printerID, syncronize, sessionID);
        }
        
        public PrinterAccessControlModel GetPrinterGroupAccess(int groupID, string sessionID) {
            return base.Channel.GetPrinterGroupAccess(groupID, sessionID);
        }
        
        public PrinterAccessControlModel GetDefaultPrinterGroupAccess(string mode, string sessionID) {
            return base.Channel.GetDefaultPrinterGroupAccess(mode, sessionID);
        }
        
        public string GetUserGroupPriority(string sessionID) {
            return base.Channel.GetUserGroupPriority(sessionID);
        }
        
        public void SetUserGroupPriority(string groupOrder, string sessionID) {
            base.Channel.SetUserGroupPriority(groupOrder, sessionID);
        }
        
        public void SetUserAccessControl(int userId, System.Collections.Generic.Dictionary<string, string> propertys, string sessionID) {
            base.Channel.SetUserAccessControl(userId, propertys, sessionID);
        }
        
        public System.Collections.Generic.Dictionary<string, string> GetUserAccessControl(int userId, string sessionID) {
            return base.Channel.GetUserAccessControl(userId, sessionID);
        }
        
        public System.Collections.Generic.Dictionary<string, string> GetUserGroupAccessControl(int userGroupId, string sessionID) {
            return base.Channel.GetUserGroupAccessControl(userGroupId, sessionID);
        }
        
        public System.Collections.Generic.Dictionary<string, int> GetLogReasonableInterval(int pid, string sessionID) {
            return base.Channel.GetLogReasonableInterval(pid, sessionID);
        }
        
        public System.Collections.Generic.Dictionary<string, int> GetRestrictionReasonableInterval(string actionType, int pid, string sessionID) {
            return base.Channel.GetRestrictionReasonableInterval(actionType, pid, sessionID);
        }
        
        public bool RefreshRestrictionNow(int pid, string sessionID) {
            return base.Channel.RefreshRestrictionNow(pid, sessionID);
        }
        
        public void SetUserGroupAccessControl(int userGroupId, System.Collections.Generic.Dictionary<string, string> propertys, string sessionID) {
            base.Channel.SetUserGroupAccessControl(userGroupId, propertys, sessionID);
        }
        
        public System.Collections.Generic.List<string> GetKaKinProperty(string property, string sessionID) {
            return base.Channel.GetKaKinProperty(property, sessionID);
        }
        
        public System.Collections.Generic.List<string> GetComputerName(string adPath, string loginName, string adPassword, string sessionID) {
            return base.Channel.GetComputerName(adPath, loginName, adPassword, sessionID);
        }
        
        public System.Collections.Generic.List<string> GetComputerUserName(string computerName, string sessionID) {
            return base.Channel.GetComputerUserName(computerName, sessionID);
        }
        
        public bool NotifyPrinterTime(string printerId, string sessionId) {
            return base.Channel.NotifyPrinterTime(printerId, sessionId);
        }
        
        public string GetUserCost(string userid, string sessionId) {
            return base.Channel.GetUserCost(userid, sessionId);
        }
        
        public string GetDebugAcessControlMessage(System.Collections.Generic.Dictionary<string, string> message, string sessionId) {
            return base.Channel.GetDebugAcessControlMessage(message, sessionId);
        }
    }
}

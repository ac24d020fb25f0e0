namespace Ralmevex.Valronia.Pre.Service {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceReference1.AccessControlServiceAction")]
    public interface AccessControlServiceAction {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AccessControlServiceAction/SetPrinterAccess", ReplyAction="http://tempuri.org/AccessControlServiceAction/SetPrinterAccessResponse")]
        Ralmevex.Valronia.Biz.Models.PrinterAccessControlResult SetPrinterAccess(Ralmevex.Valronia.Biz.Models.PrinterAccessControlModel model, string sessionID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AccessControlServiceAction/ComparePrinterAccess", ReplyAction="http://tempuri.org/AccessControlServiceAction/ComparePrinterAccessResponse")]
        bool ComparePrinterAccess(Ralmevex.Valronia.Biz.Models.PrinterAccessControlModel model, string sessionID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AccessControlServiceAction/ComparePrinterServerID", ReplyAction="http://tempuri.org/AccessControlServiceAction/ComparePrinterServerIDResponse")]
        bool ComparePrinterServerID(string printerID, string serverID, string sessionID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AccessControlServiceAction/SetPrinterPassWord", ReplyAction="http://tempuri.org/AccessControlServiceAction/SetPrinterPassWordResponse")]
        bool SetPrinterPassWord(string printerID, string passWord, string sessionID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AccessControlServiceAction/SetPrinterGroupAccess", ReplyAction="http://tempuri.org/AccessControlServiceAction/SetPrinterGroupAccessResponse")]
        Ralmevex.Valronia.Biz.Models.PrinterAccessControlResult SetPrinterGroupAccess(Ralmevex.Valronia.Biz.Models.PrinterAccessControlModel model, string sessionID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AccessControlServiceAction/GetPrinterJobLogOff", ReplyAction="http://tempuri.org/AccessControlServiceAction/GetPrinterJobLogOffResponse")]
        bool GetPrinterJobLogOff(string type, int printerID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AccessControlServiceAction/GetPrinterAccess", ReplyAction="http://tempuri.org/AccessControlServiceAction/GetPrinterAccessResponse")]
        Ralmevex.Valronia.Biz.Models.PrinterAccessControlModel GetPrinterAccess(int printerID, bool syncronize, string sessionID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AccessControlServiceAction/GetPrinterGroupAccess", ReplyAction="http://tempuri.org/AccessControlServiceAction/GetPrinterGroupAccessResponse")]
        Ralmevex.Valronia.Biz.Models.PrinterAccessControlModel GetPrinterGroupAccess(int groupID, string sessionID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AccessControlServiceAction/GetDefaultPrinterGroupAccess", ReplyAction="http://tempuri.org/AccessControlServiceAction/GetDefaultPrinterGroupAccessResponse")]
        Ralmevex.Valronia.Biz.Models.PrinterAccessControlModel GetDefaultPrinterGroupAccess(string mode, string sessionID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AccessControlServiceAction/GetUserGroupPriority", ReplyAction="http://tempuri.org/AccessControlServiceAction/GetUserGroupPriorityResponse")]
        string GetUserGroupPriority(string sessionID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AccessControlServiceAction/SetUserGroupPriority", ReplyAction="http://tempuri.org/AccessControlServiceAction/SetUserGroupPriorityResponse")]
        void SetUserGroupPriority(string groupOrder, string sessionID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AccessControlServiceAction/SetUserAccessControl", ReplyAction="http://tempuri.org/AccessControlServiceAction/SetUserAccessControlResponse")]
        void SetUserAccessControl(int userId, System.Collections.Generic.Dictionary<string, string> propertys, string sessionID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AccessControlServiceAction/GetUserAccessControl", ReplyAction="http://tempuri.org/AccessControlServiceAction/GetUserAccessControlResponse")]
        System.Collections.Generic.Dictionary<string, string> GetUserAccessControl(int userId, string sessionID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AccessControlServiceAction/GetLogReasonableInterval", ReplyAction="http://tempuri.org/AccessControlServiceAction/GetLogReasonableIntervalResponse")]
        System.Collections.Generic.Dictionary<string, int> GetLogReasonableInterval(int pid, string sessionID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AccessControlServiceAction/RefreshRestrictionNow", ReplyAction="http://tempuri.org/AccessControlServiceAction/RefreshRestrictionNowResponse")]
        bool RefreshRestrictionNow(int pid, string sessionID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AccessControlServiceAction/GetRestrictionReasonableInterval", ReplyAction="http://tempuri.org/AccessControlServiceAction/GetRestrictionReasonableIntervalResponse")]
        System.Collections.Generic.Dictionary<string, int> GetRestrictionReasonableInterval(string actionType, int pid, string sessionID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AccessControlServiceAction/GetUserGroupAccessControl", ReplyAction="http://tempuri.org/AccessControlServiceAction/GetUserGroupAccessControlResponse")]
        System.Collections.Generic.Dictionary<string, string> GetUserGroupAccessControl(int userGroupId, string sessionID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AccessControlServiceAction/SetUserGroupAccessControl", ReplyAction="http://tempuri.org/AccessControlServiceAction/SetUserGroupAccessControlResponse")]
        void SetUserGroupAccessControl(int userGroupId, System.Collections.Generic.Dictionary<string, string> propertys, string sessionID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AccessControlServiceAction/GetKaKinProperty", ReplyAction="http://tempuri.org/AccessControlServiceAction/GetKaKinPropertyResponse")]
        System.Collections.Generic.List<string> GetKaKinProperty(string property, string sessiongID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AccessControlServiceAction/GetComputerName", ReplyAction="http://tempuri.org/AccessControlServiceAction/GetComputerNameResponse")]
        System.Collections.Generic.List<string> GetComputerName(string adPath, string loginName, string adPassword, string sessionID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AccessControlServiceAction/GetComputerUserName", ReplyAction="http://tempuri.org/AccessControlServiceAction/GetComputerUserNameResponse")]
        System.Collections.Generic.List<string> GetComputerUserName(string computerName, string sessionID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AccessControlServiceAction/NotifyPrinterTime", ReplyAction="http://tempuri.org/AccessControlServiceAction/NotifyPrinterTimeResponse")]
        bool NotifyPrinterTime(string printerId, string sessionID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AccessControlServiceAction/GetUserCost", ReplyAction="http://tempuri.org/AccessControlServiceAction/GetUserCostResponse")]
        string GetUserCost(string userid, string sessionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AccessControlServiceAction/GetDebugAcessControlMessage", ReplyAction="http://tempuri.org/AccessControlServiceAction/GetDebugAcessControlMessageResponse")]
        string GetDebugAcessControlMessage(System.Collections.Generic.Dictionary<string, string> message, string sessionId);
    }
}

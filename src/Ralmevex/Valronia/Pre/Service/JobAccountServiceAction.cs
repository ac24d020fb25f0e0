namespace Ralmevex.Valronia.Pre.Service {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="JobAccountServiceAction")]
    public interface JobAccountServiceAction {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/JobAccountServiceAction/AddFormula", ReplyAction="http://tempuri.org/JobAccountServiceAction/AddFormulaResponse")]
        void AddFormula(Ralmevex.Valronia.Biz.Models.FormulaModel model, string sessiongID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/JobAccountServiceAction/UpdateFormula", ReplyAction="http://tempuri.org/JobAccountServiceAction/UpdateFormulaResponse")]
        void UpdateFormula(Ralmevex.Valronia.Biz.Models.FormulaModel model, string sessiongID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/JobAccountServiceAction/DeleteFormula", ReplyAction="http://tempuri.org/JobAccountServiceAction/DeleteFormulaResponse")]
        void DeleteFormula(string costname, string sessiongID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/JobAccountServiceAction/GetFormula", ReplyAction="http://tempuri.org/JobAccountServiceAction/GetFormulaResponse")]
        Ralmevex.Valronia.Biz.Models.FormulaModel GetFormula(string costname, string sessiongID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/JobAccountServiceAction/GetAllPrinterFormula", ReplyAction="http://tempuri.org/JobAccountServiceAction/GetAllPrinterFormulaResponse")]
        Ralmevex.Valronia.Biz.Models.FormulaModel[] GetAllPrinterFormula(string sessiongID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/JobAccountServiceAction/GetPrinterFormula", ReplyAction="http://tempuri.org/JobAccountServiceAction/GetPrinterFormulaResponse")]
        Ralmevex.Valronia.Biz.Models.FormulaModel GetPrinterFormula(int printerid, string sessiongID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/JobAccountServiceAction/CreateFormula", ReplyAction="http://tempuri.org/JobAccountServiceAction/CreateFormulaResponse")]
        Ralmevex.Valronia.Biz.Models.FormulaModel CreateFormula(string costname, int printerID, System.Xml.XmlElement spec, string sessiongID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/JobAccountServiceAction/GetUserUsage", ReplyAction="http://tempuri.org/JobAccountServiceAction/GetUserUsageResponse")]
        System.Collections.Generic.Dictionary<string, string> GetUserUsage(int userId, string sessiongID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/JobAccountServiceAction/ResetUserCurrentUsage", ReplyAction="http://tempuri.org/JobAccountServiceAction/ResetUserCurrentUsageResponse")]
        System.Collections.Generic.Dictionary<string, string> ResetUserCurrentUsage(string userId, bool mailFlag, string languageType, string sessiongID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/JobAccountServiceAction/GetUserGroupUsage", ReplyAction="http://tempuri.org/JobAccountServiceAction/GetUserGroupUsageResponse")]
        System.Collections.Generic.Dictionary<string, string> GetUserGroupUsage(int userGroupId, string sessiongId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/JobAccountServiceAction/ResetUserGroupCurrentUsage", ReplyAction="http://tempuri.org/JobAccountServiceAction/ResetUserGroupCurrentUsageResponse")]
        System.Collections.Generic.Dictionary<string, string> ResetUserGroupCurrentUsage(string userGroupId, bool mailFlag, string languageType, string sessiongId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/JobAccountServiceAction/IsDefaultCostName", ReplyAction="http://tempuri.org/JobAccountServiceAction/IsDefaultCostNameResponse")]
        bool IsDefaultCostName(string costname, string sessiongId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/JobAccountServiceAction/SetPrinterFormula", ReplyAction="http://tempuri.org/JobAccountServiceAction/SetPrinterFormulaResponse")]
        void SetPrinterFormula(int printerID, string costname, string sessiongId);
    }
}

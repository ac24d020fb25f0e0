using System.Collections.Generic;
using System.ServiceModel;
using System.Xml;

namespace Ralmevex.Valronia.Pre.Service
{
    using Biz.Models;

    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough]
    public class JobAccountServiceActionClient : ClientBase<JobAccountServiceAction>, JobAccountServiceAction
    {
        public JobAccountServiceActionClient()
        {
        }

        public JobAccountServiceActionClient(string endpointConfigurationName)
            : base(endpointConfigurationName)
        {
        }

        public JobAccountServiceActionClient(string endpointConfigurationName, string remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public JobAccountServiceActionClient(string endpointConfigurationName, EndpointAddress remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public JobAccountServiceActionClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        #region IJobAccountServiceAction Members

        public void AddFormula(Ralmevex.Valronia.Biz.Models.FormulaModel model, string sessiongID)
        {
            Channel.AddFormula(model, sessiongID);
        }

        public void UpdateFormula(Ralmevex.Valronia.Biz.Models.FormulaModel model, string sessiongID)
        {
            Channel.UpdateFormula(model, sessiongID);
        }

        public void DeleteFormula(string costname, string sessiongID)
        {
            Channel.DeleteFormula(costname, sessiongID);
        }

        public Ralmevex.Valronia.Biz.Models.FormulaModel GetFormula(string costname, string sessiongID)
        {
            return Channel.GetFormula(costname, sessiongID);
        }

        public Ralmevex.Valronia.Biz.Models.FormulaModel[] GetAllPrinterFormula(string sessiongID)
        {
            return Channel.GetAllPrinterFormula(sessiongID);
        }

        public Ralmevex.Valronia.Biz.Models.FormulaModel GetPrinterFormula(int printerid, string sessiongID)
        {
            return Channel.GetPrinterFormula(printerid, sessiongID);
        }



        #endregion

        #region IJobAccountServiceAction Members


        public FormulaModel CreateFormula(string costname, int printerID, XmlElement spec, string sessiongID)
        {
            return Channel.CreateFormula(costname, printerID, spec, sessiongID);
        }



        #endregion

        #region IJobAccountServiceAction Members


        public Dictionary<string, string> GetUserUsage(int userId, string sessiongID)
        {
            return Channel.GetUserUsage(userId, sessiongID);
        }


        public Dictionary<string, string> ResetUserCurrentUsage(string userId,bool mailFlag,string languageType, string sessiongID)
        {
            return Channel.ResetUserCurrentUsage(userId, mailFlag, languageType, sessiongID);
        }

        #endregion

        #region IJobAccountServiceAction Members

        public Dictionary<string, string> GetUserGroupUsage(int userGroupId, string sessiongId)
        {
            return Channel.GetUserGroupUsage(userGroupId, sessiongId);
        }

        #endregion

        #region IJobAccountServiceAction Members

        public Dictionary<string, string> ResetUserGroupCurrentUsage(string userGroupId, bool mailFlag, string languageType, string sessiongId)
        {
            return Channel.ResetUserGroupCurrentUsage(userGroupId, mailFlag, languageType, sessiongId);
        }

        #endregion

        #region IJobAccountServiceAction Members


        public bool IsDefaultCostName(string costname, string sessionId)
        {
            return Channel.IsDefaultCostName(costname, sessionId);
        }

        #endregion

        #region IJobAccountServiceAction Members

        public void SetPrinterFormula(int printerID, string costname, string sessionId)
        {
            Channel.SetPrinterFormula(printerID, costname, sessionId);
        }

        #endregion
    }
}

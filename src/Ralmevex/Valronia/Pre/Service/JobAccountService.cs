using System;
using System.Collections.Generic;
using System.Linq;
using Ralmevex.Valronia.Gui.Services.Interface;
using Ralmevex.Valronia.Gui.Models;
using System.ComponentModel.Composition;
using System.Xml;
using Ralmevex.Valronia.Pre.Common;
using Ralmevex.Valronia.Pre.Common.Service;
using System.Web;

namespace Ralmevex.Valronia.Pre.Service
{
    /// <summary>
    /// Job accounting and usage service
    /// </summary>
    [Export(typeof(IJobAccountService))]
    [Export(typeof(IUsageService))]
    public class JobAccountService : PreService, IJobAccountService, IUsageService
    {
        #region Host
        /// <summary>
        /// The proxy is built lazily and rebuilt after a fault, so every call goes through HostPre
        /// and never reads this field directly.
        /// </summary>
        private JobAccountServiceActionClient hostPre;

        private JobAccountServiceActionClient HostPre
        {
            get
            {
                // A faulted WCF channel cannot be reused; replacing it here lets the next call
                // succeed after a failed one without restarting the service.
                if (hostPre == null || hostPre.State == System.ServiceModel.CommunicationState.Faulted)
                {
                    Init();
                }

                return hostPre;
            }

            set
            {
                hostPre = value;
            }
        }

        protected override void Init()
        {
            // Init assigns through the setter, so the getter's null or faulted check sees the new
            // client straight away.
            HostPre = new JobAccountServiceActionClient(GetBinding(), GetEndpointAddress());
            Ralmevex.Valronia.Biz.Common.Service.KnownTypesOperationBehavior.Apply(this.HostPre.Endpoint, 65536000);
        }

        /// <summary>
        /// IDisposable.Dispose
        /// </summary>
        public override void Dispose()
        {
            // Dispose reads HostPre, so a null or faulted client is first rebuilt and then closed.
            HostPre.Close();
        }
        #endregion

        /// <summary>
        /// Add a new Formula.Support multiple formula.
        /// If user create a new formula with mutiple printer servers,then use this service to do it.
        /// </summary>
        /// <param name="model">FormulaModel in gui project</param>
        public void AddFormula(FormulaModel model)
        {
            // Every back-end call passes the ASP.NET session ID, so these methods need a live
            // HttpContext with session state and fail outside a web request.
            HostPre.AddFormula(model.ToBizModel(), HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// Update exist formula's data.
        /// </summary>
        /// <param name="model">FormulaModel in gui project</param>
        public void UpdateFormula(FormulaModel model)
        {
            HostPre.UpdateFormula(model.ToBizModel(), HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// Delete Formula by costname.
        /// </summary>
        /// <param name="costname">costname of the Formula to delete</param>
        public void DeleteFormula(string costname)
        {
            HostPre.DeleteFormula(costname, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// Get a Formula by costname.
        /// Invoker could get null
        /// </summary>
        /// <param name="costname">costname of the Formula which hope to retrieve</param>
        /// <returns>Formula</returns>
        public FormulaModel GetFormula(string costname)
        {
            // The back end may return null for an unknown cost name; the result is handed straight
            // to ToGuiModel, so callers see whatever that conversion makes of null.
            var x = HostPre.GetFormula(costname, HttpContext.Current.ApplicationInstance.Session.SessionID);

            return x.ToGuiModel();
        }

        /// <summary>
        /// Get All Printers' Formula.
        /// </summary>
        /// <returns>List<Formula></returns>
        public List<FormulaModel> GetAllPrinterFormula()
        {
            // A null list from the back end becomes an empty list, so callers can always enumerate
            // the result.
            var fs = HostPre.GetAllPrinterFormula(HttpContext.Current.ApplicationInstance.Session.SessionID);
            var result = new List<FormulaModel>();
            if (fs == null)
            {
                return result;
            }

            // Each back-end formula is converted one by one, and the input order is kept.
            result.AddRange(fs.Select(m => m.ToGuiModel()));

            return result;
        }

        /// <summary>
        /// Get printerFormula
        /// Invoker could get null
        /// </summary>
        /// <param name="printerid">printerid</param>
        /// <returns>Formula of the printer</returns>
        public FormulaModel GetPrinterFormula(int printerid)
        {
            // Same as GetFormula: a printer with no formula may yield null, and it goes straight
            // to ToGuiModel.
            var x = HostPre.GetPrinterFormula(printerid, HttpContext.Current.ApplicationInstance.Session.SessionID);

            return x.ToGuiModel();
        }

        /// <summary>
        /// Create a new Formula instance.
        /// </summary>
        /// <param name="costname">costname</param>
        /// <param name="printerID">printerID</param>
        /// <param name="spec">spec</param>
        /// <returns>new Formula</returns>
        public FormulaModel CreateFormula(string costname, int printerID, XmlElement spec)
        {
            // The spec XML element is passed to the back end without being read here.
            var f = HostPre.CreateFormula(costname, printerID, spec, HttpContext.Current.ApplicationInstance.Session.SessionID);

            return f.ToGuiModel();
        }

        /// <summary>
        /// Get User Current Usage
        /// </summary>
        /// <param name="userId">userId</param>
        /// <returns>The Count for Six Properties</returns>
        public System.Collections.Generic.Dictionary<string, string> GetUserUsage(int userId)
        {
            // The dictionary comes back exactly as the back end sent it, keyed by counter name
            // with values as strings.
            return HostPre.GetUserUsage(userId, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }
        /// <summary>
        /// Reset User Current Usage
        /// </summary>
        /// <param name="userId">user Id</param>
        /// <returns>The Count for Six Properties</returns>
        public System.Collections.Generic.Dictionary<string, string> ResetUserCurrentUsage(string userId, bool mailFlag, string languageType)
        {
            // Here the user ID is a string, while GetUserUsage takes an int; callers must format
            // it the way the back end expects.
            return HostPre.ResetUserCurrentUsage(userId, mailFlag, languageType, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// Get User Group Current Usage
        /// </summary>
        /// <param name="userGroupId">userGroupId</param>
        /// <returns>The Count for Six Properties</returns>
        public System.Collections.Generic.Dictionary<string, string> GetUserGroupUsage(int userGroupId)
        {
            return HostPre.GetUserGroupUsage(userGroupId, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }
        /// <summary>
        /// Reset User Group Current Usage
        /// </summary>
        /// <param name="userGroupId">user Group Id</param>
        /// <returns>The Count for Six Properties</returns>
        public System.Collections.Generic.Dictionary<string, string> ResetUserGroupCurrentUsage(string userGroupId, bool mailFlag, string languageType)
        {
            // The group ID is a string here but an int in GetUserGroupUsage.
            return HostPre.ResetUserGroupCurrentUsage(userGroupId, mailFlag, languageType, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public bool IsDefaultCostName(string costname)
        {
            // Asks the back end whether the cost name is the default formula; this layer holds no
            // such rule itself.
            return HostPre.IsDefaultCostName(costname, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public void SetPrinterFormula(int printerID, string costname)
        {
            // Links a printer to an existing formula by cost name; nothing is checked here before
            // the call.
            HostPre.SetPrinterFormula(printerID, costname, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }
    }
}

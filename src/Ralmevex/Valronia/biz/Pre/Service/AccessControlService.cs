/*
 * Gives the GUI printer and user access-control operations by forwarding them to the remote
 * access-control service. Printer access models go through extension conversions: ToBizModel turns
 * GUI models into business models before sending, and ToGuiModel or ToGuiResult turns replies
 * back. The other calls forward raw values and dictionaries. The client is built lazily and
 * rebuilt when faulted, and every call except GetPrinterJobLogOff adds the current ASP.NET session
 * ID.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ServiceModel.Description;
using Ralmevex.Valronia.Gui.Models;
using Ralmevex.Valronia.Gui.Services.Interface;
using Ralmevex.Valronia.Pre.Common;
using Ralmevex.Valronia.Pre.Common.Service;
using Ralmevex.Valronia.Pre.Service;
using Web=System.Web;

namespace Ralmevex.Valronia.biz.Pre.Service
{
    /// <summary>
    /// The endpoint path ends with AccessControlService, taken from the class name, so renaming the
    /// class changes both the remote address and the configuration entry that is read.
    /// </summary>
    [Export(typeof(IAccessControlService))]
    public class AccessControlService : PreService,IAccessControlService
    {
        #region PRIVATE FIELD

        /// <summary>
        /// Accessed through HostPre, so each call gets a live client.
        /// </summary>
        private AccessControlServiceActionClient hostPre; 
        private AccessControlServiceActionClient HostPre
        {
            get
            {
                // Null means Init has not yet assigned a client; Faulted follows a failed call,
                // and the next access builds a fresh client.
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
            this.HostPre = new AccessControlServiceActionClient(GetBinding(), GetEndpointAddress());
            // The known-types behavior gets the same 65536000 object limit that the loop below
            // sets on each serializer behavior.
            Ralmevex.Valronia.Biz.Common.Service.KnownTypesOperationBehavior.Apply(this.HostPre.Endpoint, 65536000);
            DataContractSerializerOperationBehavior d1;
            foreach(OperationDescription op in this.HostPre.Endpoint.Contract.Operations)
            {
                // Operations that lack a DataContractSerializerOperationBehavior are skipped and
                // keep their default item limit.
                d1 = op.Behaviors.Find<DataContractSerializerOperationBehavior>() as DataContractSerializerOperationBehavior;
                if (d1!=null)
                {
                    d1.MaxItemsInObjectGraph = 65536000;
                }
            }
        }

        public override void Dispose()
        {
            // Closing through the getter rebuilds a faulted client first; no finalizer aborts the
            // channel if Dispose is never called.
            this.HostPre.Close();
        }

        #endregion

        #region IAccessControlService 成员

        public PrinterAccessControlResult SetPrinterAccess(PrinterAccessControlModel model)
        {
            // Conversion runs before the remote call, so if it throws, nothing is sent.
            global::Ralmevex.Valronia.Biz.Models.PrinterAccessControlModel bmodel = model.ToBizModel();
            global::Ralmevex.Valronia.Biz.Models.PrinterAccessControlResult result=this.HostPre.SetPrinterAccess(bmodel,Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
            // The business result is converted into the GUI result type, so the caller never sees
            // business models.
            return result.ToGuiResult();
        }

        public bool ComparePrinterAccess(PrinterAccessControlModel model)
        {
            global::Ralmevex.Valronia.Biz.Models.PrinterAccessControlModel bmodel = model.ToBizModel();
             // The converted model is compared remotely, and the boolean comes back unchanged.
             return this.HostPre.ComparePrinterAccess(bmodel, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public bool ComparePrinterServerID(string printerID,string serverID)
        {
            return this.HostPre.ComparePrinterServerID(printerID, serverID, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }
        public bool SetPrinterPassWord(string printerID, string passWord)
        {
            // The password string is forwarded as given, with no local checks.
            return this.HostPre.SetPrinterPassWord(printerID, passWord, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public PrinterAccessControlResult SetPrinterGroupAccess(PrinterAccessControlModel model)
        {
            global::Ralmevex.Valronia.Biz.Models.PrinterAccessControlModel bmodel = model.ToBizModel();
            var result = this.HostPre.SetPrinterGroupAccess(bmodel, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
            return result.ToGuiResult();
        }

        public bool GetPrinterJobLogOff(string type, int printerID)
        {
            // The only call here without a session ID, so it does not read HttpContext and also
            // works outside a request.
            return HostPre.GetPrinterJobLogOff(type,printerID);
        }

        public PrinterAccessControlModel GetPrinterAccess(int printerID, bool syncronize)
        {
            // syncronize is forwarded as is, and the returned business model is converted with
            // ToGuiModel.
            var model = this.HostPre.GetPrinterAccess(printerID, syncronize, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
            return model.ToGuiModel();
        }

        public Gui.Models.PrinterAccessControlModel GetPrinterGroupAccess(int groupID)
        {
            var model = this.HostPre.GetPrinterGroupAccess(groupID, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
            return model.ToGuiModel();
        }

        public PrinterAccessControlModel GetDefaultPrinterGroupAccess(string mode)
        {
            // mode is passed through unchecked.
            var model = this.HostPre.GetDefaultPrinterGroupAccess(mode, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
            return model.ToGuiModel();
        }

        public string GetUserGroupPriority()
        {
            // GetUserGroupPriority returns a single string and SetUserGroupPriority takes one;
            // neither method parses it here.
            return this.HostPre.GetUserGroupPriority(Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public void SetUserGroupPriority(string groupOrder)
        {
            this.HostPre.SetUserGroupPriority(groupOrder, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public void SetUserAccessControl(int userId, Dictionary<string, string> propertys)
        {
            // The property dictionary is sent as one batch, and nothing here merges it with the
            // current values.
            this.HostPre.SetUserAccessControl(userId, propertys, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public Dictionary<string,string> GetUserAccessControl(int userId)
        {
            return this.HostPre.GetUserAccessControl(userId, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public Dictionary<string, string> GetUserGroupAccessControl(int userGroupId)
        {
            return this.HostPre.GetUserGroupAccessControl(userGroupId, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public Dictionary<string,int> GetLogReasonableInterval(int pid)
        {
            // Returns the remote map of string keys to integers unchanged.
            return this.HostPre.GetLogReasonableInterval(pid, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public Dictionary<string, int> GetRestrictionReasonableInterval(string actionType,int pid)
        {
            return this.HostPre.GetRestrictionReasonableInterval(actionType,pid, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public bool RefreshRestrictionNow(int pid)
        {
            // The boolean is the remote side's answer; no refresh happens locally.
            return this.HostPre.RefreshRestrictionNow(pid, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public void SetUserGroupAccessControl(int userGroupId, Dictionary<string, string> propertys)
        {
            this.HostPre.SetUserGroupAccessControl(userGroupId, propertys, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public List<string> GetKaKinProperty(string property)
        {
            return this.HostPre.GetKaKinProperty(property, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public List<string> GetComputerName(string adPath,string loginName,string adPassword)
        {
            // The directory path and credentials are forwarded as given to the remote call, which
            // performs the lookup.
            return this.HostPre.GetComputerName(adPath,loginName,adPassword, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        #endregion

        #region IAccessControlService 成员


        public bool NotifyPrinterTime(string printerId)
        {
            // printerId is a string here, while some other printer calls in this class take an int
            // ID.
            return this.HostPre.NotifyPrinterTime(printerId, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }


        #endregion

        #region IAccessControlService 成员


        public string GetUserCost(string userid)
        {
            // The cost comes back as a string and is not parsed here.
            return this.HostPre.GetUserCost(userid, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        #endregion


        #region IAccessControlService 成员


        public List<string> GetComputerUserName(string computerName)
        {
            return this.HostPre.GetComputerUserName(computerName, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        #endregion


        #region IAccessControlService 成员


        public string GetDebugAcessControlMessage(Dictionary<string, string> message)
        {
            // The message dictionary is forwarded whole, and the returned string comes from the
            // remote side.
            return this.HostPre.GetDebugAcessControlMessage(message, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        #endregion
    }
}

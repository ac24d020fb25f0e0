/*
 * Acts as the presentation-side proxy for system option operations. These cover database, mail,
 * HTTP and communication settings, config import and export, billing amounts, AD user
 * registration, web server settings and the hidden-setting flag. Each public method converts any
 * GUI model argument to its Biz form through the matching Ex helper and forwards the call over a
 * System.ServiceModel client. Where a Biz model comes back, it converts the result to GUI form.
 * All but four calls also send the current ASP.NET session ID. The client is created lazily
 * through HostPre and rebuilt whenever it is missing or faulted.
 */
namespace Ralmevex.Valronia.Pre.Service
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.ServiceModel;
    using System.Web;
    using Ralmevex.Valronia.Biz.Common.Inform;
    using Ralmevex.Valronia.Gui.Services.Interface;
    using Ralmevex.Valronia.Pre.Common;
    using Ralmevex.Valronia.Pre.Common.Service;

    /// <summary>
    /// Registers the class with MEF under IOptionServer, so any part importing that interface
    /// receives this class.
    /// </summary>
    [Export(typeof(IOptionServer))]
    public class OptionService : PreService, IOptionServer, IDisposable
    {
        /// <summary>
        /// Backing field for the client. Read it only through HostPre, which replaces a null or
        /// faulted instance before handing it out.
        /// </summary>
        private OptionServiceActionClient hostPre;

        private OptionServiceActionClient HostPre
        {
            get
            {
                // A channel in the Faulted state cannot carry further calls, so a new client is
                // built instead of reusing it. A client that is merely Closed does not match this
                // check and is returned as is.
                if (this.hostPre == null || this.hostPre.State == CommunicationState.Faulted)
                {
                    // Init assigns through the setter, so once it returns the hostPre field holds
                    // the fresh client.
                    this.Init();
                }

                return this.hostPre;
            }

            set
            {
                this.hostPre = value;
            }
        }

        public void RestartScheduler()
        {
             // HttpContext.Current is null outside an ASP.NET request, and session state must be
             // available for SessionID to be read. Without either, this line throws before the
             // remote call is made, and the same holds for every method here that passes
             // SessionID.
             this.HostPre.RestartScheduler(HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// Called from the HostPre getter whenever a fresh client is needed.
        /// </summary>
        protected override void Init()
        {
            this.HostPre = new OptionServiceActionClient(this.GetBinding(), this.GetEndpointAddress());
            // Reading HostPre here returns the new client without re-entering Init. hostPre was
            // just set, and a newly built client is not yet Faulted.
            Ralmevex.Valronia.Biz.Common.Service.KnownTypesOperationBehavior.Apply(this.HostPre.Endpoint, 65536000);
        }

        /// <summary>
        /// Closing goes through the getter. A client that was never created, or that has faulted,
        /// is therefore first built anew and then closed.
        /// </summary>
        public override void Dispose()
        {
            this.HostPre.Close();
        }

        public void DeleteLog(Ralmevex.Valronia.Gui.Models.DeleteLogModel model)
        {
            this.HostPre.DeleteLog(DeleteLogModelEx.ToBizDeleteLogModel(model), HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// Despite its name, this returns a plain string rather than a Task, so the caller waits
        /// for the client call to return. The same applies to every method here whose name ends in
        /// Async or AsyncS.
        /// </summary>
        public string DeleteLogAsync(Ralmevex.Valronia.Gui.Models.DeleteLogModel model)
        {
            return this.HostPre.DeleteLogAsync(DeleteLogModelEx.ToBizDeleteLogModel(model), HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// databaseType and configInfo are forwarded without any check here, so an empty dictionary
        /// reaches the service as is.
        /// </summary>
        public bool ConfigDatabase(string databaseType, Dictionary<string, string> configInfo)
        {
            return this.HostPre.ConfigDatabase(databaseType, configInfo, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public string TestDatabaseConnection(string databaseType, Dictionary<string, string> configInfo)
        {
            return this.HostPre.TestDatabaseConnection(databaseType, configInfo, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public void SaveCommunicationSetting(Gui.Models.CommunicateSettingModel model)
        {
            this.HostPre.SaveCommunicationSetting(CommunicateSettingModelEx.ToBizCommunicateSettingModel(model), HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public void SavaMailServerConfig(Ralmevex.Valronia.Gui.Models.MailServerModel model)
        {
            this.HostPre.SavaMailServerConfig(MailServerModelEx.ToBizMailServerModel(model), HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// Unlike the other getters, this returns the client's MailServer type directly, with no
        /// GUI conversion.
        /// </summary>
        public MailServer GetMailServer()
        {
            return this.HostPre.GetMailServer(HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// The int result of the test send is passed straight through; no status mapping happens in
        /// this class.
        /// </summary>
        public int TestSmtpSendMail(Ralmevex.Valronia.Gui.Models.MailServerModel model)
        {
            return this.HostPre.TestSmtpSendMail(MailServerModelEx.ToBizMailServerModel(model), HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public void TestPopReceiveMail(Ralmevex.Valronia.Gui.Models.MailServerModel model)
        {
            this.HostPre.TestPopReceiveMail(MailServerModelEx.ToBizMailServerModel(model), HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public byte[] ExportConfigSettings()
        {
            return this.HostPre.ExportConfigSettings(HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public byte[] ExportConfigSettingsAsync(string connetFlag)
        {
            return this.HostPre.ExportConfigSettingsAsync(connetFlag, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public string ExportConfigSettingsAsyncS(string connetFlag)
        {
            return this.HostPre.ExportConfigSettingsAsyncS(connetFlag, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public byte[] ExportComponentSettings(List<string> exportComponents)
        {
            return this.HostPre.ExportComponentSettings(exportComponents, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public bool ImportConfigSettings(byte[] bytes)
        {
            return this.HostPre.ImportConfigSettings(bytes, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public Dictionary<string, string> ImportConfigSettingsAsync(byte[] bytes, string actionType)
        {
            return this.HostPre.ImportConfigSettingsAsync(bytes, actionType, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public Dictionary<string, string> ImportConfigSettingsPathAsync(string path, string actionType)
        {
            return this.HostPre.ImportConfigSettingsPathAsync(path, actionType, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// This is one of the four calls that send no session ID; the others are
        /// GetServiceFileLocation, GetHiddenSettingFlag and SetHiddenSettingFlag. None of them
        /// reads HttpContext.
        /// </summary>
        public void RestarGaiaService(string type)
        {
            this.HostPre.RestarGaiaService(type);
        }

        public void SaveSendMailConfig(Ralmevex.Valronia.Gui.Models.SendMailModel model)
        {
            this.HostPre.SaveSendMailConfig(SendMailModelEx.ToBizSendMailModel(model), HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public void SaveMailTemplateConfig(Ralmevex.Valronia.Gui.Models.SendMailModel model)
        {
            this.HostPre.SaveMailTemplateConfig(SendMailModelEx.ToBizSendMailModel(model), HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// The GUI model is converted to Biz for the request and the Biz reply is converted back,
        /// so the caller never handles a Biz type.
        /// </summary>
        public Gui.Models.SendMailModel GetMailTemplate(Gui.Models.SendMailModel model)
        {
            return SendMailModelEx.ToGuiSendMailModel(this.HostPre.GetMailTemplate(SendMailModelEx.ToBizSendMailModel(model), HttpContext.Current.ApplicationInstance.Session.SessionID));
        }

        public void AddAmountConfig(Ralmevex.Valronia.Gui.Models.BillingAmountModel model)
        {
            this.HostPre.AddAmountConfig(BillingAmountModelEx.ToBizBillingAmountModel(model), HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public void UpdateAmountConfig(Ralmevex.Valronia.Gui.Models.BillingAmountModel model)
        {
            this.HostPre.UpdateAmountConfig(BillingAmountModelEx.ToBizBillingAmountModel(model), HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public void DeleteAmountConfig(Ralmevex.Valronia.Gui.Models.BillingAmountModel model)
        {
            this.HostPre.DeleteAmountConfig(BillingAmountModelEx.ToBizBillingAmountModel(model), HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public Ralmevex.Valronia.Gui.Models.FormulaModel AutoCalculate(Ralmevex.Valronia.Gui.Models.FormulaModel model, string item)
        {
            // Uses the same round trip through FormulaModelEx; item travels alongside the
            // converted model unchanged.
            return FormulaModelEx.ToGuiModel(this.HostPre.AutoCalculate(FormulaModelEx.ToBizModel(model), item, HttpContext.Current.ApplicationInstance.Session.SessionID));
        }

        public void SaveHttpConfig(Ralmevex.Valronia.Gui.Models.HttpSettingModel model)
        {
            this.HostPre.SaveHttpConfig(HttpSettingModelEx.ToBizHttpSettingModel(model), HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public Dictionary<string, string> TestHttpConnection(Ralmevex.Valronia.Gui.Models.HttpSettingModel model)
        {
            return this.HostPre.TestHttpConnection(HttpSettingModelEx.ToBizHttpSettingModel(model), HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public Ralmevex.Valronia.Gui.Models.HttpSettingModel GetHttpConfig()
        {
            return HttpSettingModelEx.ToGuiHttpSettingModel(this.HostPre.GetHttpConfig(HttpContext.Current.ApplicationInstance.Session.SessionID));
        }

        public Ralmevex.Valronia.Gui.Models.CommunicateSettingModel GetCommunicationSetting()
        {
            return CommunicateSettingModelEx.ToGuiCommunicateSettingModel(this.HostPre.GetCommunicationSetting(HttpContext.Current.ApplicationInstance.Session.SessionID));
        }

        public bool SetISSSetting(int idleTime)
        {
            // idleTime is forwarded with no range check in this class.
            return this.HostPre.SetISSSetting(idleTime, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public string GetAdUserInfo(string name, string comment, string type)
        {
            return this.HostPre.GetAdUserInfo(name, comment, type, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public bool RegisterAdUser(List<string> list)
        {
            // The list is forwarded as given; duplicates or an empty list are not filtered here.
            return this.HostPre.RegisterAdUser(list, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public bool RegisterAdUserGroup(List<string> list)
        {
            return this.HostPre.RegisterAdUserGroup(list, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public void PrinterJobAccount(string path, bool userTableEnabled)
        {
            this.HostPre.PrinterJobAccount(path, userTableEnabled, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public Dictionary<string, int> IsExistIISWebserverPort(string port, string website)
        {
            // The service's answer comes back as a string-to-int map and is returned untouched.
            return this.HostPre.IsExistIISWebserverPort(port, website, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public bool SaveWebServerConfig(Dictionary<string, string> config)
        {
            return this.HostPre.SaveWebServerConfig(config, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public string GetServiceFileLocation()
        {
            return this.HostPre.GetServiceFileLocation();
        }

        public Dictionary<string, string> GetSystemConfig(string configName)
        {
            return this.HostPre.GetSystemConfig(configName, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public string[] NetShareList(string selectPath)
        {
            return this.HostPre.NetShareList(selectPath, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }
     
        public Dictionary<string, string> CreateCardTable(string attributeid, bool userTableEnable)
        {
            return this.HostPre.CreateCardTable(attributeid, userTableEnable, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public string CheckServiceStatus()
        {
            return this.HostPre.CheckServiceStatus(HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public bool CheckFileExist(string path)
        {
            return this.HostPre.CheckFileExist(path, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public void SaveMailConfig(Dictionary<string, string> dic)
        {
            this.HostPre.SaveMailConfig(dic, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public bool GetHiddenSettingFlag()
        {
            return this.HostPre.GetHiddenSettingFlag();
        }

        public bool SetHiddenSettingFlag(Gui.Models.HiddenSettingModel model)
        {
            // Uses the one-way converter from HiddenSettingModelEx, which copies only
            // HiddenSettingFlag.
            return this.HostPre.SetHiddenSettingFlag(HiddenSettingModelEx.ToBizHiddenSettingModel(model));
        }
    }
}

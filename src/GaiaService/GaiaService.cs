/*
 * Runs a monitoring component as a Windows service and then hosts its web front end. OnStart
 * initializes the component obtained from SystemMonitorFactory. If initialization succeeds, it
 * copies the XML database version into settings, seeds the default scheduled jobs when none exist,
 * and trims a checkbox column from the saved printer lists. Whatever happens in those steps, the
 * finally block then either starts the embedded web server or applies IIS settings and recycles
 * the application pool. Pause and continue release and re-initialize the same component, and each
 * handler fetches it again from the factory before using the IsInitialize flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.ServiceProcess;
using System.IO;
using System.Configuration;

using Ralmevex.Valronia.Biz.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Service.Action;

using System.Configuration;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Principal;
using Ralmevex.Valronia.Biz.Service;
using Ralmevex.Valronia.Biz.Common.WinService;
using Ralmevex.Valronia.Biz.Common.DataAccess;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Service.Action.ServiceAction;
using Ralmevex.Valronia.Biz.Common.Action;
using Ralmevex.Valronia.Biz.Models;
using Ralmevex.Valronia.Biz.Common.IIS;
using GaiaWebServer;

namespace GaiaService
{
    /// <summary>
    /// Service class whose lifecycle handlers are called by the Service Control Manager through the
    /// ServiceBase overrides.
    /// </summary>
    public class GaiaService : ServiceBase
    {
        /// <summary>
        /// Designer container created in InitializeComponent and disposed only when Dispose is
        /// called with disposing set to true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Reassigned from the factory in OnStart, OnPause and OnContinue; OnStop uses whatever
        /// value was last stored here.
        /// </summary>
        private ISystemMonitorComponent controller = null;
        //add for EWS
        private Server _server = null;

        /// <summary> 
        /// 清理所有正在使用的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置受控資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 組件設計工具產生的程式碼

        /// <summary> 
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ServiceName = "valroNiaService";
        }
        #endregion

        /// <summary>
        /// 構造器
        /// </summary>
        public GaiaService()
        {
            // 該調用是 Windows.Forms 組件設計器所必需的。
            InitializeComponent();

            // Without this flag ServiceBase rejects pause and continue requests, and OnPause and
            // OnContinue are never called.
            this.CanPauseAndContinue = true;
        }

        /// <summary>
        /// 继续
        /// </summary>
        protected override void OnContinue()
        {
            //Check Biz method initialize flag.
            controller = SystemMonitorFactory.GetInstance().GetSystemMonitorComponent();
            // A component that is still initialized is released first, so the Initialize call
            // below starts from a released state.
            Boolean isInital = controller.IsInitialize;
            ServiceManager.WriteLog1("isInitialize Flag ----------------------------" + isInital);
            if (isInital == true)
            {
                controller.Release();
            }

            isInital = controller.IsInitialize;
            ServiceManager.WriteLog1("isInitialize Flag ----------------------------" + isInital);

            ServiceManager.WriteLog1("----------------------------OnContinue()----------------------------");
            controller = SystemMonitorFactory.GetInstance().GetSystemMonitorComponent();
            controller.Initialize();
            ServiceManager.WriteLog1("isInitialize Flag ----------------------------" + controller.IsInitialize);

            isInital = controller.IsInitialize;
            // Initialization failed, so one release-and-initialize retry is made. Its result is
            // not checked, exceptions are only logged, and the method returns before writing the
            // closing log line.
            if (isInital == false)
            {
                ServiceManager.WriteLog1("GaiaService::OnContinue error ----------------------------Biz Service initialize end.----------------------------" + "\r\n");
                try
                {
                    controller.Release();
                    controller.Initialize();
                }
                catch
                {
                    ServiceManager.WriteLog1("GaiaService::OnContinue error ----------------------------Biz Service initialize end.----------------------------" + "\r\n");
                }
                return;
            }

            ServiceManager.WriteLog1("GaiaService::OnContinue ----------------------------Biz Service OnContinue end.----------------------------" + "\r\n");
        }

        /// <summary>
        /// 暂停
        /// </summary>
        protected override void OnPause()
        {
            ServiceManager.WriteLog1("----------------------------OnPause()----------------------------");
            controller = SystemMonitorFactory.GetInstance().GetSystemMonitorComponent();

            ServiceManager.WriteLog1("isInitialize Flag ----------------------------" + controller.IsInitialize);
            // Pausing releases the component; OnContinue is what initializes it again.
            controller.Release();

            ServiceManager.WriteLog1("isInitialize Flag ----------------------------" + controller.IsInitialize);
            Boolean isInital = controller.IsInitialize;
            // If the flag still reads initialized after the first release, a second release is
            // tried, and any exception from that retry is logged rather than thrown.
            if (isInital == false)
            {
                ServiceManager.WriteLog1("GaiaService::OnRelease succed --------------Biz Service Release end.--------------");
            }
            else
            {
                try
                {
                    controller.Release();
                }
                catch
                {
                    ServiceManager.WriteLog1("----------------------------OnPause()----------------------------failed.");
                }
            }
            ServiceManager.WriteLog1("--------------OnPause()--------------end." + "\r\n");
        }

        /// <summary>
        /// 启动服务
        /// </summary>
        /// <param name="args"></param>
        protected override void OnStart(string[] args)
        {
            // GetRuntimeDirectory returns the framework folder with a trailing separator, so plain
            // concatenation gives a subfolder path, for example ...\v4.0.30319\ becoming
            // ...\v4.0.30319\Temporary ASP.NET Files.
            string tempPath = RuntimeEnvironment.GetRuntimeDirectory() + "Temporary ASP.NET Files";
            if (!System.IO.Directory.Exists(tempPath))
            {
                System.IO.Directory.CreateDirectory(tempPath);
            }

            controller = SystemMonitorFactory.GetInstance().GetSystemMonitorComponent();

            ServiceManager.WriteLog("GaiaService::OnStart " +
                "----------------------------Biz Service initialize----------------------------");

            controller.Initialize();

            // This flag gates the DB version update and the schedule seeding; when it is false
            // both are skipped, but web hosting in the finally block still runs.
            Boolean isInital = controller.IsInitialize;

            //Update setting DBVersion
            try
            {
                if (isInital == true)
                {
                    String xmlVersion = SettingFactory.GetInstance().GetComponent().GetSystemSettingObj().GetXmlDBVersion();
                    // The stored "DBversion" setting is overwritten only when the XML supplies a
                    // non-empty version.
                    if (!String.IsNullOrEmpty(xmlVersion))
                    {
                        SettingFactory.GetInstance().GetComponent().GetSystemSettingObj().SetSystemSetting("DBversion", xmlVersion);
                    }
                }
            }
            catch (Exception e1)
            {
                ServiceManager.WriteLog("Update DB Version Error." + e1.Message);
            }

            try
            {
                if (isInital == true)
                {
                    IScheduler scheduler = SchedulerFactory.GetInstance().GetComponent();
                    //Add default schedule.
                    if (scheduler.DefaultActionList.Count == 0)
                    {
                        // Each of the four jobs below follows the same pattern: persist its
                        // Execute, IsAlive and Time settings, then register a scheduler action
                        // built from a model carrying the same interval with IsAlive set to
                        // "True".
                        SystemSettingServiceAction sssAction = new SystemSettingServiceAction();
                        // The interval strings are read from the existing settings and written
                        // back unchanged, so the seeded jobs use whatever intervals were already
                        // configured.
                        string deviceInfoString = Ralmevex.Valronia.Biz.Setting.SystemSetting.GetInstance().GetSystemSetting("TimeDeviceInfo");
                        string printerStatusString = Ralmevex.Valronia.Biz.Setting.SystemSetting.GetInstance().GetSystemSetting("TimePrinterStatus");
                        string printerSynchHourString = Ralmevex.Valronia.Biz.Setting.SystemSetting.GetInstance().GetSystemSetting("TimePrinterSynch");
                        string ADRefreshHourString = Ralmevex.Valronia.Biz.Setting.SystemSetting.GetInstance().GetSystemSetting("TimeADRefresh");

                        sssAction.SetSystemSetting("DeviceInfoExecute", "add");
                        sssAction.SetSystemSetting("IsAliveDeviceInfo", "true");
                        sssAction.SetSystemSetting("TimeDeviceInfo", deviceInfoString);
                        CollectionIntervalModel collectionModel = new CollectionIntervalModel { TimeDeviceInfoMinute = deviceInfoString, IsAliveDeviceInfo = "True" };
                        SchedulerRegister.Regist(new AddDeviceInfoSchedulerAction(collectionModel));

                        sssAction.SetSystemSetting("PrinterStatusExecute", "add");
                        sssAction.SetSystemSetting("IsAlivePrinterStatus", "true");
                        sssAction.SetSystemSetting("TimePrinterStatus", printerStatusString);
                        collectionModel = new CollectionIntervalModel { TimePrinterStatusMinute = printerStatusString, IsAlivePrinterStatus = "True" };
                        SchedulerRegister.Regist(new AddPrinterStatusSchedulerAction(collectionModel));

                        sssAction.SetSystemSetting("PrinterSynchExecute", "add");
                        sssAction.SetSystemSetting("IsAlivePrinterSynch", "true");
                        sssAction.SetSystemSetting("TimePrinterSynch", printerSynchHourString);
                        // The absolute time is left empty, so the printer sync job is driven by
                        // its hour interval alone.
                        collectionModel = new CollectionIntervalModel { TimePrinterSynchHour = printerSynchHourString, AbsoultTimePrinterSynch = string.Empty, IsAlivePrinterSynch = "True" };
                        SchedulerRegister.Regist(new AddPrinterSynchSchedulerAction(collectionModel));

                        sssAction.SetSystemSetting("IsAliveADRefresh", "true");
                        sssAction.SetSystemSetting("TimeADRefresh", ADRefreshHourString);
                        sssAction.SetSystemSetting("ADRefreshExecute", "add");
                        collectionModel = new CollectionIntervalModel { TimeADRefreshHour = ADRefreshHourString, IsAliveADRefresh = "True" };
                        SchedulerRegister.Regist(new AddADRefreshSchedulerAction(collectionModel));

                        #region 刪除LogDB 路径中的日志
                        // The log database cleanup job is registered without writing any settings,
                        // unlike the four jobs above.
                        SchedulerRegister.Regist(new AddDBClearByDaySchedulerAction() );
                        #endregion
                    }

                    // Runs on every start where initialization succeeded, whether or not default
                    // jobs were just added.
                    SynLenghOfPrinterList();
                }

            }
            catch (Exception e1)
            {
                ServiceManager.WriteLog("defult schedule Creat Error." + e1.Message);
            }
            finally
            {
                // The finally block runs even when schedule seeding threw or initialization
                // failed, so the web front end is always set up.
                ServiceManager.WriteLog("GaiaService::OnStart " +
                    "----------------------------Biz Service initialize end.----------------------------" + "\r\n");

                string _enableEWS = ConfigurationManager.AppSettings["UseEWS"];

                // The comparison is case-insensitive, so "True" or "TRUE" also selects the
                // embedded server.
                if ("true".Equals(_enableEWS.ToLowerInvariant()))
                {
                    // int.Parse throws if EWSPort is missing or not numeric, and nothing in
                    // OnStart catches an exception here.
                    int serverPort = int.Parse(ConfigurationManager.AppSettings["EWSPort"]);

                    //コマンドエグゼキュータを生成
                    string currentPath = AppDomain.CurrentDomain.BaseDirectory;
                    // BaseDirectory ends with a separator, so GetParent returns the base folder
                    // itself and .Parent the folder above it, for example C:\App\bin\ gives
                    // C:\App\bin and then C:\App.
                    string rootDirPath = Directory.GetParent(currentPath).Parent.FullName;
                    string ewsDirPath = ConfigurationManager.AppSettings["EWSDirectory"];
                    // Serves that parent folder at virtual path "/" on the configured port.
                    _server = new GaiaWebServer.Server(serverPort, "/", rootDirPath);

                    //待受開始
                    _server.Start();
                }
                else
                {
                    try
                    {
                        // Failures while applying IIS settings are swallowed so that the pool
                        // recycle below still runs.
                        this.SetIISOption();
                    }
                    catch { }

                    //IIS Recycle
                    string siteName = ConfigurationManager.AppSettings["IISSiteName"];
                    // Recycles the application pool of the site named in IISSiteName.
                    IISManager.appPool_Recycle(siteName);
                }

            }
        }

        /// <summary>
        /// 停止服务
        /// </summary>
        protected override void OnStop()
        {
           
            // Releases the component even when the service is paused, where OnPause has already
            // released it.
            controller.Release();
            //Add EWS release
 
          if (null != _server) {
            // The server exists only when UseEWS selected it in OnStart, hence the null check.
            _server.Stop();
            // Clearing the field keeps a later stop from stopping the same server again.
            _server = null;
           }
        }

        /// <summary>
        /// this method inherited from exist sps.  
        /// </summary>
        private void SynLenghOfPrinterList()
        {
            CustomizeService cs = new CustomizeService();
            // Loads the customization stored under id 1 for the list "AllPrinterList_Custom".
            Dictionary<string, List<string>> paraDic = cs.GetCustomizeItems(1, "AllPrinterList_Custom", false);
            // The indexer throws KeyNotFoundException if "ShowItems" is absent; in OnStart that
            // exception is caught and logged by the schedule try block.
            List<string> showItem = paraDic["ShowItems"];
            // List.Remove drops only the first "checkbox" entry and does nothing if none is
            // present.
            showItem.Remove("checkbox");
            cs.SaveCustomizeItems(1, showItem, "AllPrinterList_Custom", true);
            // The same trimmed column list is saved to both printer list customizations, so the
            // two stay identical.
            cs.SaveCustomizeItems(1, showItem, "PrinterList_Custom", true);
        }

        /// <summary>
        /// 初始化或更新IIS中的相応设定。
        /// </summary>
        private void SetIISOption()
        {
            // IIS setup is delegated entirely to this action's Run method.
            SetISSSettingAction action = new SetISSSettingAction();
            action.Run();
        }
    }
}

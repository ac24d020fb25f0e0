using Ralmevex.Valronia.Biz.Common.Action;
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Common.Service;
using Ralmevex.Valronia.Biz.Models;
using Ralmevex.Valronia.Biz.Service.Action;
using Ralmevex.Valronia.Biz.Service.Action.OptionAction;
using Ralmevex.Valronia.Biz.Service.Action.ServiceAction;
using Ralmevex.Valronia.Biz.Service.ServiceLog;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;

namespace Ralmevex.Valronia.Biz.Service
{
    [ServiceBehavior(IncludeExceptionDetailInFaults = false)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [GeneratedCode("System.ServiceModel", "3.0.0.0")]
    [ServiceContract(ConfigurationName = "OptionServiceAction")]
    public class OptionServiceAction : BizAction
    {
        /// <summary>
        /// prolong delete log time
        /// </summary>
        /// <param name="model"></param>
        /// <param name="sessionID"></param>
        [OperationContract(Name = "DeleteLog")]
        [DoLog]
        public void DeleteLog(DeleteLogModel model, string sessionID)
        {
            var action = new DeleteLogAction(model.DelLogDate);
            action.Run();
        }

        /// <summary>
        /// prolong delete log time
        /// </summary>
        /// <param name="model"></param>
        /// <param name="sessionID"></param>
        [OperationContract(Name="DeleteLogAsync")]
        [DoLog]
        public string DeleteLogAsync(DeleteLogModel model, string sessionID)
        {
            var action = DeleteLogActionAsync.GetInstance();
            return action.GetResult(model, sessionID);
        }

        /// <summary>
        /// Configuring Database
        /// </summary>
        /// <param name="databaseType"></param>
        /// <param name="configInfo"></param>
        /// <param name="sessionId"></param>
        [OperationContract(Name = "ConfigDatabase")]
        [DoLog]
        public bool ConfigDatabase(string databaseType, Dictionary<string, string> configInfo, string sessionId)
        {
            var action = new ConfigDatabaseAction(databaseType, configInfo);
            action.Run();
            return action.GetResult<bool>();
        }

        /// <summary>
        /// save the web server config.
        /// </summary>
        /// <param name="configInfo"></param>
        /// <param name="sessionId"></param>
        [OperationContract(Name = "SaveWebServerConfig")]
        [DoLog]
        public bool SaveWebServerConfig(Dictionary<string, string> configInfo, string sessionId)
        {
            var action = new SaveWebServerConfigAction(configInfo);
            action.Run();
            return action.GetResult<bool>();
        }
        [OperationContract(Name="GetServiceFileLocation")]
        [DoLog]
        public string GetServiceFileLocation(Dictionary<string,string> configInfo, string sessionId)
        {
            var action = GetServiceFileAndLocationAction.GetActionInstance();
            action.Run();
            return action.GetResult<string>();
        }
        [OperationContract(Name="IsExistIISWebserverPort")]
        [DoLog]
        public Dictionary<string, int> IsExistIISWebserverPort(string port,string website,string sessionId)
        {


            var action = new IsExistIISWebserverPortAction(port,website);
            action.Run();
            return action.GetResult<Dictionary<string, int>>();
        }


        /// <summary>
        /// test Database connection.
        /// </summary>
        /// <param name="databaseType"></param>
        /// <param name="configInfo"></param>
        /// <returns></returns>
        [OperationContract(Name = "TestDatabaseConnection")]
        [DoLog]
        public string TestDatabaseConnection(string databaseType, Dictionary<string, string> configInfo, string sessionId)
        {
            var action = new TestDatabaseConnectionAction(databaseType, configInfo);
            action.Run();
            return action.GetResult<string>();
        }

        /// <summary>
        /// Gets the system configuration.
        /// </summary>
        /// <param name="configName">Name of the configuration.</param>
        /// <param name="sessionId">The session identifier.</param>
        /// <returns></returns>
        [OperationContract(Name = "GetSystemConfig")]
        [DoLog]
        public Dictionary<string, string> GetSystemConfig(string configName, string sessionId)
        {
            var action = new GetSystemConfigAction(configName);
            action.Run();
            return action.GetResult<Dictionary<string, string>>();
        }

        [OperationContract(Name = "SaveCommunicationSetting")]
        [DoLog]
        public void SaveCommunicationSetting(CommunicateSettingModel model, string sessionID)
        {
            var commonSchedulerObj = CreatSchedulerObj(model);
            var settingAction = new SystemSettingServiceAction();

            var deviceInfoSchedulerModel = new CollectionIntervalModel();
            // 機器情報
            if (!string.IsNullOrEmpty(model.DeviceInfoExecute))
            {
                settingAction.SetSystemSetting("DeviceInfoExecute", model.DeviceInfoExecute);
                deviceInfoSchedulerModel.TimeDeviceInfoMinute = model.TimeDeviceInfo;
                deviceInfoSchedulerModel.IsAliveDeviceInfo = (model.IsAliveDeviceInfo.ToLowerInvariant() == "true" && model.TimerBaseDeviceInfo == "0").ToString();

                if ("add".Equals(model.DeviceInfoExecute))
                {
                    if (model.IsAliveDeviceInfo != null && model.TimeDeviceInfo != null)
                    {
                        SchedulerRegister.Regist(new AddDeviceInfoSchedulerAction(deviceInfoSchedulerModel));
                    }
                }
                else
                {
                    var updateAction = new UpdateDeviceInfoSchedulerAction(deviceInfoSchedulerModel);
                    updateAction.Run();
                }
            }

            //Regist absolute time printer device scheduler
            if (!string.IsNullOrEmpty(model.UpdateAbsoluteTimeDeviceInfo) && "1".Equals(model.TimerBaseDeviceInfo))
            {
                deviceInfoSchedulerModel.IsAliveDeviceInfo = (model.IsAliveDeviceInfo.ToLowerInvariant() == "true" && model.TimerBaseDeviceInfo == "1").ToString();

                //Get the input absolute time list.
                var inputTimelist = new List<string>();

                //Get existing time list
                var existTimelist = new List<string>();

                //remove time list
                var removeTimelist = new List<string>();

                //modify time list
                var modifyTimelist = new List<string>();

                inputTimelist = model.UpdateAbsoluteTimeDeviceInfo
                    .Split(new char[] { '$' }).ToList();
                if (!string.IsNullOrEmpty(model.AbsoluteTimeDeviceInfo))
                {
                    existTimelist = model.AbsoluteTimeDeviceInfo
                        .Split(new char[] { '$' }).ToList();
                }

                //Get add time list
                var addTimelist = inputTimelist
                    .Where(time => !existTimelist.Contains(time)).ToList();

                //Regist new absolute time printer device scheduler job
                if (addTimelist.Any())
                {
                    foreach (var item in addTimelist)
                    {
                        deviceInfoSchedulerModel.AbsoultTimeDeviceInfo = item;
                        deviceInfoSchedulerModel.TimeDeviceInfoHour = item.Split(new char[] { ':' })[0];
                        deviceInfoSchedulerModel.TimeDeviceInfoMinute = item.Split(new char[] { ':' })[1];
                        commonSchedulerObj.ActionType = "AbsoluteDeviceInfoScheduler";
                        SchedulerRegister.Regist(new AddAbsoluteDeviceInfoSchedulerAction(deviceInfoSchedulerModel));
                    }
                }
                //Set device information time into database
                settingAction.SetSystemSetting("AbsoluteTimeDeviceInfo", model.UpdateAbsoluteTimeDeviceInfo);

                //Get remove & mody time list
                foreach (var time in existTimelist)
                {
                    if (!inputTimelist.Contains(time))
                    {
                        removeTimelist.Add(time);
                    }
                    else
                    {
                        modifyTimelist.Add(time);
                    }
                }

                //Remove not existing job
                if (removeTimelist.Any())
                {
                    foreach (var item in removeTimelist)
                    {
                        deviceInfoSchedulerModel.AbsoultTimeDeviceInfo = item;
                        var deleteAction = new DeleteAbsoluteDeviceInfoSchedulerAction(deviceInfoSchedulerModel);
                        deleteAction.Run();
                    }
                }

                //Modify existing job
                foreach (var item in modifyTimelist)
                {
                    deviceInfoSchedulerModel.AbsoultTimeDeviceInfo = item;
                    deviceInfoSchedulerModel.TimeDeviceInfoHour = item.Split(new char[] { ':' })[0];
                    deviceInfoSchedulerModel.TimeDeviceInfoMinute = item.Split(new char[] { ':' })[1];
                    commonSchedulerObj.ActionType = "AbsoluteDeviceInfoScheduler";
                    var updateAction = new UpdateAbsoluteDeviceInfoSchedulerAction(deviceInfoSchedulerModel);
                    updateAction.Run();
                }

            }
            else if (model.UpdateAbsoluteTimeDeviceInfo != null)
            {
                var timelist = model.UpdateAbsoluteTimeDeviceInfo
                    .Split(new char[] { '$' }).ToList();

                if (timelist.Any())
                {
                    foreach(var item in timelist)
                    {
                        deviceInfoSchedulerModel.IsAliveDeviceInfo = (model.IsAliveDeviceInfo.ToLowerInvariant() == "true" && model.TimerBaseDeviceInfo == "1").ToString();
                        deviceInfoSchedulerModel.AbsoultTimeDeviceInfo = item;
                        deviceInfoSchedulerModel.TimeDeviceInfoHour = item.Split(new char[] { ':' })[0];
                        deviceInfoSchedulerModel.TimeDeviceInfoMinute = item.Split(new char[] { ':' })[1];
                        var updateAction = new UpdateAbsoluteDeviceInfoSchedulerAction(deviceInfoSchedulerModel);
                        updateAction.Run();
                    }
                }
            }

            deviceInfoSchedulerModel = new CollectionIntervalModel();
            // プリンター状態監視
            if (!string.IsNullOrEmpty(model.IsAlivePrinterStatus))
            {
                settingAction.SetSystemSetting("IsAlivePrinterStatus", model.IsAlivePrinterStatus);
            }
            if (!string.IsNullOrEmpty(model.TimePrinterStatus))
            {
                settingAction.SetSystemSetting("TimePrinterStatus", model.TimePrinterStatus);
            }
            if (!string.IsNullOrEmpty(model.PrinterStatusExecute))
            {
                settingAction.SetSystemSetting("PrinterStatusExecute", model.PrinterStatusExecute);
                deviceInfoSchedulerModel.TimePrinterStatusMinute = model.TimePrinterStatus;
                deviceInfoSchedulerModel.IsAlivePrinterStatus = (model.IsAlivePrinterStatus.ToLowerInvariant() == "true" && model.TimerBasePrinterStatus == "0").ToString();

                if ("add".Equals(model.PrinterStatusExecute))
                {
                    if (model.IsAlivePrinterStatus != null && model.TimePrinterStatus != null)
                    {
                        commonSchedulerObj.ActionType = "PrinterStatusScheduler";
                        SchedulerRegister.Regist(new AddPrinterStatusSchedulerAction(deviceInfoSchedulerModel));
                    }
                }
                else
                {
                    var updateAction = new UpdatePrinterStatusSchedulerAction(deviceInfoSchedulerModel);
                    updateAction.Run();
                }
            }

            //Regist absolute time printer status printer scheduler
            if (!string.IsNullOrEmpty(model.UpdateAbsoluteTimePrinterStatus) && "1".Equals(model.TimerBasePrinterStatus))
            {
                deviceInfoSchedulerModel.IsAlivePrinterStatus = (model.IsAlivePrinterStatus.ToLowerInvariant() == "true" && model.TimerBasePrinterStatus == "1").ToString();
                //Get the input absolute time list.
                var inputTimelist = new List<string>();

                //Get existing time list
                var existTimelist = new List<string>();

                //remove time list
                var removeTimelist = new List<string>();

                inputTimelist = model.UpdateAbsoluteTimePrinterStatus
                    .Split(new char[] { '$' }).ToList();
                if (!string.IsNullOrEmpty(model.AbsoluteTimePrinterStatus))
                {
                    existTimelist = model.AbsoluteTimePrinterStatus
                        .Split(new char[] { '$' }).ToList();
                }

                //Get add time list
                var addTimelist = inputTimelist
                    .Where(time => !existTimelist.Contains(time)).ToList();

                //Regist new absolute time printer status scheduler job
                if (addTimelist.Any())
                {
                    foreach (var item in addTimelist)
                    {
                        deviceInfoSchedulerModel.AbsoultTimePrinterStatus = item;
                        deviceInfoSchedulerModel.TimePrinterStatusHour = item.Split(new char[] { ':' })[0];
                        deviceInfoSchedulerModel.TimePrinterStatusMinute = item.Split(new char[] { ':' })[1];
                        commonSchedulerObj.ActionType = "AbsolutePrinterStatusScheduler";
                        SchedulerRegister.Regist(new AddAbsolutePrinterStatusSchedulerAction(deviceInfoSchedulerModel));
                    }
                }
                //Set device presence time into database
                settingAction.SetSystemSetting("AbsoluteTimePrinterStatus", model.UpdateAbsoluteTimePrinterStatus);

                //Get remove & mody time list
                foreach (var time in existTimelist)
                {
                    if (!inputTimelist.Contains(time))
                    {
                        removeTimelist.Add(time);
                    }
                }

                //Remove not existing job
                if (removeTimelist.Any())
                {
                    foreach (var item in removeTimelist)
                    {
                        deviceInfoSchedulerModel.AbsoultTimePrinterStatus = item;
                        var deleteAction = new DeleteAbsolutePrinterStatusSchedulerAction(deviceInfoSchedulerModel);
                        deleteAction.Run();
                    }
                }

                //Modify existing job
                foreach (var item in existTimelist.Where(time => inputTimelist.Contains(time)))
                {
                    deviceInfoSchedulerModel.AbsoultTimePrinterStatus = item;
                    deviceInfoSchedulerModel.TimePrinterStatusHour = item.Split(new char[] { ':' })[0];
                    deviceInfoSchedulerModel.TimePrinterStatusMinute = item.Split(new char[] { ':' })[1];
                    commonSchedulerObj.ActionType = "AbsolutePrinterStatusScheduler";
                    var updateAction = new UpdateAbsolutePrinterStatusSchedulerAction(deviceInfoSchedulerModel);
                    updateAction.Run();
                }
            }
            else if(model.AbsoluteTimePrinterStatus != null)
            {
                var timelist = model.AbsoluteTimePrinterStatus
                    .Split(new char[] { '$' }).ToList();

                if (timelist.Any())
                {
                    foreach(var item in timelist)
                    {
                        deviceInfoSchedulerModel.IsAlivePrinterStatus = (model.IsAlivePrinterStatus.ToLowerInvariant() == "true" && model.TimerBasePrinterStatus == "1").ToString();
                        deviceInfoSchedulerModel.AbsoultTimePrinterStatus = item;
                        deviceInfoSchedulerModel.TimePrinterStatusHour = item.Split(new char[] { ':' })[0];
                        deviceInfoSchedulerModel.TimePrinterStatusMinute = item.Split(new char[] { ':' })[1];
                        var updateAction = new UpdateAbsolutePrinterStatusSchedulerAction(deviceInfoSchedulerModel);
                        updateAction.Run();
                    }
                }
            }

            deviceInfoSchedulerModel = new CollectionIntervalModel();
            // 印刷状態同期
            if (!string.IsNullOrEmpty(model.IsAlivePrinterSynch))
            {
                settingAction.SetSystemSetting("IsAlivePrinterSynch", model.IsAlivePrinterSynch);
            }
            if (!string.IsNullOrEmpty(model.TimePrinterSynch))
            {
                settingAction.SetSystemSetting("TimePrinterSynch", model.TimePrinterSynch);
            }
            if (!string.IsNullOrEmpty(model.PrinterSynchExecute))
            {
                settingAction.SetSystemSetting("PrinterSynchExecute", model.PrinterSynchExecute);
                if ("0".Equals(model.TimerBasePrinterSynch))
                {
                    deviceInfoSchedulerModel.TimePrinterSynchHour = model.TimePrinterSynch;
                    deviceInfoSchedulerModel.AbsoultTimePrinterSynch = string.Empty;
                }
                else
                {
                    deviceInfoSchedulerModel.TimePrinterSynchHour = string.Empty;
                    deviceInfoSchedulerModel.AbsoultTimePrinterSynch = model.UpdateAbsoluteTimePrinterSynch;
                }

                deviceInfoSchedulerModel.IsAlivePrinterSynch = (model.IsAlivePrinterSynch.ToLowerInvariant() == "true" && model.TimerBasePrinterSynch == "0").ToString();

                if ("add".Equals(model.PrinterSynchExecute))
                {
                    if (model.IsAlivePrinterSynch != null && model.TimePrinterSynch != null)
                    {
                        commonSchedulerObj.ActionType = "PrinterSynchScheduler";
                        SchedulerRegister.Regist(new AddPrinterSynchSchedulerAction(deviceInfoSchedulerModel));
                    }
                }
                else
                {
                    var updateAction = new UpdatePrinterSynchSchedulerAction(deviceInfoSchedulerModel);
                    updateAction.Run();
                }
            }

            //Regist absolute time printer synchronization printer scheduler
            if (!string.IsNullOrEmpty(model.UpdateAbsoluteTimePrinterSynch) && "1".Equals(model.TimerBasePrinterSynch))
            {
                deviceInfoSchedulerModel.IsAlivePrinterSynch = (model.IsAlivePrinterSynch.ToLowerInvariant() == "true" && model.TimerBasePrinterSynch == "1").ToString();
                //Get the input absolute time list.
                var inputTimelist = new List<string>();

                //Get existing time list
                var existTimelist = new List<string>();

                //remove time list
                var removeTimelist = new List<string>();
                inputTimelist = model.UpdateAbsoluteTimePrinterSynch
                    .Split(new char[] { '$' }).ToList();
                if (!string.IsNullOrEmpty(model.AbsoluteTimePrinterSynch))
                {
                    existTimelist = model.AbsoluteTimePrinterSynch
                        .Split(new char[] { '$' }).ToList();
                }

                //Get add time list
                var addTimelist = inputTimelist
                    .Where(time => !existTimelist.Contains(time)).ToList();

                //Regist new absolute time printer synchronization printer scheduler job
                if (addTimelist.Any())
                {
                    foreach (var item in addTimelist)
                    {
                        deviceInfoSchedulerModel.AbsoultTimePrinterSynch = item;
                        deviceInfoSchedulerModel.TimePrinterSynchHour = item.Split(new char[] { ':' })[0];
                        deviceInfoSchedulerModel.TimePrinterSynchMinute = item.Split(new char[] { ':' })[1];
                        commonSchedulerObj.ActionType = "AbsolutePrinterSynchScheduler";
                        SchedulerRegister.Regist(new AddAbsolutePrinterSynchSchedulerAction(deviceInfoSchedulerModel));
                    }
                }
                //Set device presence time into database
                settingAction.SetSystemSetting("AbsoluteTimePrinterSynch", model.UpdateAbsoluteTimePrinterSynch);

                //Get remove & mody time list
                removeTimelist = existTimelist
                    .Where(time => !inputTimelist.Contains(time)).ToList();

                //Remove not existing job
                if (removeTimelist.Any())
                {
                    foreach (var item in removeTimelist)
                    {
                        deviceInfoSchedulerModel.AbsoultTimePrinterSynch = item;
                        var deleteAction = new DeleteAbsolutePrinterSynchSchedulerAction(deviceInfoSchedulerModel);
                        deleteAction.Run();
                    }
                }

                //Modify existing job
                foreach (var item in existTimelist.Where(time => inputTimelist.Contains(time)))
                {
                    deviceInfoSchedulerModel.AbsoultTimePrinterSynch = item;
                    deviceInfoSchedulerModel.TimePrinterSynchHour = item.Split(new char[] { ':' })[0];
                    deviceInfoSchedulerModel.TimePrinterSynchMinute = item.Split(new char[] { ':' })[1];
                    commonSchedulerObj.ActionType = "AbsolutePrinterSynchScheduler";
                    var updateAction = new UpdateAbsolutePrinterSynchSchedulerAction(deviceInfoSchedulerModel);
                    updateAction.Run();
                }
            }
            else if (model.UpdateAbsoluteTimePrinterSynch != null)
            {
                var timelist = model.UpdateAbsoluteTimePrinterSynch
                    .Split(new char[] { '$' }).ToList();

                if (timelist.Any())
                {
                    foreach(var item in timelist)
                    {
                        deviceInfoSchedulerModel.IsAlivePrinterSynch = (model.IsAlivePrinterSynch.ToLowerInvariant() == "true" && model.TimerBasePrinterSynch == "1").ToString();
                        deviceInfoSchedulerModel.AbsoultTimePrinterSynch = item;
                        deviceInfoSchedulerModel.TimePrinterSynchHour = item.Split(new char[] { ':' })[0];
                        deviceInfoSchedulerModel.TimePrinterSynchMinute = item.Split(new char[] { ':' })[1];
                        var updateAction = new UpdateAbsolutePrinterSynchSchedulerAction(deviceInfoSchedulerModel);
                        updateAction.Run();
                    }
                }
            }

            deviceInfoSchedulerModel = new CollectionIntervalModel();
            // ADリフレッシュ
            if (!string.IsNullOrEmpty(model.IsAliveADRefresh))
            {
                settingAction.SetSystemSetting("IsAliveADRefresh", model.IsAliveADRefresh);
            }
            if (!string.IsNullOrEmpty(model.TimeADRefresh))
            {
                settingAction.SetSystemSetting("TimeADRefresh", model.TimeADRefresh);
            }
            if (!string.IsNullOrEmpty(model.ADRefreshExecute))
            {
                settingAction.SetSystemSetting("ADRefreshExecute", model.ADRefreshExecute);
                deviceInfoSchedulerModel.TimeADRefreshHour = model.TimeADRefresh;
                deviceInfoSchedulerModel.IsAliveADRefresh = (model.IsAliveADRefresh.ToLowerInvariant() == "true" && model.TimerBaseADRefresh == "0").ToString();

                if ("add".Equals(model.ADRefreshExecute))
                {
                    if (model.IsAliveADRefresh != null && model.TimeADRefresh != null)
                    {
                        commonSchedulerObj.ActionType = "ADRefreshScheduler";
                        SchedulerRegister.Regist(new AddADRefreshSchedulerAction(deviceInfoSchedulerModel));
                    }
                }
                else
                {
                    var updateAction = new UpdateADRefreshSchedulerAction(deviceInfoSchedulerModel);
                    updateAction.Run();
                }
            }

            //Regist absolute time printer AD refresh scheduler
            if (!string.IsNullOrEmpty(model.UpdateAbsoluteTimeADRefresh) && "1".Equals(model.TimerBaseADRefresh))
            {
                deviceInfoSchedulerModel.IsAliveADRefresh = (model.IsAliveADRefresh.ToLowerInvariant() == "true" && model.TimerBaseADRefresh == "1").ToString();
                //Get the input absolute time list.
                var inputTimelist = new List<string>();

                //Get existing time list
                var existTimelist = new List<string>();

                //remove time list
                var removeTimelist = new List<string>();
                inputTimelist = model.UpdateAbsoluteTimeADRefresh
                    .Split(new char[] { '$' }).ToList();
                if (!string.IsNullOrEmpty(model.AbsoluteTimeADRefresh))
                {
                    existTimelist = model.AbsoluteTimeADRefresh
                        .Split(new char[] { '$' }).ToList();
                }

                //Get add time list
                var addTimelist = inputTimelist
                    .Where(time => !existTimelist.Contains(time)).ToList();

                //Regist new absolute time printer AD refresh scheduler job
                if (addTimelist.Any())
                {
                    foreach (var item in addTimelist)
                    {
                        deviceInfoSchedulerModel.AbsoultTimeADRefresh = item;
                        deviceInfoSchedulerModel.TimeADRefreshHour = item.Split(new char[] { ':' })[0];
                        deviceInfoSchedulerModel.TimeADRefreshMinute = item.Split(new char[] { ':' })[1];
                        commonSchedulerObj.ActionType = "AbsoluteADRefreshScheduler";
                        SchedulerRegister.Regist(new AddAbsoluteADRefreshSchedulerAction(deviceInfoSchedulerModel));
                    }
                }
                //Set device presence time into database
                settingAction.SetSystemSetting("AbsoluteTimeADRefresh", model.UpdateAbsoluteTimeADRefresh);

                //Get remove & mody time list
                removeTimelist = existTimelist
                    .Where(time => !inputTimelist.Contains(time)).ToList();

                //Remove not existing job
                if (removeTimelist.Any())
                {
                    foreach (var item in removeTimelist)
                    {
                        deviceInfoSchedulerModel.AbsoultTimeADRefresh = item;
                        var deleteAction = new DeleteAbsoluteADRefreshSchedulerAction(deviceInfoSchedulerModel);
                        deleteAction.Run();
                    }
                }

                //Modify existing job
                foreach (var item in existTimelist.Where(time => inputTimelist.Contains(time)))
                {
                    deviceInfoSchedulerModel.AbsoultTimeADRefresh = item;
                    deviceInfoSchedulerModel.TimeADRefreshHour = item.Split(new char[] { ':' })[0];
                    deviceInfoSchedulerModel.TimeADRefreshMinute = item.Split(new char[] { ':' })[1];
                    commonSchedulerObj.ActionType = "AbsoluteADRefreshScheduler";
                    var updateAction = new UpdateAbsoluteADRefreshSchedulerAction(deviceInfoSchedulerModel);
                    updateAction.Run();
                }
            }
            else if(model.UpdateAbsoluteTimeADRefresh != null)
            {
                var timelist = model.UpdateAbsoluteTimeADRefresh
                    .Split(new char[] { '$' }).ToList();

                if (timelist.Any())
                {
                    foreach(var item in timelist)
                    {
                        deviceInfoSchedulerModel.IsAliveADRefresh = (model.IsAliveADRefresh.ToLowerInvariant() == "true" && model.TimerBaseADRefresh == "1").ToString();
                        deviceInfoSchedulerModel.AbsoultTimeADRefresh = item;
                        deviceInfoSchedulerModel.TimeADRefreshHour = item.Split(new char[] { ':' })[0];
                        deviceInfoSchedulerModel.TimeADRefreshMinute = item.Split(new char[] { ':' })[1];
                        var updateAction = new UpdateAbsoluteADRefreshSchedulerAction(deviceInfoSchedulerModel);
                        updateAction.Run();
                    }
                }
            }

            // セッションタイムアウト
            if (!string.IsNullOrEmpty(model.IsSessionTimeOut))
            {
                settingAction.SetSystemSetting("IsSessionTimeOut", model.IsSessionTimeOut);
            }
            if (!string.IsNullOrEmpty(model.SessionTimeOut))
            {
                settingAction.SetSystemSetting("SessionTimeOut", model.SessionTimeOut);
            }

            // 機器情報・ADユーザーメンバー一覧取得タイムアウト
            if (!string.IsNullOrEmpty(model.StatusTimeOut))
            {
                settingAction.SetSystemSetting("StatusTimeOut", model.StatusTimeOut);
            }
            // プリンター直接接続タイムアウト設定
            if (!string.IsNullOrEmpty(model.PrinterTimeOut))
            {
                settingAction.SetSystemSetting("ComApiSnmpTimeOut", model.PrinterTimeOut);
            }

            // プリンター直接接続リトライ回数
            if (!string.IsNullOrEmpty(model.RetryTime))
            {
                settingAction.SetSystemSetting("ComApiSnmpRetry", model.RetryTime);
            }

            // プリンター直接接続最大リトライ回数
            if (!string.IsNullOrEmpty(model.MaxRetryTime))
            {
                settingAction.SetSystemSetting("ComApiPollingTimeOut", model.MaxRetryTime);
            }

            // スリープ検知抑制のチェックボックス
            if (!string.IsNullOrEmpty(model.IsSleepWatch))
            {
                settingAction.SetSystemSetting("IsSleepWatch", model.IsSleepWatch);
            }
            // 機器情報の生存確認のチェックボックスの設置
            if (!string.IsNullOrEmpty(model.IsAliveDeviceInfo))
            {
                settingAction.SetSystemSetting("IsAliveDeviceInfo", model.IsAliveDeviceInfo);
            }
            // 機器情報収集日時の設定
            if (!string.IsNullOrEmpty(model.TimeDeviceInfo))
            {
                settingAction.SetSystemSetting("TimeDeviceInfo", model.TimeDeviceInfo);
            }
            if (!string.IsNullOrEmpty(model.TimerBaseDeviceInfo))
            {
                settingAction.SetSystemSetting("TimerBaseDeviceInfo", model.TimerBaseDeviceInfo);
            }
            if (!string.IsNullOrEmpty(model.TimerBaseADRefresh))
            {
                settingAction.SetSystemSetting("TimerBaseADRefresh", model.TimerBaseADRefresh);
            }
            if (!string.IsNullOrEmpty(model.TimerBasePrinterStatus))
            {
                settingAction.SetSystemSetting("TimerBasePrinterStatus", model.TimerBasePrinterStatus);
            }
            if (!string.IsNullOrEmpty(model.TimerBasePrinterSynch))
            {
                settingAction.SetSystemSetting("TimerBasePrinterSynch", model.TimerBasePrinterSynch);
            }
        }
        private SchedulerObject CreatSchedulerObj(CommunicateSettingModel model)
        {
            return new SchedulerObject
            {
                ExecuteData = "0",
                ExecuteHour = "0",
                ExecuteMinite = "0",
                Repeat = RepeatUnit.Day.ToString()
            };
        }

        /// <summary>
        /// get communication setting information.
        /// </summary>
        /// <param name="sessionID"></param>
        /// <returns></returns>
        [OperationContract(Name="GetCommunicationSetting")]
        [DoLog]
        public CommunicateSettingModel GetCommunicationSetting(string sessionID)
        {
            var result = new CommunicateSettingModel();
            var settingAction = new SystemSettingServiceAction();

            // セッションタイムアウト
            result.IsSessionTimeOut = SetCommunicateSettingModelField(settingAction, "IsSessionTimeOut");
            result.SessionTimeOut = SetCommunicateSettingModelField(settingAction, "SessionTimeOut");

            // 機器情報・ADユーザーメンバー一覧取得タイムアウト
            result.StatusTimeOut = SetCommunicateSettingModelField(settingAction, "StatusTimeOut");

            // プリンター直接接続タイムアウト設定
            result.PrinterTimeOut = SetCommunicateSettingModelField(settingAction, "ComApiSnmpTimeOut");
            // プリンター直接接続リトライ回数
            result.RetryTime = SetCommunicateSettingModelField(settingAction, "ComApiSnmpRetry");
            // プリンター直接接続最大リトライ回数
            result.MaxRetryTime = SetCommunicateSettingModelField(settingAction, "ComApiPollingTimeOut");

            // スリープ検知抑制のチェックボックス
            result.IsSleepWatch = SetCommunicateSettingModelField(settingAction, "IsSleepWatch");
            // 機器情報の生存確認のチェックボックスの設置
            result.IsAliveDeviceInfo = SetCommunicateSettingModelField(settingAction, "IsAliveDeviceInfo");
            // 機器情報収集日時の設定
            result.TimeDeviceInfo = SetCommunicateSettingModelField(settingAction, "TimeDeviceInfo");
            result.DeviceInfoExecute = SetCommunicateSettingModelField(settingAction, "DeviceInfoExecute");

            // 課金/ジョブログのチェックボックスの設定
            result.IsAlivePrintJob = SetCommunicateSettingModelField(settingAction, "IsAlivePrintJob");
            // 課金/ジョブログの時刻の設定
            result.TimePrintJob = SetCommunicateSettingModelField(settingAction, "TimePrintJob");
            result.PrintJobExecute = SetCommunicateSettingModelField(settingAction, "PrintJobExecute");

            // ADリフレッシュのチェックボックスの設定
            result.IsAliveADRefresh = SetCommunicateSettingModelField(settingAction, "IsAliveADRefresh");
            // ADリフレッシュの時刻の設定
            result.TimeADRefresh = SetCommunicateSettingModelField(settingAction, "TimeADRefresh");
            result.ADRefreshExecute = SetCommunicateSettingModelField(settingAction, "ADRefreshExecute");

            // 印刷状態同期のチェックボックスの設定
            result.IsAlivePrinterSynch = SetCommunicateSettingModelField(settingAction, "IsAlivePrinterSynch");
            // 印刷状態同期の時刻の設定
            result.TimePrinterSynch = SetCommunicateSettingModelField(settingAction, "TimePrinterSynch");
            result.PrinterSynchExecute = SetCommunicateSettingModelField(settingAction, "PrinterSynchExecute");

            // アクセス制御同期のチェックボックスの設定
            result.IsAliveAccessControl = SetCommunicateSettingModelField(settingAction, "IsAliveAccessControl");
            // アクセス制御同期の時刻の設定
            result.TimeAccessControl = SetCommunicateSettingModelField(settingAction, "TimeAccessControl");
            result.AccessControlExecute = SetCommunicateSettingModelField(settingAction, "AccessControlExecute");

            // プリンター状態監視のチェックボックス
            result.IsAlivePrinterStatus = SetCommunicateSettingModelField(settingAction, "IsAlivePrinterStatus");
            // プリンター状態監視の時刻の設定
            result.TimePrinterStatus = SetCommunicateSettingModelField(settingAction, "TimePrinterStatus");
            result.PrinterStatusExecute = SetCommunicateSettingModelField(settingAction, "PrinterStatusExecute");

            // 機器情報収集は毎日決まった時刻に設定
            result.AbsoluteTimeDeviceInfo = SetCommunicateSettingModelField(settingAction, "AbsoluteTimeDeviceInfo");
            result.UpdateAbsoluteTimeDeviceInfo = result.AbsoluteTimeDeviceInfo;
            result.TimerBaseDeviceInfo = SetCommunicateSettingModelField(settingAction, "TimerBaseDeviceInfo");

            result.AbsoluteTimePrinterStatus = SetCommunicateSettingModelField(settingAction, "AbsoluteTimePrinterStatus");
            result.UpdateAbsoluteTimePrinterStatus = result.AbsoluteTimePrinterStatus;
            result.TimerBasePrinterStatus = SetCommunicateSettingModelField(settingAction, "TimerBasePrinterStatus");

            result.AbsoluteTimePrinterSynch = SetCommunicateSettingModelField(settingAction, "AbsoluteTimePrinterSynch");
            result.UpdateAbsoluteTimePrinterSynch = result.AbsoluteTimePrinterSynch;
            result.TimerBasePrinterSynch = SetCommunicateSettingModelField(settingAction, "TimerBasePrinterSynch");

            result.AbsoluteTimeADRefresh = SetCommunicateSettingModelField(settingAction, "AbsoluteTimeADRefresh");
            result.UpdateAbsoluteTimeADRefresh = result.AbsoluteTimeADRefresh;
            result.TimerBaseADRefresh = SetCommunicateSettingModelField(settingAction, "TimerBaseADRefresh");

            return result;
        }

        private string SetCommunicateSettingModelField(SystemSettingServiceAction action, string field)
        {
            string result = string.Empty;
            var value = action.GetSystemSetting(field);
            if (value != null)
            {
                result = value.ToString();
            }
            return result;
        }

        /// <summary>
        /// set iisi sesstion status time
        /// </summary>
        /// <param name="idleTime"></param>
        /// <param name="sessionID"></param>
        /// <returns></returns>
        [OperationContract(Name = "SetISSSetting")]
        [DoLog]
        public bool SetISSSetting(int idleTime, string sessionID)
        {
            var action = new SetISSSettingAction(idleTime);
            action.Run();
            return action.GetResult<bool>();
        }

        /// <summary>
        /// save mail server config.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="sessionID"></param>
        [OperationContract(Name = "SavaMailServerConfig")]
        [DoLog]
        public void SavaMailServerConfig(MailServerModel model, string sessionID)
        {
            var action = new SavaMailServerConfigAction(model);
            action.Run();
        }

        /// <summary>
        /// Gets the mail server configuration.
        /// </summary>
        /// <param name="sessionID">The session identifier.</param>
        /// <returns></returns>
        [OperationContract(Name = "GetMailServer")]
        [DoLog]
        public MailServer GetMailServer(string sessionID)
        {
            var action = new GetMailServerAction();
            action.Run();
            return action.GetResult<MailServer>();
        }

        /// <summary>
        /// recover SMTP POP send and receive mail.
        /// </summary>
        /// <param name="sessionID"></param>
        [OperationContract(Name = "RecoverMailServer")]
        [DoLog]
        public void RecoverMailServer(string sessionID)
        {
            var action = new RecoverMailServerAction();
            action.Run();
        }

        /// <summary>
        /// test send mail
        /// </summary>
        /// <param name="model"></param>
        /// <param name="sessionID"></param>
        /// <returns></returns>
        [OperationContract(Name = "TestSmtpSendMail")]
        [DoLog]
        public int TestSmtpSendMail(MailServerModel model, string sessionID)
        {
            var action = new TestSmtpSendMailAction(model);
            action.Run();
            return action.GetResult<int>();
        }

        /// <summary>
        /// test receive mail
        /// </summary>
        /// <param name="model"></param>
        /// <param name="sessionID"></param>
        [OperationContract(Name = "TestPopReceiveMail")]
        [DoLog]
        public void TestPopReceiveMail(MailServerModel model, string sessionID)
        {
            var action = new TestPopReceiveMailAction(model);
            action.Run();
        }

        /// <summary>
        /// Export Config Settings
        /// </summary>
        /// <param name="sessionID"></param>
        /// <returns></returns>
        [OperationContract(Name = "ExportConfigSettings")]
        [DoLog]
        public byte[] ExportConfigSettings(string sessionID)
        {
            var action = new ExportAction();
            action.Run();
            return action.GetResult<byte[]>();
        }
        /// <summary>
        /// Export Config Settings
        /// </summary>
        /// <param name="sessionID"></param>
        /// <returns></returns>
        [OperationContract(Name="ExportConfigSettingsAsync")]
        [DoLog]
        public byte[] ExportConfigSettingsAsync(string connetFlag, string sessionID)
        {
            return ExportActionAsync.GetInstance().GetResult(OptionActionType.ExportAction,connetFlag, sessionID);
        }
           /// <summary>
        /// Export Config Settings
        /// </summary>
        /// <param name="sessionID"></param>
        /// <returns></returns>
        [OperationContract(Name = "ExportConfigSettingsAsyncS")]
        [DoLog]
        public string ExportConfigSettingsAsyncS(string connetFlag, string sessionID)
        {
            return ExportActionAsync.GetInstance().GetResultFile(OptionActionType.ExportActionS,connetFlag, sessionID);
        }

        [OperationContract(Name = "ExportComponentSettings")]
        [DoLog]
        public byte[] ExportConfigSettings(List<string> exportComponents, string sessionID)
        {
            var action = new ExportAction(exportComponents);
            action.Run();
            return action.GetResult<byte[]>();
        }

        /// <summary>
        /// Import Config Settings
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="sessionID"></param>
        [OperationContract(Name = "ImportConfigSettings")]
        [DoLog]
        public bool ImportConfigSettings(byte[] bytes, string sessionID)
        {
            System.IO.Stream stream = new System.IO.MemoryStream(bytes);

            stream.Seek(0, System.IO.SeekOrigin.Begin);

            var action = new ImportAction(stream);
            action.Run();
            return !action.GetResult<Dictionary<string, string>>().ContainsKey("status");
        }

        /// <summary>
        /// Restar Gaia Service
        /// </summary>
        /// <param name="type"></param>
        [OperationContract(Name = "RestarGaiaService")]
        [DoLog]
        public void RestarGaiaService(string type)
        {
            var action = new ServiceReStarttAction(type);
            action.Run();
        }

        /// <summary>
        /// 設定情報を一括操作する
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="sessionID"></param>
        [OperationContract(Name = "ImportConfigSettingsAsync")]
        [DoLog]
        public Dictionary<string, string> ImportConfigSettingsAsync(byte[] bytes, string actionType, string sessionID)
        {
            return ImportActionAsync.GetInstance().GetResult(bytes, actionType, sessionID);
        }


          /// <summary>
        /// Import Config Settings
        /// </summary>
        /// <param name="path"></param>
        /// <param name="sessionID"></param>
        [OperationContract(Name = "ImportConfigSettingsPathAsync")]
        [DoLog]
        public Dictionary<string, string> ImportConfigSettingsPathAsync(string path, string actionType, string sessionID)
        {

            return ImportActionAsync.GetInstance().GetResult(path, actionType, sessionID);
        }

        /// <summary>
        /// Save the SendMail config
        /// </summary>
        /// <param name="model"></param>
        /// <param name="sessionID"></param>
        [OperationContract(Name = "SaveSendMailConfig")]
        [DoLog]
        public void SaveSendMailConfig(SendMailModel model, string sessionID)
        {
            var action = new SaveSendMailConfigAction(model);
            action.Run();
        }

        /// <summary>
        /// Save the mail template config
        /// </summary>
        /// <param name="model"></param>
        /// <param name="sessionID"></param>
        [OperationContract(Name = "SaveMailTemplateConfig")]
        [DoLog]
        public void SaveMailTemplate(SendMailModel model, string sessionID)
        {
            var action = new SaveMailTemplateConfigAction(model);
            action.Run();
        }


        /// <summary>
        /// Get the mail template
        /// </summary>
        /// <param name="model"></param>
        /// <param name="sessionID"></param>
        [OperationContract(Name = "GetMailTemplate")]
        [DoLog]
        public SendMailModel GetMailTemplate(SendMailModel model, string sessionID)
        {
            var action = new GetMailTemplateAction(model);
            action.Run();
            return action.GetResult<SendMailModel>();
        }

        [OperationContract(Name="AddAmountConfig")]
        [DoLog]
        public void AddAmountConfig(BillingAmountModel model, string sessionID)
        {
            var action = new AddAmountConfigAction(model);
            action.Run();
        }

        [OperationContract(Name = "UpdateAmountConfig")]
        [DoLog]
        public void UpdateAmountConfig(BillingAmountModel model, string sessionID)
        {
            var action = new UpdateAmountConfigAction(model);
            action.Run();
        }

        [OperationContract(Name="DeleteAmountConfig")]
        [DoLog]
        public void DeleteAmountConfig(BillingAmountModel model, string sessionID)
        {
            var action = new DeleteAmountConfigAction(model);
            action.Run();
        }

        [OperationContract(Name = "AutoCalculate")]
        [DoLog]
        public FormulaModel AutoCalculate(FormulaModel model, string item, string sessionID)
        {
            AutoCalculateAction action;
            action = new AutoCalculateAction(model, item);
            action.Run();
            return action.GetResult<FormulaModel>();
        }

        /// <summary>
        /// save Http config
        /// </summary>
        /// <param name="model"></param>
        /// <param name="sessionID"></param>
        [OperationContract(Name = "SaveHttpConfig")]
        [DoLog]
        public void SaveHttpConfig(HttpSettingModel model, string sessionID)
        {
            var action = new SaveHttpConfigAction(model);
            action.Run();
        }

        /// <summary>
        /// test the Http connection with the given settings
        /// </summary>
        /// <param name="model"></param>
        /// <param name="sessionID"></param>
        /// <returns></returns>
        [OperationContract(Name = "TestHttpConnection")]
        [DoLog]
        public Dictionary<string, string> TestHttpConnection(HttpSettingModel model, string sessionID)
        {
            var action = new TestHttpConnectionAction(model);
            action.Run();
            return action.GetResult<Dictionary<string, string>>();
        }

        /// <summary>
        /// get Http config
        /// </summary>
        /// <param name="sessionID"></param>
        /// <returns></returns>
        [OperationContract(Name = "GetHttpConfig")]
        [DoLog]
        public HttpSettingModel GetHttpConfig(string sessionID)
        {
            var action = new GetHttpConfigAction();
            action.Run();
            return action.GetResult<HttpSettingModel>();
        }

        /// <summary>
        /// AD連携ユーザー一覧の取得
        /// </summary>
        /// <param name="sessionID"></param>
        /// <returns></returns>
        [OperationContract(Name = "GetAdUserInfo")]
        [DoLog]
        public string GetAdUserInfo(string name, string comment, string type, string sessionID)
        {
            var action = new GetAdUserInfoAction(name, comment, type, sessionID);
            action.Run();
            return action.GetResult<string>();
        }

        [OperationContract(Name = "RegisterAdUser")]
        [DoLog]
        public bool RegisterAdUser(List<string> list, string sessionID)
        {
            var action = new RegisterAdUserAction(list);
            action.Run();
            return action.GetResult<bool>();
        }


        [OperationContract(Name = "RegisterAdUserGroup")]
        [DoLog]

        public bool RegisterAdUserGroup(List<string> list, string sessionID)
        {
            var action = new RegisterAdUserGroupAction(list);
            action.Run();
            return action.GetResult<bool>();
        }

        [OperationContract(Name = "PrinterJobAccount")]
        [DoLog]
        public void PrinterJobAccount(string path, bool userTableEnable, string sessionId)
        {
            var action = new PrinterJobAccountAction(path,userTableEnable,sessionId);
            action.Run();
        }

        /// <summary>
        /// NetShare List .
        /// </summary>
        [OperationContract(Name="NetShareList")]
        [DoLog]
        public string[] NetShareList(string selectPath,string sessionId)
        {
            var action = new ConnShareResAction(selectPath);
            action.Run();
            return action.GetResult<string[]>();
        }

        /// <summary>
        /// Create Card Table .
        /// </summary>
        [OperationContract(Name="CreateCardTable")]
        [DoLog]
        public Dictionary<string, string> CreateCardTable(string attributeid, bool userTableEnable, string sessionId)
        {
            var action = new CreateCardTableAction(attributeid,userTableEnable);
            action.Run();
            return action.GetResult<Dictionary<string, string>>();
        }
        /// <summary>
        /// RestartScheduler
        /// </summary>
        /// <param name="sessionId"></param>
        [OperationContract(Name = "RestartScheduler")]
        [DoLog]
        public void RestartScheduler(string sessionId)
        {
            var action = new RestartSchedulerAction();
            action.Run();
        }

        /// <summary>
        /// CheckServiceStatus
        /// </summary>
        /// <param name="sessionId"></param>
        [OperationContract(Name = "CheckServiceStatus")]
        [DoLog]
        public string CheckServiceStatus(string sessionId)
        {
            var action = new CheckServiceStatusAction();
            action.Run();
            return action.GetResult<string>();
        }

        /// <summary>
        /// Check if the file exists.
        /// </summary>
        /// <param name="sessionId">check</param>
        /// <returns></returns>
        [OperationContract(Name = "CheckFileExist")]
        [DoLog]
        public bool CheckFileExist(string path, string sessionId)
        {
            var action = new CheckFileExistAction(path);
            action.Run();
            return action.GetResult<bool>();
        }

        /// <summary>
        /// Save mail config
        /// </summary>
        /// <param name="dic"></param>
        /// <param name="sessionId"></param>
        [OperationContract(Name = "SaveMailConfig")]
        [DoLog]
        public void SaveMailConfig(Dictionary<string, string> dic,string sessionId)
        {
            var action = new SaveMailConfigAction(dic);
            action.Run();
        }

        /// <summary>
        /// Get hidden setting value   true visible false invisible
        /// </summary>
        /// <returns></returns>
        [OperationContract(Name = "GetHiddenSettingFlag")]
        [DoLog]
        public bool GetHiddenSettingFlag()
        {
            var action = new GetHiddenSettingFlagAction();
            action.Run();
            return action.GetResult<bool>();
        }

        /// <summary>
        /// Hidden setting menu true visible false invisible
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [OperationContract(Name = "SetHiddenSettingFlag")]
        [DoLog]
        public bool SetHiddenSettingFlag(HiddenSettingModel model)
        {
            var action = new SetHiddenSettingFlagAction(model);
            action.Run();
            return action.GetResult<bool>();
        }
    }
}

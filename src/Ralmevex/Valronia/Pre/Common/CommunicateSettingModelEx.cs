/*
 * Converts communication settings between the GUI-side and business-side model types in both
 * directions by assigning the same thirty-seven properties to a new target object. They fall into
 * three kinds. Seven are general timing values: session, status and printer timeouts, retry time
 * and its maximum, and sleep watch. Six scheduled tasks each carry an enable flag, a single time
 * value and an execute value. Device info, printer status, printer synch and AD refresh also carry
 * an absolute-time update flag, an absolute time and a timer base. Print job and access control
 * have no absolute-time values in either direction.
 */
using System;
using System.Linq;

namespace Ralmevex.Valronia.Pre.Common
{
    /// <summary>
    /// Stateless; the two methods share no data and may be called in any order.
    /// </summary>
    public static class CommunicateSettingModelEx
    {
        /// <summary>
        /// Convert the model from Gui to Biz
        /// </summary>
        /// <param name="obj">CommunicateSettingModel(Gui)</param>
        /// <returns>CommunicateSettingModel(Biz)</returns>
        public static Ralmevex.Valronia.Biz.Models.CommunicateSettingModel ToBizCommunicateSettingModel(this Ralmevex.Valronia.Gui.Models.CommunicateSettingModel obj)
        {
            // Here each task time is one property, while the collection-interval models split it
            // into date, hour and minute. These methods therefore accept only
            // CommunicateSettingModel types. A null obj throws NullReferenceException on the first
            // property read.
            Ralmevex.Valronia.Biz.Models.CommunicateSettingModel newObj = new Ralmevex.Valronia.Biz.Models.CommunicateSettingModel()
            {
                IsSessionTimeOut = obj.IsSessionTimeOut,
                SessionTimeOut = obj.SessionTimeOut,

                StatusTimeOut = obj.StatusTimeOut,

                PrinterTimeOut = obj.PrinterTimeOut,
                RetryTime = obj.RetryTime,
                MaxRetryTime = obj.MaxRetryTime,
                IsSleepWatch = obj.IsSleepWatch,

                IsAliveDeviceInfo = obj.IsAliveDeviceInfo,
                TimeDeviceInfo = obj.TimeDeviceInfo,
                DeviceInfoExecute = obj.DeviceInfoExecute,

                IsAlivePrintJob = obj.IsAlivePrintJob,
                TimePrintJob = obj.TimePrintJob,
                PrintJobExecute = obj.PrintJobExecute,

                IsAliveADRefresh = obj.IsAliveADRefresh,
                TimeADRefresh = obj.TimeADRefresh,
                ADRefreshExecute = obj.ADRefreshExecute,

                IsAlivePrinterSynch = obj.IsAlivePrinterSynch,
                TimePrinterSynch = obj.TimePrinterSynch,
                PrinterSynchExecute = obj.PrinterSynchExecute,

                IsAliveAccessControl = obj.IsAliveAccessControl,
                TimeAccessControl = obj.TimeAccessControl,
                AccessControlExecute = obj.AccessControlExecute,

                IsAlivePrinterStatus = obj.IsAlivePrinterStatus,
                TimePrinterStatus = obj.TimePrinterStatus,
                PrinterStatusExecute = obj.PrinterStatusExecute,

                UpdateAbsoluteTimeDeviceInfo = obj.UpdateAbsoluteTimeDeviceInfo,
                AbsoluteTimeDeviceInfo = obj.AbsoluteTimeDeviceInfo,
                TimerBaseDeviceInfo = obj.TimerBaseDeviceInfo,

                UpdateAbsoluteTimePrinterStatus = obj.UpdateAbsoluteTimePrinterStatus,
                AbsoluteTimePrinterStatus = obj.AbsoluteTimePrinterStatus,
                TimerBasePrinterStatus = obj.TimerBasePrinterStatus,

                UpdateAbsoluteTimePrinterSynch = obj.UpdateAbsoluteTimePrinterSynch,
                AbsoluteTimePrinterSynch = obj.AbsoluteTimePrinterSynch,
                TimerBasePrinterSynch = obj.TimerBasePrinterSynch,

                UpdateAbsoluteTimeADRefresh = obj.UpdateAbsoluteTimeADRefresh,
                AbsoluteTimeADRefresh = obj.AbsoluteTimeADRefresh,
                TimerBaseADRefresh = obj.TimerBaseADRefresh,

            };

            // The result is a fresh object, and nothing is assigned back to obj.
            return newObj;
        }

        #region
        /// <summary>
        /// Convert the model from Biz to Gui
        /// </summary>
        /// <param name="obj">CommunicateSettingModel(Biz)</param>
        /// <returns>CommunicateSettingModel(Gui)</returns>
        public static Ralmevex.Valronia.Gui.Models.CommunicateSettingModel ToGuiCommunicateSettingModel(this Ralmevex.Valronia.Biz.Models.CommunicateSettingModel obj)
        {
            // Lists the same thirty-seven properties as ToBizCommunicateSettingModel, in the same
            // grouping. Keeping the two lists identical is what lets a setting survive a round
            // trip. For example, IsAliveADRefresh true with TimeADRefresh and TimerBaseADRefresh
            // set comes back from Biz with those same values.
            Ralmevex.Valronia.Gui.Models.CommunicateSettingModel newObj = new Ralmevex.Valronia.Gui.Models.CommunicateSettingModel()
            {
                IsSessionTimeOut = obj.IsSessionTimeOut,
                SessionTimeOut = obj.SessionTimeOut,

                StatusTimeOut = obj.StatusTimeOut,

                PrinterTimeOut = obj.PrinterTimeOut,
                RetryTime = obj.RetryTime,
                MaxRetryTime = obj.MaxRetryTime,
                IsSleepWatch = obj.IsSleepWatch,

                IsAliveDeviceInfo = obj.IsAliveDeviceInfo,
                TimeDeviceInfo = obj.TimeDeviceInfo,
                DeviceInfoExecute = obj.DeviceInfoExecute,

                IsAlivePrintJob = obj.IsAlivePrintJob,
                TimePrintJob = obj.TimePrintJob,
                PrintJobExecute = obj.PrintJobExecute,

                IsAliveADRefresh = obj.IsAliveADRefresh,
                TimeADRefresh = obj.TimeADRefresh,
                ADRefreshExecute = obj.ADRefreshExecute,

                IsAlivePrinterSynch = obj.IsAlivePrinterSynch,
                TimePrinterSynch = obj.TimePrinterSynch,
                PrinterSynchExecute = obj.PrinterSynchExecute,

                IsAliveAccessControl = obj.IsAliveAccessControl,
                TimeAccessControl = obj.TimeAccessControl,
                AccessControlExecute = obj.AccessControlExecute,

                IsAlivePrinterStatus = obj.IsAlivePrinterStatus,
                TimePrinterStatus = obj.TimePrinterStatus,
                PrinterStatusExecute = obj.PrinterStatusExecute,

                UpdateAbsoluteTimeDeviceInfo = obj.UpdateAbsoluteTimeDeviceInfo,
                AbsoluteTimeDeviceInfo = obj.AbsoluteTimeDeviceInfo,
                TimerBaseDeviceInfo = obj.TimerBaseDeviceInfo,

                UpdateAbsoluteTimePrinterStatus = obj.UpdateAbsoluteTimePrinterStatus,
                AbsoluteTimePrinterStatus = obj.AbsoluteTimePrinterStatus,
                TimerBasePrinterStatus = obj.TimerBasePrinterStatus,

                UpdateAbsoluteTimePrinterSynch = obj.UpdateAbsoluteTimePrinterSynch,
                AbsoluteTimePrinterSynch = obj.AbsoluteTimePrinterSynch,
                TimerBasePrinterSynch = obj.TimerBasePrinterSynch,

                UpdateAbsoluteTimeADRefresh = obj.UpdateAbsoluteTimeADRefresh,
                AbsoluteTimeADRefresh = obj.AbsoluteTimeADRefresh,
                TimerBaseADRefresh = obj.TimerBaseADRefresh,

            };

            // Returns the new GUI model; a null source throws before this point is reached.
            return newObj;
        }
        #endregion
    }
}

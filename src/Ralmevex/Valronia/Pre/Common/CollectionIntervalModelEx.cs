/*
 * Maps collection-interval settings between the GUI-side and business-side model types, with one
 * extension method for each direction. Each method builds a new target object and assigns twenty
 * properties, five for each of four scheduled tasks: device info, print job, AD refresh and
 * printer synch. The five are an enable flag, date, hour and minute parts, and an execute value.
 * Both methods list the same properties, so a GUI-to-business-to-GUI round trip gives back the
 * same values for those twenty.
 */
using System;
using System.Linq;

namespace Ralmevex.Valronia.Pre.Common
{
    /// <summary>
    /// Holds only stateless extension methods, so calls need no setup and share nothing between
    /// them.
    /// </summary>
    public static class CollectionIntervalModelEx
    {
        /// <summary>
        /// Convert the model from Gui to Biz
        /// </summary>
        /// <param name="obj">CollectionIntervalModel(Gui)</param>
        /// <returns>CollectionIntervalModel(Biz)</returns>
        public static Ralmevex.Valronia.Biz.Models.CollectionIntervalModel ToBizCollectionIntervalModel(this Ralmevex.Valronia.Gui.Models.CollectionIntervalModel obj)
        {
            // Reads obj's properties directly, so a null obj throws NullReferenceException at the
            // first read. Any property of the target type that is not listed here keeps the value
            // it had after construction.
            Ralmevex.Valronia.Biz.Models.CollectionIntervalModel newObj = new Ralmevex.Valronia.Biz.Models.CollectionIntervalModel
            {
                IsAliveDeviceInfo = obj.IsAliveDeviceInfo,
                TimeDeviceInfoDate = obj.TimeDeviceInfoDate,
                TimeDeviceInfoHour = obj.TimeDeviceInfoHour,
                TimeDeviceInfoMinute = obj.TimeDeviceInfoMinute,
                DeviceInfoExecute = obj.DeviceInfoExecute,

                IsAlivePrintJob = obj.IsAlivePrintJob,
                TimePrintJobDate = obj.TimePrintJobDate,
                TimePrintJobHour = obj.TimePrintJobHour,
                TimePrintJobMinute = obj.TimePrintJobMinute,
                PrintJobExecute = obj.PrintJobExecute,

                IsAliveADRefresh = obj.IsAliveADRefresh,
                TimeADRefreshDate = obj.TimeADRefreshDate,
                TimeADRefreshHour = obj.TimeADRefreshHour,
                TimeADRefreshMinute = obj.TimeADRefreshMinute,
                ADRefreshExecute = obj.ADRefreshExecute,

                IsAlivePrinterSynch = obj.IsAlivePrinterSynch,
                TimePrinterSynchDate = obj.TimePrinterSynchDate,
                TimePrinterSynchHour = obj.TimePrinterSynchHour,
                TimePrinterSynchMinute = obj.TimePrinterSynchMinute,
                PrinterSynchExecute = obj.PrinterSynchExecute
            };
            // Returns a new instance on each call and assigns nothing to obj.
            return newObj;
        }

        #region ToGUI
        /// <summary>
        /// Convert the model from Biz to Gui
        /// </summary>
        /// <param name="obj">CollectionIntervalModel(Biz)</param>
        /// <returns>CollectionIntervalModel(Gui)</returns>
        public static Ralmevex.Valronia.Gui.Models.CollectionIntervalModel ToGuiCollectionIntervalModel(this Ralmevex.Valronia.Biz.Models.CollectionIntervalModel obj)
        {
            // Assigns the same four task groups in the same order as the business conversion. A
            // property added to only one of the two methods is lost on a round trip.
            Ralmevex.Valronia.Gui.Models.CollectionIntervalModel newObj = new Ralmevex.Valronia.Gui.Models.CollectionIntervalModel
            {
                IsAliveDeviceInfo = obj.IsAliveDeviceInfo,
                TimeDeviceInfoDate = obj.TimeDeviceInfoDate,
                TimeDeviceInfoHour = obj.TimeDeviceInfoHour,
                TimeDeviceInfoMinute = obj.TimeDeviceInfoMinute,
                DeviceInfoExecute = obj.DeviceInfoExecute,

                IsAlivePrintJob = obj.IsAlivePrintJob,
                TimePrintJobDate = obj.TimePrintJobDate,
                TimePrintJobHour = obj.TimePrintJobHour,
                TimePrintJobMinute = obj.TimePrintJobMinute,
                PrintJobExecute = obj.PrintJobExecute,

                IsAliveADRefresh = obj.IsAliveADRefresh,
                TimeADRefreshDate = obj.TimeADRefreshDate,
                TimeADRefreshHour = obj.TimeADRefreshHour,
                TimeADRefreshMinute = obj.TimeADRefreshMinute,
                ADRefreshExecute = obj.ADRefreshExecute,

                IsAlivePrinterSynch = obj.IsAlivePrinterSynch,
                TimePrinterSynchDate = obj.TimePrinterSynchDate,
                TimePrinterSynchHour = obj.TimePrinterSynchHour,
                TimePrinterSynchMinute = obj.TimePrinterSynchMinute,
                PrinterSynchExecute = obj.PrinterSynchExecute
            };
            // As in the other direction, a null obj throws before anything is returned.
            return newObj;
        }
        #endregion
    }
}

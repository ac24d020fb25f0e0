/*
 * Builds an InfomationAddModel describing the printer status alert registered under an action
 * name. DoExecute asks the printer component for the alert handler of that name. If it is a
 * PrinterStatusParser, DoExecute copies its printer id, receiver, protocol, interval and comment,
 * then fills each status flag and supply setting through GetStatusCat. GetStatusCat answers from
 * two sources on the parser: its list of active status categories for keys that PrinterStatusUtil
 * knows, and its supply dictionary for any other key. On every path the model is set as the
 * action's result.
 */
using System.Collections.Generic;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Models;
using Ralmevex.Valronia.Biz.Printer;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    public class GetPrinterInfomationSchedulerAction : Action
    {
        /// <summary>
        /// Name of the registered alert handler to describe; a null or empty value makes DoExecute
        /// return a bare model.
        /// </summary>
        private readonly string actionName;

        /// <summary>
        /// GetPrinterInfomationSchedulerAction
        /// </summary>
        /// <param name="actionName">actionName</param>
        public GetPrinterInfomationSchedulerAction(string actionName)
        {
            this.actionName = actionName;
        }

        /// <summary>
        /// DoExecute.
        /// </summary>
        /// <param name="act">act</param>
        public override void DoExecute(Action act)
        {
            // Both early returns hand back this model with only DataBaseError set to false and
            // everything else at its defaults.
            InfomationAddModel printerInfomationModel = new InfomationAddModel { DataBaseError = false };
            if (string.IsNullOrEmpty(actionName))
            {
                act.SetResult(printerInfomationModel);
                return;
            }

            IPrinterComponent printerComponent = PrinterFactory.GetInstance().GetComponent();
            // The as-cast gives null when no handler exists or when it is some other handler type,
            // and both cases end in the bare model below.
            PrinterStatusParser printerParser = printerComponent.GetAlertEventHandler(actionName) as PrinterStatusParser;
            if (printerParser == null)
            {
                act.SetResult(printerInfomationModel);
                return;
            }

            printerInfomationModel.ActionName    = actionName;
            // StatusType is fixed to "printer" for every model built from a parser.
            printerInfomationModel.StatusType    = "printer";
            printerInfomationModel.PrinterId     = printerParser.PrinterId;
            printerInfomationModel.Receiver      = printerParser.UserId;
            printerInfomationModel.Protocol      = printerParser.Protocol;
            printerInfomationModel.Interval      = printerParser.Interval;
            printerInfomationModel.Description   = printerParser.Comment;
            // Each flag is requested as bool: for a key PrinterStatusUtil knows, it is true
            // exactly when that name appears in StatusCat, so a parser whose StatusCat holds only
            // "MediaError" gives true for MediaError and false for every other flag.
            printerInfomationModel.CoverOpenWarning = GetStatusCat<bool>("CoverOpenWarning", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.CoverOpenError   = GetStatusCat<bool>("CoverOpenError", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.DataWarning      = GetStatusCat<bool>("DataWarning", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.DataError        = GetStatusCat<bool>("DataError", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.FinisherWarning  = GetStatusCat<bool>("FinisherWarning", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.FinisherError    = GetStatusCat<bool>("FinisherError", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.FirmwareWarning  = GetStatusCat<bool>("FirmwareWarning", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.FirmwareError    = GetStatusCat<bool>("FirmwareError", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.HardwareWarning  = GetStatusCat<bool>("HardwareWarning", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.HardwareError    = GetStatusCat<bool>("HardwareError", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.JobCanceled      = GetStatusCat<bool>("JobCanceled", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.JobCanceledError = GetStatusCat<bool>("JobCanceledError", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.MediaWarning     = GetStatusCat<bool>("MediaWarning", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.MediaError       = GetStatusCat<bool>("MediaError", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.MFPWarning       = GetStatusCat<bool>("MFPWarning", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.MFPError         = GetStatusCat<bool>("MFPError", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.SecurityWarning  = GetStatusCat<bool>("SecurityWarning", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.SecurityError    = GetStatusCat<bool>("SecurityError", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.SensorWarning    = GetStatusCat<bool>("SensorWarning", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.SensorError      = GetStatusCat<bool>("SensorError", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.NetworkWarning   = GetStatusCat<bool>("NetworkWarning", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.NetworkError     = GetStatusCat<bool>("NetworkError", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.ServiceCallWarning = GetStatusCat<bool>("ServiceCallWarning", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.ServiceCall        = GetStatusCat<bool>("ServiceCall", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.StackerError       = GetStatusCat<bool>("StackerError", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.StackerWarning     = GetStatusCat<bool>("StackerWarning", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.StorageWarning     = GetStatusCat<bool>("StorageWarning", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.StorageError       = GetStatusCat<bool>("StorageError", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.SuppliesWarning    = GetStatusCat<bool>("SuppliesWarning", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.SuppliesError      = GetStatusCat<bool>("SuppliesError", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.Timeout            = GetStatusCat<bool>("Timeout", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.TimeoutWarning     = GetStatusCat<bool>("TimeoutWarning", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.Other              = GetStatusCat<bool>("Other", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.OtherWarning       = GetStatusCat<bool>("OtherWarning", printerParser.StatusCat, printerParser.SupplyCat);

            // These settings come back as strings from SupplyCat and count as selected only when
            // equal to "1"; "0" and a missing key, which yields an empty string, both give false.
            string tonerRemainsChoose = GetStatusCat<string>("TonerRemainsChoose", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.TonerRemainsChoose = (tonerRemainsChoose == "1");
            string imageDrumLifeChoose = GetStatusCat<string>("ImageDrumLifeChoose", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.ImageDrumLifeChoose = (imageDrumLifeChoose == "1");
            string beltUnitLifeChoose = GetStatusCat<string>("BeltUnitLifeChoose", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.BeltUnitLifeChoose = (beltUnitLifeChoose == "1");
            string stapleLifeChoose = GetStatusCat<string>("StapleLifeChoose", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.StapleLifeChoose = (stapleLifeChoose == "1");
            string discardTonerBoxChoose = GetStatusCat<string>("DiscardTonerBoxChoose", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.DiscardTonerBoxChoose = (discardTonerBoxChoose == "1");

            // Supply values are copied as raw strings, with an empty string when SupplyCat lacks
            // the key.
            printerInfomationModel.TonerRemains   = GetStatusCat<string>("TonerRemains", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.ImageDrumLife  = GetStatusCat<string>("ImageDrumLife", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.BeltUnitLife   = GetStatusCat<string>("BeltUnitLife", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.StapleLife     = GetStatusCat<string>("StapleLife", printerParser.StatusCat, printerParser.SupplyCat);
            printerInfomationModel.DiscardTonerBox = GetStatusCat<string>("DiscardTonerBox", printerParser.StatusCat, printerParser.SupplyCat);
            // The result is set here as well as on both early returns.
            act.SetResult(printerInfomationModel);
        }

        /// <summary>
        /// GetStatusCat.
        /// </summary>
        /// <typeparam name="T">T generics</typeparam>
        /// <param name="key">key</param>
        /// <param name="categories">categories</param>
        /// <param name="supplyCat">supplyCat</param>
        /// <returns>T generics</returns>
        private T GetStatusCat<T>(string key, IEnumerable<string> categories, IDictionary<string, string> supplyCat)
        {
            // Picks the source by key: status keys known to PrinterStatusUtil return a bool, and
            // other keys return a string from supplyCat or an empty string. T must match that
            // source, because the (T)(object) cast only succeeds for the runtime type and a
            // mismatch throws InvalidCastException.
            if (PrinterStatusUtil.GetInstance().Exists(key))
            {
                // Compares names with ordinal string equality, so case must match exactly.
                return (T)(object)categories.Any(p => p == key);
            }

            if (supplyCat.ContainsKey(key))
            {
                // Returned as stored; no trimming or parsing happens here, and the caller
                // interprets "1" and the supply values.
                return (T)(object)supplyCat[key];
            }

            // A key in neither source falls back to an empty string, which the "Choose"
            // comparisons in DoExecute read as false.
            return (T)(object)string.Empty;
        }
    }
}

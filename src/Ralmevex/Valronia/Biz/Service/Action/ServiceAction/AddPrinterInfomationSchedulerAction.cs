/*
 * Turns an InfomationAddModel into a printer alert subscription and, when run, either adds it
 * under a fresh GUID name or updates the existing one. The constructor splits the model's
 * categories into status categories and supply categories, and copies the delivery settings into a
 * SchedulerObject. DoExecute chooses add or update, registers a scheduler entry if the scheduler
 * has none for the name, and then gives a PrinterStatusParser to the printer component. On a type
 * change it deletes the inform entity under the old name after registering the new handler. It
 * returns the name it used through SetResult.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ralmevex.Valronia.Biz.Common.Action;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Models;
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Inform;
using Ralmevex.Valronia.Biz.Printer;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    [DataContract]
    public class AddPrinterInfomationSchedulerAction : Ralmevex.Valronia.Biz.Service.Action.Action
    {
        /// <summary>
        /// Mutable because DoExecute replaces it with a new GUID when adding, while oldActionName
        /// keeps the constructor value so the replaced entity can still be deleted.
        /// </summary>
        private string actionName;
        private string oldActionName;
        private readonly string printerId;
        private readonly string userId;
        private readonly List<string> statusCat;
        private readonly Dictionary<string, string> supplyCat;
        private readonly SchedulerObject obj;
        private readonly string statusType;
        /// <summary>
        /// True only when model.TypeChange equals "true" in any letter case; it forces an add under
        /// a fresh name even when an action name was supplied.
        /// </summary>
        private readonly bool typeChange;
        private string language;

        public AddPrinterInfomationSchedulerAction(InfomationAddModel model, string actionName = "")
        {
            //actionName is not null that update the alert
            this.oldActionName = this.actionName = actionName;
            printerId = model.PrinterId;
            userId = model.Receiver;
            statusType = model.StatusType;
            // A null Description becomes an empty string, so Comment is never null.
            obj = new SchedulerObject
                      {
                          Protocol = model.Protocol,
                          MailAddress = model.Receiver,
                          Interval = model.Interval,
                          Comment = model.Description ?? string.Empty,
                          Repeat = RepeatUnit.None.ToString()
                      };
            this.language = model.Language;
            statusCat = new List<string>();
            supplyCat = new Dictionary<string, string>();

            // A key PrinterStatusUtil knows is kept only when its value is "1". For example, a
            // true CoverOpenError flag becomes "1" and is added to statusCat, while a false one
            // becomes "0" and is dropped. A key it does not know goes to supplyCat whenever the
            // value is non-blank, so a "0" flag there is kept as well.
            var categories = this.GetCategories(model);
            foreach (var categorie in categories)
            {
                if (PrinterStatusUtil.GetInstance().Exists(categorie.Key))
                {
                    if (categorie.Value.Trim() == "1")
                    {
                        statusCat.Add(categorie.Key);
                    }
                }
                else
                {
                    if (categorie.Value.Trim() != string.Empty )
                    {
                        // Keys come from GetCategories, where each key appears once, so this Add
                        // never meets a duplicate key.
                        supplyCat.Add(categorie.Key, categorie.Value);
                    }
                }
            }

            if (!string.IsNullOrEmpty(model.TypeChange) && "true".Equals(model.TypeChange.ToLowerInvariant()))
            {
                this.typeChange = true;
            }

        }

        public override void DoExecute(Ralmevex.Valronia.Biz.Service.Action.Action act)
        {
            string actionType;
            // An empty name or a type change means add. A new GUID is generated, so a type change
            // never overwrites the old entry in place.
            if (string.IsNullOrEmpty(actionName) || typeChange)
            {
                actionType = "add";
                actionName = System.Guid.NewGuid().ToString();
            }
            else
            {
                actionType = "update";
            }
            IScheduler scheduler = SchedulerFactory.GetInstance().GetComponent();
            IActionConfig action = scheduler.GetActionConfig(actionName);
            // The scheduler object and its action type are registered only when no config exists
            // for the name. An existing config is reused as it is, so on update the new statusType
            // is not passed to UpdateActionType.
            if (action == null)
            {
                SchedulerRegister.Regist(actionName, obj);
                SchedulerRegister.UpdateActionType(actionName, statusType);
            }

            IPrinterComponent printerComponent = PrinterFactory.GetInstance().GetComponent();

            // The parser gets the filtered categories and the same interval, protocol and comment
            // that the scheduler object holds.
            var parser = new PrinterStatusParser(printerId, userId, statusCat, supplyCat, language)
            {
                Interval = obj.Interval,
                Protocol = obj.Protocol,
                Comment = obj.Comment
            };

            InformComponent informComponent;
            if (actionType == "add")
            {
                // The new handler is registered before the inform entity under the old name is
                // removed.
                printerComponent.ResistAlertEventHandler(actionName, parser);
                if (typeChange)
                {
                    informComponent = InformFactory.GetInstance().GetComponent();
                    informComponent.DeleteInformEntity(oldActionName);
                }
            }
            else
            {
                printerComponent.UpdateAlertEventHandler(actionName, parser);
            }
           

            // The caller gets the name actually used, which is a new GUID in the add case.
            act.SetResult(actionName);
        }

        /// <summary>
        /// Builds a fixed set of keys. Boolean flags map to "1" or "0", and supply values map to
        /// the model's string, with null turned into empty so the constructor's Trim never sees
        /// null.
        /// </summary>
        private Dictionary<string, string> GetCategories(InfomationAddModel model)
        {
            var statusCat = new Dictionary<string, string>
            {
                {"CoverOpenWarning", this.ConvertBoolToString(model.CoverOpenWarning)},
                {"CoverOpenError", this.ConvertBoolToString(model.CoverOpenError)},
                {"DataWarning", this.ConvertBoolToString(model.DataWarning)},
                {"DataError", this.ConvertBoolToString(model.DataError)},
                {"FinisherWarning", this.ConvertBoolToString(model.FinisherWarning)},
                {"FinisherError", this.ConvertBoolToString(model.FinisherError)},
                {"FirmwareWarning", this.ConvertBoolToString(model.FirmwareWarning)},
                {"FirmwareError", this.ConvertBoolToString(model.FirmwareError)},
                {"HardwareWarning", this.ConvertBoolToString(model.HardwareWarning)},
                {"HardwareError", this.ConvertBoolToString(model.HardwareError)},
                {"JobCanceled", this.ConvertBoolToString(model.JobCanceled)},
                {"JobCanceledError", this.ConvertBoolToString(model.JobCanceledError)},
                {"MediaWarning", this.ConvertBoolToString(model.MediaWarning)},
                {"MediaError", this.ConvertBoolToString(model.MediaError)},
                {"MFPWarning", this.ConvertBoolToString(model.MFPWarning)},
                {"MFPError", this.ConvertBoolToString(model.MFPError)},
                {"SecurityWarning", this.ConvertBoolToString(model.SecurityWarning)},
                {"SecurityError", this.ConvertBoolToString(model.SecurityError)},
                {"SensorWarning", this.ConvertBoolToString(model.SensorWarning)},
                {"SensorError", this.ConvertBoolToString(model.SensorError)},
                {"NetworkWarning", this.ConvertBoolToString(model.NetworkWarning)},
                {"NetworkError", this.ConvertBoolToString(model.NetworkError)},
                {"ServiceCallWarning", this.ConvertBoolToString(model.ServiceCallWarning)},
                {"ServiceCall", this.ConvertBoolToString(model.ServiceCall)},
                {"StackerError", this.ConvertBoolToString(model.StackerError)},
                {"StackerWarning", this.ConvertBoolToString(model.StackerWarning)},
                {"StorageWarning", this.ConvertBoolToString(model.StorageWarning)},
                {"StorageError", this.ConvertBoolToString(model.StorageError)},
                {"SuppliesWarning", this.ConvertBoolToString(model.SuppliesWarning)},
                {"SuppliesError", this.ConvertBoolToString(model.SuppliesError)},
                {"TonerRemainsChoose", this.ConvertBoolToString(model.TonerRemainsChoose)},
                {"ImageDrumLifeChoose", this.ConvertBoolToString(model.ImageDrumLifeChoose)},
                {"BeltUnitLifeChoose", this.ConvertBoolToString(model.BeltUnitLifeChoose)},
                {"StapleLifeChoose", this.ConvertBoolToString(model.StapleLifeChoose)},
                {"DiscardTonerBoxChoose", this.ConvertBoolToString(model.DiscardTonerBoxChoose)},
                {"Timeout", this.ConvertBoolToString(model.Timeout)},
                {"TimeoutWarning", this.ConvertBoolToString(model.TimeoutWarning)},
                {"Other", this.ConvertBoolToString(model.Other)},
                {"OtherWarning", this.ConvertBoolToString(model.OtherWarning)},
                {"TonerRemains", model.TonerRemains??string.Empty},
                {"ImageDrumLife", model.ImageDrumLife??string.Empty},
                {"BeltUnitLife", model.BeltUnitLife??string.Empty},
                {"StapleLife", model.StapleLife??string.Empty},
                {"DiscardTonerBox", model.DiscardTonerBox??string.Empty}
            };
            return statusCat;
        }

        /// <summary>
        /// Produces the "1" that the constructor compares status flags against.
        /// </summary>
        private string ConvertBoolToString(bool boolValue)
        {
            return boolValue ? "1" : "0";
        }
    }
}

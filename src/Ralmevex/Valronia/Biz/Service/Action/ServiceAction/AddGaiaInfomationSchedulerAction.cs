/*
 * Creates or updates the notification entity that reports status events by email. An empty
 * ActionName, or TypeChange set to "true", creates a new entity with a fresh GUID id. Otherwise
 * the entity named by ActionName is loaded, and if it is not found nothing is changed. The model's
 * receiver string and event switches are turned into lists, and fixed type, template and protocol
 * values are written before the entity is added or updated. On a type change, the old name's
 * scheduler entry and alert handler are removed after the new entity is added.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Models;



using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Inform;
using Ralmevex.Valronia.Biz.Common.Printer;
using System.Runtime.Serialization;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    /// <summary>
    /// ガイア情報設定のアクション
    /// </summary>
    [DataContract]
    public class AddGaiaInfomationSchedulerAction : Action
    {
        private readonly InfomationAddModel model;
        private readonly string oldActionName;
        private readonly bool typeChange;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="model">通知情報設定モデル</param>
        public AddGaiaInfomationSchedulerAction(InfomationAddModel model)
        {
            this.model = model;
            // The incoming action name is kept so that a type change can still find and remove the
            // previous registration.
            oldActionName = model.ActionName;
            // Any letter case of "true" counts, such as "True". A null value, an empty string or
            // any other text leaves typeChange false.
            if (!string.IsNullOrEmpty(model.TypeChange) && "true".Equals(model.TypeChange.ToLowerInvariant()))
            {
                typeChange = true;
            }
        }

        /// <summary>
        /// アクションの実行
        /// </summary>
        /// <param name="act">アクション</param>
        public override void DoExecute(Action act)
        {
            InformComponent compontent = InformFactory.GetInstance().GetComponent();
            InformEntity entity = null;
            bool isAdd = false;
            if (string.IsNullOrEmpty(model.ActionName) || typeChange)
            {
                isAdd = true;
                entity = new InformEntity();
                entity.EntrtyId = Guid.NewGuid().ToString();
            }
            else
            {
                entity = compontent.GetInformEntity(model.ActionName);
            }

            if (entity != null)
            {
                List<int> userList = new List<int>();
                List<int> userGroupList = new List<int>();
                
                if (!string.IsNullOrEmpty(model.Receiver))
                {
                    int id = -1;

                    // A "g." prefix marks a user group id: "g.12" adds 12 to the group list, while
                    // "42" adds 42 to the user list. Text that does not parse adds nothing and
                    // leaves both lists empty.
                    if (model.Receiver.ToLowerInvariant().StartsWith("g."))
                    {
                        string receiver = model.Receiver.Replace("g.", string.Empty);
                        if (int.TryParse(receiver, out id))
                        {
                            userGroupList.Add(id);
                        }
                    }
                    else if (int.TryParse(model.Receiver, out id))
                    {
                        userList.Add(id);
                    }
                   
                }

                List<string> eventList = new List<string>();
                if (model.DataBaseError)
                {
                    eventList.Add("database");
                }
                if (model.ReportWarning)
                {
                    eventList.Add("email");
                }
                if (model.IcCardWarning)
                {
                    eventList.Add("iccard");
                }
                // The size-exceeded event needs both the choice and its enable switch to be set.
                if (model.DataBaseSizeChoose && model.DataBaseSizeChooseEnable)
                {
                    eventList.Add("dbSizeExceed");
                }

                entity.Comment = model.Description;
                entity.EntrtyType = "GaiaStatus";
                entity.Interval = model.Interval;
                entity.MailTemplate = "GaiaStatus";
                // The counter is reset to 0 on updates as well as on adds.
                entity.Counter = 0;
                entity.Events = eventList;
                entity.Users = userList;
                entity.UserGroups = userGroupList;
                entity.Protocol = "email";
                entity.DataBaseSize = model.DataBaseSize;
                if (isAdd)
                {
                    compontent.AddInformEntity(entity);
                    if (typeChange)
                    {
                        IPrinterComponent pc = PrinterFactory.GetInstance().GetComponent();
                        IScheduler sc = SchedulerFactory.GetInstance().GetComponent();
                        // Removal uses the action name captured at construction, not the new
                        // entity's GUID.
                        sc.Unregister(oldActionName);
                        pc.DeleteAlertEventHandler(oldActionName);
                    }
                }
                else
                {
                    compontent.UpdateInformEntity(entity);
                }
            }
        }
    }
}

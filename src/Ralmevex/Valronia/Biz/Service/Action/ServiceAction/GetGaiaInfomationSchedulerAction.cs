/*
 * Builds the settings model for one system-error notification entry so it can be shown or edited.
 * It looks up the inform entity by name; if none exists, the model comes back with only its
 * default error and warning flags set. Otherwise it copies protocol, interval, comment and
 * database size, and resolves the receiver from the entity's first user or group. It then turns
 * the entity's event names into flags before setting the model as the action's result.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.Inform;

using Ralmevex.Valronia.Biz.Inform;
using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Models;
using Ralmevex.Valronia.Biz.Printer;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Service.Action;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    [Serializable]
    public class GetGaiaInfomationSchedulerAction : Ralmevex.Valronia.Biz.Service.Action.Action
    {
        private readonly String actionName;

        public GetGaiaInfomationSchedulerAction(String actionName)
        {
            this.actionName = actionName;
        }

        public override void DoExecute(Ralmevex.Valronia.Biz.Service.Action.Action act)
        {
            // These eight flags start true for every result, including the one returned when no
            // entity is found.
            InfomationAddModel model = new InfomationAddModel
            {
                FinisherWarning = true,
                FirmwareError = true,
                HardwareError = true,
                HardwareWarning = true,
                ServiceCall = true,
                ServiceCallWarning = true,
                SuppliesError = true,
                SuppliesWarning = true,
            };

            InformComponent informCom = InformFactory.GetInstance().GetComponent();
            IUserComponent userCom = UserFactory.GetInstance().GetComponent();

            InformEntity entity = informCom.GetInformEntity(actionName);

            if (entity == null)
            {
                act.SetResult(model);
                return;
            }

            model.ActionName = actionName;
            model.StatusType = "gaia";

            if (entity.Users != null && entity.Users.Count > 0)
            {
                var user = userCom.GetUser(entity.Users.First());
                if (user != null)
                {
                    model.Receiver = user.GetUserID().ToString();
                }
            }
            // When an entity has both users and groups, the group is checked second and overwrites
            // the receiver, stored as g. plus the group ID, e.g. g.4.
            if (entity.UserGroups != null && entity.UserGroups.Count > 0)
            {
                var group = userCom.GetGroup(entity.UserGroups.First());
                if (group != null)
                {
                    model.Receiver = "g." + group.GetGroupID();
                }
            }
            model.Protocol = entity.Protocol;
            model.Interval = entity.Interval;
            model.Description = entity.Comment;

            model.DataBaseSize = entity.DataBaseSize;

            if (entity.Events != null && entity.Events.Count > 0)
            {
                foreach (String type in entity.Events)
                {
                    // Event names match case-insensitively; names outside these four cases leave
                    // the model unchanged.
                    switch (type.ToLowerInvariant())
                    {
                        case "database":
                            model.DataBaseError = true;
                            break;
                        case "email":
                            model.ReportWarning = true;
                            break;
                        case "iccard":
                            model.IcCardWarning = true;
                            break;
                        case "dbsizeexceed":
                            model.DataBaseSizeChoose = true;
                            model.DataBaseSizeChooseEnable = true;
                            break;
                    }
                }
            }

            // Without a database size, the size choice is cleared even if a dbsizeexceed event set
            // it, while DataBaseSizeChooseEnable stays as set.
            if (model.DataBaseSize == null)
            {
                model.DataBaseSizeChoose = false;
            }

            act.SetResult(model);
        }

        /// <summary>
        /// Returns whether the key is in categories when PrinterStatusUtil knows the key, else the
        /// supply value for it, else an empty string. Each value is cast through object to T, so T
        /// must match that value's type or the cast throws InvalidCastException.
        /// </summary>
        private T GetStatusCat<T>(string key, IEnumerable<string> categories, IDictionary<string, string> supplyCat)
        {
            if (Ralmevex.Valronia.Biz.Printer.PrinterStatusUtil.GetInstance().Exists(key))
            {
                return (T)(Object)categories.Any(p => p == key);
            }
            else if (supplyCat.ContainsKey(key))
            {
                return (T)(Object)supplyCat[key];
            }
            else
            {
                return (T)(Object)String.Empty;
            }
        }
    }
}

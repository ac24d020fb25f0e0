/*
 * Defines a daily scheduled job that synchronizes AD users and groups, then access control users,
 * and writes the outcome to the schedule log. The constructor records the absolute time as action
 * info. GetSchedulerObj builds the schedule from the model's hour, minute and alive flag.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    [DataContract]
    public class AddAbsoluteADRefreshSchedulerAction : SchedulerAction
    {
        #region member variable

        private CollectionIntervalModel model;

        #endregion

        public AddAbsoluteADRefreshSchedulerAction(CollectionIntervalModel m)
        {
            model = m;
            // dic and the two setters come from SchedulerAction, and the time is kept under the
            // key "time".
            dic = new Dictionary<string, string> { { "time", model.AbsoultTimeADRefresh } };
            SetActionInfo(dic);
            SetActionType("AbsoluteADRefreshScheduler");
        }

        #region implements 

        public override SchedulerObject GetSchedulerObj()
        {
            // bool.Parse throws if IsAliveADRefresh is null or is anything other than true or
            // false.
            return new SchedulerObject
            {
                ExecuteData = "0",
                ExecuteHour = model.TimeADRefreshHour,
                ExecuteMinite = model.TimeADRefreshMinute,
                IsAlive = bool.Parse(model.IsAliveADRefresh),
                Repeat = RepeatUnit.Day.ToString(),
                ActionType = "AbsoluteADRefreshScheduler"
            };
        }
        public override void DoExecute(SchedulerAction act)
        {
            try
            {
                string log = string.Empty;
                IUserComponent uc = UserFactory.GetInstance().GetComponent();
                // Each sync receives the log built so far, and its return value is appended. When
                // both return empty text, the run is logged as (Nomodify).
                log += uc.SynchronizeADUser(log);
                log += uc.SynchronizeADGroup(log);
                if (log == string.Empty)
                {
                    ScheduleLog.Log(DateTime.Now, "AddAbsoluteADRefreshSchedulerAction(Nomodify)", ExecuteResult.Success, "");
                }
                else
                {
                    ScheduleLog.Log(DateTime.Now, "AddAbsoluteADRefreshSchedulerAction", ExecuteResult.Success, log);
                }
                // This runs only after both AD syncs succeed. Any exception skips it and is logged
                // as Error with empty detail, without being rethrown.
                AccessControlFactory.GetInstance().GetComponent().SyncronizeUser();
            }
            catch (Exception)
            {
                ScheduleLog.Log(DateTime.Now, "AddAbsoluteADRefreshSchedulerAction", ExecuteResult.Error, "");
            }
        }

        #endregion
    }
}

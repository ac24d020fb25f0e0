/*
 * Scheduled action that pulls users and groups from the directory, logs the outcome, and then
 * synchronizes access control. The constructor registers an empty action-info dictionary under the
 * type "ADRefreshScheduler". GetSchedulerObj turns the interval model into a Custom-repeat
 * schedule description at the model's hour. DoExecute runs on each trigger and catches every
 * exception, logging it as an Error entry instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Models;
using Ralmevex.Valronia.Biz.Common.Log;
using Ralmevex.Valronia.Biz.Service.ServiceLog;
using System.Linq;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    /// <summary>
    /// Describe of the AddADRefreshSchedulerAction.
    /// </summary>
    [DataContract]
    public class AddADRefreshSchedulerAction : SchedulerAction
    {
        /// <summary>
        /// Supplies the refresh hour and the alive flag used by GetSchedulerObj.
        /// </summary>
        private CollectionIntervalModel model;
        /// <summary>
        /// Initializes a new instance of the <see cref="AddADRefreshSchedulerAction"/> class.
        /// </summary>
        /// <param name="m">Collectioninterval settings.</param>
        public AddADRefreshSchedulerAction(CollectionIntervalModel m)
        {
            this.model = m;
            this.dic = new Dictionary<string, string>();
            SetActionInfo(dic);
            this.SetActionType("ADRefreshScheduler");
        }

        /// <summary>
        /// Gets the scheduler obj.
        /// </summary>
        /// <returns> ADRefresh Schedule Object.</returns>
        public override SchedulerObject GetSchedulerObj()
        {
            // bool.Parse throws on null or on any text other than true or false. Custom repeat
            // makes only the hour and minute count, and the minute is fixed at 0.
            return new SchedulerObject
                       {
                           ExecuteData = "0",
                           ExecuteHour = this.model.TimeADRefreshHour,
                           ExecuteMinite = "0",
                           IsAlive = bool.Parse(this.model.IsAliveADRefresh),
                           Repeat = RepeatUnit.Custom.ToString(),
                           ActionType = "ADRefreshScheduler"
                       };
        }

        /// <summary>
        /// Do execute action.
        /// </summary>
        /// <param name="act">Schedule Action.</param>
        public override void DoExecute(SchedulerAction act)
        {
            try
            {
                var str = string.Empty;
                var userComponent = UserFactory.GetInstance().GetComponent();

                // Users are synchronized before groups. The group call receives str after the user
                // result has been appended, and each call's returned text is appended to str.
                str += userComponent.SynchronizeADUserNew(str);
                str += userComponent.SynchronizeADGroupNew(str);

                // Only local users and Windows groups are counted; the selected names are used
                // only for the count.
                var userCount = (from user in userComponent.GetUser()
                                 where user.GetUserKind() == UserKind.Local
                                 select user.GetUserName()).Count();
                var groupCount = (from userGroup in userComponent.GetGroup()
                                  where userGroup.GetGroupType() == GroupType.Windows
                                  select userGroup.GetGroupName()).Count();
                
                // With no such users or groups, a no-modify entry is logged and access control is
                // not synchronized.
                if (userCount < 1 && groupCount < 1)
                {
                    ScheduleLog.Log(
                        DateTime.Now, "AddADRefreshSchedulerAction(Nomodify)", ExecuteResult.Success,
                        "");
                    return;
                }
                // Empty text from both synchronization calls is logged as no modification.
                if (str == string.Empty)
                {                    
                    ScheduleLog.Log(
                        DateTime.Now, "AddADRefreshSchedulerAction(Nomodify)", ExecuteResult.Success,
                        "");
                }
                else
                {
                    
                    ScheduleLog.Log(
                        DateTime.Now, "AddADRefreshSchedulerAction", ExecuteResult.Success,
                        str);                                    
                }
                AccessControlFactory.GetInstance().GetComponent().SyncronizeUser();
            }
            catch (Exception)
            {
                // The exception's details are not logged, and it does not propagate to the caller.
                ScheduleLog.Log(DateTime.Now, "AddADRefreshSchedulerAction", ExecuteResult.Error, "");
            }
        }
    }
}

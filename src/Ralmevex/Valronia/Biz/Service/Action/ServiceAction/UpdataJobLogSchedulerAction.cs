/*
 * Moves stored job-log schedules to a new time. IsExist collects into actionList the
 * configurations of obj.ActionType whose "PrinterID" equals obj.PrinterID. UpDateScheduler then
 * replaces them with a new AddJobLogSchedulerAction, scheduled from the "hh:mm" time string and
 * carrying the isAlive flag. Nothing changes when there is no match or time is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.Action;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    public class UpdataJobLogSchedulerAction:Action
    {
        private List<IActionConfig> actionList;
        private SchedulerObject obj;
        private readonly string sessionId;
        private string time;
        private bool isAlive;

        public UpdataJobLogSchedulerAction(SchedulerObject obj, bool isAlive, string time, string sessionId)
        {
            this.obj = obj;
            this.time = time;
            this.isAlive = isAlive;
            this.sessionId = sessionId;
        }

        public override void DoExecute(Action act)
        {
            // time must be non-null because CreatSchedulerObj splits it.
            if (IsExist() && time!=null)
            {
                UpDateScheduler();
            }
        }


        private bool IsExist()
        {
            var sc = SchedulerFactory.GetInstance().GetComponent();
            List<IActionConfig> list = new List<IActionConfig>();
            // actionList is created once and never cleared, so a second DoExecute on the same
            // instance adds the matches again.
            if (actionList == null)
            {
                actionList = new List<IActionConfig>();
            }
            list = sc.GetActionConfigByType(obj.ActionType);
            foreach (var action in list)
            {
                if (action.ActionInfo["PrinterID"]==obj.PrinterID)
                {
                    actionList.Add(action);
                }
            }
            return actionList != null && actionList.Count != 0;
        }


        private void UpDateScheduler()
        {
         string timeString="";
          // For the relative types, only the first match is updated; it is matched by printer
          // alone.
          if (obj.ActionType == "GetJobLogRelative" || obj.ActionType == "GetGroupJobLogRelative")
          {
              SchedulerFactory fac = SchedulerFactory.GetInstance();
              AddJobLogSchedulerAction schedulerAction = new AddJobLogSchedulerAction(obj, time, sessionId);
              AbstractDateTimeConfig dateTimeconfig = SchedulerRegister.CreatSchedule(CreatSchedulerObj(obj));
              var sca = fac.GetComponent();
              sca.UpdateAction(actionList[0].ActionName, schedulerAction, true, dateTimeconfig, isAlive);//一般用于外部插入调度配置

          }
          else
          {
              foreach (var action in actionList)
              {
                  
                  // For other types, each match whose stored "time" equals the requested time is
                  // updated, and the rest are left as they are.
                  if ((action.ActionInfo.TryGetValue("time", out timeString)) && timeString == time)
                  {
                      SchedulerFactory fac = SchedulerFactory.GetInstance();
                      AddJobLogSchedulerAction schedulerAction = new AddJobLogSchedulerAction(obj, time, sessionId);
                      AbstractDateTimeConfig dateTimeconfig = SchedulerRegister.CreatSchedule(CreatSchedulerObj(obj));
                      var sca = fac.GetComponent();
                      sca.UpdateAction(action.ActionName, schedulerAction, true, dateTimeconfig, isAlive);//一般用于外部插入调度配置
                  }

              }
          }
          
        }

        /// <summary>
        /// Splits time on ':', so "08:30" gives hour "08" and minute "30". A string without a colon
        /// throws when second[1] is read. Repeat, action type and timer base are copied from obj,
        /// and the date is fixed at "0".
        /// </summary>
        private SchedulerObject CreatSchedulerObj(SchedulerObject obj)
        {
            var second = time.Split(':').ToList();
            SchedulerObject scobj = new SchedulerObject();
            scobj.ExecuteData = "0";
            scobj.ExecuteHour = second[0];
            scobj.ExecuteMinite = second[1];
            scobj.Repeat = obj.Repeat;
            scobj.ActionType = obj.ActionType;
            scobj.TimerBase = obj.TimerBase;
            return scobj;
        }
    }
}

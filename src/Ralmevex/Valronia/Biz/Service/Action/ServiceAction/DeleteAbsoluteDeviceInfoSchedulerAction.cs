/*
 * Removes scheduled absolute-time device-info jobs. It fetches every scheduler action of type
 * AbsoluteDeviceInfoScheduler and unregisters each one whose stored time equals the model's
 * AbsoultTimeDeviceInfo; no result is set on the action.
 */
using System;
using Ralmevex.Valronia.Biz.Common.Action;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    [Serializable]
    public class DeleteAbsoluteDeviceInfoSchedulerAction : Ralmevex.Valronia.Biz.Service.Action.Action
    {
        public DeleteAbsoluteDeviceInfoSchedulerAction(CollectionIntervalModel m)
        {
            this.model = m;
        }

        public override void DoExecute(Ralmevex.Valronia.Biz.Service.Action.Action act)
        {
             IScheduler scheduler = SchedulerFactory.GetInstance().GetComponent();
            var actionList = scheduler.GetActionConfigByType("AbsoluteDeviceInfoScheduler");

            foreach (IActionConfig aciton in actionList)
            {
                if (aciton.ActionInfo["time"] == model.AbsoultTimeDeviceInfo)
                {
                    // An exception from Unregister is discarded, so one failing job does not stop
                    // the remaining matches from being unregistered.
                    try
                    {
                        scheduler.Unregister(aciton.ActionName);
                    }
                    catch { }
                }
            }
        }
        
        private CollectionIntervalModel model;
    }
}

/*
 * Looks up the scheduler action configs of the given type, finds the one for the printer id, and
 * returns its scheduled "time" as an hour and minute dictionary set on act. If no configs of that
 * type exist, or anything throws, the result is 1 hour 0 minutes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.Scheduler;


namespace Ralmevex.Valronia.Biz.Service.Action
{
	public class GetRestrictionReasonableIntervalAction : Action
    {
        int pid;
        string actionType;

        public GetRestrictionReasonableIntervalAction(string actionType, int pid)
        {
            this.pid = pid;
            this.actionType = actionType;
        }

		public override void DoExecute(Action act)
		{
            Dictionary<string, int> result = new Dictionary<string, int>();
            try
            {
                SchedulerFactory schedulerFactory = SchedulerFactory.GetInstance();
                IScheduler scheduler = schedulerFactory.GetComponent();
                List<IActionConfig> actiones = scheduler.GetActionConfigByType(actionType);
                List<string> rowResult = new List<string>();
                // rowResult[0] becomes the IsAlive text ("True" or "False") of the first config
                // whose PrinterID equals pid; configs with an empty ActionInfo are skipped.
                foreach (IActionConfig item in actiones)
                {
                    if (item.ActionInfo.Count() > 0)
                    {

                        if (item.ActionInfo["PrinterID"] == pid.ToString())
                        {
                            rowResult.Add(item.IsAlive.ToString());
                            break;
                        }
                    }
                }

                string ss = "";
                // Each matching config that has a time entry appends it, so rowResult[1] is the
                // first such time.
                foreach (IActionConfig item in actiones)
                {
                    if (item.ActionInfo.Count() > 0)
                    {

                        if (item.ActionInfo["PrinterID"] == pid.ToString())
                        {

                            if (item.ActionInfo.TryGetValue("time", out ss))
                            {
                                rowResult.Add(ss);
                            }
                        }
                    }
                }
                if (actiones.Count != 0)
                {
                    // For example, an alive config with time "02:30" gives hour 2 and minute 30.
                    // If configs exist but none matches pid, rowResult is empty and indexing it
                    // throws, which the catch turns into 1:00. An IsAlive of False leaves the
                    // result empty.
                    if (rowResult != null && rowResult[0].Equals("True") && !string.IsNullOrEmpty(rowResult[1]))
                    {

                        result.Add("hour", int.Parse(rowResult[1].Split(':').ToList()[0]));
                        result.Add("minute", int.Parse(rowResult[1].Split(':').ToList()[1]));
                    }
                }
                else
                {
                    // No configs of this type at all gives the default of 1 hour 0 minutes.
                    result.Add("hour", 1);
                    result.Add("minute", 0);
                }

            }
            catch (Exception ex)
            {
                result.Add("hour", 1);
                result.Add("minute", 0);
            }
            act.SetResult(result);
		}
	}
}

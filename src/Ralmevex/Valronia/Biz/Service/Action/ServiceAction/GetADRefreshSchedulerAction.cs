/*
 * Returns the alive flag and "timeADRefresh" value of the first stored "ADRefreshScheduler"
 * configuration as a dictionary, or an empty dictionary when there is no configuration.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Scheduler;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
	public class GetADRefreshSchedulerAction : Action
	{
		public override void DoExecute(Action act)
		{
			var dic = new Dictionary<string, string>();
			var schecdulerComponet = SchedulerFactory.GetInstance().GetComponent();
			var list = schecdulerComponet.GetActionConfigByType("ADRefreshScheduler");
			if (list != null && list.Count != 0)
			{
				var act1 = list[0];
				dic.Add("isAliveADRefresh", act1.IsAlive.ToString());
				// Only the first configuration is read, even when several are stored.
				dic.Add("timeADRefresh", act1.ActionInfo["timeADRefresh"]);
			}
			act.SetResult(dic);
		}
	}
}

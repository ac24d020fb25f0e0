/*
 * Fetches all scheduler configs of the given type and unregisters, by action name, each one whose
 * PrinterID info entry equals the given printer ID.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Service.ServiceLog;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    public class DeleteSchedulerByActionType : Action
    {
        /// <summary>
        /// Both values are set only by the constructor and drive the match in DoExecute.
        /// </summary>
        private String actionType;
        private String printerID;
        /// <summary>
        /// 删除接口  功能：根据任务类型和打印机ID删除对应打印机的监控调度
        /// </summary>
        /// <param name="actionType">任务类型</param>
        /// <param name="printerID">打印机ID</param>
        public DeleteSchedulerByActionType(String actionType, String printerID)
        {
            this.actionType = actionType;
            this.printerID = printerID;
        }

        /// <summary>
        /// Printer IDs are compared as strings with ordinal equality, so "3" and "03" differ; every
        /// matching config is unregistered, not just the first, and no result is set.
        /// </summary>
        public override void  DoExecute(Ralmevex.Valronia.Biz.Service.Action.Action act)
        {
            IScheduler component = SchedulerFactory.GetInstance().GetComponent();
            List<IActionConfig> list = component.GetActionConfigByType(actionType);
            for (int i = 0; i < list.Count; i++)
            {
                IActionConfig actioncon= list[i];
                if (actioncon.ActionInfo["PrinterID"] == printerID)
                {
                    component.Unregister(actioncon.ActionName);
                }
            }
        }
    }
}

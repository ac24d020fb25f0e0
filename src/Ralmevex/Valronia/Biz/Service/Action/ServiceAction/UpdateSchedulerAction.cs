/*
 * Replaces a scheduler action with a new action and a schedule built from a SchedulerObject.
 * DoExecute first builds the date-time config from obj. It then asks the scheduler component to
 * update the action named by obj.ActionName, passing the new action, true and the new schedule. No
 * result is set on the passed act.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.Mvc;
using System.ServiceModel;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceProcess;
using System.Management;
using System.Xml.XPath;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.User;
using Ralmevex.Valronia.Biz.Printer;
using Ralmevex.Valronia.Biz.Setting;
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Common.Collect;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Action;
using Ralmevex.Valronia.Biz.JobAccount;
using Ralmevex.Valronia.Biz.Models;
namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    /// <summary>
    /// 计划项目
    /// </summary>
    public class UpdateSchedulerAction : Action
    {
        /// <summary>
        /// 操作名
        /// </summary>
        private readonly string actionName;
        /// <summary>
        /// 执行信息
        /// </summary>
        private readonly IExecuteInfo info;
        /// <summary>
        /// 删除
        /// </summary>
        private readonly bool deletable;
        /// <summary>
        /// 日期时间配置
        /// </summary>
        private readonly AbstractDateTimeConfig schedule;
        private SchedulerObject obj = null;
        private SchedulerAction newAction = null;
        /// <summary>
        ///构造
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="newAction"></param>
        public UpdateSchedulerAction(SchedulerObject obj, SchedulerAction newAction)
        {
            // The constructor accepts obj and newAction without checks. A null obj fails only when
            // DoExecute reads from it.
            this.obj = obj;
            this.newAction = newAction;

        }
        //开始执行
        public override void DoExecute(Action act)
        {
            SchedulerFactory schedulerFactory = SchedulerFactory.GetInstance();
            SchedulerFactory.GetInstance().GetComponent();
            // The schedule is built before the update call, so an error from CreatSchedule stops
            // execution before anything is changed through UpdateAction.
            AbstractDateTimeConfig newSchedule = SchedulerRegister.CreatSchedule(obj);
            // Unlike the print job update, no alive flag is passed here, so this is the
            // four-argument UpdateAction call.
            schedulerFactory.GetComponent().UpdateAction(this.obj.ActionName, this.newAction, true, newSchedule);
        }
    }
}

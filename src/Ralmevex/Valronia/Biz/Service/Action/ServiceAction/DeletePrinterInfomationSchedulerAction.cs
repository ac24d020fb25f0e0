/*
 * Removes a named information action in two steps: it unregisters the action from the scheduler,
 * then deletes the printer alert event handler under the same name. No result is set, and if the
 * unregister call throws, the handler deletion is not reached.
 */
using System;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Service;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Common.User;
using System.ServiceModel;
using Ralmevex.Valronia.Biz.Authentication;
using Ralmevex.Valronia.Biz.DatabaseAccess;
using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Common.AccessControl;
namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    public class DeletePrinterInfomationSchedulerAction : Action
    {

        private string actionName;

        public DeletePrinterInfomationSchedulerAction(string actionName)
        {
            this.actionName = actionName;
        }

        public override void DoExecute(Action act)
        {
            IScheduler c = SchedulerFactory.GetInstance().GetComponent();
            c.Unregister(actionName);

            IPrinterComponent com = PrinterFactory.GetInstance().GetComponent();
            com.DeleteAlertEventHandler(actionName);

        }
    }
}

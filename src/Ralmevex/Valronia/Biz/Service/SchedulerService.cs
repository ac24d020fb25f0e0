/*
 * Service that reports SchedulerServiceAction to BizService as its action type.
 */
using System;
using Ralmevex.Valronia.Biz.Service.Action;

namespace Ralmevex.Valronia.Biz.Service
{
    public class SchedulerService : BizService
    {
        protected override Type GetActionType()
        {
            return typeof(SchedulerServiceAction);
        }
    }
}

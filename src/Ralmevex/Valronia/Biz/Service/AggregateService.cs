/*
 * Supplies AggregateServiceAction as the action type for this BizService.
 */
using System;

namespace Ralmevex.Valronia.Biz.Service
{
    public class AggregateService : BizService
    {
        protected override Type GetActionType()
        {
            return typeof(AggregateServiceAction);
        }
    }
}

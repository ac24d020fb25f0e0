/*
 * Supplies CollectServiceAction as the action type for this BizService subclass.
 */
using System;

namespace Ralmevex.Valronia.Biz.Service
{
    public class CollectService : BizService
    {
        protected override Type GetActionType()
        {
            return typeof(CollectServiceAction);
        }
    }
}

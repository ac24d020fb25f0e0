/*
 * Supplies DiscoveryServiceAction to BizService as the action type for this service.
 */
using System;

namespace Ralmevex.Valronia.Biz.Service
{
    public class DiscoveryService : BizService
    {
        protected override Type GetActionType()
        {
            return typeof(DiscoveryServiceAction);
        }
    }
}

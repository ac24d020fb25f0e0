/*
 * Service that reports SessionServiceAction to BizService as its action type.
 */
using Ralmevex.Valronia.Biz.Service.Action;
using System;

namespace Ralmevex.Valronia.Biz.Service
{
    public class SessionService : BizService
    {
        protected override Type GetActionType()
        {
            return typeof(SessionServiceAction);
        }
    }
}

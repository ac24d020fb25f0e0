/*
 * Service that reports SystemSettingServiceAction to BizService as its action type.
 */
using System;
using Ralmevex.Valronia.Biz.Service.Action;

namespace Ralmevex.Valronia.Biz.Service
{
    public class SystemSettingService : BizService
    {
        protected override Type GetActionType()
        {
            return typeof(SystemSettingServiceAction);
        }
    }
}

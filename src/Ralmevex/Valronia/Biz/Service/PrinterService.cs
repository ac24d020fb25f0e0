/*
 * Business service whose action type, given to the base class by GetActionType, is
 * PrinterServiceAction.
 */
using System;
using Ralmevex.Valronia.Biz.Service.Action;

namespace Ralmevex.Valronia.Biz.Service
{
    public class PrinterService : BizService
    {
        protected override Type GetActionType()
        {
            return typeof(PrinterServiceAction);
        }
    }
}

/*
 * Keeps the GaiaException most recently passed to Notify in Exception, overwriting any earlier
 * value even with null; the action and execute time are ignored.
 */
using System;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Common.Action
{
    public class ActionObserver : IActionObserver
    {
        public GaiaException Exception { get; private set; }

        public void Notify(IAction action, GaiaException result, DateTime executeTime)
        {
            Exception = result;
        }
    }
}

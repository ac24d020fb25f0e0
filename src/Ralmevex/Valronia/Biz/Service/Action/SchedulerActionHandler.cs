/*
 * Delegate for callbacks that receive a SchedulerAction and return nothing.
 */
using System;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public delegate void SchedulerActionHandler(SchedulerAction action);
}

/*
 * Delegate for callbacks that take an Action argument and return nothing.
 */
using System;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public delegate void ActionHandler(Action action);
}

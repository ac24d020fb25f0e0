/*
 * Delegate that takes no arguments and returns nothing.
 */
using System;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public delegate void ServiceStartThreadHandler();
}

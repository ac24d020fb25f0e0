/*
 * Outcome values for an execution, with Success as the zero default.
 */
using System;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public enum ExecuteResult
    {
        Success,
        Error,
        Done
    }
}

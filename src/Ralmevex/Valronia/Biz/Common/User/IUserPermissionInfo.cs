/*
 * Exposes a service's name and the time window bounding its execution.
 */
using System;

namespace Ralmevex.Valronia.Biz.Common.User
{
    public interface IUserPermissionInfo
    {
        DateTime GetExeFromTime();
        DateTime GetExeEndTime();
        string GetServiceName();
    }
}

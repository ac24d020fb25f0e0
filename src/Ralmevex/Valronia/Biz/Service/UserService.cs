/*
 * Business service that gives the base class UserServiceAction as its action type.
 */
using System;
using Ralmevex.Valronia.Biz.Service.Action;

namespace Ralmevex.Valronia.Biz.Service
{
    public class UserService : BizService
    {
        protected override Type GetActionType()
        {
            return typeof(UserServiceAction);
        }
    }
}

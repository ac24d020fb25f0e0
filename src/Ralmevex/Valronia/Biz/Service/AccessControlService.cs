/*
 * Supplies AccessControlServiceAction as the action type for this BizService subclass; all other
 * behavior comes from BizService.
 */
using System;

using Ralmevex.Valronia.Biz.Common.AccessControl;

namespace Ralmevex.Valronia.Biz.Service
{
    /// <summary>
    /// AccessControlServiceインターフェイスの実装
    /// </summary>
    public class AccessControlService : BizService
    {
        /// <summary>
        /// Action実装の型を返却する
        /// </summary>
        /// <returns>Action実装の型</returns>
        protected override Type GetActionType()
        {
            return typeof(AccessControlServiceAction);
        }
    }
}

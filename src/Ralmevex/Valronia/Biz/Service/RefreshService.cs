/*
 * Supplies RefreshServiceAction as the action type for this BizService subclass; all other
 * behavior comes from BizService.
 */
using System;

using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Biz.Service
{
    /// <summary>
    /// RefreshServiceインターフェイスの実装
    /// </summary>
    public class RefreshService : BizService
    {
        /// <summary>
        /// Action実装の型を返却する
        /// </summary>
        /// <returns>Action実装の型</returns>
        protected override Type GetActionType()
        {
            return typeof(RefreshServiceAction);
        }
    }
}

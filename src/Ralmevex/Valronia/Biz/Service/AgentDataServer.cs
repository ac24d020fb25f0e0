/*
 * Defines a BizService whose only override, GetActionType, tells the base service to use
 * AgentDataServerAction as its action type.
 */
using System;
using Ralmevex.Valronia.Biz.Service.Action;
using Ralmevex.Valronia.Biz.Service;
using Ralmevex.Valronia.Biz.Models;
using Ralmevex.Valronia.Biz.Printer;
using Ralmevex.Valronia.Biz.Collect;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Service.Action.PrinterAction;


namespace Ralmevex.Valronia.Biz.Service
{
    /// <summary>
    /// VALRONIA 業務サーバー側サービスのための定義
    /// </summary>
    public class AgentDataServer : BizService
    {
        /// <summary>
        /// 各アクションタイプを返す
        /// </summary>
        /// <returns>アクションタイプ</returns>
        protected override Type GetActionType()
        {
            return typeof(AgentDataServerAction);
        }
    }
}

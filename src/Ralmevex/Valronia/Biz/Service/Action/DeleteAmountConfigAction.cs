/*
 * Keeps the billing amount model given at construction, but its DoExecute body is empty, so
 * running it changes nothing and sets no result.
 */
using System;
using Ralmevex.Valronia.Biz.Models;
namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class DeleteAmountConfigAction : Action
    {
        private readonly BillingAmountModel billingAmountInfo;
        public DeleteAmountConfigAction(BillingAmountModel model)
        {
            billingAmountInfo = model;
        }
        public override void DoExecute(Action act)
        {
        }
    }
}

/*
 * Holds a BillingAmountModel given at construction. DoExecute has an empty body, so running this
 * action changes nothing.
 */
using System;
using Ralmevex.Valronia.Biz.Models;
using Ralmevex.Valronia.Biz.Common.JobAccount;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using Ralmevex.Valronia.Biz.Common.Scheduler;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class UpdateAmountConfigAction : Action
    {
        private readonly BillingAmountModel billingAmountInfo;

        public UpdateAmountConfigAction(BillingAmountModel model)
            : base()
        {
            this.billingAmountInfo = model;
        }

        public override void DoExecute(Action act)
        {

        }
    }
}

/*
 * Fetches one cost formula by the name fixed at construction: the job account component comes from
 * the factory's shared instance, the lookup runs by that name, and the parsed model is handed back
 * through the caller's action.
 */
using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Common.JobAccount;
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Biz.Service.Action.JobAccountAction
{
    public class GetFormulaAction : Action
    {
        private readonly string costName;
        private readonly string sessionID;
        public GetFormulaAction(string costname, string sessionID)
        {
            this.costName = costname;
            this.sessionID = sessionID;
        }
        /// <summary>
        /// Returns the named cost formula as a model, or null when it does not exist.
        /// </summary>
        public override void DoExecute(Action act)
        {
            IJobAccountComponent jac = JobAccountFactory.GetInstance().GetComponent();
            var formula = jac.GetFormula(costName);
            FormulaModel fm = null;
            if (formula != null)
            {
                fm = Tools.ParseToFormulaModel(formula);
            }
            // The result is stored on the action passed in as act, not on this instance, so
            // callers must read it from the action they supplied.
            act.SetResult(fm);
        }
    }
}

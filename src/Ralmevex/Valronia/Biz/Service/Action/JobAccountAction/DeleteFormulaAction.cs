using System;
using Ralmevex.Valronia.Biz.Common.JobAccount;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Biz.Service.Action.JobAccountAction
{
    /// <summary>
    /// Class DeleteFormulaAction
    /// </summary>
    public class DeleteFormulaAction : Action
    {
        private readonly FormulaModel formula;
        private readonly string costName;
        private readonly string sessionID;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteFormulaAction" /> class.
        /// </summary>
        /// <param name="costname">The costname.</param>
        /// <param name="sessionID">The session ID.</param>
        public DeleteFormulaAction(string costname, string sessionID)
        {
            this.costName = costname;
            this.sessionID = sessionID;
        }

        /// <summary>
        /// Does the execute.
        /// </summary>
        /// <param name="act">The act.</param>
        public override void DoExecute(Action act)
        {
            IJobAccountComponent component = JobAccountFactory.GetInstance().GetComponent();
            // The formula is found only by cost name, and nothing is set as a result of act.
            component.DeleteFormula(costName);
        }
    }
}

/*
 * Assigns the named cost formula to one printer through the job account component. The session id
 * is stored by the constructor, and no result is set on the action passed in.
 */
using Ralmevex.Valronia.Biz.Common.JobAccount;
using Ralmevex.Valronia.Biz.Common.Session;

namespace Ralmevex.Valronia.Biz.Service.Action.JobAccountAction
{
    public class SetPrinterFormulaAction : Action
    {
        private readonly int printerId;
        private readonly string costName;
        private readonly string sessionId;


        public SetPrinterFormulaAction(int PrinterID, string costName, string sessionId)
        {
            this.printerId = PrinterID;
            this.costName = costName;
            this.sessionId = sessionId;

        }

        public override void DoExecute(Action act)
        {
            IJobAccountComponent compo = JobAccountFactory.GetInstance().GetComponent();
            // Only the printer id and cost name are sent to the component.
            compo.SetPrinterFormula(printerId, costName);
        }

    }
}

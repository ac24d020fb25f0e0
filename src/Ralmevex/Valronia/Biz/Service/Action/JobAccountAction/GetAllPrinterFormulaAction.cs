/*
 * Loads every printer formula from job accounting as XML and returns them as a list of
 * FormulaModel, one per child element. A null formula document gives an empty list.
 */
using System.Collections.Generic;
using System.Xml;
using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Common.JobAccount;
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Biz.Service.Action.JobAccountAction
{
    public class GetAllPrinterFormulaAction : Action
    {
        private readonly string sessionID;
        public GetAllPrinterFormulaAction(string sessionID)
        {
            this.sessionID = sessionID;
        }
        public override void DoExecute(Action act)
        {
            IJobAccountComponent jac = JobAccountFactory.GetInstance().GetComponent();
            var formula = jac.GetAllPrinterFormula();
            List<FormulaModel> fm = new List<FormulaModel>();
            if (formula != null){
                // The foreach casts each child node to XmlElement, so a text or comment child
                // throws InvalidCastException.
                foreach (XmlElement element in formula.ChildNodes)
                {
                    FormulaModel nfm = Tools.ParseToFormulaModel(element);
                    fm.Add(nfm);
                }
            }
            act.SetResult(fm);
        }
    }
}

/*
 * Looks up the formula XML for one printer and returns its first "cost" child parsed into a
 * FormulaModel with FormulaExist set. When the printer has no formula or no cost element, it
 * returns an empty FormulaModel with FormulaExist false.
 */
using System;
using System.Linq;
using System.Xml;
using Ralmevex.Valronia.Biz.Models;
using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Common.JobAccount;


namespace Ralmevex.Valronia.Biz.Service.Action.JobAccountAction
{

    public class GetPrinterFormulaAction : Action
    {
        private readonly int printerId;
        private readonly string sessionID; 

        public GetPrinterFormulaAction(int PrinterId, string sessionID)
        {
            this.printerId = PrinterId;
            this.sessionID = sessionID;
        }

        public override void DoExecute(Action act)
        {
            IJobAccountComponent jAMaintenance = JobAccountFactory.GetInstance().GetComponent();
            var printer = jAMaintenance.GetPrinterFormula(printerId);
            if (printer != null)
            {
                // The query casts every child node to XmlElement, and the early return keeps only
                // the first match.
                foreach (XmlElement t2 in from XmlElement t1 in printer.ChildNodes where t1.Name.Equals("cost") select t1)
                {
                    FormulaModel formula = t2.ParseToFormulaModel();
                    formula.FormulaExist = true;
                    act.SetResult(formula);
                    return;
                }
            }            
            act.SetResult(new FormulaModel{FormulaExist = false});
        }
    }
}

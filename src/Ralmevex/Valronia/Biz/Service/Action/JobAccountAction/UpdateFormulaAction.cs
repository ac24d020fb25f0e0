/*
 * Converts a formula model into an XML element with ModelEx.ParseToXmlElement and hands that
 * element to the job account component's UpdateFormula. No result is set on the action passed in.
 */
using System;
using System.Xml;
using Ralmevex.Valronia.Biz.Models;
namespace Ralmevex.Valronia.Biz.Service.Action.JobAccountAction
{
    public class UpdateFormulaAction : Action
    {
        private readonly FormulaModel formula;
        private readonly string sessionID;
        public UpdateFormulaAction(FormulaModel formula, string sessionID)
        {
            this.formula = formula;
            this.sessionID = sessionID;
        }
        public override void DoExecute(Action act)
        {
            Common.JobAccount.IJobAccountComponent component=Common.JobAccount.JobAccountFactory.GetInstance().GetComponent();
            XmlElement node=ModelEx.ParseToXmlElement(formula);
            component.UpdateFormula(node);
        }
    }
}

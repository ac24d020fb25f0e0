using System.Xml;
using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Common.JobAccount;
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Biz.Service.Action.JobAccountAction
{
    public class CreateFormulaAction : Action {
        private readonly string _costName;
        private readonly int _printerId;
        private readonly XmlElement _spec;
        private readonly string _sessionId = string.Empty;

        public CreateFormulaAction(string costname, int printerID, XmlElement spec, string sessionID) 
        {
            this._costName = costname;
            this._printerId = printerID;
            this._spec = spec;
            this._sessionId = sessionID;
        }

        /// <summary>
        /// Creates a cost formula for the printer and hands back its cost element as a model; with
        /// no cost element returned, the model is a new, empty FormulaModel.
        /// </summary>
        public override void DoExecute(Action act) 
        {
            IJobAccountComponent jb = JobAccountFactory.GetInstance().GetComponent();
            XmlElement element = jb.CreateFormula(this._costName, this._printerId, this._spec);
            FormulaModel res = new FormulaModel();
            if (element != null)
            {
                foreach (XmlElement item in element.ChildNodes)
                {
                    res = item.ParseToFormulaModel();
                }
            }
            act.SetResult(res);
        }
    }
}

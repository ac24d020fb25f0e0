using System.Collections.Generic;
using System.Xml;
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
        /// Creates a cost formula for the printer. The child elements of the returned XML are
        /// collected into dic, but the result handed back is a new, empty FormulaModel.
        /// </summary>
        public override void DoExecute(Action act) 
        {
            IJobAccountComponent jb = JobAccountFactory.GetInstance().GetComponent();
            XmlElement element = jb.CreateFormula(this._costName, this._printerId, this._spec);
            FormulaModel res = new FormulaModel();
            Dictionary<string, string> dic = new Dictionary<string, string>();
            if (element != null)
            {
                foreach (XmlElement item in element.ChildNodes)
                {
                    dic[item.Name] = item.InnerText;
                }
            }
            act.SetResult(res);
        }
    }
}

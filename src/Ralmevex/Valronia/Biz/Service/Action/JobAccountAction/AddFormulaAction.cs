/*
 * Adds a formula through the job account component. The model is converted to an XmlElement with
 * ModelEx.ParseToXmlElement and passed to AddFormula. No result is set on the action.
 */
using System;
using Ralmevex.Valronia.Biz.Common.JobAccount;

namespace Ralmevex.Valronia.Biz.Service.Action.JobAccountAction
{
    #region 增加公式处理类

    /// <summary>
    /// ADD Formula
    /// </summary>
    public class AddFormulaAction : Action
    {
        private readonly Models.FormulaModel formula;

        private readonly string sessionID;

        /// <summary>
        /// ADD Formula
        /// </summary>
        /// <param name="formula">model</param>
        /// <param name="sessionID">seesion id</param>
        public AddFormulaAction(Models.FormulaModel formula, string sessionID)
        {
            this.formula = formula;
            this.sessionID = sessionID;
        }

        /// <summary>
        /// before Execute
        /// </summary>
        /// <param name="act">action</param>
        public override void DoExecute(Action act)
        {
            IJobAccountComponent jobAccountComponent = JobAccountFactory.GetInstance().GetComponent();

            System.Xml.XmlElement xeFormula = null;
            // A null model is not converted, and AddFormula then receives null.
            if (formula != null)
            {
                xeFormula = Models.ModelEx.ParseToXmlElement(formula);
            }

            jobAccountComponent.AddFormula(xeFormula);
        }
    }

    #endregion
}

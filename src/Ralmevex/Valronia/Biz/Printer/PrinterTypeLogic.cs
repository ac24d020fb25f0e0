/*
 * Base for a condition check over printer property values that also carries a list of operations.
 * Subclasses implement Execute to test the values and reach the list through Oprations.
 */
using System;
using System.Collections.Generic;

using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Printer
{
    /// <summary>
    /// 条件验证类，成立执行相应动作
    /// </summary>
    public abstract class PrinterTypeLogic
    {
        /// <summary>
        /// The list is created on the first AddOpration, so Oprations is null until then.
        /// </summary>
        private List<PrinterTypeOperation> oprations;

        protected List<PrinterTypeOperation> Oprations
        {
            get { return oprations; }
        }

        /// <summary>
        /// Execute
        /// </summary>
        /// <param name="propertyValues">propertyValues</param>
        /// <returns>bool</returns>
        public abstract bool Execute(Dictionary<PrinterTypeProperty, Object> propertyValues);

        /// <summary>
        /// AddOpration
        /// </summary>
        /// <param name="opration">opration</param>
        public void AddOpration(PrinterTypeOperation opration)
        {
            if (oprations == null) 
            {
                this.oprations = new List<PrinterTypeOperation>();
            }
            this.oprations.Add(opration);
        }

        /// <summary>
        /// DeleteOpration
        /// </summary>
        /// <param name="opration">opration</param>
        public void DeleteOpration(PrinterTypeOperation opration)
        {
            // Before any AddOpration the list is null, and this line throws
            // NullReferenceException. An operation not in the list raises GaiaException, and when
            // an operation appears more than once only its first entry is removed.
            if (!oprations.Contains(opration))
            {
                throw new GaiaException("Not exists opration",GaiaError.ERR_INVALID_PARAM,GaiaLevel.LEVEL_CRITICAL);
            }
            this.oprations.Remove(opration);
        }
    }
}

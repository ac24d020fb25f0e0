using Ralmevex.Valronia.Gui.Models;
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using System.Xml;

namespace Ralmevex.Valronia.Gui.Services.Printer.Interface
{
    /// <summary>
    /// Billing formulas, keyed by cost name.
    /// </summary>
    public interface IJobAccountEdit : IDisposable
    {
        /// <summary>
        /// # Add Formula
        /// </summary>
        void AddFormula(FormulaModel model);

        /// <summary>
        /// # Update Formula
        /// </summary>
        void UpdateFormula(FormulaModel model);

        /// <summary>
        /// # Delete Formula
        /// </summary>
        void DeleteFormula(string costname);

        /// <summary>
        /// # Get Formula
        /// </summary>
        FormulaModel GetFormula(string costname);

        /// <summary>
        /// Lists formulas across printers.
        /// </summary>
        List<FormulaModel> GetAllPrinterFormula();

        /// <summary>
        /// Get Cost
        /// </summary>
        IEnumerable<SelectListItem> GetSelectFormula();

        /// <summary>
        /// # Set Printer Formula
        /// </summary>
        FormulaModel GetPrinterFormula(Int32 printer);

        /// <summary>
        /// # Create Formula
        /// </summary>
        FormulaModel CreateFormula(string costname, int printerID, XmlElement spec);

        /// <summary>
        /// デフォルトのかく課金名の名前か
        /// </summary>
        /// <param name="costname"></param>
        /// <returns></returns>
        bool IsDefaultCostName(string costname);

        /// <summary>
        /// 指定printerの課金設定を設定する
        /// </summary>
        /// <param name="printerID"></param>
        /// <param name="costname"></param>
        void SetPrinterFormula(int printerID, string costname);
    }
}

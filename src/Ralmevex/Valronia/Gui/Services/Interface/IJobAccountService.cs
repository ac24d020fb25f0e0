/*
 * Contract for cost formulas named by cost name: add, update, delete and fetch them, list printer
 * formulas, get or assign a printer's formula, build one from an XmlElement spec, and test for the
 * default name.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Gui.Models;
using System.Xml;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    public interface IJobAccountService: IDisposable
    {
        void AddFormula(FormulaModel model);
        void UpdateFormula(FormulaModel model);
        void DeleteFormula(string costname);
        FormulaModel GetFormula(string costname);
        List<FormulaModel> GetAllPrinterFormula();
        FormulaModel GetPrinterFormula(int printer);
        FormulaModel CreateFormula(string costname, int printerID, XmlElement spec);
        bool IsDefaultCostName(string costname);
        void SetPrinterFormula(int printerID, string costname);
    }
}

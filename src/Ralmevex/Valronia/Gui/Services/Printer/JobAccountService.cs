/*
 * Wraps the imported job-account service for the GUI. Each formula operation is forwarded
 * unchanged to JobAccountGetter, which must be composed before use: add, update, delete, lookup,
 * per-printer get and set, and creation from an XML spec. GetSelectFormula turns the formula list
 * into drop-down entries. Dispose releases the base service and then the imported one.
 */
using System.Collections.Generic;
using System.Linq;
using Ralmevex.Valronia.Gui.Services.Printer.Interface;
using Ralmevex.Valronia.Gui.Models;
using System.Xml;
using Ralmevex.Valronia.Gui.Services.Interface;
using System.ComponentModel.Composition;
using System.Web.Mvc;

namespace Ralmevex.Valronia.Gui.Services.Printer
{
    public class JobAccountService : CommonService, IJobAccountEdit
    {
        #region DI

        [Import]
        public IJobAccountService JobAccountGetter { get; set; }

        #endregion

        public void AddFormula(FormulaModel model)
        {
            JobAccountGetter.AddFormula(model);
        }
        public void UpdateFormula(FormulaModel model)
        {
            JobAccountGetter.UpdateFormula(model);
        }
        public void DeleteFormula(string costname)
        {
            JobAccountGetter.DeleteFormula(costname);
        }
        public FormulaModel GetFormula(string costname)
        {
            return JobAccountGetter.GetFormula(costname);
        }

        public List<FormulaModel> GetAllPrinterFormula()
        {
            return JobAccountGetter.GetAllPrinterFormula();
        }

        public IEnumerable<SelectListItem> GetSelectFormula()
        {
            // The formula list is fetched when this method runs, but the Select is deferred, so
            // entries are built only when the caller enumerates them. CostName is both label and
            // posted value, so a selection maps back to a formula by name.
            return JobAccountGetter.GetAllPrinterFormula().Select(model => new SelectListItem
            {
                Text = model.CostName,
                Value = model.CostName
            });
        }

        public FormulaModel GetPrinterFormula(int printerId)
        {
            return JobAccountGetter.GetPrinterFormula(printerId);
        }

        public FormulaModel CreateFormula(string costname, int printerID, XmlElement spec)
        {
            return JobAccountGetter.CreateFormula(costname, printerID, spec);
        }
        public bool IsDefaultCostName(string costname)
        {
            return JobAccountGetter.IsDefaultCostName(costname);
        }
        /// <summary>
        /// This hides the base Dispose the same way EditPrinterInfoService does. It disposes the
        /// base first, then the imported service if it was composed.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();

            if (JobAccountGetter != null)
            {
                JobAccountGetter.Dispose();
            }
        }

        public void SetPrinterFormula(int printerID, string costname)
        {
            JobAccountGetter.SetPrinterFormula(printerID, costname);
        }
    }
}

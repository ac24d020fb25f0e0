/*
 * Contract for printer lookup and editing on MVC pages. It fetches an IPrinter, builds
 * SelectListItem dropdowns of printers, ids and groups, reads properties or PJL information, and
 * checks a printer id. Settings can be written one key at a time or as a whole dictionary.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Printer;
using System.ComponentModel.Composition;


namespace Ralmevex.Valronia.Gui.Services.Interface
{
    public interface IEditPrinterInfoService : IDisposable
    {
        IPrinter GetPrinter(int id);
        
        IEnumerable<SelectListItem> GetSelectPrinter();
        IEnumerable<SelectListItem> GetSelectPrinterID();
        IEnumerable<SelectListItem> GetNoneFxSelectPrinter();

        IEnumerable<SelectListItem> GetSelectPrinterAndGroup();

        IEnumerable<SelectListItem> GetSelectPrinterAndGroup(bool getAll);

        Dictionary<string,string> GetPrinterProperty(string printerID);

        Dictionary<string, string> GetPrinterInfoFromPJL(string printerID, List<string> type);

        bool GetDisabledPrintRoleNameMsgFlag(List<string> printerIDList);

        bool CheckPrinter(string printerID);

        void SavePrinterDictionary(int printerId, Dictionary<string, string> data);

        void SetPrinterSetting(int printerId, string key, string value);

        string GetPrinterSetting(int id, string key);

        /// <summary>
        /// Takes the same input as SavePrinterDictionary but returns a bool, where that method
        /// returns nothing.
        /// </summary>
        bool TrySavePrinterDictionary(int p, Dictionary<string, string> dicData);
    }
}

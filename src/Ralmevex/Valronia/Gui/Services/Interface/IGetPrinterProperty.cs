/*
 * Contract for reading printer properties by string id, singly or all at once; its last two
 * members match those in IEditPrinterInfoService.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    public interface IGetPrinterProperty : IDisposable
    {
        string GetPrinterProperty(string id, string key);

        Dictionary<string, string> GetPrinterProperties(string id);

        Dictionary<string, string> GetPrinterInfoFromPJL(string printerID, List<string> type);

        bool GetDisabledPrintRoleNameMsgFlag(List<string> printerIDList);
    }
}

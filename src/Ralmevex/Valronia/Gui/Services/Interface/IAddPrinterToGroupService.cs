/*
 * Contract for string-returning lookups: printer results by a string or nullable-int selection
 * plus a type, a group name by nullable id, and printer modes.
 */
using System;
using System.ComponentModel.Composition;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Printer;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    public interface IAddPrinterToGroupService : IDisposable
    {

        string GetAllPrinterResult(string subPrintersSelectResult, string Type);

        string GetGroupName(int? groupid);

        string GetAllPrinterResult(int? subPrintersSelectResult, string Type);

        string GetAllPrinterResult(int? subPrintersSelectResult, string Type,string a);

        string GetPrintersMode(string printesStr);
    }
}

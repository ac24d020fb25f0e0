/*
 * Contract for nesting one printer group under another by their ids, returning an IPrinterGroup.
 */
using System;
using System.ComponentModel.Composition;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Printer;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    public interface IAddSubPrinterGroupToPrinterGroup : IDisposable
    {
        IPrinterGroup AddSubPrinterGroupToPrinterGroup(int parentGroupId, int parentChildId);
    }
}

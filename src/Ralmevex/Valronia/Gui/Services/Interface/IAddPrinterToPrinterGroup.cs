/*
 * Contract for adding a list of printer ids to a group given by id, returning that IPrinterGroup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Printer;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    public interface IAddPrinterToPrinterGroup : IDisposable
    {
        IPrinterGroup AddPrinterToPrinterGroup(int gGroupId, List<int> pidList);
    }
}

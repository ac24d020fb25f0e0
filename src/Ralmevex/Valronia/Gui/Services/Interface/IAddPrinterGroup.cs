/*
 * Contract for creating a printer group from a display name and a property dictionary, returning
 * the new IPrinterGroup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Printer;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    public interface IAddPrinterGroup : IDisposable
    {
        IPrinterGroup AddPrinterGroup(string displayName, Dictionary<string, string> propertys);
    }
}

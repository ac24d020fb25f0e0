/*
 * Contract that turns multi-valued conditions into a string dictionary of printer information.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    public interface IGetPrinterInfo : IDisposable
    {
        Dictionary<string, string> GetPrinterInfo(Dictionary<string, List<string>> condition);
    }
}

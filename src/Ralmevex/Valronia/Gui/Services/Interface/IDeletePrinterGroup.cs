/*
 * Contract for deleting one printer group by its integer id.
 */
using System;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    public interface IDeletePrinterGroup : IDisposable
    {

        void DeletePrinterGroup(int groupID);
    }
}

/*
 * Contract for updating a printer group's properties by id, returning the group, and for removing
 * one printer from a group.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Printer;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    public interface IEditPrinterGroup :IDisposable
    {
        IPrinterGroup EditPrinterGroup(int groupId, Dictionary<string, string> properties);

        void DeletePrinterFromGroup(int groupID, int printerID);
    }
}

/*
 * Contract for reading printer groups: all groups, the groups containing a given printer, or one
 * group by id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Printer;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
	public interface IGetPrinterGroup : IDisposable
	{
		List<IPrinterGroup> GetPrinterGroup();
		
        List<IPrinterGroup> GetPrinterGroupByPrinter(int printerId);

		IPrinterGroup GetPrinterGroup(int groupId);
	}
}

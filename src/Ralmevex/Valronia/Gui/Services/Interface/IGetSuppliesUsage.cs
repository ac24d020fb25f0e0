/*
 * Contract for supplies usage as a string dictionary from multi-valued conditions, plus
 * per-printer limits.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Gui.Models;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
	public interface IGetSuppliesUsage : IDisposable
	{
		Dictionary<string, string> GetSuppliesUsage(Dictionary<string, List<string>> condition);

        Dictionary<string, string> GetTonerLimit(int printerid);//获取机器色材上限Toner Limit
	}
}

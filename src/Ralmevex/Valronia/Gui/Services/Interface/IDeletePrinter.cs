using System;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
	/// <summary>
	/// One printer, keyed by int id; IDeletePrinterList deletes several by string id.
	/// </summary>
	public interface IDeletePrinter : IDisposable
	{
		/// <summary>
		/// 删除打印机
		/// </summary>
        /// <param name="printerId">打印机id</param>
		void DeletePrinter(int printerId);
	}
}

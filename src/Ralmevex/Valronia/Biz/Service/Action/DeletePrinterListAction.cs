/*
 * Deletes each printer whose ID appears in the list, looking each one up by its integer value; no
 * result is set.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Service.Action
{
	public class DeletePrinterListAction : Action
	{
		private readonly List<string> printerIdList;

		public DeletePrinterListAction(List<string> printerIdList)
		{
			this.printerIdList = printerIdList;
		}

		public override void DoExecute(Action act)
		{
			IPrinterComponent printerComponent = PrinterFactory.GetInstance().GetComponent();
			foreach (string printerId in printerIdList)
			{
				// int.Parse throws on a non-numeric ID, which stops the loop and leaves any
				// earlier printers already deleted.
				IPrinter printer = printerComponent.GetPrinter(int.Parse(printerId));
				printer.Delete();
			}
		}
	}
}

/*
 * Builds one combined DataTable of printer data and hands it to an aggregate object that renders
 * the report. The columns are the union of the columns of every printer's table. The rows come
 * only from the printers chosen in printerList, so a row has empty cells for columns its own
 * printer lacks. The aggregate object is created from xmlID and given the view format. It is then
 * executed with the table and the session ID, and its string output becomes the action's result.
 */
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.Printer;
using System.Collections.Generic;
using System.Data;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class GetMngDataReportAction : Action
    {
        private string xmlID;
        private List<string> printerList;
        private string viewFormat;
        private string sessionID;
        public GetMngDataReportAction(string xmlID, List<string> printerList, string viewFormat, string sessionID)
        {
            this.xmlID = xmlID;
            this.printerList = printerList;
            this.viewFormat = viewFormat;
            this.sessionID = sessionID;
        }
        public override void DoExecute(Action act)
        {
            List<IPrinter> printers = GetStatusLogReportAction.GetPrinters(printerList);
            DataTable printerTable = new DataTable();
            // Columns are collected from all printers, not only the selected ones, so the report
            // layout does not depend on which printers are chosen.
            List<IPrinter> allPrinters = PrinterFactory.GetInstance().GetComponent().GetAllPrinters().GetPrinters();
            foreach (var v in allPrinters)
            {
                foreach (var column in v.GetPrinterTable().Columns)
                {
                    if (!printerTable.Columns.Contains(column.ToString()))
                    {
                        // Columns.Add(string) creates a string-typed column, so copied values are
                        // stored as text in the combined table.
                        printerTable.Columns.Add(column.ToString());
                    }
                }
            }
            foreach (IPrinter v in printers)
            {
                DataTable tempPrinterTable = v.GetPrinterTable();
                foreach (DataRow row in tempPrinterTable.Rows)
                {
                    DataRow newRow = printerTable.NewRow();
                    foreach (var column in tempPrinterTable.Columns)
                    {
                        // Values are copied by column name, which lets a printer table with a
                        // different column order or a subset of the columns fit the union table.
                        newRow[column.ToString()] = row[column.ToString()];
                    }
                    printerTable.Rows.Add(newRow);
                }
            }
            IAggregateObject agregateObject = AggregateFactory.GetInstance().GetComponent().CreateAggregateObject(xmlID);
            agregateObject.InitOutputFormater(viewFormat);
            {

                string result = agregateObject.Execute(printerTable, sessionID);
                this.SetResult(result);
            }
        }
    }
}

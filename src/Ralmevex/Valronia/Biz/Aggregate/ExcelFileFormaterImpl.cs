/*
 * Turns an aggregate result table into an Excel file for a user session. The public FormatData
 * reads the chosen columns, rows and two threshold values from the session, asks GetViewColumns
 * for a SheetView and picks a writer based on which parts of that view are filled. The Interop
 * writer starts an Excel instance and fills titles, columns, rows and footers in that order,
 * sharing a cursor of four ref counters between these steps. It then autofits the columns, saves
 * under a fresh file name and closes Excel whether or not an error occurred. FormatDataShow is not
 * supported and returns null.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.Session;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.User;
using Microsoft.Office.Interop.Excel;
using DataTable = System.Data.DataTable;

#endregion Using Directives

namespace Ralmevex.Valronia.Biz.Aggregate
{
    public partial class ExcelFileFormaterImpl : FileFormater
    {
        #region Constants

        private const string AGGREGATEEXCELFOLDER = "Aggregate.FolderPath";
        private const string FILETYPE = ".xls";
        private const string FILENAME = "AggregateExcel";
        private const int EXCELROWS = 10000;
        /// <summary>
        /// Header of an XML Spreadsheet document that declares the Excel namespaces and five cell
        /// styles; XMLSSSHEETB, XMLSSSHEETE and XMLSSEND wrap the content as one sheet named Sheet1
        /// inside one workbook.
        /// </summary>
        private const string XMLSSHEAD = "<?xml version=\"1.0\"?>\r\n<?mso-application progid=\"Excel.Sheet\"?>\r\n<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\"\r\n xmlns:o=\"urn:schemas-microsoft-com:office:office\"\r\n xmlns:x=\"urn:schemas-microsoft-com:office:excel\"\r\n xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\"\r\n xmlns:html=\"http://www.w3.org/TR/REC-html40\">\r\n<Styles>\r\n<Style ss:ID=\"Default\"><Alignment ss:Vertical=\"Center\" ss:Horizontal=\"Center\"/></Style>\r\n<Style ss:ID=\"Number\"><Alignment ss:Vertical=\"Center\" ss:Horizontal=\"Right\"/></Style>\r\n<Style ss:ID=\"Text\"><Alignment ss:Vertical=\"Center\" ss:Horizontal=\"Left\"/></Style>\r\n<Style ss:ID=\"RowTitle\"><Alignment ss:Vertical=\"Center\" ss:Horizontal=\"Right\"/></Style>\r\n<Style ss:ID=\"ColTitle\"><Alignment ss:Vertical=\"Center\" ss:Horizontal=\"Center\"/></Style>\r\n</Styles>\r\n";
        private const string XMLSSEND = "</Workbook>";
        private const string XMLSSSHEETB = "<Worksheet ss:Name=\"Sheet1\">\r\n<Table ss:DefaultRowHeight=\"15\">";
        private const string XMLSSSHEETE = "</Table></Worksheet>";

        #endregion Constants

        /// <summary>
        /// Not supported by this formater
        /// </summary>
        /// <param name="data">the datatable</param>
        /// <returns>always null</returns>
        public override string FormatDataShow(DataTable data, string filepath, string sessionID, IAggregateCondition condition)
        {
            return null;
        }


        public override string FormatData(DataTable data, string filepath, String sessionID, IAggregateCondition condition)
        {
            #region user session

            ISessionComponent sessionComponent = SessionFactory.GetInstance().GetComponent();
            ISession session = sessionComponent.GetSession(sessionID);

            IUser user = GetUser(sessionID, condition);

            #endregion

            // Session values are cast directly, so a stored value of another type makes these
            // casts throw InvalidCastException.
            List<string> columnsIDs = (List<string>)session.GetProperty("columns");
            List<string> rowsIDs = (List<string>)session.GetProperty("rows");
            string thresholdPercent = (string)session.GetProperty("thresholdPercent");
            string thresholdValue = (string)session.GetProperty("thresholdValue");
            int percent = StrToInt(thresholdPercent);
            int value = StrToInt(thresholdValue);
            // A null view means nothing can be written, and the method returns an empty string
            // instead of a file name.
            SheetView sheetView = GetViewColumns(user, filepath, rowsIDs, percent, value);
            if (sheetView != null)
            {
                // Filled view columns take the XMLSS route. Otherwise, filled column definitions
                // or row definitions both lead to the Interop writer. Only when all three are
                // empty does the overload receive the session column and row IDs.
                if (sheetView.GetColumns().Count != 0) {
                    return FormatDataXmlss(data,sheetView.GetColumns(), sessionID,condition);
                } else {
                    if (sheetView.GeCols().Count != 0) {
                      return FormatData(data, sheetView, sessionID, condition);
                    } else if (sheetView.GetRowView().Count != 0) {
                       return FormatData(data, sheetView, sessionID, condition);
                    } else {
                        return FormatData(data, sheetView, columnsIDs, rowsIDs, sessionID, condition);
                    }
                }

            } else
            {
                return string.Empty;
            }


        }


        /// <summary>
        /// To form an excel file
        /// </summary>
        /// <param name="data">the datatable data</param>
        /// <param name="sheetView">the data view</param>
        /// <param name="sessionId">the user session id</param>
        /// <param name="condition">the aggregate condition</param>
        /// <returns>the excel file name</returns>
        string FormatData(DataTable data, SheetView sheetView, String sessionId,IAggregateCondition condition)
        {
            this.InitLanguage(sessionId, condition);
            if (data == null)
            {
                // Null data stops the export before any folder is created or Excel is started.
                throw new GaiaException("The data of file is null", GaiaError.NullObject, GaiaLevel.Error);
            }
            SystemMonitorFactory sysFactory = SystemMonitorFactory.GetInstance();
            ISystemMonitorComponent sysCom = sysFactory.GetSystemMonitorComponent();
            ISystemEditor sysEditor = sysCom.GetSystemEditor();
            //The excel folder
            string excelPath = sysEditor.GetValue(AGGREGATEEXCELFOLDER).GetSystemConfigValue();
            // A new GUID on each call keeps files from concurrent exports apart; the name is
            // AggregateExcel, then the GUID, then .xls.
            string fileName = FILENAME + Guid.NewGuid().ToString() + FILETYPE;
            //The absolute excel file path
            String filePath = System.IO.Path.Combine(sysEditor.GetValue(
                "Gaia.AbsPath").GetSystemConfigValue(), excelPath, fileName);
            // The existence test and the folder creation use the folder of the combined absolute
            // path used for saving.
            if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(filePath)))
            {
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(filePath));
            }
            GC.Collect();
            // Excel is started outside the try, so if the constructor fails there is nothing to
            // close; from here on the finally block quits it.
            Microsoft.Office.Interop.Excel.Application app = new Microsoft.Office.Interop.Excel.Application();
            Microsoft.Office.Interop.Excel.Workbook wb = null;
            try
            {
            wb = app.Workbooks.Add(System.Reflection.Missing.Value);
            Worksheet ws = (Worksheet)wb.ActiveSheet;
            // Turning off alerts keeps SaveAs and other calls from stopping to wait on an Excel
            // dialog.
            app.DisplayAlerts = false;
            app.AlertBeforeOverwriting = false;
            #region Firstly,deal with the columns style

            // These four counters are the write cursor, passed by ref through each step so that
            // every step begins where the previous one left off; reordering the calls changes the
            // layout.
            int title_row_begin = 1;
            int title_col_begin = 1;
            int data_row_begin = 1;
            int data_col_begin = 1;
            int last_col = 1;
            // last_col is the width used by titles, footers and autofit. Without column
            // definitions it is 4 plus 2 per date column plus 2, so 3 date columns give 12. With
            // them, each data row becomes a column, so 5 rows give 2 + 5 = 7.
            if (sheetView.GeCols().Count == 0)
            {
                //the datatable columns number
                last_col = 4 + Tool.GetDateColumn(data).Count * 2 + 2;
            }
            else {
                //the datatable rows number
                last_col = 2 + data.Rows.Count;
            }
            
            GreatTitles(sheetView.GeTitles(), app,ws, ref title_row_begin, ref title_col_begin,ref data_row_begin, ref data_col_begin,last_col,data);
            #endregion

            #region Secondly. deal with the columns

            CreatDataColumns(data, sheetView.GeCols(), app, ws, ref title_row_begin, ref title_col_begin, ref data_row_begin, ref data_col_begin);

            #endregion

            #region Thirdly.deal with the rows

            CreatDataRows(data, sheetView.GetRowView(), app, ws, ref title_row_begin, ref title_col_begin, ref data_row_begin, ref data_col_begin);

            #endregion
            GreatFoots(sheetView.GeFoots(), app, ws, ref title_row_begin, ref title_col_begin, ref data_row_begin, ref data_col_begin,last_col,data);
            // Columns 1 to last_col are autofitted one at a time after all content is written, so
            // the widths reflect the final cells.
            for (int i = 1; i <= last_col; i++)
            {
                ws.Range[ws.Columns[i, System.Reflection.Missing.Value], ws.Columns[i, System.Reflection.Missing.Value]].EntireColumn.AutoFit();
            }
            // xlNoChange keeps the access mode, and the other arguments left missing take Excel's
            // defaults.
            wb.SaveAs(filePath, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, XlSaveAsAccessMode.xlNoChange,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            }
            finally
            {
            if (wb != null)
            {
                // Closing without saving avoids a save prompt. On success SaveAs has already
                // written the file, and after a failure the partial work is dropped.
                wb.Close(false, Type.Missing, Type.Missing);
            }
            // Quit runs even on failure, so no Excel instance started here stays open; the
            // collection afterwards lets the runtime release the COM wrappers.
            app.Quit();
            System.GC.Collect();
            }
            // Only the bare file name is returned, so callers must combine it with the configured
            // absolute and folder paths to locate the file.
            return fileName;
        }

    }
}

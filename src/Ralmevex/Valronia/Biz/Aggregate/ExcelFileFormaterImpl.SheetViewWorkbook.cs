/*
 * Exports aggregate results to an Excel workbook through COM interop and returns the generated
 * file name. The target folder is built from two system settings and the file name is made unique
 * with a GUID. Four row and column cursors are passed by ref through the title, head, row and foot
 * writers in that order, so each section starts where the previous one ended. The finally block
 * closes the workbook, quits Excel and releases every COM object even when writing fails.
 */
using System;
using System.Data;
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Reflection;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Excel = Microsoft.Office.Interop.Excel;
using Ralmevex.Valronia.Biz.Common.Aggregate;

namespace Ralmevex.Valronia.Biz.Aggregate
{
	/// <summary>
	/// 导出EXCEL相关操作类
	/// </summary>
	public partial class ExcelFileFormaterImpl : FileFormater
	{
		/// <summary>
		/// 导出EXCEL
		/// </summary>
		/// <param name="data">集计结果数据</param>
		/// <param name="sheetView">显示结果类</param>
		/// <param name="columns">被选入To列的项目</param>
		/// <param name="rows">被选入From列的项目</param>
		/// <param name="sessionId">sessionId</param>
		/// <param name="condition">集计条件</param>
		/// <returns>生成EXCEL的文件名</returns>

		private string FormatDataXmlss(DataTable data,
											  SheetView sheetView,
											  List<string> columns,
											  List<string> rows,
												string sessionId,
												IAggregateCondition condition)
		{
			// This runs before the null check, so it is called even when data is null.
			InitLanguage(sessionId, condition);
            if (data == null)
            {
                // Throwing here, before Excel is started, means there is nothing to clean up.
                throw new GaiaException("The data of file is null", GaiaError.FILE_EXCEPTION, GaiaLevel.ERROR);
            }
			SystemMonitorFactory systemMonitorFactory = SystemMonitorFactory.GetInstance();
			ISystemMonitorComponent systemMonitorComponent = systemMonitorFactory.GetSystemMonitorComponent();
			ISystemEditor systemEditor = systemMonitorComponent.GetSystemEditor();
			string filePath = Path.Combine(systemEditor.GetValue("Gaia.AbsPath").GetSystemConfigValue(),
				systemEditor.GetValue(AGGREGATEEXCELFOLDER).GetSystemConfigValue());
			string fileName = FILENAME + Guid.NewGuid().ToString() + FILETYPE;
			string fullName = Path.Combine(filePath, fileName);
			// File.Exists returns false for a directory, so CreateDirectory runs each time; it
			// does nothing when the folder already exists.
			if (!File.Exists(filePath))
			{
				Directory.CreateDirectory(filePath);
			}
			//导出
			GC.Collect();//垃圾回收
			Excel.Application app = null;
			Excel.Workbooks workBooks = null;
			Excel.Workbook workBook = null;
			Excel.Worksheet workSheet = null;
			// Set only after Close(true) succeeds; on any earlier failure, finally closes the
			// workbook without saving.
			bool workBookClosed = false;
			try
			{
			app = new Excel.Application();
			workBooks = app.Workbooks;
			workBook = workBooks.Add(Missing.Value);//对应excel的工作簿
			workSheet = (Excel.Worksheet)workBook.ActiveSheet;//对应excel的工作表
			// Turning off prompts keeps SaveAs and Close from waiting for a dialog in a session
			// with no user.
			app.DisplayAlerts = false;
			app.AlertBeforeOverwriting = false;

			int currentRow = 1;			//工作表中当前可灌入数据的行数
			int currentRowInColum = 1;	//记录的是数据从第几行开始，在目前没有title的情况下，还没有真正的作用
			int currentColIndex = 1;	//工作表中当前可灌入数据的列数
			int currentColDataIndex = 1;//记录的是数据从第几行开始，没有保存时候，就会一直是1.
			// The maximum column count is computed once and passed to every section writer.
			int maxColNum = GetMaxColNum(sheetView.GetHeads(), columns, data);//由于header的处理是先读取物理表头，因此需要列行的最大值
			////title
			GreatTitles(sheetView.GeTitles(), app, workSheet, ref currentRow, ref currentRowInColum,
														 ref currentColIndex, ref currentColDataIndex, maxColNum, data);
			////head
			GreatHeads(sheetView.GetHeads(), columns, rows, app, workSheet, ref currentRow, ref currentRowInColum,
															   ref currentColIndex, ref currentColDataIndex, maxColNum, data);
			////rows
			GreatRows(data, sheetView.GeRows(), columns, rows, app, workSheet, ref currentRow, ref currentRowInColum,
														 ref currentColIndex, ref currentColDataIndex, maxColNum);
			////foots
			GreatFoots(sheetView.GeFoots(), app, workSheet, ref currentRow, ref currentRowInColum,
														  ref currentColIndex, ref currentColDataIndex, maxColNum, data);
			////columns width
			for (int i = 1; i <= currentColDataIndex; i++)
			{
				// Columns 1 through currentColDataIndex are auto-fitted, using the cursor value
				// left by the writers.
				var columnRange = workSheet.Range[workSheet.Columns[i, Missing.Value], workSheet.Columns[i, Missing.Value]];
				columnRange.EntireColumn.AutoFit();//自动调节列宽 
			}

			//保存
			workBook.SaveAs(fullName, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Excel.XlSaveAsAccessMode.xlNoChange, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);  //保存工作簿  
			workBook.Close(true, Missing.Value, Missing.Value);  //关闭工作簿  
			workBookClosed = true;
			}
			finally
			{
				// Objects are released in reverse order of creation: sheet, workbook, collection,
				// then application.
				if (workSheet != null) Marshal.ReleaseComObject(workSheet);
				if (workBook != null)
				{
					if (!workBookClosed)
					{
						// A failure while closing is swallowed so the remaining releases and Quit
						// still run.
						try { workBook.Close(false, Missing.Value, Missing.Value); }
						catch (COMException) { }
					}
					Marshal.ReleaseComObject(workBook);
				}
				if (workBooks != null) Marshal.ReleaseComObject(workBooks);
				if (app != null)
				{
					// Quit comes before the release, so the Excel process is told to exit while
					// the reference is still valid.
					app.Quit();			//退出excel  
					Marshal.ReleaseComObject(app);
				}
				// The forced collection finalizes COM wrappers that were not released above, such
				// as the column ranges.
				GC.Collect();//垃圾回收
				GC.WaitForPendingFinalizers();
			}

			// Only the file name is returned, not fullName, so callers must add the configured
			// folder themselves.
			return fileName;
		}
	}
}

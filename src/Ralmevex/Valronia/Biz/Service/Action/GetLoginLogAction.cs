/*
 * Builds a login-log report for a date range: the constructor finds the log data source through a
 * file-mapping XML under the configured root path, and DoExecute queries it, splits the rows into
 * chunks, renders each chunk through an XSL transformer, and publishes either a zip of all outputs
 * or a copy of the single output. The result dictionary passed to the Action carries the output
 * file name and the '|'-joined list of rendered paths. The private row-function helpers resolve
 * "#Function:name(@col,...)" expressions against a DataRow by calling a public static method of
 * Algorithm through reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Xml;
using System.IO;
using Ionic.Zip;


using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Aggregate;
using Ralmevex.Valronia.Biz.AccessControl;
using System.Reflection;
using System.Text.RegularExpressions;


namespace Ralmevex.Valronia.Biz.Service.Action
{
	public class GetLoginLogAction : ReportAction.ReportCommonAction
	{
        #region Fileds
        private readonly string _sessionId;
        /// <summary>
        /// Full path of the LoginLog data source, set once by the constructor after the file is
        /// checked to exist.
        /// </summary>
        private readonly string _dataSource = null;
        #endregion

		public GetLoginLogAction(Dictionary<string, List<string>> condition, string sessionId)
			: base(condition)
		{
			_sessionId = sessionId;

			var factory = SystemMonitorFactory.GetInstance();
			var editor = factory.GetSystemMonitorComponent().GetSystemEditor();
			var rootpath = editor.GetValue(ABSPATH).GetSystemConfigValue();

			var filemappingPath = Path.Combine(rootpath, "Xml\\Aggregate", "FileMapping.xml");
			if (!File.Exists(filemappingPath))
			{
				throw new GaiaException("GetScheduleLogAction:FileMappling.xml is missing", GaiaError.Starter, GaiaLevel.Error);
			}
			XmlDocument doc = new XmlDocument();
			doc.Load(filemappingPath);
			// XPath returns the dataSource attribute of the file element whose id is LoginLog; the
			// attribute's value is a path relative to the root unless it is rooted, in which case
			// Path.Combine ignores rootpath.
			var node = doc.SelectSingleNode(@"/filemapping/file[@id='LoginLog']/@dataSource");
			if (node == null)
			{
				throw new GaiaException("GetScheduleLogAction:The information of datasource file is missing", GaiaError.Starter, GaiaLevel.Error);
			}
			this._dataSource = Path.Combine(rootpath, node.Value);
			if (!File.Exists(_dataSource))
			{
				throw new GaiaException("GetScheduleLogAction:The datasource file is missing", GaiaError.Starter, GaiaLevel.Error);
			}

		}

		#region Methods
		public override void DoExecute(Action act)
		{
			var con = new AggregateCondition();
			var req = new DataRequesterImpl();

			// Both bounds use the "O" round-trip format so the requester receives full ISO 8601
			// timestamps.
			con.Add("startTime", new List<string> { FromDate.ToString("O") });
			con.Add("endTime", new List<string> { ToDate.ToString("O") });
		
			var table = req.RequesterData(_dataSource, con);

			var list = new List<string>();

			var aggregateComponent = AggregateFactory.GetInstance().GetComponent();
			var tranformer = aggregateComponent.CreateXslTransformer(ReportId + ReportFormat);
			var outputTableFullPath = tranformer.GetOutputTableFullPath();
			Dictionary<string, string> HostModuleGroupMap = new Dictionary<string, string>();


			var 
            dir = Path.Combine(outputTableFullPath, "Joblog", "Table");
            // Only top-level files in the Joblog\Table folder are removed; if any removal fails, a
            // result is still set, its HTMLPATH rendered from an empty table with the source
            // columns, before the warning is thrown.
            if (!this.DeleteFile(dir))
            {
                act.SetResult(new Dictionary<string, string>() { { "Table", "" }, { "File", "" }, { "Message", "" }, { "HTMLPATH", tranformer.TransformStringNum(CreatNewTable(table), HostModuleGroupMap, Language) } });
                throw new GaiaException(dir + "is used by another process..", GaiaError.Starter, GaiaLevel.Warn);

            }

                 int _num;
            try
            {
                // Chunk size comes from the AggregateFileCout setting; a missing or non-numeric
                // value falls back to 5000.
                _num = int.Parse(SettingFactory.GetInstance().GetComponent().GetSystemSetting("AggregateFileCout"));
            }
            catch
            {
                _num = 5000;
            }


            var tempTable = CreatNewTable(table);
          
            foreach (DataRow dr in table.Rows)
            {
                tempTable.ImportRow(dr);
                // Flushes when the chunk reaches _num rows: with _num = 5000, rows 1–5000 form the
                // first output and row 5001 starts a new table.
                if (tempTable.Rows.Count > _num - 1)
                {
                    list.Add(tranformer.TransformStringNum(tempTable, HostModuleGroupMap, Language));
                    tempTable = CreatNewTable(table);
                }
            }
            // Emits the remaining partial chunk, and also one output for an empty query so the
            // list is never empty; a chunk that filled exactly is not emitted twice.
            if (list.Count == 0 || tempTable.Rows.Count > 0)
            {
                list.Add(tranformer.TransformStringNum(tempTable, HostModuleGroupMap, Language));

            }


			// Joins the rendered paths with '|', e.g. "a.html|b.html".
			string createFiles = list.Aggregate(string.Empty, (current, creatfile) => current + ((string.IsNullOrEmpty(current) ? creatfile : '|' + creatfile)));

			
			#region Create zip  Aggregate.DefaultOutPutFolder
			// Millisecond timestamp keeps successive archive names distinct.
			string createfilename = "valroNia_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + "0.zip";
			if (list.Count > 1)
			{
				using (ZipFile zip = new ZipFile())
				{
					foreach (var file in list)
					{
						// An empty directory argument stores each output at the root of the
						// archive.
						zip.AddFile(file, string.Empty);
					}
					zip.Save(Path.Combine(outputTableFullPath, createfilename));

				}
			}
			else if (list.Count > 0)
			{
				// With one output, the published name is that file's own name and the copy
				// overwrites any existing file.
				createfilename = new FileInfo(list[0]).Name;
				if (!Directory.Exists(outputTableFullPath))
				{
					Directory.CreateDirectory(outputTableFullPath);
				}
				var source =list[0];

				
				var destination = Path.Combine(outputTableFullPath, createfilename);

				File.Copy(source, destination, true);
			}
			#endregion

			var result = new Dictionary<string, string>()
			{
				{"Table",string.Empty},
				{"File", createfilename},
				{"Message", string.Empty},
				{"HTMLPATH", createFiles},
                { "ISCOMPLETED", "1" }
			};
			act.SetResult(result);
		}



		/// <summary>
		/// Returns an empty table with the same column names as baseTable; column types and rows
		/// are not copied.
		/// </summary>
		private DataTable CreatNewTable(DataTable baseTable)
		{
			var table = new DataTable();
			foreach (DataColumn c in baseTable.Columns)
			{
				var newColumn = new DataColumn() { ColumnName = c.ColumnName };
				table.Columns.Add(newColumn);
			}
			return table;
		}
		/// <summary>
		/// Clears the read-only flag before each delete so such files can be removed; a missing
		/// folder counts as success, and any exception yields false.
		/// </summary>
		private bool DeleteFile(string compressForderPath)
		{
			try
			{
				if (Directory.Exists(compressForderPath))
				{
					foreach (var file in Directory.GetFiles(compressForderPath).Select(file => new FileInfo(file)))
					{
						file.Attributes &= ~FileAttributes.ReadOnly;
						file.Delete();
					}
				}
			}
			catch
			{
				return false;
			}
			return true;

		}
	    
	
		private string CreatAggregateFile(DataTable table)
		{
			var HostModuleGroupMap = new Dictionary<string, string>();
			var aggregateComponent = AggregateFactory.GetInstance().GetComponent();
			var tranformer = aggregateComponent.CreateXslTransformer(ReportId + ReportFormat);
			return tranformer.TransformStringNum(table, HostModuleGroupMap, Language);

		}

		private string CheckDataColumn(string data)
		{
			// 檢查是否為系統內定函數	
			var funcReg = new Regex(@"^[ ]*#Function[ ]*:[ ]*(\w+)\(([\w@, ]*)\)[ ]*$");
			var m = funcReg.Match(data);
			if (!m.Success)
			{
				return string.Empty;
			}
			string return_Name = '_' + "Func" + '_' + m.Groups[1] + '_';
			string func_Param = m.Groups[2].Value;
			var paramReg = new Regex(@"@(\w+)");
			Match m_param = paramReg.Match(func_Param);
			if (m_param.Success)
			{
				for (int i = 1; i < m_param.Groups.Count; i++)
				{
					return_Name += m_param.Groups[i] + "_";
				}
			}
			return return_Name;
		}

		private string DoFunction(string data, DataRow dataRow)
		{
			string result;
			// 檢查是否為系統內定函數
			// 1.呼叫函數判斷
			var funcReg = new Regex(@"^[ ]*#Function[ ]*:[ ]*(\w+)\(([\w@, ]*)\)[ ]*$");
			var m = funcReg.Match(data);
			if (!m.Success)
			{
				return string.Empty;
			}
			// 2.取出 functionName 和參數列. e.g. {formatDate}的functionName為formatDate, 參數列為空
			var functionName = m.Groups[1].Value;
			var funcParams = m.Groups[2].Value;
			// 3.調用函數
			try
			{
				// 取出參數
				var tokens = funcParams.Split(',');
				var parms = new string[tokens.Length];
				var index = 0;
				foreach (var x in tokens)
				{
					parms[index] = ChangeParam(x, dataRow).Trim();
					index++;
				}
				// A missing method leaves mi null, and the resulting exception, like a wrong
				// argument count or a null return, is caught and turned into an empty result.
				var mi = typeof(Algorithm).GetMethod(functionName,
				  System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
				object[] getParms = new object[parms.Length];
				for (int i = 0; i < parms.Length; i++)
				{
					getParms[i] = parms[i];
				}
				result = mi.Invoke(null, getParms).ToString();
			}
			catch (Exception)
			{
				result = string.Empty;
			}
			return result;

		}


		string ChangeParam(string paramName, DataRow dataRow)
		{
			string reParam = paramName;
			MatchCollection paramNames;
			try
			{
				paramNames = Regex.Matches(paramName, @"[@]\w+");

				foreach (Match mach in paramNames)
				{
					string pName = mach.ToString();
					string columnName = pName.Substring(1, pName.Length - 1);
					try
					{
						reParam = reParam.Replace(pName, dataRow[columnName].ToString());
					}
					catch (Exception)
					{
						return string.Empty;
					}
				}
			}
			catch
			{
				return string.Empty;
			}
			return reParam;

		}

		
		#endregion

    }
}

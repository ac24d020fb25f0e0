/*
 * Exports schedule log records for a date range and a set of schedule types to one or more report
 * files through an XSL transformer, splitting the rows into pages and zipping the pages when more
 * than one file results. The constructor finds the data source through FileMapping.xml and fails
 * early if anything is missing. DoExecute then queries that source with DataRequesterImpl, clears
 * the previous output folder, transforms each page, and sets the file name and the joined HTML
 * paths as the result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    using Ralmevex.Valronia.Biz.Aggregate;

    /// <summary>
    /// 键印历史记录结果
    /// </summary>
    public class GetScheduleLogAction : ReportAction.ReportCommonAction
    {
        private readonly List<string> _scheduleType;
        private readonly string _dataSource;
        private readonly string _sessionId;

        /// <summary>
        /// The indexer throws if the condition has no "scheduleType" entry.
        /// </summary>
        public GetScheduleLogAction(Dictionary<string, List<string>> condition, string sessionID) : base(condition)
        {
            _sessionId = sessionID;
            _scheduleType = condition["scheduleType"];
            SystemMonitorFactory systemMonitorFactory = SystemMonitorFactory.GetInstance();
            ISystemMonitorComponent systemMonitorComponent = systemMonitorFactory.GetSystemMonitorComponent();
            ISystemEditor systemEditor = systemMonitorComponent.GetSystemEditor();
            string homePath = systemEditor.GetValue(ABSPATH).GetSystemConfigValue();
            string mealFilePath = Path.Combine(homePath, @"Xml\Aggregate",
                "FileMapping.xml");
            if (!File.Exists(mealFilePath))
            {
                throw new GaiaException("GetScheduleLogAction:FileMappling.xml is missing"
                    , GaiaError.UNKNOWN_ERROR, GaiaLevel.ERROR);
            }
            XmlDocument document = new XmlDocument();
            document.Load(mealFilePath);
            // Reads the dataSource attribute of the file element whose id is ScheduleLog; the
            // value is a path relative to the home directory.
            XmlNode node = document.SelectSingleNode("/filemapping/file[@id='ScheduleLog']/@dataSource");
            if (node == null)
            {
                throw new GaiaException("GetScheduleLogAction:The information of datasource file is missing"
                    , GaiaError.UNKNOWN_ERROR, GaiaLevel.ERROR);
            }

            // If node.Value is an absolute path, Path.Combine returns it unchanged.
            _dataSource = Path.Combine(homePath, node.Value);

            if (!File.Exists(_dataSource))
            {
                throw new GaiaException("GetScheduleLogAction:The datasource file is missing"
                    , GaiaError.UNKNOWN_ERROR, GaiaLevel.ERROR);
            }
        }


        public override void DoExecute(Action act)
        {
            DataRequesterImpl datarequest = new DataRequesterImpl();
            AggregateCondition condit = new AggregateCondition();
            // Dates use the round-trip "O" format, so the requester receives full precision and
            // kind.
            Dictionary<string, List<string>> con =
                new Dictionary<string, List<string>>
                {
                    {"startTime", new List<string> {FromDate.ToString("O")}},
                    {"endTime", new List<string> {ToDate.ToString("O")}},

                    {"scheduleType", _scheduleType}
                };

            condit.SetCondition(con);

            //获取任务
            System.Data.DataTable searchdatatable = datarequest.RequesterData(_dataSource, condit);

            string resulthtml = string.Empty;
            List<string> creatfiles = new List<string>();

            IAggregateComponent aggregateComponent = AggregateFactory.GetInstance().GetComponent();
            var map = new Dictionary<string, string> {{"report", "ScheduleLog"}};
            var parameter = new Dictionary<string, string>();
            ITransformer transformer = aggregateComponent.CreateXslTransformer(string.Format("ScheduleLog{0}", ReportFormat));

            // Old files in the Joblog\Table folder under the transformer output path are removed
            // before new pages are written.
            string outputpath = transformer.GetOutputTableFullPath();
            string compressForderPath = Path.Combine(outputpath, "Joblog", "Table");

            bool isDeleteOk = DeleteFile(compressForderPath);
            if (!isDeleteOk)
            {
                // If the folder cannot be cleared, a result is set whose only filled value is
                // HTMLPATH, the transform of an empty table with the source columns, before the
                // exception is thrown.
                act.SetResult(new Dictionary<string, string>
                    {
                        {"Table", ""},
                        {"File", ""},
                        {"Message", ""},
                        {"HTMLPATH", transformer.TransformStringNum(CreatNewTable(searchdatatable), map, Language)}
                    }
                    );
                throw new GaiaException(compressForderPath + "is used by another process..", GaiaError.UNKNOWN_ERROR, GaiaLevel.ERROR);
            }
            int pagecount;
            // Rows per output file come from the AggregateFileCout setting; any failure to read or
            // parse it falls back to 5000.
            try
            {
                pagecount = int.Parse(SettingFactory.GetInstance().GetComponent().GetSystemSetting("AggregateFileCout"));
            }
            catch
            {
                pagecount = 5000;
            }
            DataTable newDataTable = CreatNewTable(searchdatatable);
            foreach (DataRow dr in searchdatatable.Rows)
            {
                newDataTable.ImportRow(dr); //导入数据            
                // A page is flushed once it holds pagecount rows: with 5000 per page, 12000 rows
                // give files of 5000, 5000 and 2000.
                if (newDataTable.Rows.Count > pagecount - 1)
                {
                    creatfiles.Add(transformer.TransformStringNum(newDataTable, map, Language));
                    newDataTable = CreatNewTable(searchdatatable);
                }
            }
            // Adds the last partial page, or one empty file when the source had no rows, so at
            // least one file always exists; exactly 10000 rows at 5000 per page give two files and
            // no empty third.
            if (creatfiles.Count == 0 || newDataTable.Rows.Count > 0)
            {
                creatfiles.Add(transformer.TransformStringNum(newDataTable, map, Language));
            }
            // Joins the file paths with '|', e.g. "a|b|c".
            resulthtml = creatfiles.Aggregate(string.Empty, (current, creatfile) => current + (string.IsNullOrEmpty(current) ? creatfile : '|' + creatfile));
            // The zip name is built from the current time to the millisecond, with a trailing 0.
            string zipfile = "valroNia_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + "0.zip";

            // Several files are zipped flat into the output folder, each entry at the archive
            // root; a single file is instead copied there under its own name, which becomes the
            // File value.
            if (creatfiles.Count > 1)
            {
                using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile())
                {
                    foreach (string result in creatfiles)
                    {
                        zip.AddFile(result, string.Empty);
                    }
                    zip.Save(Path.Combine(outputpath, zipfile));
                }
            }
            else if(creatfiles.Count>0)
            {
                zipfile = new FileInfo(creatfiles[0]).Name;
                if (!Directory.Exists(outputpath))
                {
                    Directory.CreateDirectory(outputpath);
                }

                string sourcePath = creatfiles[0];
                string targetPath = Path.Combine(outputpath, zipfile);//target file path

                File.Copy(sourcePath, targetPath,true);
            }
            var results = new Dictionary<string, string>
                {
                    {"Table", ""},
                    {"File", zipfile},
                    {"Message", ""},
                    {"HTMLPATH", resulthtml},
                    {"ISCOMPLETED", "1"},
                };
            act.SetResult(results);
        }

        /// <summary>
        /// Copies only column names; the new columns take DataColumn's default string type, and no
        /// rows are copied.
        /// </summary>
        private DataTable CreatNewTable(DataTable baseTable)
        {
            DataTable newDataTable = new DataTable();
            foreach (DataColumn dc in baseTable.Columns)
            {
                var newcolumn = new DataColumn {ColumnName = dc.ColumnName};
                newDataTable.Columns.Add(newcolumn);
            }
            return newDataTable;
        }

        ///<summary>
        ///删除compressForderPath下的所有内容
        ///</summary>
        ///<param name="compressForderPath"></param>
        ///<returns></returns>
        private bool DeleteFile(string compressForderPath)
        {
            // Deletes only files directly inside the folder, clearing the read-only flag first so
            // Delete does not fail on it; subfolders are left. A missing folder counts as success,
            // and any exception returns false.
            try
            {
                //删除该文件夹下所有文件
                if (Directory.Exists(compressForderPath))
                {
                    foreach (var file in Directory.GetFiles(compressForderPath).Select(f => new System.IO.FileInfo(f)))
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
    }
}

/*
 * Reads printer job logs over PJL, parses each record with per-field parsers configured in meta
 * XML, and stores the records in the job-log table. The singleton constructor loads the
 * PrinterJobLog node once, building the return-value layout and the two commands, plain and
 * OpenAPI. GetJobLog and GetJobLogOpenAPI page through the device under a lock using the shared
 * PjlObject command state, while SaveJobLog parses text obtained elsewhere; all three end in Save,
 * which writes any records and can have the printer component clear its job-log DB connections.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Printer
{
    /// <summary>
    /// PJLでジョブログを取得・解析・保存する（シングルトン）。
    /// The command and the record format come from the first meta file that has a PrinterJobLog
    /// node: &lt;PrinterJobLog&gt;&lt;PJL Value="cmd"/&gt;&lt;PJL Name="OpenAPI" Value="cmd"/&gt;
    /// &lt;ReturnValue Getter="LINE" Start= End= Count= Matching=&gt;&lt;Value Name= Parser=".SingleLineParser" [Index=]/&gt;
    /// </summary>
    internal class PrinterJobLogParser : PjlObject
    {
        /// <summary>
        /// ジョブログ表
        /// </summary>
        internal const string TableName = "PrinterKakinLog";

        private static readonly object mainLock = new object();

        private static volatile PrinterJobLogParser instance;

        /// <summary>
        /// OpenAPI（IDログ）のコマンド
        /// </summary>
        private readonly string openApiCommand;

        /// <summary>
        /// FindJobLogNode throws when no meta file has a PrinterJobLog node; the constructor then
        /// fails, instance stays null and a later GetInstance tries again.
        /// </summary>
        private PrinterJobLogParser()
        {
            var node = FindJobLogNode();
            // Each Value child of ReturnValue becomes one property whose parser class comes from
            // its Parser attribute, in document order.
            var returnValue = (XmlElement)node.SelectSingleNode(PrinterMetaFixedNode.ReturnValue.ToString());
            this.PjlReturnValueInfo = new PjlReturnValueInfo
            {
                Getter = Attr(returnValue, PrinterMetaFixedAttribute.Getter),
                Start = Attr(returnValue, PrinterMetaFixedAttribute.Start),
                End = Attr(returnValue, PrinterMetaFixedAttribute.End),
                Count = Attr(returnValue, PrinterMetaFixedAttribute.Count),
                Matching = Attr(returnValue, PrinterMetaFixedAttribute.Matching),
                Propertys = returnValue.SelectNodes(PrinterMetaFixedNode.Value.ToString()).Cast<XmlElement>().Select(CreateProperty).ToList()
            };

            // Each PJL element named OpenAPI sets the OpenAPI command and each other one sets the
            // main command; with several of a kind the last one wins.
            foreach (XmlElement pjl in node.SelectNodes(PrinterMetaFixedNode.PJL.ToString()))
            {
                if (Attr(pjl, PrinterMetaFixedAttribute.Name) == "OpenAPI")
                {
                    this.openApiCommand = Attr(pjl, PrinterMetaFixedAttribute.Value);
                }
                else
                {
                    this.Command = Attr(pjl, PrinterMetaFixedAttribute.Value);
                }
            }

            // Without an OpenAPI entry, GetJobLogOpenAPI sends the main command.
            this.openApiCommand = this.openApiCommand ?? this.Command;
        }

        public static PrinterJobLogParser GetInstance()
        {
            if (instance == null)
            {
                lock (mainLock)
                {
                    if (instance == null)
                    {
                        instance = new PrinterJobLogParser();
                    }
                }
            }

            return instance;
        }

        /// <summary>
        /// ジョブログを取得して保存する。A reply ending in CONTINUED is followed by the command
        /// with the reply's matching ID appended, until the device sends the last page.
        /// </summary>
        public List<PrinterJobLog> GetJobLog(IPrinter printer, bool doInit)
        {
            return this.ReadAndSave(printer, doInit, this.Command, false);
        }

        /// <summary>
        /// OpenAPI機のジョブログ（IDログ形式）を取得して保存する
        /// </summary>
        public List<PrinterJobLog> GetJobLogOpenAPI(IPrinter printer, bool doInit)
        {
            return this.ReadAndSave(printer, doInit, this.openApiCommand, true);
        }

        /// <summary>
        /// 受け取ったジョブログ文字列を解析して保存する
        /// </summary>
        public List<PrinterJobLog> SaveJobLog(IPrinter printer, string stringJobLog, bool doInit)
        {
            List<PrinterJobLog> logs;
            // Parsing takes the same lock as ReadAndSave; saving happens after it is released.
            lock (this)
            {
                logs = this.ParseJobLogString(stringJobLog).GetJobLogs();
            }

            return this.Save(printer, logs, doInit);
        }

        /// <summary>
        /// ジョブログ表を作成する：解析項目の列と PrinterId, Mac, UpdateTime
        /// </summary>
        public void CreatePJLTable()
        {
            var columns = new Dictionary<string, PrinterMetaType>();
            // Where is evaluated lazily against the growing map, so a duplicated Value name gives
            // one column typed by its first parser.
            foreach (var property in this.PjlReturnValueInfo.Propertys.Where(p => !columns.ContainsKey(p.Name)))
            {
                columns.Add(property.Name, property.PjlReturnValueFormatParser.GetPrinterMetaType());
            }

            // The three fixed columns are set by indexer, so they replace a parsed item of the
            // same name instead of throwing.
            columns[PrinterMetaFixedColumn.PrinterId.ToString()] = PrinterMetaType.Int;
            columns[PrinterMetaFixedColumn.Mac.ToString()] = PrinterMetaType.VarChar;
            columns[PrinterMetaFixedColumn.UpdateTime.ToString()] = PrinterMetaType.DateTime;
            PrinterDataBaseAccesser.GetInstance().CreateTable(TableName, columns, null);
        }

        /// <summary>
        /// 一括保存の後、キャッシュしたジョブログ表を読み直させる
        /// </summary>
        public void RunInitTables()
        {
            PrinterFactory.GetInstance().GetComponent().ClearJobLogDBconnect();
        }

        private List<PrinterJobLog> ReadAndSave(IPrinter printer, bool doInit, string command, bool idLog)
        {
            var ip = printer.GetBasicProperty(PrinterMetaFixedColumn.IP.ToString());
            var logs = new List<PrinterJobLog>();
            // The base command and the paged command live in the shared PjlObject fields, so one
            // printer is read at a time.
            lock (this)
            {
                // The base command is set on every call because the other public read may have
                // left its own command there.
                this.Command = command;
                // An empty matching ID builds the first-page command; later passes append the ID
                // from the previous reply.
                this.CreateCommand(string.Empty);
                while (true)
                {
                    int logNum;
                    // idLog selects the OpenAPI ID-log read and parser; otherwise the plain job
                    // log is read and parsed.
                    var info = idLog ? this.ParseIDLog(this.GetIDLogOnly(ip)) : this.ParseJobLog(this.GetJobLogOnly(ip, out logNum));
                    logs.AddRange(info.GetJobLogs());
                    // Paging stops when a reply is not marked continued or carries no matching ID,
                    // so a continued reply without an ID cannot loop forever.
                    if (!info.IsContinued() || string.IsNullOrEmpty(info.GetMatchingID()))
                    {
                        break;
                    }

                    this.CreateCommand(info.GetMatchingID());
                }
            }

            // Saving runs outside the lock, so the DB write does not hold up another printer's
            // read.
            return this.Save(printer, logs, doInit);
        }

        private List<PrinterJobLog> Save(IPrinter printer, List<PrinterJobLog> logs, bool doInit)
        {
            // An empty list skips the DB call, but doInit is still honoured; logs is passed by
            // ref, so the caller gets whatever list SavePrinterJobLog leaves in it.
            if (logs.Count > 0)
            {
                PrinterDataBaseAccesser.GetInstance().SavePrinterJobLog(printer, ref logs);
            }

            if (doInit)
            {
                this.RunInitTables();
            }

            return logs;
        }

        private static PrinterPjlReturnValueProperty CreateProperty(XmlElement value)
        {
            var name = Attr(value, PrinterMetaFixedAttribute.Name);
            // Same convention as the PJL parsers of PrinterMetaUtil: Parser=".SingleLineParser".
            var type = Assembly.GetExecutingAssembly().GetType("Ralmevex.Valronia.Biz.Printer" + Attr(value, PrinterMetaFixedAttribute.Parser), true);
            var index = Attr(value, PrinterMetaFixedAttribute.Index);
            // With an Index attribute the parser is built with (name, index), e.g. Index="2"
            // passes 2; without it only the name is passed, so the class needs the matching
            // constructor.
            var parser = index == null
                ? (PjlReturnValueFormatParser)Activator.CreateInstance(type, name)
                : (PjlReturnValueFormatParser)Activator.CreateInstance(type, name, int.Parse(index));
            return new PrinterPjlReturnValueProperty(name, parser);
        }

        private static string Attr(XmlElement element, PrinterMetaFixedAttribute attribute)
        {
            // A missing attribute gives null rather than an empty string, which is how Index and
            // the OpenAPI fallback detect absence.
            var xmlAttribute = element.Attributes[attribute.ToString()];
            return xmlAttribute == null ? null : xmlAttribute.Value;
        }

        private static XmlElement FindJobLogNode()
        {
            // Files are tried in the order Directory.GetFiles returns them, and the first with the
            // node is used.
            foreach (var file in Directory.GetFiles(PrinterMetaParser.GetInstance().GetMetapath(), "*.xml"))
            {
                var doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(file);
                var node = doc.DocumentElement == null ? null : doc.DocumentElement.SelectSingleNode(PrinterMetaFixedNode.PrinterJobLog.ToString());
                if (node != null)
                {
                    return (XmlElement)node;
                }
            }

            throw new GaiaException("PrinterJobLog not exists", GaiaError.ERR_FILE_READWRITE, GaiaLevel.LEVEL_CRITICAL);
        }
    }
}

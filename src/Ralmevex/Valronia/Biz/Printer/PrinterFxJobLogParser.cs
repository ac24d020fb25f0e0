using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Printer
{
    /// <summary>
    /// FX機のジョブログ（PluginAPI経由）。The log text has the same record format as the PJL job
    /// log, so it is parsed and saved by PrinterJobLogParser into the same table.
    /// </summary>
    internal class PrinterFxJobLogParser
    {
        private static readonly object mainLock = new object();

        private static volatile PrinterFxJobLogParser instance;

        private PrinterFxJobLogParser()
        {
        }

        public static PrinterFxJobLogParser GetInstance()
        {
            if (instance == null)
            {
                lock (mainLock)
                {
                    if (instance == null)
                    {
                        instance = new PrinterFxJobLogParser();
                    }
                }
            }

            return instance;
        }

        /// <summary>
        /// ジョブログを取得して保存する。An empty log (or a failed read) gives an empty list.
        /// </summary>
        public List<PrinterJobLog> GetJobLog(IPrinter printer, bool doInit)
        {
            var jobLog = FxManager().GetFxJobLog(Ip(printer));
            if (string.IsNullOrEmpty(jobLog))
            {
                return new List<PrinterJobLog>();
            }

            return PrinterJobLogParser.GetInstance().SaveJobLog(printer, jobLog, doInit);
        }

        /// <summary>
        /// ジョブログ取得中か
        /// </summary>
        public bool InfoJobLog(IPrinter printer)
        {
            // A failed query (result 0) reads as not started.
            uint start;
            return FxManager().InfoFxJobLog(Ip(printer), out start) != 0 && start != 0;
        }

        /// <summary>
        /// ジョブログ取得を開始する。The plug-in returns 0 on failure.
        /// </summary>
        public void StartJobLog(IPrinter printer)
        {
            if (FxManager().StartFxJobLog(Ip(printer)) == 0)
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.WS_CONNECT_ERR, GaiaLevel.ERROR);
            }
        }

        public void EndJobLog(IPrinter printer)
        {
            if (FxManager().EndFxJobLog(Ip(printer)) == 0)
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.WS_CONNECT_ERR, GaiaLevel.ERROR);
            }
        }

        /// <summary>
        /// FX機のジョブログは PrinterJobLogParser のジョブログ表に入るので、作る表はない
        /// </summary>
        public void CreatePJLTable()
        {
        }

        private static IComFXManager FxManager()
        {
            return ComApiFactory.GetInstance().GetComponent().GetFxManager();
        }

        private static string Ip(IPrinter printer)
        {
            return printer.GetBasicProperty(PrinterMetaFixedColumn.IP.ToString());
        }
    }
}

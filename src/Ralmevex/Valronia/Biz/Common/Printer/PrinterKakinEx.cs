/*
 * Extension methods that route job-log work from printers, groups and the component either to the
 * printer's own job-log controller or to the PrinterDataBaseAccesser singleton. A group-wide fetch
 * starts one asynchronous GetJobLog per member printer and waits for each one. After that it runs
 * the parser's table initialisation once. The query, delete and merge helpers ignore the component
 * argument and forward straight to the accessor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralmevex.Valronia.Biz.Printer;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Common.Printer
{
    /// <summary>
    /// Matches the GetJobLog signature so that call can be started through BeginInvoke.
    /// </summary>
    public delegate List<PrinterJobLog> DoPrinterGetJobLogHandler(IPrinter printer, bool doInit);

    /// <summary>
    /// 课金情报
    /// </summary>
    public static class PrinterKakinEx
    {
        /// <summary>
        /// The controller comes from the printer itself and gets the printer passed back; doInit
        /// defaults to true.
        /// </summary>
        public static List<PrinterJobLog> GetJobLog(this IPrinter printer, bool doInit = true)
        {
            return printer.GetJobLogController().GetJobLog(printer,doInit);
        }

        /// <summary>
        /// Hands the raw job-log string to the controller, which parses and stores it for this
        /// printer.
        /// </summary>
        public static List<PrinterJobLog> SaveJobLog(this IPrinter printer,string sringJobLog,bool doInit =true)
        {
            return printer.GetJobLogController().SaveJobLog(printer, sringJobLog,doInit);
        }

        /// <summary>
        /// 取课金情报并保存
        /// </summary>
        public static void GetAndSaveJobLog(this IPrinterGroup group)
        {
            // Wrapping the extension method in a delegate lets each printer's fetch run on a
            // thread-pool thread through BeginInvoke.
            DoPrinterGetJobLogHandler handler = new DoPrinterGetJobLogHandler(GetJobLog);
            // ToList starts every call now, before any waiting, with doInit false for each
            // printer; for example, three printers means three calls running at once.
            var eventList = group.GetPrinters().Select(printer => handler.BeginInvoke(printer, false,null, null)).ToList();
            int eventNum = eventList.Count;
            foreach (var result in eventList)
            {
                int checkCount = 0;
                while (result.IsCompleted)
                {
                    checkCount++;
                    if (checkCount == eventNum) { break;
                     }
                }
                // EndInvoke blocks until that call finishes and rethrows any exception it raised,
                // so one failing printer ends the loop before the later results and the init
                // below.
                handler.EndInvoke(result);
            }

            // Runs only after every printer's call has been ended, so table initialisation happens
            // once per group fetch rather than once per printer.
            var jobLogParser = PrinterJobLogParser.GetInstance();
            jobLogParser.RunInitTables();

        }

        /// <summary>
        /// 条件查询课金信息(各个字段检索条件)
        /// </summary>
        /// <param name="component">Printer项目句柄</param>
        /// <param name="fromDateTime">开始日</param>
        /// <param name="toDateTime">结束日</param>
        /// <param name="pin">PIN码</param>
        /// <param name="userId">USER码</param>
        /// <param name="loginName">登录名</param>
        /// <param name="userName">Email地址</param>
        /// <returns>满足条件的所有设备课金信息</returns>
        public static List<PrinterJobLog> GetJobLogByInfo(this IPrinterComponent component, DateTime? fromDateTime
            , DateTime? toDateTime, string pin, string userId, string loginName, string userName)
        {
            return PrinterDataBaseAccesser.GetInstance().GetPrinterJobLog(fromDateTime, toDateTime, pin, userId, loginName, userName);
        }

        /// <summary>
        /// A printerId of 0 falls back to the all-printer query and ignores cout; any other id is
        /// passed along with cout.
        /// </summary>
        public static List<PrinterJobLog> GetJobLogByInfo(this IPrinterComponent component, int printerId, DateTime? fromDateTime
           , DateTime? toDateTime, string pin, string userId, string loginName, string userName,int cout)
        {
            if(printerId==0)
                return PrinterDataBaseAccesser.GetInstance().GetPrinterJobLog(fromDateTime, toDateTime, pin, userId, loginName, userName);
            return PrinterDataBaseAccesser.GetInstance().GetPrinterJobLog(printerId, fromDateTime, toDateTime, pin, userId, loginName, userName, cout);
        }

        /// <summary>
        /// Forwards both ids to the accessor; the overloads below add a MAC or take a pair of MACs
        /// instead.
        /// </summary>
        public static void ChangeKakinLogPrinterId(this IPrinterComponent component,int mergeToId,int delePrintId)
        {
              PrinterDataBaseAccesser.GetInstance().ChangeKakinLogPrinterId(mergeToId, delePrintId);
        }
        public static void ChangeKakinLogPrinterId(this IPrinterComponent component,int mergeToId,int delePrintId,string mac)
        {
              PrinterDataBaseAccesser.GetInstance().ChangeKakinLogPrinterId(mergeToId, delePrintId,mac);
        }
        public static void ChangeKakinLogPrinterMac(this IPrinterComponent component,string mergeToMac,string delePrintMac)
        {
              PrinterDataBaseAccesser.GetInstance().ChangeKakinLogPrinterMac(mergeToMac, delePrintMac);
        }


        /// <summary>
        /// 条件删除课金信息(日时条件)
        /// </summary>
        /// <param name="printer">指定删除课金信息Printer实体</param>
        /// <param name="fromDateTime">开始日</param>
        /// <param name="toDateTime">结束日</param>
        public static void DeleteJobLogByInfo(this IPrinter printer, DateTime? fromDateTime
            , DateTime? toDateTime)
        {
            // Passes the printer object itself rather than its id, and either date may be null.
            PrinterDataBaseAccesser.GetInstance().DeletePrinterJobLog(printer, fromDateTime, toDateTime);
        }

        private volatile static object fileLock2 = new object();
    }
}

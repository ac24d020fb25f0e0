/*
 * Reads alert-log search criteria from a condition dictionary and turns the printer selector into
 * a list of printer IDs and the time bounds into nullable dates. It then runs the log search and
 * passes the returned data through an "AlertLog" aggregate object with a "Table" output formatter,
 * storing the formatted output as the action result. The constructor captures every value up
 * front, and DoExecute does all the work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Printer;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// GetAlertLogAction
    /// </summary>
    public class GetAlertLogAction : Ralmevex.Valronia.Biz.Service.Action.Action
    {
        private readonly string startTime;
        private readonly string endTime;
        private readonly string printer;
        private readonly string eventType;
        private readonly string comment;
        private readonly string sessionId;

        /// <summary>
        /// Initializes a new instance of the <see cref="GetAlertLogAction"/> class.
        /// </summary>
        /// <param name="condition">The condition.</param>
        /// <param name="sessionID">The session ID.</param>
        public GetAlertLogAction(IDictionary<string, string> condition, string sessionID)
        {
            // All five keys must be present in the dictionary passed in, since a standard
            // Dictionary indexer throws when a key is absent.
            startTime = condition["startTime"];
            endTime = condition["endTime"];
            printer = condition["printer"];
            eventType = condition["eventType"];
            comment = condition["comment"];
            sessionId = sessionID;
        }

        public override void DoExecute(Ralmevex.Valronia.Biz.Service.Action.Action act)
        {
            // A bound that is empty or equal to SystemCode.ALLVALUE reaches SearchLog as null
            // rather than as a date.
            var dt = PrinterStatusUtil.GetInstance().SearchLog(ConvertTime(startTime), ConvertTime(endTime),
                             GetPrinterIdList(), eventType, comment);
            var aggre = AggregateFactory.GetInstance().GetComponent();
            var aggreObj = aggre.CreateAggregateObject("AlertLog");
            aggreObj.InitOutputFormater("Table");
            var result = aggreObj.Execute(dt, sessionId);
            SetResult(result);
        }

        /// <summary>
        /// A "P" prefix selects one printer and a "G" prefix selects a group, while null, empty or
        /// any other prefix selects every printer. The first two characters are dropped before
        /// parsing, so "P_7" yields [7], and a non-numeric rest makes Convert.ToInt32 throw.
        /// </summary>
        private List<int> GetPrinterIdList()
        {
            List<int> lstResult=new List<int>();
            if(!string.IsNullOrEmpty(printer))
            {
                if(printer.StartsWith("P"))
                {
                    lstResult.Add(Convert.ToInt32(printer.Substring(2)));
                }
                else if(printer.StartsWith("G"))
                {
                    var groupId = printer.Substring(2);
                    var lstPrinter = PrinterFactory.GetInstance().GetComponent().GetPrinterGroup(Convert.ToInt32(groupId)).GetPrinters();
                    lstResult.AddRange(lstPrinter.Select(p => p.GetPrinterID()));
                }
                else
                {
                    var lstPrinter = PrinterFactory.GetInstance().GetComponent().GetAllPrinters().GetPrinters();
                    lstResult.AddRange(lstPrinter.Select(p => p.GetPrinterID()));
                }
            }
            else 
            { 
                var lstPrinter = PrinterFactory.GetInstance().GetComponent().GetAllPrinters().GetPrinters();
                lstResult.AddRange(lstPrinter.Select(p => p.GetPrinterID()));
            }
            return lstResult;
        }

        /// <summary>
        /// Convert.ToDateTime parses with the current culture and throws FormatException on text it
        /// cannot read.
        /// </summary>
        private static DateTime? ConvertTime(string time)
        {
            if(string.IsNullOrEmpty(time)||time.Equals(SystemCode.ALLVALUE))
            {
                return null;
            }
            return Convert.ToDateTime(time);
        }
    }
}

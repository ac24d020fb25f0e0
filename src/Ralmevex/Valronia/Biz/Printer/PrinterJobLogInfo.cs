/*
 * Holds one batch of printer job logs, with a matching ID and an expected log count, and merges
 * two batches entry by entry. Check reports whether the collected logs match the expected count.
 * SetJobLogInfo adds to a batch: it appends logs and raises the count, so repeated calls
 * accumulate.
 */
using System.Collections.Generic;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.DatabaseAccess;
using Ralmevex.Valronia.Biz.ComApi;

namespace Ralmevex.Valronia.Biz.Printer
{
    internal class PrinterJobLogInfo
    {
        List<PrinterJobLog> logs;
        string matchingID;
        int logNum;
        bool continued;

        internal PrinterJobLogInfo(List<PrinterJobLog> logs, string matchingID, int logNum, bool continued)
        {
            this.logs = logs;
            this.matchingID = matchingID;
            this.logNum = logNum;
            this.continued = continued;
        }

        internal int GetNumber()
        {
            return this.logNum;
        }

        internal bool IsContinued()
        {
            return this.continued;
        }

        internal string GetMatchingID()
        {
            return this.matchingID;
        }

        internal List<PrinterJobLog> GetJobLogs()
        {
            return this.logs;
        }

        internal bool Check()
        {
            // Complete only when the collected count equals the expected one; for example, 3 logs
            // with logNum 3 gives true.
            if (this.logs.Count == this.logNum)
            {
                return true;
            }
            return false;
        }

        internal List<PrinterJobLog> Merge(PrinterJobLogInfo info)
        {
            if (info != null)
            {
                List<PrinterJobLog> ret = new List<PrinterJobLog>();

                // A mismatched ID or count returns an empty list, not this batch's logs.
                if (this.matchingID != info.GetMatchingID())
                {
                    return ret;
                }

                if (this.logNum != info.GetNumber())
                {
                    return ret;
                }

                // Entries are paired by position, so entry i here takes the properties of entry i
                // in the other batch.
                for (int i = 0; i < logs.Count; i++)
                {
                    PrinterJobLog l = logs[i];
                    PrinterJobLog r = info.GetJobLogs()[i];
                    // This batch's own log objects are changed in place and returned, not copies.
                    l.AddProperty(r.GetObjects());
                    ret.Add(l);
                }

                return ret;
            }

            // With no other batch, a new list holding the same log objects is returned.
            return logs.ToList();
        }

        internal void Save()
        {
        }

        internal void SetJobLogInfo(List<PrinterJobLog> log, string matchingId, int lognum)
        {
            // Appends rather than replaces, and adds to the count, so logNum 2 plus lognum 3 gives
            // 5; the matching ID is overwritten.
            logs.AddRange (log);
            matchingID = matchingId;
            logNum += lognum;
        }
    }
}

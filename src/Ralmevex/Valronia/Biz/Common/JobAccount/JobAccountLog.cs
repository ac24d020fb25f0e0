/*
 * Plain holder for a batch of logs: an XML element plus a nullable next start time and a next log
 * id, all exposed as read-write properties with no checks.
 */
using System;
using System.Xml;

namespace Ralmevex.Valronia.Biz.Common.JobAccount
{
    public class JobAccountLog
    {
        private System.Xml.XmlElement logs;
        private DateTime? nextFromDateTime = null;
        private int nextLogId;

        public XmlElement Logs
        {
            get { return logs; }
            set { logs = value; }
        }

        public DateTime? NextFromDateTime
        {
            get { return nextFromDateTime; }
            set { nextFromDateTime = value; }
        }

        public int NextLogId
        {
            get { return nextLogId; }
            set { nextLogId = value; }
        }
    }
}

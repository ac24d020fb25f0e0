/*
 * Builds one user's usage report across a list of printers. Each TargetPrinter first totals that
 * user's usage on itself. This class then copies their result elements under a user element and
 * appends a summation element with per-key, per-type sums. Targetprinters must be set before
 * StartCalculateUsage runs.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Ralmevex.Valronia.Biz.JobAccount
{
    internal class TargetUser
    {
        
        private int userid;
        private XmlElement jaresult;
        private List<TargetPrinter> targetprinters;

        public int UserID
        {
            get { return userid; }
        }
        public XmlElement JAResult
        {
            get { return jaresult; }
        }
        public List<TargetPrinter> Targetprinters
        {
            get { return targetprinters; }
            set { targetprinters = value; }
        }
        
        public TargetUser(int id)
        {
            this.userid = id;
        }

        /// <summary>
        /// Printers whose JAResult is null after their run are left out of both the copy and the
        /// sums.
        /// </summary>
        public void StartCalculateUsage(Nullable<DateTime> startTime, Nullable<DateTime> endTime)
        {	
            foreach (TargetPrinter tp in this.Targetprinters)
            {
                tp.StartCalculateUserUsage(startTime, endTime, this.UserID);
            }

            XmlDocument doc = new XmlDocument();
            this.jaresult = doc.CreateElement(JobAccount.Properties.Resources.STR_XML_USER);
            this.jaresult.SetAttribute(JobAccount.Properties.Resources.STR_XML_ID, this.UserID.ToString());
            // トナー使用量とドラム使用量をTargetprintersすべてに対するものとして、合計する
            Dictionary<String, Dictionary<String, Int32>> usagetotal = new Dictionary<String, Dictionary<String, Int32>>();
            foreach (TargetPrinter tp in this.Targetprinters)
            {
                if (tp.JAResult != null)
                {
                    // Each printer result belongs to its own XmlDocument, so it is imported into
                    // this document as a deep copy before being appended.
                    this.jaresult.AppendChild(doc.ImportNode(tp.JAResult, true));
                    for (int i = 0; i < tp.JAResult.ChildNodes.Count; i++)
                    {
                        XmlElement log = (XmlElement) tp.JAResult.ChildNodes.Item(i);
                        // Children named like the summation element are not added into the totals.
                        // Example: printer A with key K, type T at 100 and printer B with K, T at
                        // 50 give K, T at 150 under the summation element.
                        if (log.Name != JobAccount.Properties.Resources.STR_XML_SUMMATION)
                        {
                            if (!usagetotal.ContainsKey(log.Name))
                            {
                                Dictionary<String, Int32> usage = new Dictionary<String, Int32>();
                                usage.Add(log.GetAttribute(JobAccount.Properties.Resources.STR_XML_TYPE), 0);
                                usagetotal.Add(log.Name, usage);
                            }
                            if (!usagetotal[log.Name].ContainsKey(log.GetAttribute(JobAccount.Properties.Resources.STR_XML_TYPE)))
                            {
                                usagetotal[log.Name].Add(log.GetAttribute(JobAccount.Properties.Resources.STR_XML_TYPE), 0);
                            }
                            // Int32.Parse throws on non-numeric text, and with no catch here the
                            // exception reaches the caller.
                            usagetotal[log.Name][log.GetAttribute(JobAccount.Properties.Resources.STR_XML_TYPE)] += Int32.Parse(log.InnerText);
                        }
                    }
                }
            }
            XmlElement sum = doc.CreateElement(JobAccount.Properties.Resources.STR_XML_SUMMATION);
            foreach (String key in usagetotal.Keys)
            {
                foreach (String type in usagetotal[key].Keys)
                {
                    XmlElement e = doc.CreateElement(key);
                    e.SetAttribute(JobAccount.Properties.Resources.STR_XML_TYPE, type);
                    e.InnerText = usagetotal[key][type].ToString();
                    sum.AppendChild(e);
                }
            }
            // The summation element is appended after all printer elements, so it is always the
            // last child.
            this.jaresult.AppendChild(sum);
        }
    }
}

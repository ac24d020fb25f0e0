/*
 * Gathers the distinct non-empty values of one column from every record in the "PrinterKakinLog"
 * table. The records are ordered by updateTime from newest to oldest, and the list of values is
 * stored as the action's result. The column to read is the name given to the constructor.
 */
namespace Ralmevex.Valronia.Biz.Service.Action
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Ralmevex.Valronia.Biz.Collect;
    using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
    using Ralmevex.Valronia.Biz.JobAccount;
    using Ralmevex.Valronia.Biz.Printer;
    using Ralmevex.Valronia.Biz.Setting;

    public class GetKaKinLogContorlAction : global::Ralmevex.Valronia.Biz.Service.Action.Action
    {
        /// <summary>
        /// Column name whose values are collected.
        /// </summary>
        private string name;

        public GetKaKinLogContorlAction(string property)
        {
            this.name = property;
        }

        public override void DoExecute(global::Ralmevex.Valronia.Biz.Service.Action.Action act)
        {
            List<string> result = new List<string>();
            IDataRecordList recordList = PrinterDataBaseAccesser.GetInstance().GetAllRecordList("PrinterKakinLog");
            List<IDataRec> listReData = recordList.GetDataRecordCollection();
            if (listReData.Count > 0)
            {
                // With newest records first, each distinct value keeps the position of its most
                // recent appearance. For example, rows X at time 3, Y at time 2 and X at time 1
                // produce [X, Y].
                var items = from log in listReData orderby log.GetDataObject("updateTime") descending select log;
                var itemArray = items.ToArray();
                for (int j = 0; j < itemArray.Count(); j++)
                {
                    var item = itemArray.ElementAtOrDefault(j);
                    if (item != null)
                    {
                        // A null column value converts to empty text, so the empty-string check
                        // filters it out as well.
                        string cachePercent = Convert.ToString(item.GetDataObject(this.name));
                        if (!string.IsNullOrEmpty(cachePercent) && !result.Contains(cachePercent))
                        {
                            result.Add(cachePercent);
                        }
                    }
                }               
            }

            // With no records, or only empty values, the result is an empty list rather than null.
            act.SetResult(result);
        }
    }
}

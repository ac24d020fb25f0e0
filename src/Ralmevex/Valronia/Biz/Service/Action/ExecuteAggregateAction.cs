/*
 * Runs the aggregate report named by reportID. The constructors fill either the single-value
 * condition dictionary or the list-valued conditions one. Some also supply dic, which holds user
 * and language, or printer rows. DoExecute and DoExecuteShow add user, lang and sessionID to
 * whichever dictionary is set and wrap it in an AggregateCondition. They set the output formatter
 * from formatClass and store the output on the passed-in action. DoExecute uses ExecuteEx, and
 * DoExecuteShow also passes the printer rows and uses ExecuteInputData.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Aggregate;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class ExecuteAggregateAction : Action
    {
        private readonly string reportID;
        /// <summary>
        /// Used only when condition is null. The constructors never set both dictionaries.
        /// </summary>
        private readonly Dictionary<string,List<string>> conditions;
        /// <summary>
        /// When non-null, this takes precedence over conditions in both execute methods.
        /// </summary>
        private readonly Dictionary<string, string> condition;
        private readonly string formatClass;

        private string sessionID;
        /// <summary>
        /// Set only by the two constructors that take it, and read through its "user" and
        /// "language" keys.
        /// </summary>
        private readonly Dictionary<string, string> dic;

        /// <summary>
        /// Set only by the printerData constructor and read only by DoExecuteShow. DoExecute
        /// ignores it.
        /// </summary>
        private readonly List<Dictionary<string,string>> _printerData;


        public ExecuteAggregateAction(string reportID, Dictionary<string, string> condition, string formatClass, string sessionID)
        {
            this.reportID = reportID;
            this.condition = condition;
            this.formatClass = formatClass;
            this.sessionID = sessionID;
        }


        public ExecuteAggregateAction(string reportID, Dictionary<string, string> condition, string formatClass, string sessionID, Dictionary<string, string> dic)
        {
            this.reportID = reportID;
            this.condition = condition;
            this.formatClass = formatClass;
            this.sessionID = sessionID;
            this.dic = dic;
        }

        public ExecuteAggregateAction(string reportID, Dictionary<string, List<string>> condition, string formatClass, string sessionID)
        {
            this.reportID = reportID;
            conditions = condition;
            this.formatClass = formatClass;
            this.sessionID = sessionID;
        }


        public ExecuteAggregateAction(string reportID, Dictionary<string, List<string>> condition, string formatClass, string sessionID,
            Dictionary<string, string> dic)
        {
            this.reportID = reportID;
            conditions = condition;
            this.formatClass = formatClass;
            this.sessionID = sessionID;
            this.dic = dic;
        }

        public ExecuteAggregateAction(string reportID, Dictionary<string, List<string>> condition, string formatClass, string sessionID,
            List<Dictionary<string, string>> printerData)
        {
            this.reportID = reportID;
            conditions = condition;
            this.formatClass = formatClass;
            this.sessionID = sessionID;
            _printerData = printerData;
        }



        public override void DoExecute(Action act)
        {
            var factory = AggregateFactory.GetInstance();
            var com = factory.GetComponent();
            var aggregate = com.CreateAggregateObject(reportID);
            var aggregateConditon = new AggregateCondition();
            // Copies dic's "user" and "language" entries into whichever condition form is set as "user"
            // and "lang". Both keys must exist in dic.
            if (dic != null)
            {
                if (condition != null)
                {
                    // The caller's dictionary is changed in place. Dictionary.Add throws
                    // ArgumentException on an existing key, so a second run, or input that already
                    // has "user", "lang" or "sessionID", throws.
                    condition.Add("user", dic["user"]);
                    condition.Add("lang", dic["language"]);
                }
                else
                {
                    conditions.Add("user", new List<string> { dic["user"] });
                    conditions.Add("lang", new List<string> { dic["language"] });
                }
            }
            // If condition is null, conditions must be set, otherwise the Add below throws
            // NullReferenceException.
            if (condition != null)
            {
                condition.Add("sessionID", sessionID);
                aggregateConditon.SetCondition(condition);
            }
            else
            {
                // sessionID is wrapped in a one-element list to match the list-valued form.
                conditions.Add("sessionID", new List<string>{sessionID});
                aggregateConditon.SetCondition(conditions);
            }
            aggregate.SetAggregateCondition(aggregateConditon);
            aggregate.InitOutputFormater(formatClass);
            act.SetResult(aggregate.ExecuteEx());

        }

        /// <summary>
        /// 重载DoExecute方法用于Custom Aggregate中的打印机的显示
        /// </summary>
        public void DoExecuteShow(Action act)
        {
            var factory = AggregateFactory.GetInstance();
            var com = factory.GetComponent();
            var aggregate = com.CreateAggregateObject(reportID);
            var aggregateConditon = new AggregateCondition();
            if (dic != null)
            {
                if (condition != null)
                {
                    condition.Add("user", dic["user"]);
                    condition.Add("lang", dic["language"]);
                }
                else
                {
                    conditions.Add("user", new List<string> { dic["user"] });
                    conditions.Add("lang", new List<string> { dic["language"] });
                }
            }
            if (condition != null)
            {
                condition.Add("sessionID", sessionID);
                aggregateConditon.SetCondition(condition);
                // Printer rows are attached in either branch whenever they were supplied.
                if (_printerData != null)
                {
                    aggregateConditon.SetData(_printerData);
                }
            }
            else
            {
                conditions.Add("sessionID", new List<string> { sessionID });
                aggregateConditon.SetCondition(conditions);
                if (_printerData != null)
                {
                    aggregateConditon.SetData(_printerData);
                }
            }

            aggregate.SetAggregateCondition(aggregateConditon);
            aggregate.InitOutputFormater(formatClass);

            // Unlike DoExecute, the result comes from ExecuteInputData, which runs with the
            // attached printer rows.
            act.SetResult(aggregate.ExecuteInputData());

        }
    }
}

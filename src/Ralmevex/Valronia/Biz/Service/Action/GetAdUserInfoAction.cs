/*
 * Runs a directory collection for users or groups that match optional name and description
 * filters. The collected items are flattened into a DataTable, which an aggregate object then
 * formats as a table for the session. The constructor builds the filter dictionary and parses the
 * request type, so an invalid type fails at construction, not at execution. DoExecute picks the
 * aggregate name from the request type. It sets either the formatted output or the string "faild"
 * as the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.AccessControl;
using System.Data;
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Common.Authentication;
using Ralmevex.Valronia.Biz.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.Collect;
using Ralmevex.Valronia.Biz.Collect;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// 得到ADDUserInfo 
    /// </summary>
    public class GetAdUserInfoAction : Action
    {
        /// <summary>
        /// 条件集合
        /// </summary>
        Dictionary<string, string> conditions = new Dictionary<string, string>();
        /// <summary>
        /// 请求类型
        /// </summary>
        private RequestType requestType;
        /// <summary>
        /// SessionID
        /// </summary>
        private String sessionId;


        /// <summary>
        /// 构造方法
        /// </summary>
        public GetAdUserInfoAction(string name,string comment,string type,string sessionId)
        {
            #region init conditions

            // Empty filters are left out, so with both name and comment empty the collection
            // receives an empty conditions dictionary.
            if (!string.IsNullOrEmpty(name))
            {
                conditions.Add("searchname", name);
            }

            if (!string.IsNullOrEmpty(comment))
            {
                conditions.Add("description", comment);
            }

            // A type string that TryParse cannot turn into RequestType throws a GaiaException from
            // the constructor, so no action object is created.
            if (!Enum.TryParse<RequestType>(type, out requestType))
            {
                throw new GaiaException("", GaiaError.SYSTEM_ERROR35, GaiaLevel.ERROR);
            }
            this.sessionId = sessionId;
            #endregion
        }
        /// <summary>
        /// 执行操作
        /// </summary>
        /// <param name="act"></param>
        public override void DoExecute(Action act)
        {
            CollectFactory collectFactory = CollectFactory.GetInstance();
            // 收集Component
            CollectUnitImpl collectComponent = (CollectUnitImpl)collectFactory.GetComponent().CreateCollectUnit();
            
            try
            {
                // Only GaiaException is caught below. Other exceptions from the collection, the
                // table building or the aggregation propagate to the caller.
                List<ICollectData> userList = collectComponent.ExecuteADCollection(requestType, conditions);
                DataTable resultTable = ParseDataTable(userList);
                IAggregateComponent aggregate = AggregateFactory.GetInstance().GetComponent();
                IAggregateObject obj;
                // The comparison uses the enum member's name. Any request type other than ADUser
                // is treated as a group request and uses ADGroupInfo.
                if (requestType.ToString().Equals("ADUser"))
                {
                    obj = aggregate.CreateAggregateObject("ADUserInfo");
                }
                else
                {
                    obj = aggregate.CreateAggregateObject("ADGroupInfo");
                }
                
                // The formater is set before Execute, which then renders resultTable for the given
                // session id.
                obj.InitOutputFormater("Table");
                act.SetResult(obj.Execute(resultTable, sessionId));
            }
            catch (GaiaException)
            {
                // On failure callers get the literal string "faild" in place of the formatted
                // output, so the result's type differs between success and failure.
                act.SetResult("faild");
            }
        }
        /// <summary>
        /// 解析data转化为dataTable
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private DataTable ParseDataTable(List<ICollectData> list)
        {
            // Columns are created as keys first appear across all items. An item lacking a key
            // seen elsewhere leaves that cell as DBNull.
            DataTable result = new DataTable();
            // 将每行数据加入临时List缓冲
            foreach (ICollectData item in list)
            {
                Dictionary<string, string> properties = item.GetProperties();
                DataRow row = result.NewRow();
                foreach (String key in properties.Keys)
                {
                    if (!result.Columns.Contains(key))
                    {
                        result.Columns.Add(key);
                    }
                    row[key] = properties[key];
                }
                // The No and DiscoveryType columns are added after the first item's own keys, so
                // their position follows that item's properties.
                if (!result.Columns.Contains("No"))
                {
                    result.Columns.Add("No");
                }
                // IndexOf finds the first equal item, so three distinct items get numbers 1, 2 and
                // 3. Items that compare equal would share a number.
                row["No"] = list.IndexOf(item) + 1;
                if (!result.Columns.Contains("DiscoveryType"))
                {
                    result.Columns.Add("DiscoveryType");
                }
                // Every row carries the same request type name, for example ADUser.
                row["DiscoveryType"] = requestType.ToString();
                result.Rows.Add(row);
            }
            // An empty list yields a table with no columns and no rows.
            return result;
        }
    }
}

/*
 * Builds a table of the groups for which the access-control component reports limit priority,
 * renders it through an aggregator and stores the output on the passed action. For each group id,
 * it looks up the group through the user component and fills one row with the id, the name, the
 * type as text and the "description" property. The finished table goes to an aggregate object
 * named "UserGroupPriority" with a "Table" output formatter, which is executed with the session id
 * given to the constructor.
 */
using System.Collections.Generic;
using System.Data;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// GetUserGroupPrioityAction：ユーザ作成（属性情報）にて、該当ユーザがグループに対する優先度最高権限を保持確認
    /// </summary>
    public class GetUserGroupPriorityAction : Ralmevex.Valronia.Biz.Service.Action.Action
    {
        private string session = string.Empty;
        /// <summary>
        /// 対象ユーザが保持するGroup情報一覧を返却する
        /// </summary>
        public GetUserGroupPriorityAction(string sessionId)
        {
            session = sessionId;
        }
        /// <summary>
        /// 動作処理
        /// </summary>
        /// <param name="act"></param>
        public override void DoExecute(Ralmevex.Valronia.Biz.Service.Action.Action act)
        {
            //アクセス制御情報を扱う
            Ralmevex.Valronia.Biz.Common.AccessControl.IAccessControlComponent component = Ralmevex.Valronia.Biz.Common.AccessControl.AccessControlFactory.GetInstance().GetComponent();
            //ユーザ管理
            Ralmevex.Valronia.Biz.Common.User.IUserComponent usercomp = Ralmevex.Valronia.Biz.Common.User.UserFactory.GetInstance().GetComponent();
            //アグリケータ取得用　20141117
            Ralmevex.Valronia.Biz.Common.Aggregate.IAggregateComponent Agg = Ralmevex.Valronia.Biz.Common.Aggregate.AggregateFactory.GetInstance().GetComponent();
            
            //対象ユーザが保持するGroup一覧情報を取得する　
            List<int> groupList = component.GetUserGroupLimitPriority();
            //返却データ 
            DataTable resultTable = new DataTable();
            // Each row below is filled by these column names, and renaming one without the other
            // makes the row assignment throw.
            resultTable.Columns.Add("GroupId");
            resultTable.Columns.Add("GroupName");
            resultTable.Columns.Add("GroupType");
            resultTable.Columns.Add("description");

            foreach (int id in groupList)
            {
                // GetGroup and the name and type getters sit outside the try, so a failure there
                // ends DoExecute with the exception instead of skipping the group.
                Ralmevex.Valronia.Biz.Common.User.IUserGroup group = usercomp.GetGroup(id);
                string groupName = group.GetGroupName();
                string groupType = group.GetGroupType().ToString();
                string description = string.Empty;
                try
                {
                    // A group without a "description" key makes the indexer throw. The catch turns
                    // that, and any other failure reading properties, into an empty description.
                    Dictionary<string, string> properties = group.GetPropertys();
                    description = properties["description"];
                }
                catch
                {
                    description = string.Empty;
                }
                DataRow newRow = resultTable.NewRow();
                newRow["GroupId"] = id;
                newRow["GroupName"] = groupName;
                newRow["GroupType"] = groupType;
                newRow["description"] = description;
                resultTable.Rows.Add(newRow);
            }
            //アグリケータ取得 20141117
            Ralmevex.Valronia.Biz.Common.Aggregate.IAggregateObject aggretor = Agg.CreateAggregateObject("UserGroupPriority");
            //20141117
            aggretor.InitOutputFormater("Table");

            // Execute returns the formatted string, which is then stored on the act argument
            // rather than on this action.
            string returnVal = aggretor.Execute(resultTable, session);//20141117

            //act SetResult
            act.SetResult(returnVal);//20141117
        }
    }
}

using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public partial class GetPrinterAccessControlAction
    {
        /// <summary>
        /// The users' access control of a printer (id) or printer group ("group") as the HTML of
        /// the "Table" aggregate "UserAccessControl".
        /// </summary>
        public static string GetUserAccessInfo(List<UserAccessControlModel> models, string id, string mode, string sessionId)
        {
            var action = new ExecuteDBAggregateAction("UserAccessControl", GetUserAccessControlData.GetUserAccessInfo(models), "Table", sessionId);
            action.Run();
            return action.GetResult<string>();
        }
    }
}

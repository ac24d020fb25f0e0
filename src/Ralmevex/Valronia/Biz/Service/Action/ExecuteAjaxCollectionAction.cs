using System.Collections.Generic;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// Refreshes the printers shown in the printer list: the group named by filter["groupid"], or
    /// every printer when no group is given.
    /// </summary>
    public class ExecuteAjaxCollectionAction : Action
    {
        private readonly Dictionary<string, string> filter;
        private readonly string sessionId;

        public ExecuteAjaxCollectionAction(Dictionary<string, string> filter, string sessionId)
        {
            this.filter = filter;
            this.sessionId = sessionId;
        }

        public override void DoExecute(Action act)
        {
            string groupId;
            int id;
            string searchKey = filter != null && filter.TryGetValue("groupid", out groupId) && int.TryParse(groupId, out id)
                ? "G_" + id
                : string.Empty;
            new CollectDeviceInfoAction(searchKey).Run();
        }
    }
}

/*
 * Pairs a user's ID and name with a list of AccessControlResult entries. It has no logic, so
 * SubItemResult stays null until a caller assigns a list.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.Session;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.Authentication;

namespace Ralmevex.Valronia.Biz.Models
{
    public class UserAccessControlResult
    {
        public string UserID { set; get; }
        public string UserName { set; get; }
        public List<AccessControlResult> SubItemResult { set; get; }

    }
}

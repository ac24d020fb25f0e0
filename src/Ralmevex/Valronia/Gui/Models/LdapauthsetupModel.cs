/*
 * Defines two data holders: one for a user's profile settings with a list of rules, and one rule
 * type mapping a key and value pair to an assigned role.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.User;
namespace Ralmevex.Valronia.Gui.Models
{
    public class LdapauthsetupModel
    {
        public string Displayname { get; set; }
        public string Mailaddress { get; set; }
        public string Language { get; set; }
        public string Group { get; set; }
        public string Cardinfo { get; set; }
        public string Assignedpin { get; set; }
        /// <summary>
        /// Each RuleModel entry is one such mapping; the list stays null until assigned.
        /// </summary>
        public List<RuleModel> RuleModelList { get; set; }
        public string RoleSetList { get; set; }
        public string RoleList { get; set; }
        public string[] strSplitSign { get; set; }
    }

    public class RuleModel
    {
        public string RuleId { get; set; }
        public string Ldapkey { get; set; }
        public string Ldapvalue { get; set; }
        public string Assignedrole { get; set; }
    }
}

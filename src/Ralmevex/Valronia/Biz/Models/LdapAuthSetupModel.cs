/*
 * Plain holders for LDAP authentication setup: string user fields plus a list, null until set, of
 * RuleModel entries pairing an LDAP key and value with an assigned role.
 */
using System;
using System.Collections.Generic;

namespace Ralmevex.Valronia.Biz.Models
{
    public class LdapauthsetupModel
    {
        public String Displayname { get; set; }

        public String Mailaddress { get; set; }

        public String Language { get; set; }

        public String Group { get; set; }

        public String Cardinfo { get; set; }

        public String Assignedpin { get; set; }

        public List<RuleModel> RuleModelList { get; set; }
    }

    public class RuleModel
    {
        public String Ldapkey { get; set; }

        public String Ldapvalue { get; set; }

        public String Assignedrole { get; set; }
    }
}

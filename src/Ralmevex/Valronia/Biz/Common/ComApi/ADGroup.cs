namespace Ralmevex.Valronia.Biz.Common.ComApi
{
    using System.Collections.Generic;

    public class ADGroup
    {
        public string GroupName { get; set; }

        public Dictionary<string, string> Properties { get; set; }

        public List<ADUser> Users { get; set; }
    }

    /// <summary>
    /// userAccountControl flags
    /// </summary>
    public enum ADAccountOptions
    {
        UF_ACCOUNTDISABLE = 0x0002
    }

    /// <summary>
    /// Attributes searched by the "searchname" condition
    /// </summary>
    public enum ADCollectType
    {
        sAMAccountName
    }
}

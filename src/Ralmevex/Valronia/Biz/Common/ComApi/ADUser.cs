/*
 * Holds a user name with a string-keyed map of extra property values.
 */
namespace Ralmevex.Valronia.Biz.Common.ComApi
{
    using System.Collections.Generic;

    public class ADUser
    {
        public string UserName { get; set; }
        /// <summary>
        /// Null until assigned, because nothing here creates the dictionary.
        /// </summary>
        public Dictionary<string, string> Properties { get; set; }
    }
}

using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Ralmevex.Valronia.Biz.Printer
{
    /// <summary>
    /// StatusCatLog
    /// </summary>
    public class StatusCatLog
    {
        /// <summary>
        /// Get Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Get Text
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Get StatusPJL
        /// </summary>
        public List<StatusPJL> PJLList { get; set; }

        /// <summary>
        /// get status PJL base on status code
        /// </summary>
        /// <param name="code">code</param>
        /// <returns> Status PJL</returns>
        public StatusPJL GetPJL(int code)
        {
            // Compares as strings, so the code is formatted with the invariant culture to match
            // the stored digits. Throws if PJLList is null, unlike GetPJLCodeList; returns null
            // when no entry matches.
            return PJLList.FirstOrDefault(statusPJL => statusPJL.Code == code.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// get pjl list
        /// </summary>
        /// <returns>string dictionary</returns>
        public Dictionary<string, string> GetPJLCodeList()
        {
            var hashTable = new Dictionary<string, string>();
            // A null list yields an empty dictionary rather than an exception.
            if (PJLList == null)
            {
                return hashTable;
            }
            foreach (var statusPJL in PJLList)
            {
                // Indexer assignment, not Add, so a duplicate code keeps the last entry's text
                // instead of throwing.
                hashTable[statusPJL.Code] = statusPJL.Text;
            }

            return hashTable;
        }
    }
}

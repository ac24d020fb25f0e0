using System.Collections.Generic;

namespace Ralmevex.Valronia.Biz.Printer
{
    /// <summary>
    ///  Supply
    /// </summary>
    public class Supply
    {
        /// <summary>
        /// sel
        /// </summary>
        public string Sel { get; set; }

        /// <summary>
        /// text
        /// </summary>
        public string Text { get; set; }
    }

    /// <summary>
    /// Supply all
    /// </summary>
    public class SupplyAll
    {
        /// <summary>
        /// supply list
        /// </summary>
        public List<Supply> SupplyList { get; set; }
    }

    
}

using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;


namespace Ralmevex.Valronia.Gui.Models
{
    /// <summary>
    /// 初始纸张Model
    /// </summary>
    public class FormulaTempModel
    {
        /// <summary>
        /// 纸张单位名称
        /// </summary>
        public string PaperSizeName { get; set; }

        /// <summary>
        /// 纸张单位List
        /// </summary>
        public IEnumerable<SelectListItem> PaperSize { get; set; }

        /// <summary>
        /// 纸张类型名称
        /// </summary>
        public string PaperTypeName { get; set; }

        /// <summary>
        /// 纸张类型
        /// </summary>
        public IEnumerable<SelectListItem> PaperType { get; set; }              

        /// <summary>
        /// 纸张托盘名称
        /// </summary>
        public string PaperTrayName { get; set; }

        /// <summary>
        /// 纸张托盘
        /// </summary>
        public IEnumerable<SelectListItem> PaperTray { get; set; }

    }
}

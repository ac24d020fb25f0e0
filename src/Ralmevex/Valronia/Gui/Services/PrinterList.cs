/*
 * Renders a select element holding an all option, then the printer groups, then the printers, read
 * from a static PrinterInfoReportService shared by every instance of this control. Group values
 * are prefixed G_ and printer values P_ so the posted value shows which kind was chosen, e.g.
 * group 4 becomes G_4 and printer 9 becomes P_9.
 */
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Ralmevex.Valronia.Gui.Services.Report;
using Ralmevex.Valronia.Gui.Services.Report.Interface;
namespace Ralmevex.Valronia.Gui.Services
{
    /// <summary>
    /// Printer List
    /// </summary>
    public class PrinterList : HtmlControl
    {
        /// <summary>
        /// 打印机信息服务
        /// </summary>
        private static IPrinterInfoReportService PrinterInfoReportService = new PrinterInfoReportService();

        /// <summary>
        /// 得到或设定打印机列表的样式
        /// </summary>
        public string Class { get; set; }

        /// <summary>
        /// 得到或设定打印机列表的名字
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 得到或设定打印机列表的ID
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 得到或设定打印机列表的组标记
        /// </summary>
        private static string GROUPMARK = "G_";

        /// <summary>
        /// 得到或设定打印机列表的打印机标记
        /// </summary>
        private static string PRINTERMARK = "P_";

        /// <summary>
        /// 表格文本写入
        /// </summary>
        /// <param name="writer">表格文本</param>
        protected override void Render(HtmlTextWriter writer)
        {
            //生成打印机列表
            StringBuilder select = new StringBuilder();
            
            //打印机名字和ID
            select.Append("<select id='" + Id + "' name='" + Name + "' class='" + Class + "'>");

            //打印机表格所有行
            select.Append("<option value='" + Biz.Common.SystemMonitor.SystemCode.ALLVALUE + "'>" + MvcApplication.GetText(HttpContext.Current.ApplicationInstance.Session["language"] == null ? null : HttpContext.Current.ApplicationInstance.Session["language"].ToString(),"000517") + "</option>");

            //所有的打印机
            var printers = PrinterInfoReportService.GetAllPrinter();

            //所有打印机组
            var groups = PrinterInfoReportService.GetAllPrinterGroup();

            //遍历打印机组
            if (groups != null)
            {
                foreach (var group in groups)
                {
                    // Group names are HTML-encoded; the ID is written as GetGroupId returns it.
                    select.Append("<option value='" + GROUPMARK + group.GetGroupId() + "'>" + HttpUtility.HtmlEncode(group.GetGroupName()) + "</option>");
                }
            }

            //遍历打印机
            if (printers != null)
            {
                foreach (var printer in printers)
                {
                    // Each printer shows its ModelClass property in brackets, two spaces, then its
                    // IP property in parentheses, both HTML-encoded; a null printer or group list
                    // just adds no options.
                    select.Append("<option value='" + PRINTERMARK + printer.GetPrinterID() + "'>[" + HttpUtility.HtmlEncode(printer.GetBasicProperty("ModelClass")) + "]  (" + HttpUtility.HtmlEncode(printer.GetBasicProperty("IP")) + ")</option>");
                }
            }

            select.Append("</select>");

            // The markup is built in a StringBuilder and written once, so an exception from the
            // report service leaves nothing of this control written.
            writer.Write(select.ToString());
        }
    }
}
